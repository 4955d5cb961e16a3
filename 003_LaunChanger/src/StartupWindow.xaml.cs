/*
 * A WPF window that edits an ordered list of startup entries shown as a vertical stack of
 * controls: one fixed top entry followed by any number of normal entries, up to 99 in all. The
 * constructor builds the top entry and then fills the stack from the startup INI file. Add, delete
 * and file-path buttons on each entry change the stack, and every such change ends by renumbering
 * each entry to its 1-based position. Two successive number-button clicks swap the contents of two
 * entries, with the pending first pick held in fields until the second click or a background
 * click. Saving writes the count and each entry back to the INI file, restoring a backup when
 * writing fails.
 */
#region

using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ApplicationCommon;
using Microsoft.Win32;
using LaunChanger.Properties;
using MessageBox = System.Windows.MessageBox;
using Size = System.Windows.Size;

#endregion

namespace LaunChanger
{
    public partial class StartupWindow : CommonWindow
    {
        #region 内部列挙型

        private enum WaitTimeUnit
        {
            STARTUP_WAIT_MSEC,
            STARTUP_WAIT_SEC,
        };

        #endregion

        #region 定数メンバ変数

        /// <summary>
        /// Upper bound on the number of entries in the stack. The add handlers refuse to add at
        /// this count, and loading clamps the stored count to it.
        /// </summary>
        private readonly int _startupMax = 99;
        
        #endregion

        #region メンバ変数

        /// <summary>
        /// First entry picked for a swap and its number; set by the first number-button click.
        /// </summary>
        private StartupControl _startupControl1;
        /// <summary>
        /// Second entry picked for a swap; set by the second click and cleared after the swap.
        /// </summary>
        private StartupControl _startupControl2;
        private int _id1 = -1;
        private int _id2 = -1;
        /// <summary>
        /// True while a first entry is picked and the next number-button click should complete a
        /// swap.
        /// </summary>
        private bool _isChange;

        #endregion

        #region 初期化

        /// <summary>
        ///     コンストラクタ
        /// </summary>
        public StartupWindow(Rectangle rect) : base(rect, WindowState.Maximized)
        {
            // Must run before the colour and string setup, which assign to elements created here.
            InitializeComponent();
            InitializeColor();
            InitializeString();

            // ウィンドウ種別の指定
            _windowType = WindowType.SHELL_STARTUP_WINDOW;

            // イベントハンドらの登録
            modeControl.OnKeyboardButtonPush += ModeControl_OnKeyboardButtonPush;
            modeControl.OnCustomButtonPush += ModeControl_OnCustomButtonPush;
            modeControl.OnStartupButtonPush += ModeControl_OnStartupButtonPush;
            modeControl.OnSettingButtonPush += ModeControl_OnSettingButtonPush;
            modeControl.OnCloseButtonPush += ModeControl_OnCloseButtonPush;

            // 初期起動の追加
            var top = new TopStartupControl();
            top.OnNumberButtonPush += StartupControl_OnNumberButtonPush;
            top.OnPathTextBoxPreviewPush += StartupControl_OnPathTextBoxPreviewPush;
            top.OnAddTopButtonPush += StartupControl_OnAddTopButtonPush;
            top.OnAddButtonPush += StartupControl_OnAddButtonPush;
            top.OnDeleteButtonPush += StartupControl_OnDeleteButtonPush;
            top.OnStartupControlPreviewMouseDown += StartupControl_OnStartupControlPreviewMouseDown;
            startupStack.Children.Add(top);

            // INIファイル読み込み
            LoadIniFile();
        }

        /// <summary>
        ///     色の設定
        /// </summary>
        public void InitializeColor()
        {
            // 全体の色
            Background =
                new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND));

