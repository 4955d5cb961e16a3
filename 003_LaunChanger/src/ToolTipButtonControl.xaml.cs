/*
 * Provides a small icon button that looks dim until it has the mouse over it or keyboard focus.
 * While highlighted it shows the select colour from the INI file and full opacity, and raises
 * ToolTipFocused. When the mouse leaves or focus is lost, it goes back to the normal colour and
 * 25% opacity, and raises ToolTipUnfocused.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LaunChanger.Properties;
using ApplicationCommon;

namespace LaunChanger
{
    /// <summary>
    /// ToolTipButtonControl.xaml の相互作用ロジック
    /// </summary>
    public partial class ToolTipButtonControl : UserControl
    {
        public ToolTipButtonControl()
        {
            InitializeComponent();
            // The colour and image are set after InitializeComponent, because both use named
            // elements that it creates.
            InitializeColor();
            InitializeImage();
        }

        public void InitializeColor()
        {
            buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL));
        }

        public void InitializeImage()
        {
            String path = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_TOOLTIP_BUTTON));
            buttonImage.Source = App.GetBitmapImage(path);
            // The icon starts at 25% opacity to match the unfocused state that the handlers below
            // return to.
            buttonImage.Opacity = 0.25;
        }

        /// <summary>
        /// Keyboard focus changes raise these events with null event data, while mouse enter and
        /// leave pass on their MouseEventArgs.
        /// </summary>
        public event RoutedEventHandler ToolTipFocused;
        public event RoutedEventHandler ToolTipUnfocused;
        private void buttonBody_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each focus change applies either the highlighted or the normal look, so the two
            // branches must stay in step with the mouse handlers.
            if (buttonBody.IsKeyboardFocused)
            {
                buttonBody.Background = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL));
                buttonImage.Opacity = 1.0;
                ToolTipFocused(sender, null);
            }
            else
            {
                buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL));
                buttonImage.Opacity = 0.25;
                ToolTipUnfocused(sender, null);
            }
        }

        private void buttonBody_MouseEnter(object sender, MouseEventArgs e)
        {
            buttonBody.Background = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL));
            buttonImage.Opacity = 1.0;
            ToolTipFocused(sender, e);
        }

        private void buttonBody_MouseLeave(object sender, MouseEventArgs e)
        {
            buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL));
            buttonImage.Opacity = 0.25;
            ToolTipUnfocused(sender, e);
        }
    }
}
