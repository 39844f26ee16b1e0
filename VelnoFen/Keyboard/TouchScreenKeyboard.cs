/*
 * Keeps _InstanceObject pointing at the newest keyboard window; a closing window clears it only if
 * no newer one has replaced it since.
 */
using System.Windows;

namespace VelnoFen.Keyboard
{
    /// <summary>
    /// 屏幕键盘窗口；_InstanceObject 为当前打开的一个（Login 登录完成时将其关闭）
    /// </summary>
    public class TouchScreenKeyboard : Window
    {
        public static Window _InstanceObject;

        public TouchScreenKeyboard()
        {
            _InstanceObject = this;
            this.Closed += (sender, e) =>
            {
                if (_InstanceObject == this)
                {
                    _InstanceObject = null;
                }
            };
        }
    }
}
