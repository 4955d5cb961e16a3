/*
 * Builds a menu user control with a keyboard button and four labelled buttons (custom, startup,
 * setting, close). It styles them from settings read through App and relays each button's push to
 * a public event. The constructor applies colors, label text, the keyboard button image and
 * hover/focus scale transforms, in that order, after InitializeComponent creates the named child
 * controls. The control takes no action of its own on a push: each click is forwarded with its
 * original sender and arguments, and subscribers decide what happens. The four Initialize methods
 * only assign properties, so each can be called again to reapply the current settings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    ///ユーザコントロール ModeControl.xaml の相互作用ロジック
    /// </summary>
    public partial class ModeControl : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ModeControl()
        {
            // Must run first, because the named buttons that the following methods style are
            // created by it.
            InitializeComponent();
            InitializeColor();
            InitializeString();
            InitializeImage();
            InitializeTransform();
        }

        /// <summary>
        /// 色せっていを初期化
        /// </summary>
        public void InitializeColor()
        {
            // Only the keyboard button uses a vertical gradient. Its two colors come from keys
            // formed by appending "1" and "2" to the fill and stroke key names, and it gets no
            // label color here.
            this.keyboardButton.buttonBody.Background = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "2"));
            this.keyboardButton.buttonBody.BorderBrush = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "2"));
            // Each of the other four buttons takes three solid colors from the COMMON section:
            // fill for the body, stroke for the border and text for the label.
            this.customButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_FILL));
            this.customButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_STROKE));
            this.customButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_TEXT));
            this.startupButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_FILL));
            this.startupButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_STROKE));
            this.startupButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_TEXT));
            this.settingButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_FILL));
            this.settingButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_STROKE));
            this.settingButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_TEXT));
            this.closeButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_FILL));
            this.closeButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_STROKE));
            this.closeButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_TEXT));     
        }
        
        /// <summary>
        /// 文字を初期化
        /// </summary>
        public void InitializeString()
        {
            // Labels come from App's localized strings under the COMMON section, so their text
            // follows whatever strings App supplies rather than the XAML.
            this.customButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_CUSTOM_BUTTON);
            this.startupButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_STARTUP_BUTTON);
            this.settingButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_SETTING_BUTTON);
            this.closeButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_CLOSE_BUTTON);
        }

        /// <summary>
        /// 画像を初期化
        /// </summary>
        public void InitializeImage()
        {
            // The icon setting in the keyboard section is read from the option INI file and
            // resolved to an absolute path.
            string sStartupFile = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_ICON));

            // When no icon is configured, the image is taken from the keyboard section's path
            // value through GetIconImage instead of loading a bitmap file.
            if (sStartupFile == "")
            {
                this.keyboardButton.buttonImage.Source = App.GetIconImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_PATH)));
            }
            else
            {
                // A configured icon path is loaded as a bitmap image.
                this.keyboardButton.buttonImage.Source = App.GetBitmapImage(sStartupFile);
            }
        }

        /// <summary>
        /// 移動演出を初期化
        /// </summary>
        public void InitializeTransform()
        {
            // Each transform scales by 1.1 about a fixed center: 40,80 for the keyboard button and
            // 100,80 for the others. For center 100,80, a point at x = 0 moves to 100 + 1.1 × (0 −
            // 100) = −10, so the button grows 10% outward from that point.
            this.keyboardButton.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 80);
            this.keyboardButton.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 80);
            // The same two keys are set in each button's own Resources, so lookups by these keys
            // inside a button find that button's own transform instance. Focus and mouse-over get
            // equal but separate objects.
            this.customButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.customButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.startupButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.startupButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.settingButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.settingButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.closeButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
            this.closeButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 80);
        }

        /// <summary>
        /// キーボード押下イベント
        /// </summary>
        public event RoutedEventHandler OnKeyboardButtonPush;
        /// <summary>
        /// キーボード押下イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyboardButton_Push(object sender, RoutedEventArgs e)
        {
            // Forwards the keyboard push unchanged; the sender passed on is the one this handler
            // received, not this control.
            OnKeyboardButtonPush(sender, e);
        }

        /// <summary>
        /// カスタム押下イベント
        /// </summary>
        public event RoutedEventHandler OnCustomButtonPush;
        /// <summary>
        /// カスタム押下イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_Push(object sender, RoutedEventArgs e)
        {
            // Forwards the custom button push with its original sender and arguments.
            OnCustomButtonPush(sender, e);
        }

        /// <summary>
        /// スタートアップ押下イベント
        /// </summary>
        public event RoutedEventHandler OnStartupButtonPush;
        /// <summary>
        /// スタートアップ押下イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartupButton_Push(object sender, RoutedEventArgs e)
        {
            // Forwards the startup button push; this control does not start anything itself.
            OnStartupButtonPush(sender, e);
        }

        /// <summary>
        /// 設定押下イベント
        /// </summary>
        public event RoutedEventHandler OnSettingButtonPush;
        /// <summary>
        /// 設定押下イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingButton_Push(object sender, RoutedEventArgs e)
        {
            // Forwards the setting button push to subscribers.
            OnSettingButtonPush(sender, e);
        }

        /// <summary>
        /// 終了押下イベント
        /// </summary>
        public event RoutedEventHandler OnCloseButtonPush;
        /// <summary>
        /// 終了押下イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Push(object sender, RoutedEventArgs e)
        {
            // Forwards the close button push; this control does not close anything on its own.
            OnCloseButtonPush(sender, e);
        }
    }
}
