/*
 * On-screen numeric keypad that edits the TextBox named input. Every button click inside the
 * layout reaches one handler, which reads the clicked button's content. The "删除" key deletes the
 * character before the caret, the "确定" key is ignored, and any other key inserts its content at
 * the caret. The caret position is read from input.SelectionStart on each click and set again
 * after the edit, and TextMaxLenth caps the resulting length.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VelnoFen
{
    public partial class KeyboardNum : UserControl
    {
        /// <summary>
        /// Registered with a default of 10000, so the cap only takes effect when a host sets a
        /// smaller value.
        /// </summary>
        public static readonly DependencyProperty TextMaxLenthProperty =
          DependencyProperty.Register(
              "TextMaxLenth",
              typeof(int),
              typeof(KeyboardNum),
              new UIPropertyMetadata(10000)
          );
        private int selectPos = 0;
        public KeyboardNum()
        {
            InitializeComponent();
        }
        private void LayoutRoot_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            if (btn != null)
            {
                string n = btn.Content.ToString();
                switch (n)
                {
                    case "删除":
                        if (!string.IsNullOrEmpty(input.Text))
                        {
                            selectPos = input.SelectionStart;

                            // At position 0 there is no character before the caret, so the key
                            // does nothing. Selected text is not removed; only the one character
                            // before SelectionStart goes. For "1234" with the caret at 2, the
                            // result is "134" with the caret at 1.
                            if (selectPos != 0)
                            {
                                input.Text = input.Text.Substring(0, selectPos - 1) + input.Text.Substring(selectPos);
                                selectPos--;
                                input.Focus();
                                input.Select(selectPos, 0);
                            }
                           
                        }
                        break;
                    case "确定":
                        break;
                    default:
                        selectPos = input.SelectionStart;
                        if (input.Text.Length + n.Length <= TextMaxLenth)
                        {
                            input.Text = input.Text.Substring(0, selectPos) + n + input.Text.Substring(selectPos);
                           
                            if (n == "00")
                            {  selectPos += 2; }
                            else if (n == "000")
                            { selectPos += 3; }
                            else
                            { selectPos++; }
                            input.Focus();
                        }
                        // This runs even when an insertion is refused by the length cap, so the
                        // caret is put back at SelectionStart.
                        input.Select(selectPos, 0);
                        break;
                }
            }
        }

        public int TextMaxLenth
        {
            get { return (int)GetValue(TextMaxLenthProperty); }
            set { SetValue(TextMaxLenthProperty, value); }
        }
    }
}
