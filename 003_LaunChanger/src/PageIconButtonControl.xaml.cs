/*
 * A page icon with two bordered looks, default and current, that raises Push on mouse down, touch
 * down or the Return key. Both looks take their fill and stroke from the same COMMON keys: the
 * normal colour for the default look and the select colour for the current one. Both lock-line
 * rectangles share the normal lock-line colour. Every input path focuses currentIcon and calls
 * App.DisableWindow before raising Push.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LaunChanger
{
    /// <summary>
    /// PageControl上に配置されるページアイコンのボタン
    /// </summary>
    public partial class PageIconButtonControl : UserControl
    {
        /// <summary>
        /// ボタン押下時のイベント
        /// </summary>
        public event RoutedEventHandler Push;

        /// <summary>
        /// 初期化
        /// </summary>
        public PageIconButtonControl()
        {
            InitializeComponent();
            // The named elements exist only after InitializeComponent, so the colours are set
            // after it.
            InitializeColor();
        }

        public void InitializeColor()
        {
            defaultIcon.Background = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_PAGE_ICON_FILL));
            defaultIcon.BorderBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_PAGE_ICON_STROKE));
            
            currentIcon.Background = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_PAGE_ICON_FILL));
            currentIcon.BorderBrush = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_PAGE_ICON_STROKE));
            
            currentLineRectangle.Fill = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_LOCK_LINE_FILL));
            defaultLineRectangle.Fill = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON , Properties.ColorResource.INI_KEY_LOCK_LINE_FILL));
        }

        /// <summary>
        /// 現在ページの表示を切り替える
        /// </summary>
        public void SetCurrent(bool isCurrent)
        {
            // Exactly one of the two looks is visible after each call.
            if (isCurrent) {
                currentIcon.Visibility = Visibility.Visible;
                defaultIcon.Visibility = Visibility.Hidden;
                return;
            }
            currentIcon.Visibility = Visibility.Hidden;
            defaultIcon.Visibility = Visibility.Visible;
        }

        private void PageIconButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentIcon.Focus();
            App.DisableWindow();
            Push(sender, e);
        }

        private void PageIconButton_TouchDown(object sender, TouchEventArgs e)
        {
            currentIcon.Focus();
            App.DisableWindow();
            Push(sender, e);
            // Marking the touch handled stops WPF from promoting it to a mouse event, which would
            // reach MouseDown and raise Push a second time.
            e.Handled = true;
        }

        private void PageIconButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers a push; other keys are left unhandled and keep routing.
            if (e.Key == Key.Return) {
                currentIcon.Focus();
                App.DisableWindow();
                Push(sender, e);
            }
        }
    }
}