            // ヘッダの色
            headerRectangle.Fill = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_FILL + 2),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_FILL + 1));
            // Fill and stroke both use first, second, first colour keys, so both ends of the
            // gradient share one colour and the middle differs.
            headerRectangle.Stroke = App.GetHorizontalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_STROKE + 2),
                App.GetNormalColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_HEADER_STROKE + 1));

            // 起動ボタンの背景色
            modeControl.startupButtonControl.buttonBody.Background =
                new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_STARTUP_BUTTON_FILL));
            // The startup mode button takes its colours from GetSelectColor rather than
            // GetNormalColor.
            modeControl.startupButtonControl.buttonBody.BorderBrush =
                new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_STARTUP_BUTTON_STROKE));
            modeControl.startupButtonControl.buttonLabel.Foreground =
                new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON,
                    ColorResource.INI_KEY_STARTUP_BUTTON_TEXT));
        }

        /// <summary>
        ///     文字列の設定
        /// </summary>
        public void InitializeString()
        {
            // ウィンドウタイトル
            Title = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_WINDOW_TITLE);
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        ///     起動コントロールの背景を押下時のイベントハンドラ.
        /// </summary>
        private void StartupControl_OnStartupControlPreviewMouseDown(object sender, EventArgs e)
        {
            // Clicking an entry's background cancels any pending swap: the highlight on the first
            // pick is removed and the swap state is cleared.
            if (_startupControl1 != null)
            {
                _startupControl1.ResetStartupControl();
            }

            ClearChangeControl();
        }

        /// <summary>
        ///     起動コントロールの追加イベントハンドラ.(初期起動用)
        /// </summary>
        private void StartupControl_OnAddTopButtonPush(object sender, RoutedEventArgs e)
        {
            // 起動数上限のチェック
            if (startupStack.Children.Count == _startupMax)
            {
                // At 99 entries, a warning is shown and nothing is inserted.
                var strMaxMsg = App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE,
                    LanguageResource.INI_KEY_STARTUP_MAX_MESSAGE);
                App.ShowMessageBox(this, App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE,
                    LanguageResource.INI_KEY_WARNING_TITLE),
                    strMaxMsg,
                    App.ButtonType.OK, App.IconType.WARNING, false);

                return;
            }

            // 起動コントロールの挿入
            var stInfo = new StartupInformation();
            // The top entry's current contents are copied into the new entry, so they move down
            // into the list.
            var topControl = sender as TopStartupControl;
            if (topControl != null)
            {
                topControl.GetStartupInformation(ref stInfo);
            }
            var pushButton = sender as StartupControl;

            // The number passed here is temporary; SetNumber below renumbers every entry after the
            // insert.
            var ucNewControl = new NormalStartupControl(startupStack.Children.Count + 1, stInfo);
            ucNewControl.OnNumberButtonPush += StartupControl_OnNumberButtonPush;
            ucNewControl.OnPathTextBoxPreviewPush += StartupControl_OnPathTextBoxPreviewPush;
            ucNewControl.OnAddButtonPush += StartupControl_OnAddButtonPush;
            ucNewControl.OnDeleteButtonPush += StartupControl_OnDeleteButtonPush;
            ucNewControl.OnStartupControlPreviewMouseDown += StartupControl_OnStartupControlPreviewMouseDown;

            // IDs are 1-based positions, so inserting at index ID places the new entry right after
            // the pushed one. For the top entry (ID 1), it goes to index 1.
            var nCount = pushButton.ID;
            startupStack.Children.Insert(nCount, ucNewControl);

            // 初期起動の情報を初期化
            var stDefInfo = new StartupInformation {strPath = ""};
            if (topControl != null)
            {
                topControl.SetStartupInformation(stDefInfo);
            }

            SetNumber();
        }

        /// <summary>
        ///     起動コントロールの番号ボタン押下時のイベントハンドラ
        /// </summary>
        private void StartupControl_OnNumberButtonPush(object sender, RoutedEventArgs e, int id)
        {
            // Second click: both highlights are removed, the contents are swapped and the swap
            // state is cleared. Clicking the same entry twice passes equal ids, so ChangeControl
            // does nothing and the entry is only deselected.
            if (_isChange)
            {
                _id2 = id;
                _startupControl2 = sender as StartupControl;

                if (_startupControl1 != null)
                {
                    _startupControl1.ResetStartupControl();
                }
                if (_startupControl2 != null)
                {
                    _startupControl2.ResetStartupControl();
                }

                ChangeControl();
                ClearChangeControl();
            }
            else
            {
                // First click: the entry is remembered and highlighted until a second number click
                // or a background click.
                _isChange = true;
                _id1 = id;
                _startupControl1 = sender as StartupControl;

                if (_startupControl1 != null)
                {
                    _startupControl1.SelectStartupControl();
                }
            }
        }

        /// <summary>
        /// 起動コントロール変更
        /// </summary>
        private void ChangeControl()
        {
            // Equal ids mean both picks are the same entry, and nothing is swapped.
            if (_id1 == _id2)
            {
                return;
            }

            // Both entries are read before either is written, so the second write does not see the
            // first write's result.
            var tempStInfo1 = new StartupInformation();
            if (_startupControl1 != null)
            {
                _startupControl1.GetStartupInformation(ref tempStInfo1);
            }

            var tempStInfo2 = new StartupInformation();
            if (_startupControl2 != null)
            {
                _startupControl2.GetStartupInformation(ref tempStInfo2);
            }

            if (_startupControl1 != null)
            {
                _startupControl1.SetStartupInformation(tempStInfo2);
            }
            if (_startupControl2 != null)
            {
                _startupControl2.SetStartupInformation(tempStInfo1);
            }
        }

        /// <summary>
        /// コントロールの変更用のクリア
        /// </summary>
        private void ClearChangeControl()
        {
            // The ids are not reset here; the next selection overwrites them before they are read
            // again.
            _isChange = false;
            _startupControl1 = null; _startupControl2 = null;
        }

        /// <summary>
        ///     起動コントロールのパスボックス押下イベントハンドラ.
        /// </summary>
        public void StartupControl_OnPathTextBoxPreviewPush(object control, RoutedEventArgs e)
        {
            // When the dialog is cancelled, the entry is left unchanged.
            var dlgOpenFileDialog = new OpenFileDialog();
            var result = dlgOpenFileDialog.ShowDialog();
            if ((result == true) && result != null)
            {
                // The entry's current information is read first, so only the path changes and its
                // type, unit and time are kept.
                var stInfo = new StartupInformation();
                var startupControl = control as StartupControl;
                if (startupControl != null)
                {
                    startupControl.GetStartupInformation(ref stInfo);
                }

                stInfo.strPath = dlgOpenFileDialog.FileName;
                if (startupControl != null)
                {
                    startupControl.SetStartupInformation(stInfo);
                }
            }
        }

        /// <summary>
        ///     起動コントロールの追加イベントハンドラ.(通常版)
        /// </summary>
        public void StartupControl_OnAddButtonPush(object sender, RoutedEventArgs e)
        {
            // 起動数上限のチェック
            if (startupStack.Children.Count == _startupMax)
            {
                var strMaxMsg = App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE,
                    LanguageResource.INI_KEY_STARTUP_MAX_MESSAGE);
                App.ShowMessageBox(this, App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE,
                    LanguageResource.INI_KEY_WARNING_TITLE),
                    strMaxMsg,
                    App.ButtonType.OK, App.IconType.WARNING, false);

                return;
            }

            // Unlike the top-entry add, the new entry here starts empty rather than taking the
            // sender's contents.
            var stInfo = new StartupInformation {strPath = ""};
            var ucNewControl = new NormalStartupControl(startupStack.Children.Count + 1, stInfo);
            ucNewControl.OnNumberButtonPush += StartupControl_OnNumberButtonPush;
            ucNewControl.OnPathTextBoxPreviewPush += StartupControl_OnPathTextBoxPreviewPush;
            ucNewControl.OnAddButtonPush += StartupControl_OnAddButtonPush;
            ucNewControl.OnDeleteButtonPush += StartupControl_OnDeleteButtonPush;
            ucNewControl.OnStartupControlPreviewMouseDown += StartupControl_OnStartupControlPreviewMouseDown;

            var startupControl = sender as StartupControl;
            if (startupControl != null)
            {
                // Because ID equals index plus one, inserting at ID places the new entry directly
                // below the sender. Example: sender with ID 3 at index 2 gives insertion at index
                // 3. Nothing is inserted when the sender is not a StartupControl.
                startupStack.Children.Insert(startupControl.ID, ucNewControl);
            }
            SetNumber();
        }

        /// <summary>
        ///     起動コントロールの削除イベントハンドラ
        /// </summary>
        public void StartupControl_OnDeleteButtonPush(object sender, RoutedEventArgs e)
        {
            // Index 0 is the fixed top entry, which is never removed from the stack.
            var idx = startupStack.Children.IndexOf(sender as StartupControl);
            const int baseIdx = 0;
            if (idx == baseIdx)
            {
                // When the top entry is the only one, deleting it resets it to default information
                // instead.
                if (startupStack.Children.Count == 1)
                {
                    var stInfo = new StartupInformation();
                    var startupControl = sender as TopStartupControl;
                    if (startupControl != null)
                    {
                        startupControl.SetStartupInformation(stInfo);
                    }
                }
                else
                {
                    // Otherwise the second entry's contents are swapped into the top entry and the
                    // second entry is removed, so the list moves up by one. Ids 1 and 2 are set so
                    // that ChangeControl does not skip the swap as a same-entry pick.
                    _startupControl1 = (StartupControl) startupStack.Children[0];
                    _startupControl2 = (StartupControl)startupStack.Children[1];
                    _id1 = 1;
                    _id2 = 2;
                    ChangeControl();

                    // The swap fields are cleared so the removed control is not kept as a swap
                    // target.
                    _startupControl1 = null;
                    _startupControl2 = null;

                    startupStack.Children.RemoveAt(1);
                }
            }
            else
            {
                // Any other entry is removed directly.
                var ucRemoveControl = sender as Control;
                startupStack.Children.Remove(ucRemoveControl);
            }

            SetNumber();
        }

        #endregion

        #region 関数

        /// <summary>
        ///     起動順番設定
        /// </summary>
        private void SetNumber()
        {
            // Each entry's ID is set to its index plus one. The add handlers rely on this to
            // choose the insert position, and SaveIniFile's section numbering matches it.
            for (var i = 0; i < startupStack.Children.Count; i++)
            {
                ((StartupControl) startupStack.Children[i]).SetID(i + 1);
            }
        }

        /// <summary>
        ///     .iniファイルの読み込み
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        private bool LoadIniFile()
        {
            try
            {
                // 起動リストの追加
                var nStartupNum = 0;
                // If the count is missing or not a number, TryParse leaves 0, so no entries are
                // loaded and the top entry keeps its empty state. A negative count also loads
                // nothing.
                int.TryParse(
                    IniFileUtility.GetStringFromIniFile(App.StartupIniPath, IniFileResource.INI_SECTION_COMMON,
                        IniFileResource.INI_KEY_NUMBER), out nStartupNum);

                // 上限で設定
                if (nStartupNum > _startupMax)
                {
                    nStartupNum = _startupMax;
                }

                // Entries are read from sections numbered 1 to the count, each made from the
                // section prefix plus its 1-based number.
                for (var i = 0; i < nStartupNum; i++)
                {
                    var stInfo = new StartupInformation();
                    // Only the exact value TIME selects the time type; any other value, including
                    // an empty one, gives the exe type.
                    if (
                        IniFileUtility.GetStringFromIniFile(App.StartupIniPath,
                            IniFileResource.INI_SECTION_ID + (i + 1),
                            IniFileResource.INI_KEY_TYPE)
                        == "TIME")
                    {
                        stInfo.stType = StartupInformation.StartupType.TYPE_TIME;
                    }
                    else
                    {
                        stInfo.stType = StartupInformation.StartupType.TYPE_EXE;
                    }
                    // The stored path is converted to an absolute path before it is shown.
                    stInfo.strPath = IniFileUtility.GetAbsolutePath(
                        IniFileUtility.GetStringFromIniFile(App.StartupIniPath, IniFileResource.INI_SECTION_ID + (i + 1),
                            IniFileResource.INI_KEY_PATH));

                    // Only MSEC selects milliseconds; anything else falls back to seconds.
                    if (IniFileUtility.GetStringFromIniFile(App.StartupIniPath,
                        IniFileResource.INI_SECTION_ID + (i + 1),
                        IniFileResource.INI_KEY_UNIT)
                        == "MSEC")
                    {
                        stInfo.tuUnit = StartupInformation.TimeUnit.TIME_MSEC;
                    }
                    else
                    {
                        stInfo.tuUnit = StartupInformation.TimeUnit.TIME_SEC;
                    }
                    // A missing or non-numeric time leaves iTime at 0, because TryParse sets its
                    // out argument to 0 when it fails.
                    int.TryParse(
                        IniFileUtility.GetStringFromIniFile(App.StartupIniPath, IniFileResource.INI_SECTION_ID + (i + 1),
                            IniFileResource.INI_KEY_TIME), out stInfo.iTime);

                    // Entry 1 fills the existing top entry, and every later entry is appended as a
                    // new normal entry.
                    if (i == 0)
                    {
                        // 初回起動時は登録済みの起動部分に追加.
                        var topUcControl = (TopStartupControl) startupStack.Children[0];
                        topUcControl.SetStartupInformation(stInfo);
                    }
                    else
                    {
                        var ucNewControl = new NormalStartupControl(startupStack.Children.Count + 1, stInfo);
                        ucNewControl.OnNumberButtonPush += StartupControl_OnNumberButtonPush;
                        ucNewControl.OnPathTextBoxPreviewPush += StartupControl_OnPathTextBoxPreviewPush;
                        ucNewControl.OnAddButtonPush += StartupControl_OnAddButtonPush;
                        ucNewControl.OnDeleteButtonPush += StartupControl_OnDeleteButtonPush;
                        ucNewControl.OnStartupControlPreviewMouseDown +=
                            StartupControl_OnStartupControlPreviewMouseDown;
                        startupStack.Children.Add(ucNewControl);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception stops loading and returns false. Entries already added stay in the
                // stack, and the constructor ignores the result.
                return false;
            }

            return true;
        }

        /// <summary>
        ///     .iniファイルの書き込
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        private bool SaveIniFile()
        {
            // Starts true, and each &= turns it false on a failed write.
            var bRet = true;

            // ファイルをバックアップ
            try
            {
                // The file is backed up before writing, so a failed save can be rolled back below.
                IniFileUtility.BackupFile(App.StartupIniPath, true);

                // 起動数を記録
                bRet &= IniFileUtility.WriteStringToIniFile(App.StartupIniPath, IniFileResource.INI_SECTION_COMMON,
                    IniFileResource.INI_KEY_NUMBER, startupStack.Children.Count.ToString());

                // 起動リストの記録
                for (var i = 0; i < startupStack.Children.Count; i++)
                {
                    // Each entry is saved under its 1-based position, matching the section numbers
                    // LoadIniFile reads.
                    var stInfo = new StartupInformation();
                    ((StartupControl) startupStack.Children[i]).GetStartupInformation(ref stInfo);
                    stInfo.Save(App.StartupIniPath, i + 1);
                }
            }
            catch (Exception)
            {
                // An exception during backup or writing counts as a failure and triggers the
                // restore.
                bRet = false;
            }

            // ファイルをリストア
            if (!bRet)
            {
                // When the count write fails or an exception occurs, the backed-up file is
                // restored.
                IniFileUtility.RestoreFile(App.StartupIniPath);
            }
            return bRet;
        }

        /// <summary>
        ///     ユーザ設定を保存
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        public override bool SaveWindowInformation()
        {
            // The window's save consists only of writing the startup INI file, and the result is
            // returned unchanged.
            return SaveIniFile();
        }
        #endregion
    }
}
