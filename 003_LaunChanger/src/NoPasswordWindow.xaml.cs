/*
 * Shows a maximized, topmost yes/no dialog over an owner window, with colors and texts looked up
 * by INI section and key through App. The constructor keeps the PasswordType, picks the texts from
 * it, applies the colors and the button scale transforms, and then wires the events. Loaded hooks
 * the Win32 message loop so that close commands from the system menu and tablet flicks are
 * swallowed. After the window closes, the caller reads WindowResult: it is true only when the OK
 * button was pushed, and false for Cancel, a display change or any other close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ApplicationCommon;

using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// NoPasswordWindow.xaml に対するインタラクション ロジック
    /// </summary>
    public partial class NoPasswordWindow : Window
    {
        private const int WM_CLOSE = 0x10;                 // WM_CLOSE
        private const int WM_SYSKEYDOWN = 0x104;           // WM_SYSKEYDOWN

        /// 押された仮想キーが [F4] キーか
        private const int VK_F4 = 0x73;

        /// Windows メッセージが何のメッセージか
        /// (ウィンドウ・メニュー　関連メッセージ)
        private const int WM_SYSCOMMAND = 0x112;

        /// メニュー項目の中で「ウィンドウを閉じる」
        /// (wParamから抽出した押下メニューデータ)
        private const long SC_CLOSE = 0xF060L;

        /// <summary>
        /// Tablet message numbers are offsets from this base, so the flick message is 704 + 11 =
        /// 715 and the gesture status query is 704 + 12 = 716.
        /// </summary>
        private const int WM_TABLET_DEFBASE = 704;   // WM_TABLET_DEFBASE の値 
        private const int WM_TABLET_FLICK = WM_TABLET_DEFBASE + 11;  // WM_TABLET_FLICK のメッセージ
        private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = WM_TABLET_DEFBASE + 12; // WM_TABLET_QUERYSYSTEMGESTURESTATUS のメッセージ

        /// <summary>
        /// Starts as false and becomes true only in OkButton_Push, so any close path other than OK
        /// leaves it false.
        /// </summary>
        bool _windowResult;
        /// <summary>
        /// Chooses which set of title and message strings InitializeString loads.
        /// </summary>
        PasswordType _type;

        public enum PasswordType
        {
            PASSWORD_MODE_CHANGE = 0,
            PASSWORD_PAGE_CHANGE = 1,
        }

        /// <summary>
        /// This is read-only, so the outcome can only be set by the button handlers and the
        /// display-change handler.
        /// </summary>
        public bool WindowResult
        {
            get { return _windowResult; }
        }

        public NoPasswordWindow(Window window, PasswordType type)
        {
            // This must be stored before InitializeString runs, because that method switches on
            // _type.
            _type = type;
            // The named elements used by the three Initialize methods exist only after
            // InitializeComponent.
            InitializeComponent();

            Owner = window;

            //色情報の初期化
            InitializeColor();
            //文字列情報の初期化
            InitializeString();
            //拡大変形情報の初期化
            InitializeTransform();

            this.Loaded += new RoutedEventHandler(NoPasswordWindow_Loaded);
            //こちらが最大化したら親も最大化する
            this.StateChanged += new EventHandler(NoPasswordWindow_StateChanged);
            // SystemEvents is static and holds on to its handlers. Removing the handler on Closed
            // keeps a closed window from being kept alive and from being closed again on a later
            // display change.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            this.Closed += (object sender, EventArgs e) => { Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged; };
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // A change in display settings ends the dialog with a negative answer.
            _windowResult = false;
            Close();
        }

        private void NoPasswordWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists only once the window has been created, so the Win32 setup
            // is done here and not in the constructor.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            //ウィンドウ右端のバツボタンを使用不許可
            WindowUtility.DisableSystemMenu(hWnd);
            //最前面に表示
            WindowUtility.SetTopMost(hWnd); 

            HwndSource source = HwndSource.FromHwnd(hWnd);
            // Every message for this window now passes through WndProc before WPF handles it.
            source.AddHook(new HwndSourceHook(WndProc));

            // Copying the owner's bounds first places the window on the owner's monitor, so
            // maximizing fills that screen. Without an owner it is maximized where it opened.
            if (Owner != null)
            {
                Left = Owner.Left;
                Top = Owner.Top;
                Width = Owner.Width;
                Height = Owner.Height;
            }
            WindowState = WindowState.Maximized;
        }

        //親のウィンドウ状態をこちらに合わせる
        private void NoPasswordWindow_StateChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // Mirrors this window's state onto the owner, so minimizing or restoring the
                // dialog does the same to the owner.
                Owner.WindowState = this.WindowState;
            }
        }

        static private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The low four bits of wParam are used by the system, so they are masked off. For
            // example, 0xF063 & 0xFFF0 = 0xF060 matches SC_CLOSE, and setting handled keeps the
            // close from reaching default processing.
            if ((msg == WM_SYSCOMMAND) && (((long)wParam.ToInt64() & 0xFFF0L) == SC_CLOSE))
            {
                handled = true;
            }
            // フリック操作（←、→）が発生した場合は無条件で無効化
            if (msg == WM_TABLET_FLICK || msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS)
            {
                handled = true;
            }
            // The return value is zero whether the message was swallowed or not. Only the handled
            // flag decides whether WPF passes the message on.
            return IntPtr.Zero; 
        }

        public void InitializeColor()
        {
            // Each brush is built from a color looked up by INI section and key. The background
            // comes from the common section, and the other parts come from the no-password
            // section.
            this.Background = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                                   ColorResource.INI_KEY_POPUP_BACKGROUND));

            baseRectangle.Fill = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_BACK_FILL));

            baseRectangle.Stroke = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_BACK_STROKE));

            titleLabel.Foreground = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_TITLE_TEXT));

            messageTextBlock.Foreground = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_MESSAGE_TEXT));


            // The OK and Cancel colors are set on the buttonBody and buttonLabel parts inside each
            // button control, not on the control itself.
            okButtonControl.buttonBody.Background = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_OK_BUTTON_FILL));

            okButtonControl.buttonBody.BorderBrush = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_OK_BUTTON_STROKE));

            okButtonControl.buttonLabel.Foreground = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_OK_BUTTON_TEXT));



            cancelButtonControl.buttonBody.Background = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_CANCEL_BUTTON_FILL));

            cancelButtonControl.buttonBody.BorderBrush = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_CANCEL_BUTTON_STROKE));

            cancelButtonControl.buttonLabel.Foreground = new SolidColorBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_NOPASSWORD,
                                   ColorResource.INI_KEY_CANCEL_BUTTON_TEXT));

        }

        public void InitializeString()
        {
            this.Title = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD,
                                               LanguageResource.INI_KEY_WINDOW_TITLE);

            // For a value outside the two enum cases, only the window title is set, and the labels
            // keep whatever the XAML gave them.
            switch(_type)
            {
                case PasswordType.PASSWORD_MODE_CHANGE:
                    titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE);
                    messageTextBlock.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_MODE_MESSAGE);
                    // Both modes use the same yes and no button captions; only the title and the
                    // message differ.
                    okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_YES_BUTTON);
                    cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_NO_BUTTON);
                    break;
                case PasswordType.PASSWORD_PAGE_CHANGE:
                    titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE);
                    messageTextBlock.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_PAGE_MESSAGE);
                    okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_YES_BUTTON);
                    cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_NO_BUTTON);
                    break;
            }
        }

        public void InitializeTransform()
        { 
            //OKボタンの拡大表示
            okButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1,1.1,100,40);
            // Each transform scales by 10% around the point (100, 40). It replaces the resource
            // under this key in the button's own resource dictionary.
            okButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1,1.1,100,40);

            //キャンセルボタンの拡大表示
            cancelButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1,1.1,100,40);
            cancelButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1,1.1,100,40);

        }

        private void OkButton_Push(Object sender, RoutedEventArgs e)
        {
            // The result is set before Close, so it is already final when the Closed handlers run.
            _windowResult = true;
            Close();
        }

        private void CancelButton_Push(Object sender, RoutedEventArgs e)
        {
            _windowResult = false;
            Close();
        }
  }
}
