/*
 * Shows a full-screen password prompt over an owner window and records in WindowResult whether the
 * typed password matched the stored one for the given password type. The constructor stores the
 * type first, then builds colours, texts, the keyboard icon and hover transforms from INI
 * settings. For page changes it also checks the page files and may show an extra message. On
 * Loaded the window strips its system menu, stays topmost, hooks its message loop to block close
 * commands and flick gestures, and maximizes over the owner. The OK button decrypts the stored
 * password and compares it with the input; the caller reads WindowResult after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using LaunChanger.Properties;
using ApplicationCommon;
using PasswordType = LaunChanger.PasswordSecurity.PasswordType;

namespace LaunChanger
{
    /// <summary>
    /// DeletePasswordWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DeletePasswordWindow : Window
    {
        #region Private Constants
        /// <summary>
        /// Win32 message and command codes; WndProc compares incoming messages against
        /// WM_SYSCOMMAND with SC_CLOSE and against the two tablet messages below.
        /// </summary>
        private const Int32 WM_CLOSE = 0x10;
        private const Int32 WM_SYSKEYDOWN = 0x0104;
        private const int VK_F4 = 0x73;
        private const int WM_SYSCOMMAND = 0x0112;
        private const Int64 SC_CLOSE = 0xF060L;
        /// <summary>
        /// The tablet messages are defined as offsets from the tablet base message, so
        /// WM_TABLET_FLICK is 0x02C0 + 11 = 0x02CB.
        /// </summary>
        private const int WM_TABLET_DEFBASE = 0x02C0;
        private const int WM_TABLET_FLICK = WM_TABLET_DEFBASE + 11;
        private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = WM_TABLET_DEFBASE + 12;
        #endregion

        #region Private Members
        /// <summary>
        /// Starts as false and becomes true only when OkButton_Push finds a matching password, so
        /// closing by Cancel or by refusing a retry leaves it false.
        /// </summary>
        private Boolean _windowResult;
        /// <summary>
        /// Chooses the title text in InitializeString, whether CheckUsePagePassword runs, and which
        /// INI section LoadPassword reads.
        /// </summary>
        private PasswordSecurity.PasswordType _type;
        #endregion

        #region Public Properties
        /// <summary>
        /// ウィンドウの戻り値を取得します。
        /// </summary>
        public Boolean WindowResult
        {
            // Meaningful only after the window has closed through one of the button handlers.
            get { return _windowResult; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// DeletePasswordWindowクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="window">パスワード入力ウィンドウから呼び出されたウィンドウを指定します。</param>
        /// <param name="type">パスワードタイプを指定します。</param>
        public DeletePasswordWindow(Window window, PasswordType type)
        {
            // Must be set before InitializeString and CheckUsePagePassword run, because both
            // branch on it.
            _type = type;

            InitializeComponent();
            // Owner is used later by the Loaded handler to copy its bounds and by StateChanged to
            // mirror the window state.
            Owner = window;
            InitializeColor();
            InitializeString();
            InitializeImage();
            InitializeTransform();

            passwordBox.Focus();
            // Only page-change prompts look for page files that are themselves password protected.
            if (_type == PasswordType.PASSWORD_PAGE_CHANGE)
            {
                CheckUsePagePassword();
            }

            // The window handle needed for the message hook does not exist yet in the constructor,
            // so that work waits for Loaded.
            Loaded += new RoutedEventHandler(DeletePasswordWindow_Loaded);
            StateChanged += new EventHandler(DeletePasswordWindow_StateChanged);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 色初期化処理を行います。
        /// </summary>
        public void InitializeColor()
        {
            // Each brush is read with App.GetNormalColor from a section and key pair, either the
            // shared common section or this window's own section.
            Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_POPUP_BACKGROUND));
            baseRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_BACK_FILL));
            baseRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_BACK_STROKE));

            titleLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_TITLE_TEXT));

            messageTextBlock.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_MESSAGE_TEXT));

            // The keyboard button uses a vertical gradient whose two stops come from the same key
            // with "1" and "2" appended.
            keyboardButton.buttonBody.Background = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "2"));
            keyboardButton.buttonBody.BorderBrush = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "2"));

            okButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_FILL));
            okButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_STROKE));
            okButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_TEXT));

            cancelButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_FILL));
            cancelButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE));
            cancelButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT));
        }

        /// <summary>
        /// テキスト初期化処理を行います。
        /// </summary>
        public void InitializeString()
        {
            Title = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_WINDOW_TITLE);

            // Types other than mode change and page change keep whatever title text the XAML
            // supplies.
            switch (_type)
            {
                //------------------------------------
                // モード単位確認
                //------------------------------------
                case PasswordType.PASSWORD_MODE_CHANGE:
                titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE);
                    break;

                //------------------------------------
                // ページ切り替え処理
                //------------------------------------
                case PasswordType.PASSWORD_PAGE_CHANGE:
                titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE);
                    break;
            }

            okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_OK_BUTTON);
            cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_CANCEL_BUTTON);
        }

        /// <summary>
        /// 画像初期化処理を行います。
        /// </summary>
        public void InitializeImage()
        {
            String path = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_ICON));
            // An empty icon setting falls back to the icon embedded in the keyboard program named
            // by the path key, read with GetIconImage instead of GetBitmapImage.
            if (path == "")
            {
                // カスタムアイコンが読み込めなければ、実行ファイルからアイコン画像の取得を行う
                path = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_PATH));
                keyboardButton.buttonImage.Source = App.GetIconImage(path);
            }
            else
            {
                // カスタムアイコンが読み込めたら、カスタムアイコンを設定する
                keyboardButton.buttonImage.Source = App.GetBitmapImage(path);
            }
        }

        /// <summary>
        /// アニメーション初期化処理を行います。
        /// </summary>
        public void InitializeTransform()
        {
            // Replaces the resources under these two keys on each button with a 10% enlargement,
            // centred at (40, 40) for the keyboard button and at (100, 40) for the OK and Cancel
            // buttons.
            keyboardButton.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            keyboardButton.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);

            okButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            okButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);

            cancelButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            cancelButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
        }

        /// <summary>
        /// ページ変更パスワードの使用確認をします。
        /// </summary>
        public void CheckUsePagePassword()
        {
            // The loop scans page files 1 to 7 and stops at the first one whose common section
            // sets the password key to true.
            Boolean flag = false;

            for (Int32 i = 0; i < 7; i++)
            {
                // The path joins the INI directory, the page file name, the page number and the
                // extension; for i = 2 this is page file 3.
                String path = App.IniFileDirectory + IniFileResource.INI_FILE_NAME_PAGE + Convert.ToString(i + 1) + IniFileResource.INI_FILE_EXTENSION;
                // TryParse writes false whenever the value is missing or not a boolean, so each
                // pass overwrites the flag rather than accumulating it.
                Boolean.TryParse(IniFileUtility.GetStringFromIniFile(path, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_PASSWORD), out flag);
                if (flag == true) break;
            }

            // The flag is true only if the loop broke early; if none of the seven files parses as
            // true, the message is left as it is.
            if (flag)
            {
                messageTextBlock.Visibility = Visibility.Visible;
                messageTextBlock.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_PAGE_MESSAGE);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// パスワード遷移ウィンドウロード処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生元を指定します。</param>
        /// <param name="e">イベントのデータを指定します。</param>
        private void DeletePasswordWindow_Loaded(Object sender, RoutedEventArgs e)
        {
            // The handle is valid only once the window has been created, which is why this runs in
            // Loaded and not in the constructor.
            IntPtr handle = new WindowInteropHelper(this).Handle;
            WindowUtility.DisableSystemMenu(handle);
            WindowUtility.SetTopMost(handle);

            HwndSource hwndSource = HwndSource.FromHwnd(handle);
            // Adding the hook routes every message for this window through WndProc before WPF's
            // own handling.
            hwndSource.AddHook(new HwndSourceHook(WndProc));

            // Moving and sizing the window onto the owner before maximizing makes the maximized
            // window cover the owner's screen; without an owner it maximizes wherever WPF first
            // placed it.
            if (Owner != null)
            {
                Left = Owner.Left;
                Top = Owner.Top;
                Width = Owner.Width;
                Height = Owner.Height;
            }
            WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// 親ウィンドウステートの変化時に伴うパスワード遷移ウィンドウステートの変化処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生元を指定します。</param>
        /// <param name="e">イベントのデータを指定します。</param>
        private void DeletePasswordWindow_StateChanged(Object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // Mirrors this window's state onto the owner, so minimizing or restoring the
                // prompt does the same to the window beneath it.
                Owner.WindowState = WindowState;
            }
        }

        /// <summary>
        /// パスワード遷移ウィンドウメッセージ処理を行います。
        /// </summary>
        /// <param name="hwnd">ウィンドウのハンドルを指定します。</param>
        /// <param name="msg">ウィンドウプロシージャに渡された値を指定します。</param>
        /// <param name="wParam">ウィンドウプロシージャに渡された値を指定します。</param>
        /// <param name="lParam">ウィンドウプロシージャに渡された値を指定します。</param>
        /// <param name="handled">メッセージの処理を完了したかどうかを表す値を設定します。</param>
        /// <returns></returns>ウィンドウメッセージアダプタポインタ
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The low four bits of a WM_SYSCOMMAND wParam are used internally by the system, so
            // they are masked off before comparing with SC_CLOSE; marking it handled blocks
            // closing from Alt+F4 and the system menu.
            if (msg == WM_SYSCOMMAND &&
                (wParam.ToInt64() & 0xfff0) == SC_CLOSE)
            {
                // アルトF4キーを無効にする
                handled = true;
            }

            // Marking these tablet messages as handled stops the default flick and gesture
            // processing for this window.
            if (msg == WM_TABLET_FLICK
                 || msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS)
            {
                // フリックジェスチャーを無効にする
                handled = true;
            }
            // Returns zero in every case; whether a message was swallowed is signalled only
            // through handled.
            return IntPtr.Zero;
        }

        /// <summary>
        /// ソフトキーボード開始処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生元を指定します。</param>
        /// <param name="e">イベントのデータを指定します。</param>
        private void KeyboardButton_Push(object sender, RoutedEventArgs e)
        {
            // Focus is moved back to the password box so that the on-screen keyboard types into
            // it.
            App.StartSoftwareKeyboard(this);
            passwordBox.Focus();
        }

        /// <summary>
        /// OKボタン押下処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生元を指定します。</param>
        /// <param name="e">イベントのデータを指定します。</param>
        private void OkButton_Push(object sender, RoutedEventArgs e)
        {
            // CheckPassword also returns false when no password is stored or it cannot be read, so
            // these cases take the same retry path as a wrong password.
            if (CheckPassword() == false)
            {
                //パスワードが違う場合の処理
                //[パスワードが違います][もう１度パスワードを入力しますか？]メッセージウィンドウを表示
                //「はい」を選択した場合、TextBoxに再フォーカス
                passwordBox.IsEnabled = false;
                // The password box stays disabled while the message box is open and is enabled
                // again on both answers.
                if (App.ShowMessageBox(this, App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_ERROR_TITLE),
                            (App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_PASSWORD_INCORRECT_MESSAGE) + " " + App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_RETRY_PASSWORD_MESSAGE)),
                            App.ButtonType.YES_NO, App.IconType.ERROR, false) == App.ResultType.YES)
                {
                    passwordBox.IsEnabled = true;
                    passwordBox.Focus();
                    // Selecting all the text lets the next entry replace the wrong password
                    // instead of appending to it.
                    passwordBox.SelectAll();
                }
                else
                {
                    //「いいえ」を選択した場合、ウィンドウを閉じる
                    passwordBox.IsEnabled = true;
                    _windowResult = false;
                    Close();
                }
            }
            else
            {
                //パスワードが合っている場合の処理
                //戻り値にtrueを設定し、ウィンドウを閉じる
                _windowResult = true;
                // Close is called only after WindowResult is set, so the caller reads the final
                // value once the window has closed.
                Close();
            }
        }

        /// <summary>
        /// キャンセルボタン押下処理を行います。
        /// </summary>
        /// <param name="sender">イベントの発生元を指定します。</param>
        /// <param name="e">イベントのデータを指定します。</param>
        private void CancelButton_Push(object sender, RoutedEventArgs e)
        {
            //戻り値にfalseを設定し、ウィンドウを閉じる
            _windowResult = false;
            Close();
        }

        /// <summary>
        /// 暗号化されたパスワードに対応するパスワードを取得します。
        /// </summary>
        /// <param name="password">パスワードを取得する暗号化されたパスワードを指定します。</param>
        /// <returns>処理の実行結果</returns>
        private Boolean LoadPassword(out String password)
        {
            // Starts as empty so that the out value is always assigned, even on the false paths.
            password = "";
            try
            {
                // Both types read the masked password key, from the mode password section or from
                // the page password section of the option INI file.
                switch (_type)
                {
                    //------------------------------------
                    // モード単位確認
                    //------------------------------------
                    case PasswordType.PASSWORD_MODE_CHANGE:
                        password = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_PASSWORD_MASK);
                        break;

                    //------------------------------------
                    // ページ切り替え処理
                    //------------------------------------
                    case PasswordType.PASSWORD_PAGE_CHANGE:
                        password = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_PASSWORD_MASK);
                        break;

                    // Any other type yields false with an empty password, which makes
                    // CheckPassword reject the input.
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                // A failure while reading the INI file is reported as false and not thrown, so the
                // OK button treats it as a wrong password.
                return false;
            }
            return true;
        }

        /// <summary>
        /// パスワードの確認を行います。
        /// </summary>
        /// <returns>処理の実行結果</returns>
        private Boolean CheckPassword()
        {
            // Returns false unless a stored password could be read, is not empty, and after
            // decryption equals the text in the password box exactly.
            String password = null;

            //ファイルからパスワードを取得
            if (LoadPassword(out password) == false)
            {
                return false;
            }

            //パスワードが設定されていない場合
            if (password == "")
            {
                // With no stored password, every input, including an empty one, is rejected.
                return false;
            }

            //パスワードを復号
            String decryptString = PasswordString.DecryptString(password, PasswordSecurity.ENCRYPT_PASSWORD);

            //入力したパスワードと一致するか
            return passwordBox.Password == decryptString;
        }
        #endregion
    }
}
