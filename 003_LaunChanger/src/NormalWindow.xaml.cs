/*
 * Runs the launcher's normal-mode window. It reads the page count, per-page lock flags and timer
 * length from ini files, builds a page-indicator control for that count, and shows one
 * NormalControl at a time for the current page. Arrow buttons, flicks and page icons all change
 * pages in the same order: hide the current control into the past slot, update the one-based page
 * number (wrapping at the ends), move the indicator, then build a fresh control. A static
 * ShellTimer, shared by all instances, relocks a locked page some time after a password unlock.
 * The mode-change and runtime buttons either bring forward or start an external program, or go
 * through password windows to the custom or setting windows.
 */
namespace LaunChanger
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ApplicationCommon;
    using LaunChanger.Properties;

    /// <summary>
    /// NormalWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class NormalWindow : CommonWindow
    {
        /// <summary>
        /// 現在のページ番号
        /// </summary>
        private int _currentPageNumber = 1;

        /// <summary>
        /// ページ数
        /// </summary>
        private int _pageNumber;

        /// <summary>
        /// 各ページのロック状態
        /// </summary>
        private bool[] _isLockPage;

        /// <summary>
        /// ランタイム・デスクトップ起動ソフトのパス
        /// </summary>
        private string _runtimePath = "";

        /// <summary>
        /// ランタイムの プロセス名
        /// </summary>
        private string _runtimeProcessName = "";

        /// <summary>
        /// ページコントロール
        /// </summary>
        private PageControl _pageControl;

        /// <summary>
        /// 通常画面タイマー
        /// </summary>
        public static ShellTimer _pagePasswordTimer;

        /// <summary>
        /// 通常画面のタイマーを取得します。
        /// </summary>
        public static ShellTimer PagePasswordTimer
        {
            get
            {
                // Static, so code outside this window can reach the timer that the most recently
                // constructed NormalWindow created in LoadIniFile; the field is null until the
                // first construction.
                return _pagePasswordTimer;
            }
        }

        #region 初期化

        /// <summary>
        /// 通常画面のインスタンスを初期化します。
        /// </summary>
        /// <param name="rect">画面位置</param>
        /// <param name="state">ウィンドウの状態</param>
        public NormalWindow(Rectangle rect, System.Windows.WindowState state = System.Windows.WindowState.Maximized)
            : base(rect, state)
        {
            // InitializeComponent must run first because the color and string setup below writes
            // to XAML-defined elements such as headerRectangle and the arrow buttons.
            this.InitializeComponent();

            this.InitializeColor();
            this.InitializeString();

            this._windowType = WindowType.SHELL_NORMAL_WINDOW;

            // LoadIniFile must come before CreatePageControl and CreateNormalControl: both read
            // _pageNumber and index _isLockPage, which stays null until this call fills it.
            this.LoadIniFile();

            this.CreatePageControl();

            this.modeChangeControl.OnRuntimeButtonPush += new RoutedEventHandler(this.ModeChangeControl_OnRuntimeButtonPush);
            this.modeChangeControl.OnModeChangeButtonPush += new RoutedEventHandler(this.ModeChangeControl_OnModeChangeButtonPush);

            // The path is resolved to an absolute path here; the runtime button handler reads and
            // resolves the same ini key again on each click.
            this._runtimePath = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PATH));
            // The runtime button handler uses this name to look for an already running instance.
            this._runtimeProcessName = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PROCESS_NAME);

            // Flicks are paired so that up and right go back a page, while down and left go
            // forward.
            this.flickControl.OnFlickUp += new RoutedEventHandler(this.FlickControl_OnFlickUp);
            this.flickControl.OnFlickDown += new RoutedEventHandler(this.FlickControl_OnFlickDown);
            this.flickControl.OnFlickLeft += new RoutedEventHandler(this.FlickControl_OnFlickLeft);
            this.flickControl.OnFlickRight += new RoutedEventHandler(this.FlickControl_OnFlickRight);

            // _currentPageNumber is still 1 here, so the window always opens on page 1, built with
            // the show animation.
            this.CreateNormalControl(NormalControl.AnimationType.SHOW_ANIMATION);

            // Subscribed after setup, so a state change made while the constructor runs does not
            // reach the handler.
            this.StateChanged += new EventHandler(NormalWindow_StateChanged);
        }

        /// <summary>
        /// 色を初期化します。
        /// </summary>
        public void InitializeColor()
        {
            // The background and header colors come from the common section; the arrow-button
            // colors below come from the normal section.
            this.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND));

            // Colors "1" and "2" are passed as 1, 2, 1, so the horizontal gradient has the same
            // color at its left and right edges and color 2 in the middle.
            this.headerRectangle.Fill = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "1"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "2"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "1")
            );
            this.headerRectangle.Stroke = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "1"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "2"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "1")
            );

            // Both arrow buttons read the same fill and stroke keys, so they always look the same.
            this.leftButtonControl.buttonArrow.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_FILL));
            this.leftButtonControl.buttonArrow.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_STROKE));

            this.rightButtonControl.buttonArrow.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_FILL));
            this.rightButtonControl.buttonArrow.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_STROKE));
        }

        /// <summary>
        /// 文字列を初期化します。
        /// </summary>
        public void InitializeString()
        {
            this.Title = App.GetLocalizeString(IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_WINDOW_TITLE);
        }

        /// <summary>
        /// 前回の設定をiniファイルから読み込みます。
        /// </summary>
        public void LoadIniFile()
        {
            int timeout;
            // If the effective-time value is missing or not numeric, TryParse leaves timeout at 0,
            // and that 0 is passed to the new ShellTimer.
            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_EFFECTIVE_TIME), out timeout);
            // The timer of an earlier window is stopped, so its tick cannot stop the new one.
            if (_pagePasswordTimer != null)
            {
                _pagePasswordTimer.StopTimer();
            }
            // The static field now holds a timer whose tick handler belongs to this instance, so
            // later relocks act on this window.
            _pagePasswordTimer = new ShellTimer(timeout, this.pagePasswordTimer_Tick);

            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER), out this._pageNumber);
            // A missing or unparsable page count parses to 0 and is raised to 1, so at least one
            // page and one lock flag exist.
            if (this._pageNumber == 0)
            {
                this._pageNumber = 1;
            }

            // One lock flag per page, zero-based: the flag for page n is at index n - 1.
            this._isLockPage = new bool[this._pageNumber];
            for (int i = 0; i < this._pageNumber; i++)
            {
                // Each page has its own ini file whose name includes the page number; with a page
                // count of 3, the files for pages 1, 2 and 3 are read. A value that bool.TryParse
                // cannot read leaves that page's flag false.
                bool.TryParse(IniFileUtility.GetStringFromIniFile(App.IniFileDirectory + IniFileResource.INI_FILE_NAME_PAGE + (i + 1) + IniFileResource.INI_FILE_EXTENSION, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_PASSWORD), out this._isLockPage[i]);
            }
        }

        #endregion

        #region 通常画面ボタン

        /// <summary>
        /// フリック 上方向のイベントがきた時の処理を記述します。
        /// </summary>
        private void FlickControl_OnFlickUp(object sender, EventArgs e)
        {
            this.ShowPrevPage();
        }

        /// <summary>
        /// フリック 下方向のイベントがきた時の処理を記述します。
        /// </summary>
        private void FlickControl_OnFlickDown(object sender, EventArgs e)
        {
            this.ShowNextPage();
        }

        /// <summary>
        /// フリック 左方向のイベントがきた時の処理を記述します。
        /// </summary>
        private void FlickControl_OnFlickLeft(object sender, EventArgs e)
        {
            this.ShowNextPage();
        }

        /// <summary>
        /// フリック 右方向のイベントがきた時の処理を記述します。
        /// </summary>
        private void FlickControl_OnFlickRight(object sender, EventArgs e)
        {
            this.ShowPrevPage();
        }
        #endregion

        #region モードチェンジボタン

        /// <summary>
        /// 【ランタイム】ボタン クリックイベント
        /// </summary>
        private void ModeChangeControl_OnRuntimeButtonPush(object sender, EventArgs e)
        {
            // Looks for a running runtime by process name; when there are several matches, only
            // the first is brought forward.
            Process[] p = Process.GetProcessesByName(this._runtimeProcessName);
            // The path is read again on each click rather than taken from the value stored in the
            // constructor.
            string path = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PATH));

            // If the runtime is not running and no path is configured, neither branch runs and the
            // click does nothing.
            if (p.Length > 0)
            {
                // ソフトが起動中であれば、フォーカスを当てて前面に表示させる。
                IntPtr handle = IntPtr.Zero;
                // When Process reports no main window handle, WindowUtility looks one up from the
                // process id instead.
                if (p[0].MainWindowHandle == IntPtr.Zero)
                {
                    handle = WindowUtility.GetMainWindowHandle(p[0].Id);
                }
                else
                {
                    handle = p[0].MainWindowHandle;
                }

                // The ShowWindowAsync command depends on whether the target window is iconic;
                // either way, the window is then brought to the foreground and this window
                // minimizes.
                if (WindowUtility.IsIconic(handle))
                {
                    WindowUtility.ShowWindowAsync(handle, 9);
                }
                else
                {
                    WindowUtility.ShowWindowAsync(handle, 5);
                }

                WindowUtility.SetForegroundWindow(handle);

                this.WindowState = System.Windows.WindowState.Minimized;
            }
            else if (path.Length > 0)
            {
                // ソフトが起動していなかったら起動する。
                App.StartProcess(path, "", false, false);

                this.WindowState = System.Windows.WindowState.Minimized;
            }
        }

        /// <summary>
        /// 【モード切替】ボタン クリックイベント
        /// </summary>
        private void ModeChangeControl_OnModeChangeButtonPush(object sender, EventArgs e)
        {
            bool useOption = false;
            // Only the exact string "1" turns on the mode password; any other value, including a
            // missing key, goes straight to the custom window.
            useOption = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_USE) == "1";

            if (useOption)
            {
                // モード切替パスワード認証画面
                string passwordMask = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_PASSWORD_MASK);
                // An empty mask is treated as no password set, so NoPasswordWindow is shown
                // instead of a password prompt.
                if (passwordMask == "")
                {
                    NoPasswordWindow comp = new NoPasswordWindow(this, NoPasswordWindow.PasswordType.PASSWORD_MODE_CHANGE);
                    comp.Closed += new EventHandler(this.NoPasswordWindow_Closed);
                    comp.Show();
                }
                else
                {
                    // The prompt is opened with Show, so the result is handled later in
                    // ModePasswordWindow_Closed.
                    PasswordWindow comp = new PasswordWindow(this, PasswordWindow.PasswordType.PASSWORD_MODE_CHANGE);
                    comp.Closed += new EventHandler(this.ModePasswordWindow_Closed);
                    comp.Show();
                }
            }
            else
            {
                // カスタム画面へ
                this.ShowNextWindow(WindowType.SHELL_CUSTOM_WINDOW);
            }
        }

        /// <summary>
        /// モードチェンジ認証画面が閉じた時のイベント
        /// </summary>
        private void ModePasswordWindow_Closed(object sender, EventArgs e)
        {
            PasswordWindow comp = sender as PasswordWindow;

            // When WindowResult is false, nothing happens and the normal screen stays as it is.
            if (comp.WindowResult)
            {
                // パスワードが合致していたらカスタム画面へ
                this.ShowNextWindow(WindowType.SHELL_CUSTOM_WINDOW);
            }
        }

        /// <summary>
        /// パスワード未設定画面が閉じた時のイベント
        /// </summary>
        private void NoPasswordWindow_Closed(object sender, EventArgs e)
        {
            NoPasswordWindow comp = sender as NoPasswordWindow;

            // Both outcomes leave the normal screen: true opens the setting window with the
            // mode-password menu chosen in SelectSettingMenu first, and false goes to the custom
            // window without a password.
            if (comp.WindowResult)
            {
                this.SelectSettingMenu = SettingWindow.SelectMenuType.MODE_PASSWORD;
                this.ShowNextWindow(WindowType.SHELL_SETTING_WINDOW);
            }
            else
            {
                this.ShowNextWindow(WindowType.SHELL_CUSTOM_WINDOW);
            }
        }

        /// <summary>
        /// ウインドウの状態が変更された時の処理を記述します。
        /// </summary>
        private void NormalWindow_StateChanged(object sender, EventArgs e)
        {
            // Only a change to Maximized does anything here. Minimizing, as the runtime button
            // does, is ignored, so the state file is rewritten and the runtime check repeated when
            // the window is brought back up.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                // 状態管理のiniファイルを書き込む。
                this.modeChangeControl.CreateStateIniFile();
                // ランタイムが起動中かチェックする。
                this.modeChangeControl.CheckState();
            }
        }

        #endregion

        #region ページコントロール

        /// <summary>
        ///  ページコントロールインスタンスを生成する
        /// </summary>
        private void CreatePageControl()
        {
            // Page counts 1 to 7 select the matching indicator control; any other value falls back
            // to Page1Control.
            switch (this._pageNumber)
            {
            case 1:
                this._pageControl = new Page1Control();
                break;

            case 2:
                this._pageControl = new Page2Control();
                break;

            case 3:
                this._pageControl = new Page3Control();
                break;

            case 4:
                this._pageControl = new Page4Control();
                break;

            case 5:
                this._pageControl = new Page5Control();
                break;

            case 6:
                this._pageControl = new Page6Control();
                break;

            case 7:
                this._pageControl = new Page7Control();
                break;

            default:
                this._pageControl = new Page1Control();
                break;
            }

            // All seven icon events are subscribed whatever the page count; each handler checks
            // the count itself before switching pages.
            this._pageControl.OnPageIconButton1Push += new RoutedEventHandler(this.PageControl_OnPageIconButton1Push);
            this._pageControl.OnPageIconButton2Push += new RoutedEventHandler(this.PageControl_OnPageIconButton2Push);
            this._pageControl.OnPageIconButton3Push += new RoutedEventHandler(this.PageControl_OnPageIconButton3Push);
            this._pageControl.OnPageIconButton4Push += new RoutedEventHandler(this.PageControl_OnPageIconButton4Push);
            this._pageControl.OnPageIconButton5Push += new RoutedEventHandler(this.PageControl_OnPageIconButton5Push);
            this._pageControl.OnPageIconButton6Push += new RoutedEventHandler(this.PageControl_OnPageIconButton6Push);
            this._pageControl.OnPageIconButton7Push += new RoutedEventHandler(this.PageControl_OnPageIconButton7Push);

            // Marks the current page's icon and makes both line rectangles visible on each locked
            // page's icon; for example, with _currentPageNumber 1, only index 0 gets
            // SetCurrent(true).
            for (int i = 0; i < this._isLockPage.Length; i++)
            {
                this._pageControl.PageIconList[i].SetCurrent((i + 1) == this._currentPageNumber);
                if (this._isLockPage[i] == true)
                {
                    this._pageControl.PageIconList[i].currentLineRectangle.Visibility = this._pageControl.PageIconList[i].defaultLineRectangle.Visibility = Visibility.Visible;
                }
            }

            this.pageControl.Content = this._pageControl;
        }

        /// <summary>
        /// 通常画面インスタンスを生成する
        /// </summary>
        private void CreateNormalControl(NormalControl.AnimationType animationType)
        {
            // A new NormalControl is built on every page change; it receives the one-based current
            // page and the page count.
            NormalControl comp = new NormalControl(this, animationType, this._currentPageNumber, this._pageNumber);
            // When this control's storyboard completes, the control previously parked in
            // pastNormalControl is released.
            comp.OnStoryboardCompleted += new EventHandler(this.NormalControl_OnStoryboardCompleted);

            comp.OnToolIconButtonPush += new NormalControl.ucToolIconButtonPush(this.NormalControl_OnToolIconButtonPush);
            comp.OnPageLockButtonPush += new RoutedEventHandler(this.NormalControl_OnPageLockButtonPush);
            // Label mouse events are passed on to the flick control, so a gesture that starts on a
            // label still counts as a flick.
            comp.OnLabelPreviewMouseDown += new RoutedEventHandler(this.NormalControl_OnLabelMouseDown);
            comp.OnLabelMouseUp += new RoutedEventHandler(this.NormalControl_OnLabelMouseUp);

            // SetLockState is called only when the page is locked and the shared timer reports
            // TimeUP; while an unlock period is running, moving to another locked page does not
            // lock the new control.
            if (this._isLockPage[this._currentPageNumber - 1] == true && (_pagePasswordTimer != null && _pagePasswordTimer.TimeUP == true))
            {
                comp.SetLockState();
            }

            this.currentNormalControl.Content = comp;
        }

        /// <summary>
        /// 通常画面Labelのマウスダウンイベントがきた時の処理を記述します。
        /// </summary>
        private void NormalControl_OnLabelMouseDown(object sender, EventArgs e)
        {
            // 親クラスのフリック用のマウスダウンの処理を呼ぶ
            this.flickControl.controlBase_MouseDown(sender, null);
        }
        
        /// <summary>
        /// 通常画面Labelのマウスアップイベントがきた時の処理を記述します。
        /// </summary>
        private void NormalControl_OnLabelMouseUp(object sender, EventArgs e)
        {
            // 親クラスのフリック用のマウスアップの処理を呼ぶ
            this.flickControl.controlBase_MouseUp(sender, null);
        }

        /// <summary>
        /// 通常画面コントロールを隠す
        /// </summary>
        private void HideNormalControl(NormalControl.AnimationType animationType)
        {
            // The cast yields null when nothing is shown, and the check below allows for that; in
            // either case the outgoing control is moved to pastNormalControl and the current slot
            // is cleared for the new control.
            NormalControl comp = (NormalControl)(this.currentNormalControl.Content);
            if (comp != null)
            {
                // With animation on, the cubes hide using the given direction; with it off, the
                // old control is simply hidden at once.
                if (App.IsEnableAnimation() == true)
                {
                    comp.HideCubes(animationType);
                }
                else
                {
                    comp.Visibility = Visibility.Hidden;
                }
            }
            this.currentNormalControl.Content = null;
            this.pastNormalControl.Content = comp;
        }

        #endregion

        #region 通常画面コントロールとパスワード認証画面のイベント

        /// <summary>
        /// ページロックボタン クリックイベント
        /// </summary>
        private void NormalControl_OnPageLockButtonPush(object sender, EventArgs e)
        {
            // ページ ロック・アンロック パスワード認証画面
            PasswordWindow comp = new PasswordWindow(this, PasswordWindow.PasswordType.PASSWORD_NORMAL_PAGE_CHANGE);
            // The unlock happens in PasswordWindow_Closed, and only after a correct password.
            comp.Closed += new EventHandler(this.PasswordWindow_Closed);
            comp.Show();
        }

        /// <summary>
        /// ページ ロック・アンロック認証画面が閉じた時のイベント
        /// </summary>
        private void PasswordWindow_Closed(object sender, EventArgs e)
        {
            PasswordWindow comp = sender as PasswordWindow;

            if (comp.WindowResult)
            {
                // パスワードが正しければ、通常画面のロックを解除し、アンロック用タイマーを起動する。
                ((NormalControl)(this.currentNormalControl.Content)).SetUnlockState();
                // Unlocking and starting the shared timer go together; the timer's tick is what
                // locks the page again.
                NormalWindow._pagePasswordTimer.StartTimer();
            }
        }

        /// <summary>
        /// ツールアイコンボタン クリックイベント
        /// </summary>
        private void NormalControl_OnToolIconButtonPush(object sender, EventArgs e, string iniFilePath)
        {
            // ツール画面
            ToolWindow comp = new ToolWindow(this, iniFilePath);
            // The closed handler refreshes the runtime state once the tool window goes away.
            comp.Closed += new EventHandler(this.ToolWindow_Closed);
            comp.Show();
        }

        /// <summary>
        /// ツール画面が閉じた時のイベント
        /// </summary>
        private void ToolWindow_Closed(object sender, EventArgs e)
        {
            // Runs the same state-file write and runtime check as a return to Maximized does.
            this.modeChangeControl.CreateStateIniFile();
            this.modeChangeControl.CheckState();
        }

        #endregion

        #region ページコントロールのボタンイベント

        /// <summary>
        /// ページアイコンボタン 1 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton1Push(object sender, RoutedEventArgs e)
        {
            // Button 1 acts only when at least one page exists, and clicking the icon of the page
            // already shown does nothing, which avoids a needless hide and rebuild.
            if (this._isLockPage.Length < 1)
            {
                return;
            }

            if (this._currentPageNumber == 1)
            {
                return;
            }

            // Direct jumps always use the next animation, whichever direction the jump goes.
            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 1;
            // SetCurrentPage takes a zero-based index, hence the minus one.
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 2 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton2Push(object sender, RoutedEventArgs e)
        {
            // Same rule as button 1, with two as the smallest page count for which button 2 acts.
            if (this._isLockPage.Length < 2)
            {
                return;
            }

            if (this._currentPageNumber == 2)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 2;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 3 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton3Push(object sender, RoutedEventArgs e)
        {
            // Button 3 needs at least three pages and a different current page.
            if (this._isLockPage.Length < 3)
            {
                return;
            }

            if (this._currentPageNumber == 3)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 3;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 4 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton4Push(object sender, RoutedEventArgs e)
        {
            // Button 4 needs at least four pages and a different current page.
            if (this._isLockPage.Length < 4)
            {
                return;
            }

            if (this._currentPageNumber == 4)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 4;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 5 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton5Push(object sender, RoutedEventArgs e)
        {
            // Button 5 needs at least five pages and a different current page.
            if (this._isLockPage.Length < 5)
            {
                return;
            }

            if (this._currentPageNumber == 5)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 5;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 6 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton6Push(object sender, RoutedEventArgs e)
        {
            // Button 6 needs at least six pages and a different current page.
            if (this._isLockPage.Length < 6)
            {
                return;
            }

            if (this._currentPageNumber == 6)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 6;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }

        /// <summary>
        /// ページアイコンボタン 7 クリックイベント
        /// </summary>
        private void PageControl_OnPageIconButton7Push(object sender, RoutedEventArgs e)
        {
            // Button 7 needs all seven pages and a different current page.
            if (this._isLockPage.Length < 7)
            {
                return;
            }

            if (this._currentPageNumber == 7)
            {
                return;
            }

            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
            this._currentPageNumber = 7;
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);
            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }
        #endregion

        #region 次に表示するページ・前に表示するページのボタン

        /// <summary>
        /// 前ページ表示ボタン クリックイベント
        /// </summary>
        private void LeftButton_Push(object sender, RoutedEventArgs e)
        {
            this.ShowPrevPage();
        }

        /// <summary>
        /// 前のページを表示する処理
        /// </summary>
        void ShowPrevPage()
        {
            // The hide runs before the page number changes, so the outgoing control is the one for
            // the old page.
            this.HideNormalControl(NormalControl.AnimationType.PREV_ANIMATION);

            this._currentPageNumber--;
            // Wraps from the first page to the last; with 4 pages, 1 becomes 0 and then 4.
            if (this._currentPageNumber < 1)
            {
                this._currentPageNumber = this._pageNumber;
            }
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);

            this.CreateNormalControl(NormalControl.AnimationType.PREV_ANIMATION);
        }

        /// <summary>
        /// 通常画面のストーリーボード完了イベント
        /// </summary>
        private void NormalControl_OnStoryboardCompleted(object sender, EventArgs e)
        {
            // Drops the hidden control parked by HideNormalControl once the new control's
            // storyboard has finished.
            this.pastNormalControl.Content = null;
        }

        /// <summary>
        /// 次ページ表示ボタン クリックイベント
        /// </summary>
        private void RightButton_Push(object sender, RoutedEventArgs e)
        {
            this.ShowNextPage();
        }

        /// <summary>
        /// 次のページを表示する処理
        /// </summary>
        void ShowNextPage()
        {
            // As in ShowPrevPage, the old control is hidden before the number moves on.
            this.HideNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);

            this._currentPageNumber++;
            // Wraps past the last page back to 1; with 4 pages, 4 becomes 5 and then 1. With a
            // single page, both directions return to page 1 but still rebuild the control.
            if (this._currentPageNumber > this._pageNumber)
            {
                this._currentPageNumber = 1;
            }
            this._pageControl.SetCurrentPage(this._currentPageNumber - 1);

            this.CreateNormalControl(NormalControl.AnimationType.NEXT_ANIMATION);
        }
        #endregion

        /// <summary>
        /// 通常画面タイマー が締め切り時刻になった時の処理を記述します。
        /// </summary>
        private void pagePasswordTimer_Tick(object sender, EventArgs e)
        {
            // The lock is applied only if the page shown when the tick fires is a locked one,
            // whichever page was unlocked.
            if (this._isLockPage[this._currentPageNumber - 1] == true)
            {
                ((NormalControl)(this.currentNormalControl.Content)).SetLockState();
            }

            // Stopping the timer here means each successful unlock gets exactly one timed period
            // before the next password prompt is needed.
            if (_pagePasswordTimer != null)
            {
                _pagePasswordTimer.StopTimer();
            }
        }
    }
}
