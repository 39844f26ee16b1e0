// Stand-in for the WpfKb touch keyboard library: only FloatingTouchScreenKeypad, a popup digit keypad.
// Its keys type into the text box that has keyboard focus (or into its PlacementTarget when that is a text box).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfKb.Controls
{
    public class FloatingTouchScreenKeypad : Popup
    {
        private const string Backspace = "←";

        public FloatingTouchScreenKeypad()
        {
            UniformGrid grid = new UniformGrid();
            grid.Columns = 3;
            foreach (string key in new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", ".", "0", Backspace })
            {
                Button button = new Button();
                button.Content = key;
                button.FontSize = 20;
                button.MinWidth = 60;
                button.MinHeight = 50;
                // 按键不取得焦点，文字才能进入原来有焦点的文本框
                button.Focusable = false;
                button.Click += Key_Click;
                grid.Children.Add(button);
            }
            Border border = new Border();
            border.Background = Brushes.WhiteSmoke;
            border.BorderBrush = Brushes.Gray;
            border.BorderThickness = new Thickness(1);
            border.Child = grid;
            Child = border;
        }

        private void Key_Click(object sender, RoutedEventArgs e)
        {
            string key = (string)((Button)sender).Content;
            object target = Keyboard.FocusedElement;
            if (!(target is TextBox) && !(target is PasswordBox))
                target = PlacementTarget;

            TextBox textBox = target as TextBox;
            if (textBox != null)
            {
                if (key != Backspace)
                {
                    textBox.SelectedText = key;
                    textBox.CaretIndex = textBox.SelectionStart + textBox.SelectionLength;
                }
                else if (textBox.SelectionLength > 0)
                {
                    textBox.SelectedText = "";
                }
                else if (textBox.CaretIndex > 0)
                {
                    int caret = textBox.CaretIndex;
                    textBox.Text = textBox.Text.Remove(caret - 1, 1);
                    textBox.CaretIndex = caret - 1;
                }
                return;
            }

            PasswordBox passwordBox = target as PasswordBox;
            if (passwordBox != null)
            {
                if (key != Backspace)
                    passwordBox.Password += key;
                else if (passwordBox.Password.Length > 0)
                    passwordBox.Password = passwordBox.Password.Substring(0, passwordBox.Password.Length - 1);
            }
        }
    }
}
