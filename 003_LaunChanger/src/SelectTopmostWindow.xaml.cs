/*
 * Dialog that asks whether to launch a file normally or as topmost, or shows only a notice with an
 * OK button. The notice appears when the file's path equals an entry in the configured path list,
 * or ends with an entry in the extension list. The constructor applies INI-driven colours, texts
 * and zoom transforms, then picks one of the two control sets through CheckSelectProgram. On
 * Loaded the window becomes topmost, gets its system menu disabled and a message hook that
 * swallows close and flick messages, and is maximized over its owner. The caller reads
 * WindowResult and Type after the window closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ApplicationCommon;
using LaunChanger.Properties;
using System.Media;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Interop;

namespace LaunChanger
{
    /// <summary>
    /// SelectTopmostWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectTopmostWindow : Window
    {
        #region 定数

        private const int WM_CLOSE = 0x0010;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_F4 = 0x0073;
        /// <summary>
        /// WndProc checks WM_SYSCOMMAND with SC_CLOSE, which is the close request sent by the
        /// system menu and by Alt+F4.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const long SC_CLOSE = 0xF060;

        /// <summary>
        /// The tablet messages are offsets from this base: the flick is 0x02C0 + 11 = 0x02CB and
        /// the gesture-status query is 0x02C0 + 12 = 0x02CC.
        /// </summary>
        private const int WM_TABLET_DEFBASE = 0x02C0;
        private const int WM_TABLET_FLICK
            = WM_TABLET_DEFBASE + 11;
        private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS
            = WM_TABLET_DEFBASE + 12;

        #endregion

        #region 列挙型

        /// <summary>
        /// 起動方法(通常・最前面)の種類を表す列挙型
        /// </summary>
        public enum CubeType { CUBE_NORMAL, CUBE_TOPMOST }

        #endregion

        #region フィールド

        /// <summary>
        /// ユーザの操作が成功したかどうか
        /// </summary>
        private bool _windowResult;

        /// <summary>
        /// This backs Type. It starts as CUBE_NORMAL, the enum's first member, and Cancel leaves it
        /// untouched.
        /// </summary>
        private CubeType _type;

        #endregion

        #region プロパティ

        /// <summary>
        /// ユーザの操作が成功したかどうかを表すプロパティ
        /// </summary>
        public bool WindowResult { get { return _windowResult; } }

        /// <summary>
        /// Type only carries meaning when WindowResult is true.
        /// </summary>
        public CubeType Type { get { return _type; } }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 起動方法選択ウィンドウコンストラクタ
        /// </summary>
        /// <param name="window">主ウィンドウ</param>
        /// <param name="selectFilePath">起動するファイルのパス</param>
        public SelectTopmostWindow(Window window, string selectFilePath)
        {
            InitializeComponent();

            // Owner must be set here, because both the Loaded and StateChanged handlers read it.
            this.Owner = window;

            // UI
            InitializeColor();
            InitializeString();
            InitializeTransform();
            this.topmostIconControl.topmostRectangle.Visibility = Visibility.Visible;

            // 起動するアプリケーションが拡張子指定、ドライブ指定に含まれているかチェックする
            CheckSelectProgram(selectFilePath);

            // The handle-based setup waits for Loaded, because the native window handle is not
            // available inside the constructor.
            this.Loaded += new RoutedEventHandler(SelectTopmostWindow_Loaded);
            // Every state change of this window is mirrored onto the owner, so the maximize done
            // in Loaded also maximizes the owner.
            StateChanged += new EventHandler(SelectTopmostWindow_StateChanged);
        }

        #endregion

        #region メソッド

        // UI初期化
        public void InitializeColor()
        {
            // 色初期化
            // Window背景
            this.Background = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_POPUP_BACKGROUND));

            // ベース四角形
            this.baseRectangle.Fill = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_BACK_FILL));
            // Each brush is built from App.GetNormalColor with a section and key. Only the window
            // background uses the common section; everything else uses the custom section.
            this.baseRectangle.Stroke = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_BACK_STROKE));

            // ノーマルとトップモストの文字
            this.normalLabel.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_SELECT_TEXT));
            this.topmostLabel.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_SELECT_TEXT));

            // キャンセルボタン
            this.cancelButtonControl.buttonBody.Background = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_FILL));
            this.cancelButtonControl.buttonBody.BorderBrush = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE));
            this.cancelButtonControl.buttonLabel.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT));

            // タイトルと注意文の文字
            this.titleLabel.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_SELECT_TEXT));
            // The title and the notice share the select-text colour key with the two choice
            // labels.
            this.messageTextBlock.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_SELECT_TEXT));

            // OKボタン
            this.okButtonControl.buttonBody.Background = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_FILL));
            this.okButtonControl.buttonBody.BorderBrush = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_STROKE));
            this.okButtonControl.buttonLabel.Foreground = (Brush)new SolidColorBrush(App.GetNormalColor(
            IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_TEXT));
        }

        /// <summary>
        /// Every caption comes from the select section through App.GetLocalizeString, one key per
        /// control, covering both the choice controls and the notice controls.
        /// </summary>
        public void InitializeString()
        {
            // 文字列初期化
            this.Title = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_WINDOW_TITLE);
            this.normalLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_NORMAL_STRING);
            this.topmostLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_TOPMOST_STRING);
            this.cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CANCEL_BUTTON);
            this.titleLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CONST_TITLE);
            this.messageTextBlock.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CONST_MESSAGE);
            this.okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_OK_BUTTON);
        }

        /// <summary>
        /// Each control's keyboardFocusTransform and mouseOverTransform resources are replaced. The
        /// icons enlarge 10% about (70, 70) and the two buttons 10% about (100, 40).
        /// </summary>
        public void InitializeTransform()
        {
            // 通常とトップモストのアイコン
            this.normalIconControl.Resources["keyboardFocusTransform"]
                = new ScaleTransform(1.1, 1.1, 70, 70);
            this.topmostIconControl.Resources["keyboardFocusTransform"]
                = new ScaleTransform(1.1, 1.1, 70, 70);
            this.normalIconControl.Resources["mouseOverTransform"]
                = new ScaleTransform(1.1, 1.1, 70, 70);
            this.topmostIconControl.Resources["mouseOverTransform"]
                = new ScaleTransform(1.1, 1.1, 70, 70);

            // キャンセルとOK
            this.cancelButtonControl.Resources["keyboardFocusTransform"]
                = new ScaleTransform(1.1, 1.1, 100, 40);
            this.cancelButtonControl.Resources["mouseOverTransform"]
                = new ScaleTransform(1.1, 1.1, 100, 40);
            this.okButtonControl.Resources["keyboardFocusTransform"]
                = new ScaleTransform(1.1, 1.1, 100, 40);
            this.okButtonControl.Resources["mouseOverTransform"]
                = new ScaleTransform(1.1, 1.1, 100, 40);
        }

        /// <summary>
        /// ウィンドウがロードされた時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SelectTopmostWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // ウィンドウハンドルを取ってトップレベル化
            IntPtr handle = new WindowInteropHelper(this).Handle;
            // The handle is read inside Loaded, after the native window has been created.
            WindowUtility.DisableSystemMenu(handle);
            WindowUtility.SetTopMost(handle);

            // ウィンドウハンドルを取って、WndProcフックを追加
            HwndSource source = HwndSource.FromHwnd(handle);
            // Every message to this window now passes through WndProc before normal processing.
            source.AddHook(new HwndSourceHook(WndProc));

            // Taking the owner's position and size first means the maximize that follows happens
            // on the owner's screen.
            if (Owner != null)
            {
                this.Left = Owner.Left;
                this.Top = Owner.Top;
                this.Width = Owner.Width;
                this.Height = Owner.Height;
            }

            // This raises StateChanged, which maximizes the owner as well.
            this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// ウィンドウの状態が変わった時の処理
        /// </summary>
        /// <remarks>
        /// ダイアログ表示時の最大化対応
        /// </remarks>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        private void SelectTopmostWindow_StateChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // This keeps the owner's state in step with the dialog, for example maximizing or
                // restoring it together.
                Owner.WindowState = WindowState;
            }
        }

        /// <summary>
        /// フックしたメッセージの処理を行うコールバックメソッド
        /// </summary>
        /// <remarks>
        /// システムメニューからの閉じる操作と
        /// タブレットペンのフリックによるメッセージを処理する。
        /// </remarks>
        /// <param name="hwnd">ウィンドウハンドル</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="wParam">メッセージの属性</param>
        /// <param name="lParam">メッセージの属性</param>
        /// <param name="handled">ハンドル有無</param>
        /// <returns>処理したかどうか</returns>
        private static IntPtr WndProc(
            IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Windows uses the low four bits of the command internally, so they are masked off
            // before comparing; for example 0xF062 & 0xFFF0 = 0xF060. Marking it handled stops the
            // system menu or Alt+F4 from closing the dialog, so it closes only through the buttons
            // calling Close().
            if (msg == WM_SYSCOMMAND
                && (wParam.ToInt64() & 0xFFF0) == SC_CLOSE)
            {
                handled = true;
            }

            // Flick and gesture-status queries are marked handled so they go no further.
            if (msg == WM_TABLET_FLICK || msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS)
            {
                handled = true;
            }

            // Zero is returned for every message; whether a message is consumed depends only on
            // handled.
            return IntPtr.Zero;
        }

        /// <summary>
        /// The path list is checked before the extension list, and the first match shows the notice
        /// and stops. If neither list matches, the two launch choices are shown. The INI values are
        /// '|'-separated.
        /// </summary>
        private void CheckSelectProgram(string selectFilePath)
        {
            string strData = "";
            int iIndex = 0;
            #region ドライブチェック
            strData = IniFileUtility.GetStringFromIniFile(
                App.OptionIniPath, IniFileResource.INI_SECTION_SELECT, IniFileResource.INI_KEY_CONST_PATH);
            // An empty INI value splits into a single empty entry, which matches no non-empty
            // path.
            string[] strPathArray = strData.Split('|');

            for (iIndex = 0; iIndex < strPathArray.Count(); iIndex++)
            {
                // Matching requires the whole path to be equal, ignoring case. For example, the
                // entry "C:\" matches "c:\" but not "c:\app.exe".
                if (strPathArray[iIndex].ToLower() == selectFilePath.ToLower())
                {
                    ShowConstraintControl();
                    return;
                }
            }
            #endregion

            #region 拡張子チェック
            strData = IniFileUtility.GetStringFromIniFile(
                App.OptionIniPath, IniFileResource.INI_SECTION_SELECT, IniFileResource.INI_KEY_CONST_EXTENSION);
            string[] strExtensionArray = strData.Split('|');

            for (iIndex = 0; iIndex < strExtensionArray.Count(); iIndex++)
            {
                string strSplitExtension = "";
                // Only the text after the last dot is kept, so "*.EXE" becomes "EXE". An entry
                // without a dot is used as-is.
                int iLastIndex = strExtensionArray[iIndex].LastIndexOf('.');
                if (iLastIndex == -1)
                {
                    strSplitExtension = strExtensionArray[iIndex];
                }
                else
                {
                    strSplitExtension = strExtensionArray[iIndex].Substring(iLastIndex + 1);
                }

                // The extension matches only if its last occurrence ends the path. For
                // "c:\tools\app.exe" and "exe", the index is 13 and 13 + 3 = 16 equals the path
                // length, so the notice is shown.
                iLastIndex = selectFilePath.ToLower().LastIndexOf(strSplitExtension.ToLower());
                if (iLastIndex != -1 && selectFilePath.Length == iLastIndex + strSplitExtension.Length)
                {
                    ShowConstraintControl();
                    return;
                }
            }
            #endregion

            // No configured path or extension matched, so the normal launch choice is offered.
            ShowNormalControl();
        }

        /// <summary>
        /// The two sets of controls are mutually exclusive. Hidden keeps their layout space, so
        /// switching sets does not move anything.
        /// </summary>
        private void ShowNormalControl()
        {
            this.normalIconControl.Visibility = Visibility.Visible;
            this.topmostIconControl.Visibility = Visibility.Visible;
            this.normalLabel.Visibility = Visibility.Visible;
            this.topmostLabel.Visibility = Visibility.Visible;
            this.cancelButtonControl.Visibility = Visibility.Visible;

            this.titleLabel.Visibility = Visibility.Hidden;
            this.messageTextBlock.Visibility = Visibility.Hidden;
            this.okButtonControl.Visibility = Visibility.Hidden;
        }

        private void ShowConstraintControl()
        {
            this.normalIconControl.Visibility = Visibility.Hidden;
            this.topmostIconControl.Visibility = Visibility.Hidden;
            this.normalLabel.Visibility = Visibility.Hidden;
            this.topmostLabel.Visibility = Visibility.Hidden;
            this.cancelButtonControl.Visibility = Visibility.Hidden;

            this.titleLabel.Visibility = Visibility.Visible;
            this.messageTextBlock.Visibility = Visibility.Visible;
            this.okButtonControl.Visibility = Visibility.Visible;
        }

        #endregion

        #region イベントハンドラー
        // 通常起動ボタンを押した時の動作
        private void NormalIconButton_Push(object sender, RoutedEventArgs e)
        {
            // A choice sets Type and marks success before closing, so the caller reads both
            // values.
            _type = CubeType.CUBE_NORMAL;
            _windowResult = true;
            this.Close();
        }

        // 最前面起動ボタンを押した時の動作
        private void TopmostIconButton_Push(object sender, RoutedEventArgs e)
        {
            _type = CubeType.CUBE_TOPMOST;
            _windowResult = true;
            this.Close();
        }

        // キャンセルボタンを押した時の動作
        private void CancelButton_Push(object sender, RoutedEventArgs e)
        {
            // Only the result changes here; Type keeps whatever value it already had.
            _windowResult = false;
            this.Close();
        }

        // OKボタンを押した時の動作
        private void OkButton_Push(object sender, RoutedEventArgs e)
        {
            // The notice mode can only report success with CUBE_NORMAL.
            _type = CubeType.CUBE_NORMAL;
            _windowResult = true;
            this.Close();
        }
        #endregion
    }
}
