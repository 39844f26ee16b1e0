/*
 * Numeric keypad for the PasswordBox named input, handling clicks like the text keypad but
 * tracking the insertion point itself in selectPos. Each click first clamps selectPos to the
 * password length, so a password shortened from outside cannot push Substring out of range. The
 * "删除" key then removes the character before selectPos and the "确定" key does nothing. Any other
 * key inserts its content when TextMaxLenthPass allows, and the caret shown inside the box is
 * never set here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VelnoFen
{
    public partial class KeyboardNumPass : UserControl
    {
        /// <summary>
        /// Defaults to 10000. The check counts the whole key text, so a "000" key needs three free
        /// places.
        /// </summary>
        public static readonly DependencyProperty TextMaxLenthPassProperty =
        DependencyProperty.Register(
            "TextMaxLenthPass",
            typeof(int),
            typeof(KeyboardNumPass),
            new UIPropertyMetadata(10000)
        );

        /// <summary>
        /// PasswordBox exposes no caret position, so the insertion point is kept here. It starts at
        /// 0, changes through these keys and is kept within the password's length.
        /// </summary>
        private int selectPos = 0;
        public KeyboardNumPass()
        {
            InitializeComponent();
        }
        private void LayoutRoot_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            if (btn != null)
            {
                string n = btn.Content.ToString();
                selectPos = System.Math.Min(selectPos, input.Password.Length);
                switch (n)
                {
                    case "删除":
                        if (!string.IsNullOrEmpty(input.Password))
                        {
                            if (selectPos != 0)
                            {
                                // With "5678" and selectPos 3, this gives "568" and moves
                                // selectPos to 2.
                                input.Password = input.Password.Substring(0, selectPos - 1) + input.Password.Substring(selectPos);
                                  selectPos--;
                                input.Focus();

                            }
                        }
                        break;
                    case "确定":
                        break;
                    default:
                        // A key that would exceed the cap is dropped, and selectPos stays where it
                        // was.
                        if (input.Password.Length + n.Length <= TextMaxLenthPass)
                        {
                            input.Password = input.Password.Substring(0, selectPos) + n + input.Password.Substring(selectPos);

                            if (n == "00")
                            { selectPos += 2; }
                            else if (n == "000")
                            { selectPos += 3; }
                            else
                            { selectPos++; }
                            input.Focus();
                        }
                        break;
                }
            }
        }

        public int TextMaxLenthPass
        {
            get { return (int)GetValue(TextMaxLenthPassProperty); }
            set { SetValue(TextMaxLenthPassProperty, value); }
        }
    }
}
