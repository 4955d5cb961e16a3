/*
 * Provides the launcher shell's shared services: INI-based settings, colors, localized strings and
 * images, message boxes, starting and placing other programs, a software keyboard, and the
 * sequence that rebuilds the shell after a display change. Every INI path is derived from
 * IniFileDirectory, and settings are read from disk on each call rather than cached. Startup
 * creates the mode password timer, starts the Startup.ini list and shows the first NormalWindow.
 * Application_Restart may be called many times in a row; it keeps only the last arguments and
 * rebuilds the windows once on the dispatcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        #region 定数・列挙型

        /// <summary>
        /// 言語ファイルが無いときに使う言語（英語）
        /// </summary>
        private const int DEFAULT_LANGUAGE = 1033;

        /// <summary>
        /// 色が読めなかったときの色
        /// </summary>
        private static readonly Color FALLBACK_COLOR = Colors.Black;

        /// <summary>
        /// 起動したプログラムのウィンドウができるまで待つ時間（ミリ秒）
        /// </summary>
        private const int PROCESS_IDLE_TIMEOUT = 5000;

        /// <summary>メッセージボックスのボタン</summary>
        public enum ButtonType { OK, OK_CANCEL, YES_NO, YES_NO_CANCEL }

        /// <summary>メッセージボックスのアイコン</summary>
        public enum IconType { ERROR, QUESTION, WARNING }

        /// <summary>メッセージボックスの結果</summary>
        public enum ResultType { OK, CANCEL, YES, NO }

        /// <summary>ツールメニューのツールチップの種類（ツールiniの [COMMON] TooltipType）</summary>
        public enum ToolTipType { TYPE_NAME, TYPE_TEXT, TYPE_OPTION }

        /// <summary>ツールチップを表示する側</summary>
        public enum ToolTipDisplayType { DISPLAY_LEFT, DISPLAY_RIGHT }

        #endregion

        #region メンバ変数

        /// <summary>
        /// 起動したソフトウェアキーボード
        /// </summary>
        private static Process _keyboardProcess;

        /// <summary>
        /// 起動時に実行するリスト（Startup.ini）
        /// </summary>
        private static StartupOperation _startupOperation;

        /// <summary>
        /// 再起動を予約済みか
        /// </summary>
        private static bool _isRestartPending;

        /// <summary>
        /// 再起動後に最小化しないか（false のとき最小化）
        /// </summary>
        private static bool _restartNormal;

        /// <summary>
        /// 再起動後に表示する液晶
        /// </summary>
        private static System.Drawing.Rectangle _restartScreen;

        #endregion

        #region プロパティ

        /// <summary>
        /// 保守画面（カスタム・起動・設定）を通常画面へ戻すタイマー（[MODEPASS] EffectiveTime 分）
        /// </summary>
        public static ShellTimer ModePasswordTimer { get; private set; }

        /// <summary>
        /// iniファイルのフォルダ（実行ファイルと同じ場所、区切り文字で終わる）
        /// </summary>
        public static string IniFileDirectory
        {
            // This is recomputed on every access. The trailing separator lets callers append a
            // file name directly, for example the Option.ini name and extension.
            get { return IniFileUtility.GetAbsolutePath(IniFileResource.INI_FILE_FOLDER_NAME + Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// Option.ini のパス
        /// </summary>
        public static string OptionIniPath
        {
            get { return IniFileDirectory + IniFileResource.INI_FILE_NAME_OPTION + IniFileResource.INI_FILE_EXTENSION; }
        }

        /// <summary>
        /// Startup.ini（起動時に実行するリスト）のパス
        /// </summary>
        public static string StartupIniPath
        {
            get { return IniFileDirectory + IniFileResource.INI_FILE_NAME_STARTUP + IniFileResource.INI_FILE_EXTENSION; }
        }

        #endregion

        #region 色・文字列・画像

        /// <summary>
        /// 通常時の色を取得する
        /// </summary>
        public static Color GetNormalColor(string section, string key)
        {
            // Reads the color from the normal-color INI under the given section and key; GetColor
            // supplies black when the value does not convert.
            return GetColor(IniFileDirectory + IniFileResource.INI_FILE_NAME_NORMAL_COLOR + IniFileResource.INI_FILE_EXTENSION, section, key);
        }

        /// <summary>
        /// 選択時の色を取得する
        /// </summary>
        public static Color GetSelectColor(string section, string key)
        {
            return GetColor(IniFileDirectory + IniFileResource.INI_FILE_NAME_SELECT_COLOR + IniFileResource.INI_FILE_EXTENSION, section, key);
        }

        /// <summary>
        /// 上から下へのグラデーションブラシを作成する
        /// </summary>
        public static LinearGradientBrush GetVerticalLinearBrush(Color top, Color bottom)
        {
            // The points are relative to the painted area's bounding box, so the gradient runs
            // from the top centre to the bottom centre of whatever it fills.
            return new LinearGradientBrush(top, bottom, new Point(0.5, 0), new Point(0.5, 1));
        }

        /// <summary>
        /// 左・中央・右の3色の横方向グラデーションブラシを作成する
        /// </summary>
        public static LinearGradientBrush GetHorizontalLinearBrush(Color left, Color center, Color right)
        {
            GradientStopCollection stops = new GradientStopCollection();
            stops.Add(new GradientStop(left, 0));
            stops.Add(new GradientStop(center, 0.5));
            stops.Add(new GradientStop(right, 1));
            // The stops at 0, 0.5 and 1 lie on a line across the vertical middle, which puts the
            // centre color exactly halfway between left and right.
            return new LinearGradientBrush(stops, new Point(0, 0.5), new Point(1, 0.5));
        }

        /// <summary>
        /// UI言語の言語ファイルから文字列を取得する（UI言語のファイルが無いときは英語）
        /// </summary>
        public static string GetLocalizeString(string section, string key)
        {
            // The file is looked up on each call. For a UI language ID of 1041, the path is the
            // locale folder, then 1041, then the language file name. Only the user-language file's
            // existence is checked; if it is missing, the read goes to the English path
            // regardless.
            string path = GetLanguageIniPath(IniFileUtility.GetUserDefaultUILanguage());
            if (!File.Exists(path))
            {
                path = GetLanguageIniPath(DEFAULT_LANGUAGE);
            }

            return IniFileUtility.GetStringFromIniFile(path, section, key);
        }

        /// <summary>
        /// 画像を読み込む（パスが空またはファイルが無いときはnull）
        /// </summary>
        public static BitmapImage GetBitmapImage(string path)
        {
            try
            {
                // File.Exists is also false for null, so a null path returns null without
                // throwing.
                if (path == "" || !File.Exists(path))
                {
                    return null;
                }

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                // Uri needs an absolute path here, so a relative one throws and the catch returns
                // null. OnLoad reads the whole file in EndInit, which makes decoding failures
                // surface inside this try.
                image.UriSource = new Uri(path);
                image.EndInit();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ファイルに関連付けられたアイコンを取得する（取得できないときはnull）
        /// </summary>
        public static BitmapSource GetIconImage(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return null;
                }

                using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(path))
                {
                    // The icon is disposed when the using block ends, after the bitmap source has
                    // been created from its handle.
                    return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ツールiniの TooltipType の値（NAME / TEXT / OPTION）からツールチップの種類を取得する
        /// </summary>
        public static ToolTipType GetToolTipType(string value)
        {
            // The match is exact and case-sensitive. "NAME", null, an empty value or "text" in
            // lower case all give TYPE_NAME.
            switch (value)
            {
                case "TEXT":
                    return ToolTipType.TYPE_TEXT;
                case "OPTION":
                    return ToolTipType.TYPE_OPTION;
                default:
                    return ToolTipType.TYPE_NAME;
            }
        }

        /// <summary>
        /// アニメーションが有効か（[ANIMATION] Animation が "1"）
        /// </summary>
        public static bool IsEnableAnimation()
        {
            // Only the exact string "1" enables animation. Values such as "true" or " 1", or a
            // missing key, count as disabled.
            return IniFileUtility.GetStringFromIniFile(OptionIniPath, IniFileResource.INI_SECTION_ANIMATION, IniFileResource.INI_KEY_ANIMATION) == "1";
        }

        #endregion

        #region メッセージボックス

        /// <summary>
        /// メッセージボックスを表示する
        /// </summary>
        /// <param name="owner">オーナーウィンドウ（nullのときはなし）</param>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="buttonType">ボタン</param>
        /// <param name="iconType">アイコン</param>
        /// <param name="isTopmost">オーナーなしで最前面に表示するか</param>
        /// <returns>押されたボタン</returns>
        public static ResultType ShowMessageBox(Window owner, string title, string message, ButtonType buttonType, IconType iconType, bool isTopmost)
        {
            MessageBoxButton button = buttonType == ButtonType.OK_CANCEL ? MessageBoxButton.OKCancel
                                    : buttonType == ButtonType.YES_NO ? MessageBoxButton.YesNo
                                    : buttonType == ButtonType.YES_NO_CANCEL ? MessageBoxButton.YesNoCancel
                                    : MessageBoxButton.OK;
            MessageBoxImage image = iconType == IconType.ERROR ? MessageBoxImage.Error
                                  : iconType == IconType.QUESTION ? MessageBoxImage.Question
                                  : MessageBoxImage.Warning;

            MessageBoxResult result;
            // A topmost box, or one without an owner, uses the owner-less overload.
            // DefaultDesktopOnly shows the box on the active desktop with no owner, so isTopmost
            // wins even when an owner is given.
            if (isTopmost || owner == null)
            {
                result = MessageBox.Show(message, title, button, image, MessageBoxResult.None, isTopmost ? MessageBoxOptions.DefaultDesktopOnly : MessageBoxOptions.None);
            }
            else
            {
                result = MessageBox.Show(owner, message, title, button, image);
            }

            // Any result other than Yes, No and OK, such as Cancel, maps to CANCEL.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return ResultType.YES;
                case MessageBoxResult.No:
                    return ResultType.NO;
                case MessageBoxResult.OK:
                    return ResultType.OK;
                default:
                    return ResultType.CANCEL;
            }
        }

        #endregion

        #region ウィンドウ・プロセス操作

        /// <summary>
        /// 連続タップ防止：アクティブなウィンドウへの入力を [LAUNCHER] DisableTime ミリ秒止める
        /// </summary>
        public static void DisableWindow()
        {
            Window window = Current == null ? null : Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            int time;
            // Only the currently active window is blocked. Nothing happens when there is no
            // application, no active window, or a DisableTime that is missing, unparsable or not
            // positive; TryParse leaves 0 in those cases.
            int.TryParse(IniFileUtility.GetStringFromIniFile(OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_DISABLE_TIME), out time);
            if (window == null || time <= 0)
            {
                return;
            }

            window.IsHitTestVisible = false;
            // This is a one-shot timer: the tick stops it before re-enabling hit testing. A
            // DisableTime of 500, for example, blocks input for about 500 ms, and then the window
            // accepts taps again.
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(time) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                window.IsHitTestVisible = true;
            };
            timer.Start();
        }

        /// <summary>
        /// ウィンドウがある液晶の範囲を取得する
        /// </summary>
        public static System.Drawing.Rectangle GetCurrentScreen(Window window)
        {
            // The bounds are in device pixels of the monitor that holds most of the window, or of
            // the nearest monitor.
            return System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle).Bounds;
        }

        /// <summary>
        /// プログラムを起動する
        /// </summary>
        /// <param name="path">ファイル（フォルダ）のパス</param>
        /// <param name="param">引数</param>
        /// <param name="isMinimized">最小化で起動するか</param>
        /// <param name="isWait">終了を待つか</param>
        /// <returns>起動したプロセス（起動しなかったときはnull）</returns>
        public static Process StartProcess(string path, string param, bool isMinimized, bool isWait)
        {
            string title = GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_WARNING_TITLE);

            // ファイルの存在チェック
            if (!Directory.Exists(path) && !File.Exists(path))
            {
                // A path that names neither a folder nor a file shows a warning with the path and
                // starts nothing.
                ShowMessageBox(null, title,
                    GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_NOT_EXIST_MESSAGE) + "\n"
                    + GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_FILE_PATH_STRING) + "=" + path,
                    ButtonType.OK, IconType.WARNING, false);
                return null;
            }

            // 空きメモリのチェック（[LAUNCHER] Memory MB より多く空いていること）
            ulong memory;
            // An unparsable Memory value leaves 0, which is what MemoryManager receives.
            ulong.TryParse(IniFileUtility.GetStringFromIniFile(OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_MEMORY), out memory);
            if (!new MemoryManager(memory).IsExecuteApp())
            {
                ShowMessageBox(null, title,
                    GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_MEMORY_LIMIT_MESSAGE),
                    ButtonType.OK, IconType.WARNING, false);
                return null;
            }

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(path, param);
                startInfo.WindowStyle = isMinimized ? ProcessWindowStyle.Minimized : ProcessWindowStyle.Normal;
                // Process.Start can return null when no new process is started, in which case the
                // wait is skipped. isWait blocks the calling thread until the program exits.
                Process process = Process.Start(startInfo);
                if (process != null && isWait)
                {
                    process.WaitForExit();
                }
                return process;
            }
            catch (Exception)
            {
                // Start failures return null without a message, unlike the two checks above.
                return null;
            }
        }

        /// <summary>
        /// 起動したプログラムのウィンドウを起動オプションに従ってシェルの液晶に配置し、指定があれば最前面にする
        /// </summary>
        /// <param name="owner">シェルのウィンドウ</param>
        /// <param name="process">起動したプロセス（null のときは何もしない）</param>
        /// <param name="isTopmost">最前面にするか</param>
        /// <param name="option">起動オプション（移動・移動して最大化・なし）</param>
        public static void ArrangeProcessWindow(Window owner, Process process, bool isTopmost, ProgramInformation.StartProcessOption option)
        {
            // With no process, or with no move requested and no topmost request, there is nothing
            // to arrange.
            if (process == null || (!isTopmost && option == ProgramInformation.StartProcessOption.None))
            {
                return;
            }

            try
            {
                // ウィンドウができるまで待つ（ウィンドウのないプログラムは例外になる）
                process.WaitForInputIdle(PROCESS_IDLE_TIMEOUT);
                // A process that exited during the wait gives no handle. Without a handle the
                // method returns without moving the window or making it topmost.
                IntPtr handle = process.HasExited ? IntPtr.Zero : WindowUtility.GetMainWindowHandle(process.Id);
                if (handle == IntPtr.Zero)
                {
                    return;
                }

                System.Drawing.Rectangle screen = GetCurrentScreen(owner);
                System.Drawing.Rectangle rect;
                switch (option)
                {
                    case ProgramInformation.StartProcessOption.Move:
                        WindowUtility.GetWindowRect(handle, out rect);
                        // Move keeps the window's own size and puts its top-left corner at the
                        // top-left of the shell's screen. SWP_NOZORDER makes SetWindowPos ignore
                        // the insert-after handle, so the z-order is left alone.
                        WindowUtility.SetWindowPos(handle, SpecialWindowHandles.Top, new System.Drawing.Rectangle(screen.Location, rect.Size), SetWindowPosFlags.SWP_NOZORDER);
                        break;
                    case ProgramInformation.StartProcessOption.MoveAndResize:
                        WindowUtility.SetWindowPos(handle, SpecialWindowHandles.Top, screen, SetWindowPosFlags.SWP_NOZORDER);
                        // The bounds are set to the shell's screen first, so that maximizing
                        // happens on that monitor.
                        WindowUtility.ShowWindowAsync(handle, SpecialWindowHandles.SW_MAXIMIZE);
                        break;
                }

                // Topmost is applied after any move, and also when the option is None.
                if (isTopmost)
                {
                    WindowUtility.SetTopMost(handle);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ソフトウェアキーボード（[KEYBOARD] Path）を起動する
        /// </summary>
        /// <param name="window">入力先のウィンドウ（起動後にアクティブに戻す）</param>
        public static void StartSoftwareKeyboard(Window window)
        {
            // At most one keyboard is kept running; a call while it is still alive does nothing.
            if (_keyboardProcess != null && !_keyboardProcess.HasExited)
            {
                return;
            }

            string path = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(OptionIniPath, IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_PATH));
            try
            {
                _keyboardProcess = Process.Start(path);
                window.Activate();
            }
            catch (Exception)
            {
                // Clearing the field on failure lets the next call try to start the keyboard
                // again.
                _keyboardProcess = null;
            }
        }

        /// <summary>
        /// 起動したソフトウェアキーボードを終了する
        /// </summary>
        public static void StopSoftwareKeyboard()
        {
            try
            {
                // A process that exits between the check and Kill throws, and that exception is
                // ignored. The field is cleared either way, so a later start is not blocked.
                if (_keyboardProcess != null && !_keyboardProcess.HasExited)
                {
                    _keyboardProcess.Kill();
                }
            }
            catch (Exception)
            {
            }
            _keyboardProcess = null;
        }

        /// <summary>
        /// 再起動シーケンスのトレース出力
        /// </summary>
        public static void TraceRestartSeq(string message)
        {
            // Each line gets a millisecond timestamp, for example "14:03:07.125 Restart".
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }

        #endregion

        #region 起動・再起動

        /// <summary>
        /// 起動時の処理：起動リストをバックグラウンドで実行し、プライマリ液晶に通常画面を表示する
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            int timeout;
            // An unparsable EffectiveTime leaves 0, which is passed to ShellTimer as it is.
            int.TryParse(IniFileUtility.GetStringFromIniFile(OptionIniPath, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_EFFECTIVE_TIME), out timeout);
            ModePasswordTimer = new ShellTimer(timeout, ModePasswordTimer_Tick);

            _startupOperation = new StartupOperation();
            // 完了時にすることはないが、イベントは null チェックなしで発生するので購読しておく
            _startupOperation.OnFinishStartup += () => { };
            _startupOperation.StartStartup(StartupIniPath, GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_WARNING_TITLE));

            // An empty rectangle selects the primary screen, as it does for Application_Restart.
            new NormalWindow(System.Drawing.Rectangle.Empty).Show();
        }

        /// <summary>
        /// 保守画面の有効時間が切れたら通常画面へ戻す
        /// </summary>
        private static void ModePasswordTimer_Tick(object sender, EventArgs e)
        {
            // The first visible window that is not the normal screen is taken as the maintenance
            // screen. The keyboard is stopped before switching away from it.
            CommonWindow window = Current.Windows.OfType<CommonWindow>().FirstOrDefault(w => w.IsVisible && !(w is NormalWindow));
            if (window != null)
            {
                StopSoftwareKeyboard();
                window.ShowNextWindow(WindowType.SHELL_NORMAL_WINDOW);
            }
            // The timer is stopped whether or not a window was switched.
            ModePasswordTimer.StopTimer();
        }

        /// <summary>
        /// 解像度の変更時に、シェルを指定の液晶で作り直す
        /// </summary>
        /// <param name="isNormal">最小化されていなかったか（false のとき最小化で作り直す）</param>
        /// <param name="screen">表示する液晶（空のときはプライマリ）</param>
        /// <remarks>
        /// これまでに作ったすべてのウィンドウから古い順に呼ばれるので、最後（現在のウィンドウ）の
        /// 値を使い、作り直しは1回だけ行う。
        /// </remarks>
        public static void Application_Restart(bool isNormal, System.Drawing.Rectangle screen)
        {
            TraceRestartSeq("Application_Restart");
            // The arguments are stored even when a rebuild is already pending, so the last of
            // several calls in a row decides. If three windows call with screens A, B and C, the
            // rebuild uses C.
            _restartNormal = isNormal;
            _restartScreen = screen;
            if (_isRestartPending)
            {
                return;
            }

            _isRestartPending = true;
            // BeginInvoke defers the rebuild until the dispatcher is free, which lets all pending
            // calls update the stored values first.
            Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                TraceRestartSeq("Restart");
                // The window list is copied before the new NormalWindow is created, so the new
                // window is not among those closed.
                Window[] oldWindows = Current.Windows.OfType<Window>().ToArray();
                new NormalWindow(_restartScreen, _restartNormal ? WindowState.Maximized : WindowState.Minimized).Show();
                foreach (Window window in oldWindows)
                {
                    window.Close();
                }
                // Until this reset, further calls only store their arguments. After it, the next
                // call schedules a new rebuild.
                _isRestartPending = false;
            }));
        }

        #endregion

        #region 内部処理

        private static string GetLanguageIniPath(int language)
        {
            // For example, language 1033 gives the INI folder, the locale folder, 1033, and then
            // the language file name with the INI extension.
            return IniFileDirectory + IniFileResource.LOCALE_FOLDER_NAME + Path.DirectorySeparatorChar + language + Path.DirectorySeparatorChar + IniFileResource.INI_FILE_NAME_LANGUAGE + IniFileResource.INI_FILE_EXTENSION;
        }

        private static Color GetColor(string path, string section, string key)
        {
            try
            {
                // ColorConverter accepts names and hex forms such as "Red" or "#FF0000". A value
                // that does not convert ends in an exception, and the color falls back to black.
                return (Color)ColorConverter.ConvertFromString(IniFileUtility.GetStringFromIniFile(path, section, key));
            }
            catch (Exception)
            {
                return FALLBACK_COLOR;
            }
        }

        #endregion
    }
}
