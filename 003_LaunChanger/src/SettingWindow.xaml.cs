/*
 * Settings window, opened maximised over the given rectangle, that shows one setting panel at a
 * time in settingContent, chosen through three menu buttons. ShowMenu is the single switch point.
 * It first asks the current panel to Save and replaces the panel only if Save returns true, then
 * recolours the menu buttons so that only the chosen one uses select colours.
 * SaveWindowInformation exposes the same Save gate to callers that switch screens. Password panels
 * send their delete button here, and the deletion happens only after a confirmation window closes
 * with a positive result.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// 設定画面（モード切替パスワード・ページ切替パスワード・ランチャーのページ数）
    /// </summary>
    public partial class SettingWindow : CommonWindow
    {
        /// <summary>
        /// 設定メニュー
        /// </summary>
        public enum SelectMenuType
        {
            MODE_PASSWORD,
            PAGE_PASSWORD,
            LAUNCHER_PAGE_NUMBER
        }

        /// <summary>
        /// 表示中の設定
        /// </summary>
        private SettingControl _settingControl;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rect">画面位置</param>
        /// <param name="menuType">最初に開くメニュー</param>
        public SettingWindow(Rectangle rect, SelectMenuType menuType) : base(rect, WindowState.Maximized)
        {
            // The named children used by every step below exist only after this call.
            InitializeComponent();
            InitializeColor();
            InitializeString();

            _windowType = WindowType.SHELL_SETTING_WINDOW;

            modeControl.OnKeyboardButtonPush += ModeControl_OnKeyboardButtonPush;
            modeControl.OnCustomButtonPush += ModeControl_OnCustomButtonPush;
            modeControl.OnStartupButtonPush += ModeControl_OnStartupButtonPush;
            modeControl.OnSettingButtonPush += ModeControl_OnSettingButtonPush;
            modeControl.OnCloseButtonPush += ModeControl_OnCloseButtonPush;

            // On this first call there is no panel yet, so no Save check runs.
            ShowMenu(menuType);
        }

        /// <summary>
        /// 色の設定
        /// </summary>
        public void InitializeColor()
        {
            Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND));
            // Each brush is a symmetric horizontal gradient, key1 → key2 → key1. The integer is
            // appended as text, so INI_KEY_HEADER_FILL + 1 reads the key ending in "1".
            headerRectangle.Fill = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + 2),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + 1));
            headerRectangle.Stroke = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + 2),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + 1));

            // 設定ボタンは選択色
            modeControl.settingButtonControl.buttonBody.Background = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_FILL));
            modeControl.settingButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_STROKE));
            modeControl.settingButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_TEXT));
        }

        /// <summary>
        /// 文字列の設定
        /// </summary>
        public void InitializeString()
        {
            Title = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_WINDOW_TITLE);
            modePasswordMenuButton.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_MODE_CHANGE_PASSWORD_MENU);
            pagePasswordMenuButton.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_PAGE_CHANGE_PASSWORD_MENU);
            pageNumberMenuButton.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LAUNCHER_PAGE_NUMBER_MENU);
        }

        /// <summary>
        /// メニューを切り替える。表示中の設定に変更があれば保存を確認し、キャンセルされたら切り替えない。
        /// </summary>
        private void ShowMenu(SelectMenuType menuType)
        {
            // _settingControl is null only before the first call. When Save returns false, the
            // current panel and the menu colours are left unchanged.
            if (_settingControl != null && !_settingControl.Save())
            {
                return;
            }

            // Both password menus use the same panel type with a different password kind. Any
            // other value gets the page-number panel. A new panel is built on every call, so
            // pressing the menu that is already shown saves it and rebuilds it.
            switch (menuType)
            {
                case SelectMenuType.MODE_PASSWORD:
                    _settingControl = CreatePasswordSettingControl(PasswordSecurity.PasswordType.PASSWORD_MODE_CHANGE);
                    break;
                case SelectMenuType.PAGE_PASSWORD:
                    _settingControl = CreatePasswordSettingControl(PasswordSecurity.PasswordType.PASSWORD_PAGE_CHANGE);
                    break;
                default:
                    _settingControl = new PageNumberSettingControl();
                    break;
            }
            settingContent.Content = _settingControl;

            // Each of the three defined menu values matches exactly one button, so one menu shows
            // as selected.
            SetMenuColor(modePasswordMenuButton, menuType == SelectMenuType.MODE_PASSWORD);
            SetMenuColor(pagePasswordMenuButton, menuType == SelectMenuType.PAGE_PASSWORD);
            SetMenuColor(pageNumberMenuButton, menuType == SelectMenuType.LAUNCHER_PAGE_NUMBER);
        }

        private PasswordSettingControl CreatePasswordSettingControl(PasswordSecurity.PasswordType type)
        {
            // Subscribing here means every password panel this window creates routes its delete
            // button through the confirmation step.
            PasswordSettingControl control = new PasswordSettingControl(type);
            control.OnDeletePasswordButtonPush += PasswordSettingControl_OnDeletePasswordButtonPush;
            return control;
        }

        /// <summary>
        /// メニューボタンの色（選択中は選択色）
        /// </summary>
        private static void SetMenuColor(RectangleButtonControl button, bool isSelect)
        {
            string section = IniFileResource.INI_SECTION_SETTING;
            // Selected and unselected buttons read the same keys in the SETTING section, differing
            // only in select versus normal colour.
            button.buttonBody.Background = new SolidColorBrush(isSelect ? App.GetSelectColor(section, ColorResource.INI_KEY_MENU_BUTTON_FILL) : App.GetNormalColor(section, ColorResource.INI_KEY_MENU_BUTTON_FILL));
            button.buttonBody.BorderBrush = new SolidColorBrush(isSelect ? App.GetSelectColor(section, ColorResource.INI_KEY_MENU_BUTTON_STROKE) : App.GetNormalColor(section, ColorResource.INI_KEY_MENU_BUTTON_STROKE));
            button.buttonLabel.Foreground = new SolidColorBrush(isSelect ? App.GetSelectColor(section, ColorResource.INI_KEY_MENU_BUTTON_TEXT) : App.GetNormalColor(section, ColorResource.INI_KEY_MENU_BUTTON_TEXT));
        }

        private void ModePasswordMenu_Push(object sender, RoutedEventArgs e)
        {
            ShowMenu(SelectMenuType.MODE_PASSWORD);
        }

        private void PagePasswordMenu_Push(object sender, RoutedEventArgs e)
        {
            ShowMenu(SelectMenuType.PAGE_PASSWORD);
        }

        private void PageNumberMenu_Push(object sender, RoutedEventArgs e)
        {
            ShowMenu(SelectMenuType.LAUNCHER_PAGE_NUMBER);
        }

        /// <summary>
        /// パスワード削除ボタン：現在のパスワードを確認してから削除する（sender はパスワードの種類）
        /// </summary>
        private void PasswordSettingControl_OnDeletePasswordButtonPush(object sender, RoutedEventArgs e)
        {
            // The handler is attached only to password panels, so the current panel is cast and
            // captured before the confirmation opens.
            PasswordSettingControl control = (PasswordSettingControl)_settingControl;
            DeletePasswordWindow window = new DeletePasswordWindow(this, (PasswordSecurity.PasswordType)sender);
            // Show is not modal, so this method returns before the user answers. Deletion runs
            // from Closed, and only when WindowResult is true.
            window.Closed += (s, args) =>
            {
                if (window.WindowResult)
                {
                    control.DeleteCurrentPassword();
                }
            };
            window.Show();
        }

        /// <summary>
        /// 画面を切り替える前に、表示中の設定を保存する（キャンセルされたら切り替えない）
        /// </summary>
        public override bool SaveWindowInformation()
        {
            // _settingControl is non-null once the constructor has run, because the first ShowMenu
            // call always assigns a panel.
            return _settingControl.Save();
        }
    }
}
