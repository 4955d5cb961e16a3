using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LaunChanger
{
    /// <summary>
    /// マウス・タッチ・Enter キーで Push を発生させるボタンの基底クラス
    /// </summary>
    /// <remarks>
    /// 派生クラスの XAML で buttonBody の MouseDown / TouchDown / KeyDown に
    /// Button_MouseDown / Button_TouchDown / Button_KeyDown を割り当てる。
    /// Push は null チェックなしで発生するので、利用側は必ず購読すること。
    /// </remarks>
    public abstract class PushButtonControl : UserControl
    {
        /// <summary>
        /// 押下イベント
        /// </summary>
        public event RoutedEventHandler Push;

        protected void Button_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).Focus();
            App.DisableWindow();
            Push(sender, e);
        }

        protected void Button_TouchDown(object sender, TouchEventArgs e)
        {
            ((UIElement)sender).Focus();
            App.DisableWindow();
            Push(sender, e);
            // マウスイベントへの昇格で二重に押されないようにする
            e.Handled = true;
        }

        protected void Button_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ((UIElement)sender).Focus();
                App.DisableWindow();
                Push(sender, e);
            }
        }
    }
}
