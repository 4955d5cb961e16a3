/*
 * Provides the abstract base for the shell windows: it sizes itself to a given rectangle or to the
 * primary screen, blocks close commands and pen gestures through a window-procedure hook, and
 * moves between the setting, startup, custom and normal windows. The constructor caches the
 * rectangle and state, and Loaded applies them once the window handle exists. The ModeControl
 * handlers call SaveWindowInformation and, only when it returns true, call ShowNextWindow.
 * ShowNextWindow shows a dummy window, then shows the new window, and closes this window once the
 * new window has rendered. Mouse and touch input restarts any running password timers. A
 * display-settings change minimizes the window and asks the application to restart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using Microsoft.Win32;

using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// ウィンドウの抽象クラスです。
    /// </summary>
    /// <remarks>
    /// このウインドウは、基底ウィンドウなので、直接呼び出しはしないでください。
    /// </remarks>
    public abstract class CommonWindow : Window
    {
        #region 定数
        /// <summary>
        /// 液晶の境界値（幅）
        /// </summary>
        private const int DISP_MIN_WIDTH = 480;

        /// <summary>
        /// 液晶の境界値（高さ）
        /// </summary>
        private const int DISP_MIN_HEIGHT = 480;

        /// <summary>
        /// Windows のメッセージ「WM_CLOSE」
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// Windows のメッセージ「WM_SYSKEYDOWN」
        /// </summary>
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// Windows のキーコード「VK_F4」
        /// </summary>
        private const int VK_F4 = 0x73;

        /// <summary>
        /// Windows のメッセージ「WM_SYSCOMMAND」
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;

        /// <summary>
        /// Windows のメッセージ「SC_CLOSE」
        /// </summary>
        private const long SC_CLOSE = 0x0000F060;

        /// <summary>
        /// Windows 7 のメッセージ「ペンジェスチャー処理が有効かどうか」
        /// </summary>
        private const int WM_TABLET_DEFBASE = 0x02C0;
        /// <summary>
        /// 0x02C0 + 11 = 0x02CB; WndProc swallows this message.
        /// </summary>
        private const int WM_TABLET_FLICK = (WM_TABLET_DEFBASE + 11);
        /// <summary>
        /// 0x02C0 + 12 = 0x02CC; WndProc also swallows this query.
        /// </summary>
        private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = (WM_TABLET_DEFBASE + 12);
        #endregion

        #region メンバ変数
        /// <summary>
        /// ウィンドウの種別
        /// </summary>
        protected WindowType _windowType;

        /// <summary>
        /// ダミーウィンド
        /// </summary>
        private DummyWindow _dummyWindow;

        /// <summary>
        /// ウィンドウのサイズ変更中
        /// </summary>
        private bool _isWindowStateChanging = false;

        /// <summary>
        /// 選択する設定メニュー
        /// </summary>
        private SettingWindow.SelectMenuType _selectSettingMenu;

        /// <summary>
        /// 選択する設定メニュー
        /// </summary>
        public SettingWindow.SelectMenuType SelectSettingMenu
        {
            // The property is write-only; ShowNextWindow reads the value only when it builds a
            // SettingWindow. The setting button handler overwrites it first, so a value set here
            // takes effect only when ShowNextWindow(SHELL_SETTING_WINDOW) is called directly.
            set
            {
                this._selectSettingMenu = value;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// このウインドウは、基底ウィンドウなので、直接呼び出しはしないでください。
        /// </summary>
        private CommonWindow()
            :
            this(System.Drawing.Rectangle.Empty, System.Windows.WindowState.Maximized)
        {
        }
        /// <summary>
        /// ウィンドウサイズ（初期化に渡される矩形）キャッシュ
        /// </summary>
        protected System.Drawing.Rectangle _rect = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// ウィンドウステート（初期化に渡されるウィンドウステート）キャッシュ
        /// </summary>
        protected WindowState _state = System.Windows.WindowState.Maximized;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rect">ウィンドウサイズを表す矩形</param>
        /// <param name="state">ウィンドウステート</param>
        /// <remarks>
        /// 渡す矩形が空の場合、プライマリスクリーンの大きさを使用する。
        /// プライマリスクリーンがない場合は、液晶の境界値を使用する。
        /// </remarks>
        public CommonWindow(System.Drawing.Rectangle rect, WindowState state = WindowState.Maximized)
        {
            // ウィンドウサイズのキャッシュを行う。
            this._state = state;

            // Rectangle.Equals compares X, Y, Width and Height, so only (0,0,0,0) falls through to
            // the screen lookup. A zero-size rectangle at a nonzero origin is kept as given.
            if (rect.Equals(System.Drawing.Rectangle.Empty) == false)
            {
                this._rect = rect;
            }
            else
            {
                // PrimaryScreen can be null, so the null check below decides between the screen
                // bounds and the fixed fallback.
                System.Windows.Forms.Screen primaryScreen = System.Windows.Forms.Screen.PrimaryScreen;
                if (primaryScreen != null)
                {
                    this._rect = primaryScreen.Bounds;
                }
                else
                {
                    // The fallback is a 480 x 480 rectangle at the origin.
                    this._rect = new System.Drawing.Rectangle(0, 0, DISP_MIN_WIDTH, DISP_MIN_HEIGHT);
                }
            }

            // イベントの追加
            this.MouseDown += new System.Windows.Input.MouseButtonEventHandler(CommonWindow_MouseDown);
            // Touch input is handled separately from mouse input, and both lead to
            // CommonWindowPush.
            this.TouchDown += new EventHandler<TouchEventArgs>(CommonWindow_TouchDown);
            this.Loaded += new RoutedEventHandler(CommonWindow_Loaded);
            this.StateChanged += new EventHandler(CommonWindow_StateChanged);
            // This is a static event, so a closed window unsubscribes and no longer receives
            // display changes.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            this.Closed += (object sender, EventArgs e) => { Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged; };
        }

        /// <summary>
        /// ウィンドウロード時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // システムメニューメッセージ操作追加
            IntPtr hwnd = (new WindowInteropHelper(this)).Handle;
            // The handle is only valid once the window has been shown, which is why this hook
            // setup runs in Loaded rather than in the constructor.
            WindowUtility.DisableSystemMenu(hwnd);

            HwndSource source = System.Windows.Interop.HwndSource.FromHwnd(hwnd);
            // WndProc now sees every message for this window before WPF's default processing does.
            source.AddHook(new HwndSourceHook(WndProc));

            // 初期サイズを指定してウィンドウを配置する
            if (this._rect.Equals(System.Drawing.Rectangle.Empty) == false)
            {
                // The cached rectangle is applied here and then reset to Empty, so a later Loaded
                // does not move the window back.
                SetWindowRect(this._rect);
                this._rect = System.Drawing.Rectangle.Empty;
            }

            // 表示後に再度ウィンドウステートを設定する。
            try
            {
                // While this flag is set, CommonWindow_StateChanged returns at once, so these
                // assignments neither touch the owner window nor call MaximizeWindow.
                this._isWindowStateChanging = true;
                if ((this.WindowState == System.Windows.WindowState.Minimized)
                   && (this._state == System.Windows.WindowState.Minimized))
                {
                    // 最小化にしたまま表示すると、タスクバーのアイコンがなくなり
                    // 操作できなくなるので、一度 Normal にする回避処理を追加する。
                    // 一瞬表示されないように透明にしておく。
                    this.Opacity = 0;
                    this.WindowState = System.Windows.WindowState.Normal;
                }
                // The state cached by the constructor is applied now that the window is on screen;
                // it defaults to Maximized.
                this.WindowState = this._state;
            }
            finally
            {
                // This runs on every path, so the window becomes visible again and the guard flag
                // is cleared even if setting the state throws.
                this.Opacity = 1;
                this._isWindowStateChanging = false;
            }
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Every mouse button press anywhere in the window counts as activity.
        /// </summary>
        private void CommonWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // タッチやクリックでの操作も通す
            CommonWindowPush();
        }

        private void CommonWindow_TouchDown(object sender, TouchEventArgs e)
        {
            // タッチやクリックでの操作も通す
            CommonWindowPush();
        }

        /// <summary>
        /// Each of the three timers is restarted only when it exists and is enabled. The interval
        /// is re-read from the option INI file on each press, with the mode timer using the
        /// MODEPASS section and the page timers using the PAGEPASS section. If the value is missing
        /// or not numeric, TryParse leaves iniTimeVal at 0, and 0 is passed to SetInterval.
        /// </summary>
        private void CommonWindowPush()
        {
            // 動作中のパスワードのタイマをリセット
            if (App.ModePasswordTimer != null)
            {
                if (App.ModePasswordTimer.IsEnable)
                {
                    App.ModePasswordTimer.StopTimer();
                    int iniTimeVal;
                    int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                                    IniFileResource.INI_SECTION_MODEPASS,
                                    IniFileResource.INI_KEY_EFFECTIVE_TIME), out iniTimeVal);
                    App.ModePasswordTimer.SetInterval(iniTimeVal);
                    App.ModePasswordTimer.StartTimer();
                }
            }

            if (NormalWindow.PagePasswordTimer != null)
            {
                if (NormalWindow.PagePasswordTimer.IsEnable)
                {
                    NormalWindow.PagePasswordTimer.StopTimer();
                    int iniTimeVal;
                    int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                                    IniFileResource.INI_SECTION_PAGEPASS,
                                    IniFileResource.INI_KEY_EFFECTIVE_TIME), out iniTimeVal);
                    NormalWindow.PagePasswordTimer.SetInterval(iniTimeVal);
                    NormalWindow.PagePasswordTimer.StartTimer();
                }
            }

            if (CustomWindow.PagePasswordTimer != null)
            {
                if (CustomWindow.PagePasswordTimer.IsEnable)
                {
                    CustomWindow.PagePasswordTimer.StopTimer();
                    int iniTimeVal;
                    int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                                    IniFileResource.INI_SECTION_PAGEPASS,
                                    IniFileResource.INI_KEY_EFFECTIVE_TIME), out iniTimeVal);
                    CustomWindow.PagePasswordTimer.SetInterval(iniTimeVal);
                    CustomWindow.PagePasswordTimer.StartTimer();
                }
            }


        }

        /// <summary>
        /// ウィンドウのステートが変更された時のイベント
        /// Maximizeの有無はコンストラクタの引数で設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonWindow_StateChanged(object sender, EventArgs e)
        {
            // This skips the state changes the class makes itself in Loaded and MaximizeWindow,
            // which would otherwise re-enter MaximizeWindow.
            if (this._isWindowStateChanging)
            {
                return;
            }

            // オーナーウィンドウのステートも合わせる
            if (this.Owner != null)
            {
                // The owner follows this window into every state, including Minimized.
                this.Owner.WindowState = this.WindowState;
            }

            // Both Normal and Maximized lead to MaximizeWindow, which refits the window to the
            // screen it is currently on.
            if (this.WindowState != System.Windows.WindowState.Minimized)
            {
                MaximizeWindow();
            }
        }

        /// <summary>
        /// 解像度切り替え時の、イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // The handler runs on each open CommonWindow, because each one subscribed in its
            // constructor.
            App.TraceRestartSeq("SystemEvents_DisplaySettingsChanged");

            // 最小化されていた場合は、再起動後も最小化のままにする。
            bool isNormal = true;
            System.Drawing.Rectangle currentScreen = System.Drawing.Rectangle.Empty;
            // A minimized window has no meaningful screen position, so currentScreen stays Empty
            // in that case.
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                // False exactly when the window was minimized, as App.Application_Restart expects.
                isNormal = false;
            }
            else
            {
                // 最小化されていない場合のみ、現在の液晶を取得する。
                currentScreen = App.GetCurrentScreen(this);
            }

            // Minimize before restarting so the old shell is not left visible over the new one.
            // The captured isNormal and currentScreen tell the restart how to come back.
            this.WindowState = System.Windows.WindowState.Minimized;
            // Whatever the prior state was, it is passed as isNormal; the window itself is
            // minimized just before the call.
            App.Application_Restart(isNormal, currentScreen);
        }

        #endregion

        #region メソッド
        /// <summary>
        /// コールバック関数。
        /// </summary>
        /// <param name="hwnd">ウィンドウハンドル</param>
        /// <param name="msg">メッセージ種別</param>
        /// <param name="wParam">wパラメータ</param>
        /// <param name="lParam">lパラメータ：使用しない</param>
        /// <param name="handled">処理済みかどうか</param>
        /// <returns>コールバック結果</returns>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 「x」ボタンを非表示にして「Alt+F4」キーを無効にしても、
            // タスクマネージャーの「ウィンドウを閉じる」操作でウインドウが閉じてしまう対策
            if ((msg == WM_SYSCOMMAND) && ((wParam.ToInt64() & 0xFFF0) == SC_CLOSE))
            {
                // The low four bits of wParam are reserved by the system, so masking with 0xFFF0
                // matches SC_CLOSE from any source, such as the system menu or another process.
                // Setting handled stops WPF from processing the close.
                handled = true;
            }

            // ペン ジェスチャー操作によりウィンドウが閉じたり、システムメニューが開く対策
            if ((msg == WM_TABLET_FLICK) || (msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS))
            {
                // Marking these messages handled keeps flicks and system gestures from reaching
                // the default processing.
                handled = true;
            }

            // The return value is the same for every message; only the handled flag decides
            // whether WPF keeps processing it.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 他ウィンドウの表示
        /// </summary>
        /// <param name="type">表示するウィンドウの種類</param>
        public void ShowNextWindow(WindowType type)
        {
            // The type must be one of the four cases below, because nextWindow is dereferenced
            // after the switch without a null check.
            CommonWindow nextWindow = null;
            int iniTimeVal;
            // The mode-password interval is read before the switch, even though it is used only
            // when the target is not the normal shell.
            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                            IniFileResource.INI_SECTION_MODEPASS,
                            IniFileResource.INI_KEY_EFFECTIVE_TIME), out iniTimeVal);

            // The new window is created on the same screen this window currently occupies.
            System.Drawing.Rectangle screen = App.GetCurrentScreen(this);

            //遷移先ウインドウ作成
            switch (type)
            {
                case WindowType.SHELL_SETTING_WINDOW:
                    nextWindow = new SettingWindow(screen, this._selectSettingMenu);
                    break;
                case WindowType.SHELL_STARTUP_WINDOW:
                    nextWindow = new StartupWindow(screen);
                    break;
                case WindowType.SHELL_CUSTOM_WINDOW:
                    nextWindow = new CustomWindow(screen);
                    break;
                case WindowType.SHELL_NORMAL_WINDOW:
                    nextWindow = new NormalWindow(screen);
                    break;
            }

            if (App.ModePasswordTimer != null)
            {
                // The mode timer is always stopped, and it is restarted only for the setting,
                // startup and custom shells.
                App.ModePasswordTimer.StopTimer();

                // 遷移先が通常シェルの場合はパスワードをかけない
                if (type != WindowType.SHELL_NORMAL_WINDOW)
                {
                    App.ModePasswordTimer.SetInterval(iniTimeVal);
                    App.ModePasswordTimer.StartTimer();
                }
            }

            // ダミーウィンドウを使用して、画面がチラチラしないようにする。
            _dummyWindow = new DummyWindow(this);
            // The dummy window is shown before the next window, so some window covers the screen
            // between the two shells.
            _dummyWindow.Show();

            // 遷移先ウィンドウの描画が終了するまで、Close() しないようにする。
            // 表示ちらつき対策
            nextWindow.ContentRendered += new EventHandler(CommonWindow_ContentRendered);

            // Show returns without waiting, so this method ends while this window is still open.
            nextWindow.Show();

            // 現在のウィンドウタイプを格納
            _windowType = type;
        }

        private void CommonWindow_ContentRendered(object sender, EventArgs e)
        {
            // This window closes first and the dummy second; the null check keeps a repeated
            // ContentRendered from closing the dummy twice.
            Close();
            if (_dummyWindow != null)
            {
                _dummyWindow.Close();
                _dummyWindow = null;
            }
        }

        /// <summary>
        /// ウィンドウ情報を保存する。
        /// </summary>
        /// <returns>
        /// 処理が成功したかどうか
        /// 戻り値が偽である場合は、処理しない。
        /// 戻り値が真である場合に、処理する。
        /// </returns>
        public virtual bool SaveWindowInformation()
        {
            // By default navigation always proceeds. A derived window can override this and return
            // false to cancel a screen change.
            return true;
        }

        /// <summary>
        /// コントロールボタンのキーボードボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ModeControl_OnKeyboardButtonPush(object sender, RoutedEventArgs e)
        {
            App.StartSoftwareKeyboard(this);
        }

        /// <summary>
        /// コントロールボタンのカスタムボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ModeControl_OnCustomButtonPush(object sender, RoutedEventArgs e)
        {
            // This guard reads _windowType on this instance, and each button handler has its own
            // such guard.
            if (this._windowType == WindowType.SHELL_CUSTOM_WINDOW)
            {
                // カスタムシェルからカスタムシェルへは遷移しない
                return;
            }

            if (SaveWindowInformation())
            {
                ShowNextWindow(WindowType.SHELL_CUSTOM_WINDOW);
            }
        }

        /// <summary>
        /// コントロールボタンの起動ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ModeControl_OnStartupButtonPush(object sender, RoutedEventArgs e)
        {
            // Same guard for the startup shell; a failed save below also cancels the change.
            if (this._windowType == WindowType.SHELL_STARTUP_WINDOW)
            {
                // 起動シェルから起動シェルへは遷移しない
                return;
            }

            // 情報保存に失敗したら動作を中断する
            if (SaveWindowInformation())
            {
                ShowNextWindow(WindowType.SHELL_STARTUP_WINDOW);
            }
        }

        /// <summary>
        /// コントロールボタンの設定ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ModeControl_OnSettingButtonPush(object sender, RoutedEventArgs e)
        {
            if (this._windowType == WindowType.SHELL_SETTING_WINDOW)
            {
                // 設定シェルから設定シェルへは遷移しない
                return;
            }
            if (SaveWindowInformation())
            {
                // Opening settings from the button always selects the mode password menu,
                // replacing any value set through SelectSettingMenu.
                this._selectSettingMenu = SettingWindow.SelectMenuType.MODE_PASSWORD;
                ShowNextWindow(WindowType.SHELL_SETTING_WINDOW);
            }
        }

        /// <summary>
        /// コントロールボタンの閉じるボタンが押されたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ModeControl_OnCloseButtonPush(object sender, RoutedEventArgs e)
        {
            //モードパスワードのタイマの停止
            if (App.ModePasswordTimer != null)
            {
                // The timer is stopped even when the save fails. ShowNextWindow does not restart
                // it for the normal shell.
                App.ModePasswordTimer.StopTimer();
            }
            //情報保存に失敗したら動作を中断
             if (SaveWindowInformation())
            {
                // The software keyboard is stopped only when the save succeeds, right before the
                // switch to the normal shell.
                App.StopSoftwareKeyboard();
                ShowNextWindow(WindowType.SHELL_NORMAL_WINDOW);
            }
        }

        /// <summary>
        /// ウィンドウを画面すべてに展開する
        /// </summary>
        private void MaximizeWindow()
        {
            // 別の液晶上で、移動して最大化したときに、タスクバーが表示されてしまう対策

            // ウィンドウが現在置いている液晶の大きさにサイズ変更する
            {
                // The window is fitted to the screen that currently contains it, not to the
                // primary screen.
                System.Drawing.Rectangle rect = App.GetCurrentScreen(this);

                // The window is resized only when at least one edge differs, so a window that
                // already fits is left alone and its state is not toggled.
                if (this.Left != rect.Left || this.Top != rect.Top || this.Width != rect.Width || this.Height != rect.Height)
                {
                    // ウィンドウサイズを変更
                    this._isWindowStateChanging = true;
                    // The flag is set before the try block and cleared in finally, so the
                    // Normal/Maximized toggle below cannot re-enter this method through
                    // StateChanged.
                    try
                    {
                        SetWindowRect(rect);

                        //一度 Normal にしてから Maximized に戻し、タスクバーを隠す
                        //こうしない場合、外部ディスプレイ上をドラッグして Maximized にしたときにタスクバーが表示されてしまう。
                        if (this.WindowState == System.Windows.WindowState.Maximized)
                        {
                            // Going from Maximized to Normal and back makes the window maximize
                            // again on the screen it was just moved to.
                            this.WindowState = System.Windows.WindowState.Normal;
                            this.WindowState = System.Windows.WindowState.Maximized;
                        }
                    }
                    finally
                    {
                        this._isWindowStateChanging = false;
                    }
                }
            }
        }

        /// <summary>
        /// ウィンドウサイズをセットする
        /// </summary>
        /// <param name="rect">ウィンドウサイズを表す矩形</param>
        protected void SetWindowRect(System.Drawing.Rectangle rect)
        {
            // Left and Top are set before Width and Height; each int value converts implicitly to
            // double.
            this.Left = rect.Left;
            this.Top = rect.Top;
            this.Width = rect.Width;
            this.Height = rect.Height;
        }
        #endregion
    }
}
