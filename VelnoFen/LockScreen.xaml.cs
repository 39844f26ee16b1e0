/*
 * Keeps the owner window locked until the password saved under the "password" application property
 * is typed again, either into the password box or through the embedded soft keyboard panel
 * LayoutRoot. Showing that panel widens the window from 400 to 720; its enter button copies the
 * keyed text back into the password box and hides the panel. Pressing F1 runs the same check as
 * the OK button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelnoFen
{
    /// <summary>
    /// LockScreen.xaml 的交互逻辑
    /// </summary>
    public partial class LockScreen : Window
    {
        public LockScreen()
        {
            InitializeComponent();
            // Starts in the narrow 400-wide layout with the soft keyboard hidden; every path that
            // hides the keyboard restores this width.
            this.Width = 400;
            LayoutRoot.Visibility = Visibility.Hidden;

            LayoutRoot.ButtonEnter.Click += new RoutedEventHandler(ButtonEnter_Click);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // With no stored password, for example before any login, every attempt fails. Owner
            // must be set before this window is used, since both branches read it.
            if (Application.Current.Properties["password"] != null &&
                 Application.Current.Properties["password"].ToString() == password.Password)
            {
                this.Owner.Opacity = 1;
                this.Owner.IsEnabled = true;
                this.Close();
            }
            else
            {
                this.Opacity = 1;
                this.Owner.IsEnabled = false;
                MessageBox.Show("解锁失败，密码不对！", "提示", MessageBoxButton.OK);
            }
        }

        /// 键盘回车事件
        private void ButtonEnter_Click(object sender, RoutedEventArgs e)
        {
            password.Password = LayoutRoot.input.Password;
            this.Width = 400;
            LayoutRoot.Visibility = Visibility.Hidden;
        }

        //软键盘
        private void keyboardpad_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutRoot.IsVisible)
            {
                /// 隐藏软键盘
                LayoutRoot.Visibility = Visibility.Hidden;
                this.Width = 400;
                password.Focus();
            }
            else
            {
                /// 显示软键盘
                if (string.IsNullOrEmpty(LayoutRoot.input.Password))
                {
                    LayoutRoot.Focus();
                }
                // Seeds the keyboard field with what is already typed and selects it, so new keys
                // replace the text rather than append to it.
                LayoutRoot.input.Password = password.Password;
                LayoutRoot.input.SelectAll();
                LayoutRoot.Visibility = Visibility.Visible;
                this.Width = 720;
                LayoutRoot.Focus();
            }
        }

        //密码框确认登入事件
        private void password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                KeyboardStart.IsOpen = false;
            }
        }

        /// <summary>
        /// 支持键盘解锁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.IsKeyDown(Key.F1))//按下F1键解锁
            {
                if (e.Key == Key.F1)
                {
                    OKButton_Click(null, null);
                }
            }
        }
    }
}
