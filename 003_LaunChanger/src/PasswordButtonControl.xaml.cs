/*
 * PushButtonControl that holds a page-lock on/off flag and shows the matching lock or unlock
 * image. Its fill and stroke come from the CUSTOM colour section.
 */
using System.Windows.Media;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// ページロックの ON/OFF を表示するボタン（[ICON] LockButton / UnlockButton の画像）
    /// </summary>
    public partial class PasswordButtonControl : PushButtonControl
    {
        private bool _passwordOn;

        public PasswordButtonControl()
        {
            InitializeComponent();
            passwordButton.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_PASSWORD_BUTTON_FILL));
            passwordButton.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_PASSWORD_BUTTON_STROKE));
            // The button starts in the off state, showing the unlock image until SetOnOff(true) is
            // called.
            SetOnOff(false);
        }

        /// <summary>
        /// ページロックが ON か
        /// </summary>
        public bool PasswordOn
        {
            // Read-only from outside; only SetOnOff changes the flag.
            get { return _passwordOn; }
        }

        /// <summary>
        /// ページロックの ON/OFF を設定し、画像を切り替える
        /// </summary>
        public void SetOnOff(bool isOn)
        {
            _passwordOn = isOn;
            // The image path is read from the option ini on every call and resolved with
            // GetAbsolutePath.
            buttonImage.Source = App.GetBitmapImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_ICON, isOn ? IniFileResource.INI_KEY_LOCK_BUTTON : IniFileResource.INI_KEY_UNLOCK_BUTTON)));
        }
    }
}
