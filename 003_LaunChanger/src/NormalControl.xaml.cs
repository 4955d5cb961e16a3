/*
 * Builds one page of the normal screen: twelve cube buttons with name labels filled from that
 * page's ini file, a lock overlay, and entrance and exit animations. The constructor binds the
 * named XAML children into parallel arrays indexed 0 to 11, hooks each cube's Push to a handler
 * that knows its slot, and loads the ini. The entrance animation waits for Loaded and reports its
 * end through OnStoryboardCompleted. A cube press either passes a tool's ini path to
 * OnToolIconButtonPush, or starts the program and arranges its window relative to the owner. Label
 * presses are only re-raised for the host to handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// 通常画面の1ページ（PageN.ini の [ID1]～[ID12] をキューブで表示し、押すと起動する）
    /// </summary>
    public partial class NormalControl : UserControl
    {
        #region 定数・型

        /// <summary>
        /// Sizes all three arrays and bounds every loop. Slot i corresponds to
        /// cubeIconControl(i+1), nameLabel(i+1) and ini entry i+1.
        /// </summary>
        private const int CUBE_NUMBER = 12;

        /// <summary>
        /// 表示の演出（最初の表示・次のページ・前のページ）
        /// </summary>
        public enum AnimationType
        {
            SHOW_ANIMATION,
            NEXT_ANIMATION,
            PREV_ANIMATION
        }

        /// <summary>
        /// ツールのキューブ押下時のコールバック（ツールiniのパスを渡す）
        /// </summary>
        public delegate void ucToolIconButtonPush(object sender, EventArgs e, string iniFilePath);

        #endregion

        #region メンバ変数

        private readonly Window _owner;
        /// <summary>
        /// Read only in the Loaded handler; HideCubes takes its own type argument instead.
        /// </summary>
        private readonly AnimationType _animationType;
        private readonly int _pageNumber;
        /// <summary>
        /// The three arrays are parallel: index i in each describes the same cube, its ini entry
        /// and its name label.
        /// </summary>
        private readonly ProgramInformation[] _programInfo = new ProgramInformation[CUBE_NUMBER];
        private readonly CubeIconButtonControl[] _cubeList = new CubeIconButtonControl[CUBE_NUMBER];
        private readonly Label[] _nameList = new Label[CUBE_NUMBER];

        /// <summary>
        /// 演出の時間（秒）・スライド量・拡大率（CustomControl と同じ）
        /// </summary>
        private double _iniTime = 0.5;
        /// <summary>
        /// _slideTime times the page-to-page slide and fade in both directions, while _iniTime
        /// times the first-show zoom and fade.
        /// </summary>
        private double _slideTime = 0.3;
        /// <summary>
        /// The first show starts at 1.5 times the size and shrinks to 1.
        /// </summary>
        private double _scale = 1.5;

        #endregion

        #region イベント

        /// <summary>
        /// 表示の演出が終わった（前のページを解放してよい）
        /// </summary>
        public event EventHandler OnStoryboardCompleted;

        /// <summary>
        /// ツールのキューブが押された
        /// </summary>
        public event ucToolIconButtonPush OnToolIconButtonPush;

        /// <summary>
        /// ロック画面が押された
        /// </summary>
        public event RoutedEventHandler OnPageLockButtonPush;

        /// <summary>
        /// 名前ラベルの押下（フリック判定へ転送する）
        /// </summary>
        public event RoutedEventHandler OnLabelPreviewMouseDown;

        /// <summary>
        /// 名前ラベルを離した（フリック判定へ転送する）
        /// </summary>
        public event RoutedEventHandler OnLabelMouseUp;

        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">シェルのウィンドウ（起動したプログラムをこの液晶に配置する）</param>
        /// <param name="type">表示の演出</param>
        /// <param name="currentPage">表示するページ番号（1から）</param>
        /// <param name="pageCount">ページ数</param>
        public NormalControl(Window owner, AnimationType type, int currentPage, int pageCount)
        {
            // Kept so that programs launched from this page can be arranged relative to this
            // window.
            _owner = owner;
            _animationType = type;
            _pageNumber = currentPage;

            // The named cube and label fields are filled by this call, so the array assignments
            // below must come after it.
            InitializeComponent();

            _cubeList[0] = cubeIconControl1;
            _cubeList[1] = cubeIconControl2;
            _cubeList[2] = cubeIconControl3;
            _cubeList[3] = cubeIconControl4;
            _cubeList[4] = cubeIconControl5;
            _cubeList[5] = cubeIconControl6;
            _cubeList[6] = cubeIconControl7;
            _cubeList[7] = cubeIconControl8;
            _cubeList[8] = cubeIconControl9;
            _cubeList[9] = cubeIconControl10;
            _cubeList[10] = cubeIconControl11;
            _cubeList[11] = cubeIconControl12;
            _nameList[0] = nameLabel1;
            _nameList[1] = nameLabel2;
            _nameList[2] = nameLabel3;
            _nameList[3] = nameLabel4;
            _nameList[4] = nameLabel5;
            _nameList[5] = nameLabel6;
            _nameList[6] = nameLabel7;
            _nameList[7] = nameLabel8;
            _nameList[8] = nameLabel9;
            _nameList[9] = nameLabel10;
            _nameList[10] = nameLabel11;
            _nameList[11] = nameLabel12;

            // One brush is built once and shared by all twelve name labels.
            Brush nameBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_NAME_TEXT));
            titleLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_TITLE_TEXT));
            pageNumberLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_PAGE_NUMBER_TEXT));
            // Page 2 of 5, for example, shows "2 / 5".
            pageNumberLabel.Content = currentPage + " / " + pageCount;

            for (int i = 0; i < CUBE_NUMBER; i++)
            {
                // A for loop shares one variable across iterations, so without this copy every
                // handler would see i == 12 and index past the arrays.
                int index = i;
                _cubeList[i].Push += (sender, e) => CubeIconButton_Push(index, sender, e);
                _cubeList[i].Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
                _cubeList[i].Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
                _nameList[i].Foreground = nameBrush;
                // The labels' mouse events are re-raised unchanged, with the label as sender.
                _nameList[i].PreviewMouseDown += (sender, e) => OnLabelPreviewMouseDown(sender, e);
                _nameList[i].MouseUp += (sender, e) => OnLabelMouseUp(sender, e);
            }

            // Runs after the arrays are filled, because the loader writes through them.
            LoadIniFile();

            // The entrance animation is deferred until the control has been loaded.
            Loaded += NormalControl_Loaded;
        }

        /// <summary>
        /// ページのタイトルと12個の登録を読み込んで表示する
        /// </summary>
        private void LoadIniFile()
        {
            // Page 3, for example, reads IniFileDirectory + INI_FILE_NAME_PAGE + "3" +
            // INI_FILE_EXTENSION.
            string filepath = App.IniFileDirectory + IniFileResource.INI_FILE_NAME_PAGE + _pageNumber + IniFileResource.INI_FILE_EXTENSION;
            titleLabel.Content = IniFileUtility.GetStringFromIniFile(filepath, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_TITLE);

            // Each brush is a vertical gradient from the colour under key+"1" to the one under
            // key+"2" in the COMMON section. The brushes are built once and shared by every cube
            // in their state.
            Brush defaultFill = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_FILL + "2"));
            Brush defaultStroke = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "2"));
            Brush normalFill = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_FILL + "2"));
            Brush normalStroke = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_STROKE + "2"));
            Brush topmostFill = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_FILL + "2"));
            Brush topmostStroke = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "2"));

            for (int i = 0; i < CUBE_NUMBER; i++)
            {
                ProgramInformation info = new ProgramInformation();
                // The entry number is 1-based, so slot 0 reads entry 1.
                info.Load(filepath, i + 1);
                _programInfo[i] = info;
                _nameList[i].Content = info.strName;

                CubeIconButtonControl cube = _cubeList[i];
                // Reset first; only a topmost entry makes the marker visible again below.
                cube.topmostRectangle.Visibility = Visibility.Hidden;
                // An unregistered slot keeps the default brushes and gets no image, and
                // CubeIconButton_Push later ignores presses on it.
                if (!info.IsInfoSetting())
                {
                    // 未登録
                    cube.buttonBody.Background = defaultFill;
                    cube.buttonBody.BorderBrush = defaultStroke;
                    continue;
                }

                // アイコン → ツールのアイコン → プログラムに関連付けられたアイコンの順
                if (info.strIcon != "")
                {
                    cube.buttonImage.Source = App.GetBitmapImage(info.strIcon);
                }
                else if (info.bTool)
                {
                    // The shared tool image path comes from the ICON section of the option ini and
                    // is resolved with GetAbsolutePath.
                    cube.buttonImage.Source = App.GetBitmapImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_TOOL_BUTTON)));
                }
                else
                {
                    cube.buttonImage.Source = App.GetIconImage(info.strPath);
                }

                // Topmost entries use separate brushes and also show the marker rectangle.
                cube.buttonBody.Background = info.bTopmost ? topmostFill : normalFill;
                cube.buttonBody.BorderBrush = info.bTopmost ? topmostStroke : normalStroke;
                if (info.bTopmost)
                {
                    cube.topmostRectangle.Visibility = Visibility.Visible;
                }
            }
        }

        #endregion

        #region ロック

        /// <summary>
        /// ロック画面を表示し、キューブを隠す
        /// </summary>
        public void SetLockState()
        {
            // Hiding the cubes and labels also stops them from receiving presses while the lock
            // screen is up.
            pageLockControl.Visibility = Visibility.Visible;
            pageLockControl.ShowControl();
            SetCubesVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// ロック画面を隠し、キューブを表示する
        /// </summary>
        public void SetUnlockState()
        {
            pageLockControl.Visibility = Visibility.Hidden;
            pageLockControl.HideControl();
            SetCubesVisibility(Visibility.Visible);
        }

        /// <summary>
        /// Each call applies to both the cube and the label of every slot.
        /// </summary>
        private void SetCubesVisibility(Visibility visibility)
        {
            for (int i = 0; i < CUBE_NUMBER; i++)
            {
                _cubeList[i].Visibility = visibility;
                _nameList[i].Visibility = visibility;
            }
        }

        #endregion

        #region 押下

        /// <summary>
        /// キューブ押下：ツールはツールメニューを開き、それ以外はプログラムを起動する
        /// </summary>
        private void CubeIconButton_Push(int index, object sender, RoutedEventArgs e)
        {
            // The information was read at construction, so ini changes are seen only by a newly
            // created page.
            ProgramInformation info = _programInfo[index];
            if (!info.IsInfoSetting())
            {
                return;
            }

            // A tool does not start anything here; its ini path is strDirectory and strIniFileName
            // joined directly.
            if (info.bTool)
            {
                OnToolIconButtonPush(sender, e, info.strDirectory + info.strIniFileName);
                return;
            }

            // The started process is handed to ArrangeProcessWindow along with the owner, the
            // topmost flag and the entry's start option.
            App.ArrangeProcessWindow(_owner, App.StartProcess(info.strPath, info.strParam, info.bExecuteMinimized, false), info.bTopmost, info.StartOption);
        }

        private void PageLockButton_Push(object sender, RoutedEventArgs e)
        {
            OnPageLockButtonPush(sender, e);
        }

        #endregion

        #region 演出

        private void NormalControl_Loaded(object sender, RoutedEventArgs e)
        {
            // With animation disabled, the page becomes opaque at once and completion is raised
            // inside Loaded, so the host gets the same event either way.
            if (!App.IsEnableAnimation())
            {
                controlBase.Opacity = 1.0;
                OnStoryboardCompleted(this, EventArgs.Empty);
                return;
            }

            Storyboard storyboard = new Storyboard();
            // NEXT slides in from X = 2000 and PREV from X = -2000. Any other value, SHOW
            // included, zooms from _scale down to 1.
            switch (_animationType)
            {
                case AnimationType.NEXT_ANIMATION:
                    AddAnimation(storyboard, "controlBaseTranslate", "X", 2000, 0, _slideTime);
                    break;
                case AnimationType.PREV_ANIMATION:
                    AddAnimation(storyboard, "controlBaseTranslate", "X", -2000, 0, _slideTime);
                    break;
                default:
                    AddAnimation(storyboard, "controlBaseScale", "ScaleX", _scale, 1, _iniTime);
                    AddAnimation(storyboard, "controlBaseScale", "ScaleY", _scale, 1, _iniTime);
                    break;
            }
            // The fade from 0 to 1 runs alongside the motion and matches its length: _iniTime for
            // SHOW and _slideTime otherwise.
            AddAnimation(storyboard, "controlBase", "Opacity", 0, 1, _animationType == AnimationType.SHOW_ANIMATION ? _iniTime : _slideTime);
            // Completion is re-raised with this page as the sender.
            storyboard.Completed += (s, args) => OnStoryboardCompleted(this, args);
            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// ページを外へスライドさせて消す（次のページは左へ、前のページは右へ）
        /// </summary>
        public void HideCubes(AnimationType type)
        {
            Storyboard storyboard = new Storyboard();
            // PREV leaves toward X = 2000 and every other type toward -2000, which mirrors the
            // entrance. Nothing here raises an event or removes the control when the animation
            // ends.
            AddAnimation(storyboard, "controlBaseTranslate", "X", 0, type == AnimationType.PREV_ANIMATION ? 2000 : -2000, _slideTime);
            AddAnimation(storyboard, "controlBase", "Opacity", 1, 0, _slideTime);
            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Targets are given as names and property paths that controlBase resolves when it begins
        /// the storyboard. For example, ("controlBaseTranslate", "X", 2000, 0, 0.3) slides from
        /// 2000 to 0 over 0.3 seconds.
        /// </summary>
        private static void AddAnimation(Storyboard storyboard, string target, string property, double from, double to, double seconds)
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, new Duration(TimeSpan.FromSeconds(seconds)));
            Storyboard.SetTargetName(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            storyboard.Children.Add(animation);
        }

        #endregion
    }
}
