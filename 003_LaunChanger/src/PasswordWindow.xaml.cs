/*
 * Shows a password prompt that covers and follows its owner window, checks the typed text against
 * an encrypted password stored in the option ini file and reports the outcome through
 * WindowResult. The constructor picks the title, stored creation date and expiry setting by
 * PasswordType and may show an expiry notice. On load the window is made topmost, its system menu
 * is disabled and a message hook is installed that swallows title-bar close commands and tablet
 * flick messages. OK decrypts and compares the stored password and offers a retry on mismatch,
 * while Cancel reports false; both close the window and may stop the software keyboard depending
 * on the type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using LaunChanger.Properties;

using ApplicationCommon;

namespace LaunChanger
{
    /// <summary>
    /// PasswordWindow.xaml の相互作用ロジック
    /// </summary>
	public partial class PasswordWindow : Window
    {
        //==========================================================================
        //
        //		Constants
        //
        //==========================================================================

        #region Constants

        /// <summary>
        /// Xボタン消去メッセージ
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// キーメッセージ取得
        /// </summary>
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// 取得するメッセージ
        /// </summary>
        private const int VK_F4 = 0x0073;

        /// <summary>
        /// タイトルバーメッセージ
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// タイトルバー操作排除
        /// </summary>
        private const long SC_CLOSE = 0xF060L;

        /// <summary>
        /// Tablet PC attentionmessage base.
        /// </summary>
        private const int WM_TABLET_DEFBASE = 0x02C0;

        /// <summary>
        /// WM_TABLET_FLICKMessage.
        /// </summary>
        private const int WM_TABLET_FLICK = WM_TABLET_DEFBASE + 0x000B;

        /// <summary>
        /// WM_TABLET_QUERYSYSTEMGESTURESTATUSMessage.
        /// </summary>
        private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = WM_TABLET_DEFBASE + 0x000C;

        #endregion

        #region Enums

        /// <summary>
        /// パスワードウィンドウでのパスワードの種別
        /// </summary>
        public enum PasswordType
        {
            /// <summary>
            /// モードを切り替えるためのパスワード
            /// </summary>
            PASSWORD_MODE_CHANGE,
            
            /// <summary>
            /// 通常ページを切り替えるため（保守用）のパスワード
            /// </summary>
            PASSWORD_NORMAL_PAGE_CHANGE,
            
            /// <summary>
            /// カスタムページを切り替えるパスワード
            /// </summary>
            PASSWORD_CUSTOM_PAGE_CHANGE,
        }

        #endregion

        //==========================================================================
        //
        //		Variables
        //
        //==========================================================================

        #region Variables

        /// <summary>
        /// パスワードウィンドウ結果を格納するプライベート変数
        /// </summary>
        private bool _windowResult;

        /// <summary>
        /// パスワードの種別を格納するプライベート変数
        /// </summary>
        private PasswordType _type;

        /// <summary>
        /// メッセージボックスが表示中かどうかを格納する変数
        /// </summary>
        private bool _showMessageBox;

        #endregion

        //==========================================================================
        //
        //		Properties
        //
        //==========================================================================

        #region Properties

        /// <summary>
        /// パスワードの認証結果を返すパブリックプロパティ
        /// </summary>
        public bool WindowResult
        {
            // It is set just before each Close call: true only after a matching password, false
            // after a cancel or a declined retry.
            get { return this._windowResult; }
        }

        #endregion

        //==========================================================================
        //
        //		Constructors
        //
        //==========================================================================

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="window">ウィンドウを呼び出したウィンドウ</param>
		/// <param name="type">開くウィンドウのモード</param>
        public PasswordWindow(Window window, PasswordType type)
		{
            // _type must be set first, since the title, the stored date and the later password
            // lookup all branch on it.
            this._type = type;

			//初期化
            InitializeComponent();

            //Ownerを設定
            this.Owner = window;

            //色・文字の初期化
            this.InitializeColor();
            // The named XAML elements used by these initialisers exist only after
            // InitializeComponent has run.
            this.InitializeString();
            this.InitializeImage();
            this.InitializeTransform();

            //ウィンドウタイトルとパスワード期限の取得
            Boolean passwordDurationUse = false;
            DateTime expirationDate;
            // If the stored date is missing or unparsable, the later TryParse resets
            // expirationDate to DateTime.MinValue, so this first value only survives when neither
            // case below runs.
            DateTime.TryParse("1999/01/01", out expirationDate);
            switch (this._type)
            {
                case PasswordType.PASSWORD_MODE_CHANGE:
                    titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE);
                    //パスワード使用期限を取得
                    passwordDurationUse = PasswordSecurity.GetDuration(PasswordSecurity.PasswordType.PASSWORD_MODE_CHANGE);
                    //作成日を取得
                    DateTime.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_DATE), out expirationDate);
                    break;
                case PasswordType.PASSWORD_NORMAL_PAGE_CHANGE:
                // Normal and custom page passwords share the page-password title, expiry setting
                // and stored date.
                case PasswordType.PASSWORD_CUSTOM_PAGE_CHANGE:
                    titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE);
                    //パスワード使用期限を取得
                    passwordDurationUse = PasswordSecurity.GetDuration(PasswordSecurity.PasswordType.PASSWORD_PAGE_CHANGE);
                    //作成日を取得
                    DateTime.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_DATE), out expirationDate);
                    break;
            }

            //パスワード期限の確認
            if (passwordDurationUse)
            {
                // This may fill and reveal messageTextBlock with an expired or soon-to-expire
                // notice; without expiry in use the text block stays as the XAML defines it.
                this.CheckPasswordExpiration(expirationDate);
            }

            //フォーカスを設定
            passwordBox.Focus();

            //イベントの登録
            this.Loaded += new RoutedEventHandler(PasswordWindow_Loaded);
            // The handle-based setup waits for Loaded because the native window handle it needs is
            // available there, not here.
            this.StateChanged += new EventHandler(PasswordWindow_StateChanged);
		}

        //==========================================================================
        //
        //		Methods
        //
        //==========================================================================

		/// <summary>
		/// パスワードウィンドウの色を取得・設定します。
		/// </summary>
        public void InitializeColor()
        {
            //背景
            this.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_POPUP_BACKGROUND));
            baseRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_BACK_FILL));
            baseRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_BACK_STROKE));

            //文字
            titleLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_TITLE_TEXT));
            messageTextBlock.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_MESSAGE_TEXT));

            //キーボードボタン
            keyboardButton.buttonBody.Background = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + 2));
            // The keys formed with 1 and 2 appended give the two colours of a vertical gradient
            // for the keyboard button's fill and its border.
            keyboardButton.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + 2));

            //OKボタン
            okButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_FILL));
            okButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_STROKE));
            okButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_TEXT));

            //キャンセルボタン
            cancelButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_FILL));
            cancelButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE));
            cancelButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT));
        }

        /// <summary>
        /// パスワードウィンドウの文字列を取得・設定します。
        /// </summary>
        public void InitializeString()
        {
            this.Title = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_WINDOW_TITLE);
            okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_OK_BUTTON);
            cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_CANCEL_BUTTON);
        }

        /// <summary>
        /// キーボードボタンの画像を設定します。
        /// </summary>
        public void InitializeImage()
        {
            string iconPath = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_ICON));
            // An empty icon setting makes the button show the icon taken from the configured
            // keyboard program's path, via GetIconImage.
            if (iconPath == "")
            {
                //アイコン未指定の場合は実行ファイルのアイコンを使用
                keyboardButton.buttonImage.Source = App.GetIconImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_PATH)));
            }
            else
            {
                keyboardButton.buttonImage.Source = App.GetBitmapImage(iconPath);
            }
        }

        /// <summary>
        /// ボタンの拡大表示を設定します。
        /// </summary>
        public void InitializeTransform()
        {
            // This replaces the focus and hover transforms in each button's resources with a 10%
            // enlargement about the given centre point, (40,40) for the keyboard button and
            // (100,40) for OK and Cancel.
            keyboardButton.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            keyboardButton.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            okButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            okButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            cancelButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            cancelButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
        }

        /// <summary>
        /// パスワードの期限を確認し、メッセージを表示します。
        /// </summary>
        /// <param name="expirationDate">パスワードの作成日</param>
        private void CheckPasswordExpiration(DateTime expirationDate)
        {
            //使用期限
            double duration = 0;
            // A missing or non-numeric setting leaves duration at 0, and the same holds for the
            // notice period read below.
            double.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_SECURITY, IniFileResource.INI_KEY_DURATION), out duration);
            //事前通知期間
            double oldDuration = 0;
            double.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_SECURITY, IniFileResource.INI_KEY_OLD_DURATION), out oldDuration);

            // Worked example: created on day 0 with duration 90 and notice period 7, a today of
            // day 91 or later counts as expired, days 83 through 90 meet the second test and show
            // the warning, and earlier days show nothing.
            if (expirationDate.AddDays(duration) < DateTime.Today)
            {
                //期限切れ
                messageTextBlock.Visibility = Visibility.Visible;
                string expirationMessage1 = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_EXPIRATION_MESSAGE + "1");
                string expirationMessage2 = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_EXPIRATION_MESSAGE + "2");
                string changeMessage = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_CHANGE_MESSAGE);
                // The duration in days is inserted between the two localized pieces, so a duration
                // of 90 prints as 90 between them.
                messageTextBlock.Inlines.Add(expirationMessage1 + duration.ToString() + expirationMessage2);
                // The LineBreak puts the follow-up instruction on its own line.
                messageTextBlock.Inlines.Add(new LineBreak());
                messageTextBlock.Inlines.Add(changeMessage);
            }
            else if (expirationDate.AddDays(duration - oldDuration) <= DateTime.Today)
            {
                //日付の警告
                messageTextBlock.Visibility = Visibility.Visible;
                // Reached only when not yet expired but within oldDuration days of the end, so the
                // expired notice and this warning never appear together.
                string warningMessage = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_DATE_WARNING_MESSAGE);
                string resettingMessage = App.GetLocalizeString(IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_RESETTING_MESSAGE);
                messageTextBlock.Inlines.Add(warningMessage);
                messageTextBlock.Inlines.Add(new LineBreak());
                messageTextBlock.Inlines.Add(resettingMessage);
            }
        }

        //==========================================================================
        //
        //		Events
        //
        //==========================================================================

        /// <summary>
        /// ウィンドウ読み込み時の処理
        /// </summary>
        private void PasswordWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // DisableSystemMenu and SetTopMost act on this native handle directly.
            IntPtr handle = new WindowInteropHelper(this).Handle;
            WindowUtility.DisableSystemMenu(handle);
            WindowUtility.SetTopMost(handle);

            //メッセージフックを登録
            HwndSource source = HwndSource.FromHwnd(handle);
            // WndProc sees each message for this window before WPF's own handling, and messages it
            // marks handled go no further.
            source.AddHook(new HwndSourceHook(WndProc));

            //Ownerと同じ位置・サイズにする
            if (this.Owner != null)
            {
                this.Left = this.Owner.Left;
                this.Top = this.Owner.Top;
                this.Width = this.Owner.Width;
                this.Height = this.Owner.Height;
            }
            // Copying the owner's bounds first places the window over the owner before it is
            // maximized.
            this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// ウィンドウ状態変更時の処理
        /// </summary>
        private void PasswordWindow_StateChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // This keeps the owner in step, e.g. minimizing this window minimizes the owner
                // too.
                this.Owner.WindowState = this.WindowState;
            }
        }

        /// <summary>
        /// ウィンドウメッセージの処理
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            //タイトルバーからの閉じる操作を無効化
            if (msg == WM_SYSCOMMAND && (wParam.ToInt64() & 0xFFF0L) == SC_CLOSE)
            {
                // The low four bits of wParam are used by the system, so they are masked off
                // before comparing with SC_CLOSE; marking it handled stops the title-bar close and
                // the Alt+F4 path.
                handled = true;
            }

            //フリック・ジェスチャーを無効化
            if (msg == WM_TABLET_FLICK || msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS)
            {
                // Marking these tablet messages handled skips WPF's own processing of flicks and
                // gesture-status queries for this window.
                handled = true;
            }

            // The return value is used as the message result only when handled is true.
            return IntPtr.Zero;
        }

        /// <summary>
        /// キーボードボタン押下時の処理
        /// </summary>
        private void KeyboardButton_Push(object sender, RoutedEventArgs e)
        {
            // Focus goes back to the password box so the keyboard's input lands there.
            App.StartSoftwareKeyboard(this);
            passwordBox.Focus();
        }

        /// <summary>
        /// OKボタン押下時の処理
        /// </summary>
        private void OkButton_Push(object sender, RoutedEventArgs e)
        {
            // While the mismatch message box is open, further presses are swallowed; the flag is
            // cleared on both ways out of that box.
            if (this._showMessageBox)
            {
                e.Handled = true;
                return;
            }

            if (!this.CheckPassword())
            {
                //パスワード不一致
                this._showMessageBox = true;
                // Disabling the box keeps input out of it until the user answers the message.
                passwordBox.IsEnabled = false;
                // Yes means retry: the window stays open with the old entry selected, so typing
                // replaces it.
                if (App.ShowMessageBox(this,
                        App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_ERROR_TITLE),
                        App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_PASSWORD_INCORRECT_MESSAGE) + " " + App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_RETRY_PASSWORD_MESSAGE),
                        App.ButtonType.YES_NO, App.IconType.ERROR, false) == App.ResultType.YES)
                {
                    //再入力
                    passwordBox.IsEnabled = true;
                    this._showMessageBox = false;
                    passwordBox.Focus();
                    passwordBox.SelectAll();
                    return;
                }

                // Choosing No reports failure and falls through to close the window.
                passwordBox.IsEnabled = true;
                this._showMessageBox = false;
                this._windowResult = false;
                // On failure or cancel the software keyboard is left running only for the
                // custom-page type; on success it is stopped only for the normal-page type.
                if (this._type != PasswordType.PASSWORD_CUSTOM_PAGE_CHANGE)
                {
                    App.StopSoftwareKeyboard();
                }
            }
            else
            {
                //パスワード一致
                this._windowResult = true;
                if (this._type == PasswordType.PASSWORD_NORMAL_PAGE_CHANGE)
                {
                    App.StopSoftwareKeyboard();
                }
            }

            // Reached after a match or after a declined retry.
            this.Close();
        }

        /// <summary>
        /// キャンセルボタン押下時の処理
        /// </summary>
        private void CancelButton_Push(object sender, RoutedEventArgs e)
        {
            if (this._showMessageBox)
            {
                e.Handled = true;
                return;
            }

            // Same keyboard rule as a failed OK.
            if (this._type != PasswordType.PASSWORD_CUSTOM_PAGE_CHANGE)
            {
                App.StopSoftwareKeyboard();
            }

            this._windowResult = false;
            this.Close();
        }

        //==========================================================================
        //
        //		Private Methods
        //
        //==========================================================================

        /// <summary>
        /// 設定ファイルから暗号化されたパスワードを読み込みます。
        /// </summary>
        /// <param name="password">読み込んだパスワード</param>
        /// <returns>読み込みに成功した場合true</returns>
        private bool LoadPassword(out string password)
        {
            // password is assigned before anything can fail, so it is empty when the lookup throws
            // or the type is unknown.
            password = "";
            try
            {
                switch (this._type)
                {
                    case PasswordType.PASSWORD_MODE_CHANGE:
                        password = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_PASSWORD_MASK);
                        break;
                    case PasswordType.PASSWORD_NORMAL_PAGE_CHANGE:
                    case PasswordType.PASSWORD_CUSTOM_PAGE_CHANGE:
                        password = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_PASSWORD_MASK);
                        break;
                    // Only reachable with a PasswordType value outside the three declared members.
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                // Any failure reading the ini file is reported as false rather than thrown.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力されたパスワードを確認します。
        /// </summary>
        /// <returns>パスワードが一致した場合true</returns>
        private bool CheckPassword()
        {
            string encryptedPassword = null;
            if (!this.LoadPassword(out encryptedPassword))
            {
                return false;
            }

            // An empty stored value is rejected before decryption, so with no saved password no
            // entry is accepted.
            if (encryptedPassword == "")
            {
                return false;
            }

            // Decryption uses PasswordSecurity.ENCRYPT_PASSWORD as its key; the result must equal
            // the typed text exactly, case included.
            string password = PasswordString.DecryptString(encryptedPassword, PasswordSecurity.ENCRYPT_PASSWORD);
            return passwordBox.Password == password;
        }
    }
}
