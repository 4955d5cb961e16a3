/*
 * Runs the custom screen where pages are edited: a CustomControl is built for the current page
 * number and shown in currentCustomControl. Every page change and page swap first saves the
 * displayed page, and SaveWindowInformation does the same for the base window. Arrow buttons and
 * flicks wrap between page 1 and the page count read from the options ini. Two-step selections for
 * swapping cube contents or whole pages live in _selectCubeIndex and _selectPageNumber, where -1
 * means nothing is chosen. Lock state comes from each page file's Password flag, and a static
 * ShellTimer controls how long an unlocked page stays open.
 */
namespace LaunChanger
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using ApplicationCommon;
    using LaunChanger.Properties;

    /// <summary>
    /// カスタム画面（ページの登録・削除・名前・入れ替え・タイトル・ページロックの編集）
    /// </summary>
    public partial class CustomWindow : CommonWindow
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
        /// 入れ替えのために選んだ登録位置（選んでいないときは -1）
        /// </summary>
        private int _selectCubeIndex = -1;

        /// <summary>
        /// 入れ替えのために選んだページ番号（選んでいないときは -1）
        /// </summary>
        private int _selectPageNumber = -1;

        /// <summary>
        /// ロックを解除したページを再びロックするタイマー
        /// </summary>
        private static ShellTimer _pagePasswordTimer;

        /// <summary>
        /// カスタム画面のタイマーを取得します。
        /// </summary>
        public static ShellTimer PagePasswordTimer
        {
            // The timer is static, so all CustomWindow instances and every caller of this getter
            // share the instance created by the most recent constructor.
            get { return _pagePasswordTimer; }
        }

        #region 初期化

        /// <summary>
        /// カスタム画面のインスタンスを初期化します。
        /// </summary>
        /// <param name="rect">画面位置</param>
        public CustomWindow(Rectangle rect) : base(rect, WindowState.Maximized)
        {
            this.InitializeComponent();
            this.InitializeColor();
            this.Title = App.GetLocalizeString(IniFileResource.INI_SECTION_CUSTOM, LanguageResource.INI_KEY_WINDOW_TITLE);

            this._windowType = WindowType.SHELL_CUSTOM_WINDOW;

            int timeout;
            // An empty or unparsable effective-time value leaves timeout at 0.
            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_EFFECTIVE_TIME), out timeout);
            // The timer of an earlier window is stopped, so its tick cannot stop the new one.
            if (_pagePasswordTimer != null)
            {
                _pagePasswordTimer.StopTimer();
            }
            // The new timer's tick is bound to this window, so re-locking acts on the newest
            // custom screen.
            _pagePasswordTimer = new ShellTimer(timeout, this.PagePasswordTimer_Tick);

            // A missing or unparsable page count parses to 0 and is raised to 1 below, so the wrap
            // arithmetic still has one page to work with.
            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER), out this._pageNumber);
            if (this._pageNumber == 0)
            {
                this._pageNumber = 1;
            }

            this.modeControl.OnKeyboardButtonPush += this.ModeControl_OnKeyboardButtonPush;
            this.modeControl.OnCustomButtonPush += this.ModeControl_OnCustomButtonPush;
            this.modeControl.OnStartupButtonPush += this.ModeControl_OnStartupButtonPush;
            this.modeControl.OnSettingButtonPush += this.ModeControl_OnSettingButtonPush;
            this.modeControl.OnCloseButtonPush += this.ModeControl_OnCloseButtonPush;

            // 上・右のフリックは前のページ、下・左は次のページ（通常画面と同じ）
            this.flickControl.OnFlickUp += (sender, e) => this.ShowPrevPage();
            this.flickControl.OnFlickDown += (sender, e) => this.ShowNextPage();
            this.flickControl.OnFlickLeft += (sender, e) => this.ShowNextPage();
            this.flickControl.OnFlickRight += (sender, e) => this.ShowPrevPage();

            // Called last because CreateCustomControl reads both _pageNumber and the timer set
            // above.
            this.CreateCustomControl(CustomControl.AnimationType.SHOW_ANIMATION);
        }

        /// <summary>
        /// 色を初期化します。
        /// </summary>
        public void InitializeColor()
        {
            this.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND));
            // Colors are passed as 1, 2, 1, so the first and third arguments of each gradient are
            // the same color.
            this.headerRectangle.Fill = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "1"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "2"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "1"));
            this.headerRectangle.Stroke = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "1"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "2"),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "1"));

            this.leftButtonControl.buttonArrow.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_FILL));
            this.leftButtonControl.buttonArrow.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_STROKE));
            this.rightButtonControl.buttonArrow.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_FILL));
            this.rightButtonControl.buttonArrow.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_STROKE));

            // カスタムボタンは選択色
            this.modeControl.customButtonControl.buttonBody.Background = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_FILL));
            this.modeControl.customButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_STROKE));
            this.modeControl.customButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_TEXT));
        }

        #endregion

        #region ページ

        /// <summary>
        /// 表示中のページ
        /// </summary>
        private CustomControl CurrentControl
        {
            // Null while ChangePage has cleared currentCustomControl and before
            // CreateCustomControl fills it again.
            get { return (CustomControl)this.currentCustomControl.Content; }
        }

        private static string GetPageIniPath(int page)
        {
            // Page 3 gives App.IniFileDirectory + INI_FILE_NAME_PAGE + "3" + INI_FILE_EXTENSION;
            // the directory is concatenated as is, so it must end with a separator.
            return App.IniFileDirectory + IniFileResource.INI_FILE_NAME_PAGE + page + IniFileResource.INI_FILE_EXTENSION;
        }

        /// <summary>
        /// ページがロックされているか（PageN.ini の [COMMON] Password）
        /// </summary>
        private static bool IsLockPage(int page)
        {
            bool isLock;
            // A missing, empty or non-boolean value makes TryParse return false and leaves isLock
            // false, so such a page counts as unlocked.
            bool.TryParse(IniFileUtility.GetStringFromIniFile(GetPageIniPath(page), IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_PASSWORD), out isLock);
            return isLock;
        }

        /// <summary>
        /// 現在のページのカスタムコントロールを作成する
        /// </summary>
        private void CreateCustomControl(CustomControl.AnimationType animationType)
        {
            bool isLock = IsLockPage(this._currentPageNumber);
            CustomControl control = new CustomControl(animationType, this._currentPageNumber, this._pageNumber, isLock);
            // When the new page's animation finishes, the previous page that ChangePage kept in
            // pastCustomControl is released.
            control.OnStoryboardCompleted += (sender, e) => this.pastCustomControl.Content = null;
            control.OnCustomControlMouseDown += this.CustomControl_OnCustomControlMouseDown;
            control.OnNumberButtonPush += this.CustomControl_OnNumberButtonPush;
            control.OnPageNumberButtonPush += this.CustomControl_OnPageNumberButtonPush;
            control.OnPasswordButtonPush += this.CustomControl_OnPasswordButtonPush;
            control.OnPageLockButtonPush += this.CustomControl_OnPageLockButtonPush;
            // Presses and releases on page labels are forwarded to flickControl, so a swipe that
            // starts on a label still turns the page.
            control.OnLabelPreviewMouseDown += (sender, e) => this.flickControl.controlBase_MouseDown(sender, null);
            control.OnLabelMouseUp += (sender, e) => this.flickControl.controlBase_MouseUp(sender, null);

            // ロック解除中（タイマー動作中）でなければ、ロックしたページはロック画面を表示する
            if (isLock && _pagePasswordTimer.TimeUP)
            {
                control.SetLockState();
            }

            // A page chosen for swapping stays chosen while the user browses, so coming back to it
            // marks it again; ChangePage clears only the cube selection.
            if (this._selectPageNumber == this._currentPageNumber)
            {
                control.SelectPage();
            }

            // Once it is set as Content, it becomes CurrentControl for every handler that follows.
            this.currentCustomControl.Content = control;
        }

        /// <summary>
        /// 表示中のページを保存して、指定のページへ移る
        /// </summary>
        private void ChangePage(int page, CustomControl.AnimationType animationType)
        {
            CustomControl control = this.CurrentControl;
            // Must run before currentCustomControl is cleared, because ResetCubeSelection reaches
            // the cube through CurrentControl.
            this.ResetCubeSelection();
            // The page being left is written to its ini file before its control is discarded.
            control.SaveIniFile();

            this.currentCustomControl.Content = null;
            // Without animation the old control is dropped at once; with animation it stays in
            // pastCustomControl while its cubes slide out.
            if (App.IsEnableAnimation())
            {
                // スライドし終わったら OnStoryboardCompleted で解放する
                this.pastCustomControl.Content = control;
                control.HideCubes(animationType);
            }

            // Updated before CreateCustomControl, which builds the page for _currentPageNumber.
            this._currentPageNumber = page;
            this.CreateCustomControl(animationType);
        }

        private void ShowPrevPage()
        {
            // Wraps around: with 5 pages, page 1 goes to page 5; with a single page, page 1 is
            // reloaded.
            this.ChangePage(this._currentPageNumber > 1 ? this._currentPageNumber - 1 : this._pageNumber, CustomControl.AnimationType.PREV_ANIMATION);
        }

        private void ShowNextPage()
        {
            // Wraps the other way: with 5 pages, page 5 goes to page 1.
            this.ChangePage(this._currentPageNumber < this._pageNumber ? this._currentPageNumber + 1 : 1, CustomControl.AnimationType.NEXT_ANIMATION);
        }

        private void LeftButton_Push(object sender, RoutedEventArgs e)
        {
            this.ShowPrevPage();
        }

        private void RightButton_Push(object sender, RoutedEventArgs e)
        {
            this.ShowNextPage();
        }

        #endregion

        #region 入れ替え

        /// <summary>
        /// 登録位置の選択を解除する
        /// </summary>
        private void ResetCubeSelection()
        {
            // -1 means no selection, so index 0 is a valid first cube.
            if (this._selectCubeIndex >= 0)
            {
                // Restores the normal icon on the current page before the index is forgotten.
                this.CurrentControl.ResetCubeIcon(this._selectCubeIndex);
                this._selectCubeIndex = -1;
            }
        }

        /// <summary>
        /// 番号以外の操作で、入れ替えの選択を解除する
        /// </summary>
        private void CustomControl_OnCustomControlMouseDown(object sender, RoutedEventArgs e)
        {
            this.ResetCubeSelection();
            // Pages are numbered from 1, so any positive value is a chosen page; the mark is
            // removed from the page on screen.
            if (this._selectPageNumber > 0)
            {
                this._selectPageNumber = -1;
                this.CurrentControl.ResetPage();
            }
        }

        /// <summary>
        /// 番号ボタン：1回目で登録位置を選び、2回目に押した登録位置と中身を入れ替える
        /// </summary>
        private void CustomControl_OnNumberButtonPush(object sender, RoutedEventArgs e, int index)
        {
            CustomControl control = this.CurrentControl;
            // First push: remember the index, mark the cube and wait for a second push.
            if (this._selectCubeIndex < 0)
            {
                this._selectCubeIndex = index;
                control.SelectCubeIcon(index);
                return;
            }

            ProgramInformation first = new ProgramInformation();
            ProgramInformation second = new ProgramInformation();
            // Both slots are copied out before either is written, so no write overwrites a value
            // still needed. For example, with cube 2 selected and cube 5 pressed, slot 2 receives
            // cube 5's program and slot 5 receives cube 2's.
            control.GetProgramInfo(this._selectCubeIndex, ref first);
            control.GetProgramInfo(index, ref second);
            control.SetProgramInfo(this._selectCubeIndex, second);
            control.SetProgramInfo(index, first);
            // Pressing the selected cube again reads and writes the same slot, which changes
            // nothing, and the selection is cleared either way.
            this.ResetCubeSelection();
        }

        /// <summary>
        /// ページ番号ボタン：1回目でページを選び、別のページで押すと2つのページの中身を入れ替える
        /// </summary>
        private void CustomControl_OnPageNumberButtonPush(object sender, RoutedEventArgs e, int pageNum)
        {
            // First push: remember the page number and mark the page on screen.
            if (this._selectPageNumber < 0)
            {
                this._selectPageNumber = pageNum;
                this.CurrentControl.SelectPage();
                return;
            }

            // Saves the displayed page first, so its file on disk includes the on-screen edits
            // before the files are exchanged.
            this.CurrentControl.SaveIniFile();
            string first = GetPageIniPath(this._selectPageNumber);
            string second = GetPageIniPath(pageNum);
            try
            {
                // The first file's bytes are held in memory before that file is overwritten with
                // the second file's bytes, then written into the second file; for example, pages 2
                // and 4 end up with each other's files.
                byte[] firstData = File.ReadAllBytes(first);
                File.WriteAllBytes(first, File.ReadAllBytes(second));
                File.WriteAllBytes(second, firstData);
            }
            catch (Exception)
            {
            }

            // Runs whether or not the exchange succeeded: the selection is cleared and the
            // displayed page is refreshed with its lock flag read again, since its file may just
            // have been replaced.
            this._selectPageNumber = -1;
            this.CurrentControl.SetPageInfo(IsLockPage(this._currentPageNumber));
        }

        #endregion

        #region ページロック

        /// <summary>
        /// ページロックの ON/OFF：ページ切替パスワードが未設定なら設定画面を案内する
        /// </summary>
        private void CustomControl_OnPasswordButtonPush(object sender, RoutedEventArgs e)
        {
            // An empty password mask in the options ini means no page-change password is set, so
            // instead of toggling the lock, the user is offered a trip to the settings screen.
            if (IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_PASSWORD_MASK) == "")
            {
                NoPasswordWindow window = new NoPasswordWindow(this, NoPasswordWindow.PasswordType.PASSWORD_PAGE_CHANGE);
                window.Closed += (s, args) =>
                {
                    // Moves on only if the user confirmed and the current page saved; if
                    // SaveIniFile returns false, the screen stays as it is.
                    if (window.WindowResult && this.SaveWindowInformation())
                    {
                        // Set before ShowNextWindow so the settings screen opens on the page
                        // password menu.
                        this.SelectSettingMenu = SettingWindow.SelectMenuType.PAGE_PASSWORD;
                        this.ShowNextWindow(WindowType.SHELL_SETTING_WINDOW);
                    }
                };
                window.Show();
                return;
            }

            PasswordButtonControl passwordControl = this.CurrentControl.passwordControl;
            // Flips the on-screen lock switch to the opposite of its current PasswordOn state.
            passwordControl.SetOnOff(!passwordControl.PasswordOn);
        }

        /// <summary>
        /// ロック画面：ページ切替パスワードで解除し、タイマーで再びロックする
        /// </summary>
        private void CustomControl_OnPageLockButtonPush(object sender, RoutedEventArgs e)
        {
            PasswordWindow window = new PasswordWindow(this, PasswordWindow.PasswordType.PASSWORD_CUSTOM_PAGE_CHANGE);
            window.Closed += (s, args) =>
            {
                // Only a correct password unlocks the page; while the shared timer then runs,
                // CreateCustomControl shows locked pages without the lock screen.
                if (window.WindowResult)
                {
                    this.CurrentControl.SetUnlockState();
                    _pagePasswordTimer.StartTimer();
                }
            };
            window.Show();
        }

        /// <summary>
        /// 解除時間が切れたら、表示中のロックしたページをロックする
        /// </summary>
        private void PagePasswordTimer_Tick(object sender, EventArgs e)
        {
            // Checks the page on screen now, which may not be the page that was unlocked, so the
            // unlock ends on whichever locked page is being shown.
            if (IsLockPage(this._currentPageNumber))
            {
                this.CurrentControl.SetLockState();
            }

            // Stopping here makes the tick fire once per unlock; the next unlock starts the timer
            // again.
            _pagePasswordTimer.StopTimer();
        }

        #endregion

        /// <summary>
        /// 画面を切り替える前に、表示中のページを保存する
        /// </summary>
        public override bool SaveWindowInformation()
        {
            // Returns SaveIniFile's result, which the password flow above uses to decide whether
            // to leave the screen.
            return this.CurrentControl.SaveIniFile();
        }
    }
}
