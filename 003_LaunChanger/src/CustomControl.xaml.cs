/*
 * Shows and edits one launcher page of twelve program slots that are stored in a per-page INI
 * file. Each slot appears as a cube icon, an editable name box, a numbered button and a selection
 * overlay. The constructor builds index-ordered arrays over the twelve XAML children of each kind,
 * loads the page file into ProgramInformation objects, and pushes each object into its controls
 * through SetData. SaveIniFile writes the slots back and restores a backup if any write fails.
 * Clicking a cube either picks a new file, then asks for normal or topmost placement, or offers to
 * clear the slot. Storyboards zoom or slide the page in and out, and user actions reach the host
 * through events.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Drawing;
using System.Windows.Interop;
using Microsoft.Win32;

namespace LaunChanger
{
    /// <summary>
    /// CustomControl.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomControl : UserControl
    {
        /// <summary>
        /// Page index used in three places: it builds the INI file name, it is the text of the page
        /// number button, and it is sent out with OnPageNumberButtonPush. It holds -1 only until
        /// the constructor assigns it.
        /// </summary>
        private int _pageNumber = -1;
        private int _maxNumber = -1;
        /// <summary>
        /// Title read from the page file by LoadIniFile and copied into pageTitleTextBox.
        /// SaveIniFile takes the title from the text box, not from this field, so edits made in the
        /// box are what get written.
        /// </summary>
        private string _pageTitle = "";

        /// <summary>
        /// Chooses how the page enters or leaves. ShowCubes acts on SHOW, NEXT and PREV, and
        /// HideCubes acts on NEXT and PREV. Any other value passes through both switches without
        /// starting a storyboard.
        /// </summary>
        public enum AnimationType
        {
            SHOW_ANIMATION,
            HIDE_ANIMATION,
            NEXT_ANIMATION,
            PREV_ANIMATION,
            ALL_ANIMATION
        }
        /// <summary>
        /// Entry animation given to the constructor. ShowCubes uses it once and then sets it to
        /// SHOW_ANIMATION, so any later ShowCubes call plays the zoom-in.
        /// </summary>
        AnimationType _animationType;

        /// <summary>
        /// Brushes for slots with no program. InitializeColor builds them once and SetColor hands
        /// the same instances to every empty cube.
        /// </summary>
        System.Windows.Media.Brush _defaultFillBrush;
        System.Windows.Media.Brush _defaultStrokeBrush;

        /// <summary>
        /// Brushes for slots that hold a program not marked topmost.
        /// </summary>
        System.Windows.Media.Brush _normalFillBrush;
        System.Windows.Media.Brush _normalStrokeBrush;

        /// <summary>
        /// Brushes for topmost slots. SetColor always pairs them with a visible topmostRectangle.
        /// </summary>
        System.Windows.Media.Brush _topmostFillBrush;
        System.Windows.Media.Brush _topmostStrokeBrush;

        /// <summary>
        /// Resting Canvas.Left and Canvas.Top of each cube, captured by InitCubeList right after
        /// InitializeComponent. ShowAnimation uses them as the end point of each cube's fly-in.
        /// Canvas attached properties default to NaN, so a cube with no position set in markup
        /// carries NaN into the animation.
        /// </summary>
        private double[] _defaultX = new double[12];
        private double[] _defaultY = new double[12];
        /// <summary>
        /// Zero-based slot of the cube pushed most recently, or -1 before the first push.
        /// CustomCube and SelectTopmostWindow_Closed both index _programInfo with it instead of
        /// taking a parameter.
        /// </summary>
        private int _clickIndex = -1;
        /// <summary>
        /// Slot data, index-aligned with _cubeList, _nameList, _numberList and _disableList. Index
        /// i is stored as entry i + 1 in the page file. LoadIniFile replaces every element with a
        /// new object on each load.
        /// </summary>
        private ApplicationCommon.ProgramInformation[] _programInfo = new ApplicationCommon.ProgramInformation[12];
        /// <summary>
        /// Filled from the twelve named cube controls by InitCubeList. SetData, SetIsEnable and the
        /// selection methods reach the cubes only through this array.
        /// </summary>
        private CubeIconButtonControl[] _cubeList = new CubeIconButtonControl[12];
        private System.Windows.Controls.Image[] _imageList = new System.Windows.Controls.Image[12];
        private TextBox[] _nameList = new TextBox[12];
        private Ellipse[] _pageNumList = new Ellipse[3];
        private Ellipse[] _pageNumSubList = new Ellipse[3];
        /// <summary>
        /// Per-slot overlays that SelectCubeIcon shows. InitDisableList paints all twelve with one
        /// shared fill brush and one shared stroke brush.
        /// </summary>
        private DisableIconButtonControl[] _disableList = new DisableIconButtonControl[12];
        /// <summary>
        /// Numbered buttons labelled "1" to "12". A push is reported through OnNumberButtonPush
        /// with the zero-based slot index.
        /// </summary>
        private LabelButtonControl[] _numberList = new LabelButtonControl[12];

        /// <summary>
        /// Horizontal start offsets of the zoom-in. The outer columns start _disX1 = 150 units from
        /// their resting X, and the inner columns start _disX2 = 50 units away.
        /// </summary>
        private double _disX1 = 150;
        private double _disX2 = 50;
        /// <summary>
        /// Vertical start offset for the top and bottom rows in ShowAnimation. The middle row gets
        /// no vertical movement.
        /// </summary>
        private double _disY1 = 100;
        /// <summary>
        /// Duration in seconds of each animation part in ShowAnimation.
        /// </summary>
        private double _iniTime = 0.5;
        /// <summary>
        /// Delay in seconds before ShowAnimation begins. Until then, the hidden controls stay
        /// hidden and the page keeps whatever opacity it has.
        /// </summary>
        private double _waitTime1 = 1;
        /// <summary>
        /// Duration in seconds of both the fade and the horizontal move in SlideAnimation.
        /// </summary>
        private double _slideTime = 0.3;
        /// <summary>
        /// Begin delays that SlideAnimation receives: _slideWait1 when hiding and _slideWait2 when
        /// showing. Both are zero, so slides start at once.
        /// </summary>
        private double _slideWait1 = 0;
        private double _slideWait2 = 0;
        /// <summary>
        /// Starting ScaleX and ScaleY of controlBaseScale in ShowAnimation. The page shrinks from
        /// 1.5 to 1.0 while it fades in.
        /// </summary>
        private double _scale = 1.5;
        /// <summary>
        /// Path chosen in the file dialog. It is held between CustomCube and
        /// SelectTopmostWindow_Closed, and the close handler resets it to empty.
        /// </summary>
        private string _fileName = "";
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type"></param>
        public CustomControl(AnimationType type, int num, int max, bool isLock)
        {
            // _pageNumber has to be set before InitializeString and LoadIniFile run, because they
            // read it for the label text and the file name.
            this._animationType = type;
            this._pageNumber = num;
            this._maxNumber = max;
            // InitializeComponent creates the named XAML children. Each init step below
            // dereferences those children, so it has to run first.
            this.InitializeComponent();

            // 初期化
            InitializeColor();
            InitializeString();
            InitializeTransform();
            // InitCubeList and InitNameList must run before InitData, because SetData reaches the
            // cubes and name boxes only through their arrays. InitNumberList and InitDisableList
            // fill the arrays that SetIsEnable later walks.
            InitCubeList();
            InitNameList();
            InitNumberList();
            InitDisableList();

            // INIファイルから値の取得
            LoadIniFile();

            // 各値の設定
            InitData();

            // ページタイトル
            this.pageTitleTextBox.Text = this._pageTitle;
            // Passes the caller's lock flag to the password control. SaveIniFile later writes
            // passwordControl.PasswordOn back to the page file.
            this.passwordControl.SetOnOff(isLock);

            // イベント登録
            this.Loaded += CustomControl_Loaded;
        }

        /// <summary>
        /// 色初期化
        /// </summary>
        public void InitializeColor()
        {
            // Each icon brush is a vertical gradient between two colours from the common INI
            // section. The colours are read under the base key with "1" and "2" appended, giving
            // the first and second stops.
            this._defaultFillBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_DEFAULT_ICON_FILL + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_DEFAULT_ICON_FILL + "2"));
            // Stroke brushes follow the same two-key pattern as the fills.
            this._defaultStrokeBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "2"));

            // Normal-slot fill and stroke use the same two-key gradient scheme as the default
            // brushes.
            this._normalFillBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_NORMAL_ICON_FILL + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_NORMAL_ICON_FILL + "2"));
            this._normalStrokeBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_NORMAL_ICON_STROKE + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_NORMAL_ICON_STROKE + "2"));

            // Topmost-slot fill and stroke use the same two-key gradient scheme.
            this._topmostFillBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_TOPMOST_ICON_FILL + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_TOPMOST_ICON_FILL + "2"));
            this._topmostStrokeBrush = App.GetVerticalLinearBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "1"),
                App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "2"));
            
            // ページ番号ボタンフィルの設定
            this.pageNumberButtonControl.buttonBody.Background = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_FILL));
            // The page number button takes its solid fill, border and text colours from the
            // number-button keys, which are the same keys InitNumberList applies to the twelve
            // slot buttons.
            this.pageNumberButtonControl.buttonBody.BorderBrush = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_STROKE));
            // This is the normal text colour. SelectPage replaces it with the select colour for
            // the same key, and ResetPage sets it back.
            this.pageNumberButtonControl.buttonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));

            // ページ無効化ストロークの設定
            this.disablePageButtonControl.buttonBody.Background = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_SELECT_ITEM_FILL));
            // The page-level overlay uses the select-item fill and stroke, the same pair
            // InitDisableList gives the per-slot overlays.
            this.disablePageButtonControl.buttonBody.BorderBrush = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_SELECT_ITEM_STROKE));
        }

        /// <summary>
        /// 文字初期化
        /// </summary>
        public void InitializeString()
        {
            // The label shows the page number set by the constructor; for page 2 the text is "2".
            pageNumberButtonControl.buttonLabel.Content = _pageNumber.ToString();
            pageNumberButtonControl.buttonLabel.FontSize = 40;
        }

        /// <summary>
        /// 座標変換初期化
        /// </summary>
        public void InitializeTransform()
        {
            // 中心座標:70
            this.cubeIconControl1.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            // Each cube gets a new ScaleTransform for each of the two resource keys. Each
            // transform enlarges the control by 10% around the point (70, 70).
            this.cubeIconControl2.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl3.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl4.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl5.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl6.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl7.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl8.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl9.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl10.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl11.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl12.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);

            this.cubeIconControl1.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl2.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl3.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl4.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl5.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl6.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl7.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl8.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl9.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl10.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl11.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);
            this.cubeIconControl12.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 70, 70);

            // The same 10% scale is applied around a different point for each kind of control:
            // (35, 35) for the password control, (40, 40) for the number buttons and (47.5, 47.5)
            // for the page number button.
            this.passwordControl.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 35, 35);
            this.passwordControl.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 35, 35);

            this.numberButtonControl1.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl2.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl3.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl4.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl5.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl6.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl7.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl8.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl9.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl10.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl11.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl12.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);

            this.numberButtonControl1.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl2.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl3.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl4.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl5.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl6.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl7.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl8.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl9.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl10.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl11.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);
            this.numberButtonControl12.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 40, 40);

            this.pageNumberButtonControl.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 47.5, 47.5);
            this.pageNumberButtonControl.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 47.5, 47.5);

            // The page lock overlay grows by only 2%, around the point (545, 372.5).
            this.pageLockControl.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.02, 1.02, 545, 372.5);
            this.pageLockControl.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.02, 1.02, 545, 372.5);
        }

        private void CustomControl_Loaded(object sender, RoutedEventArgs e)
        {
            // When animations are on, ShowCubes plays the entry storyboard chosen at construction.
            // When they are off, controlBase is shown at full opacity right away.
            if (App.IsEnableAnimation())
            {
                ShowCubes(sender, e);
            }
            else
            {
                // Sets opacity directly with no storyboard, so the page is drawn complete at once
                // and no Completed handler runs.
                this.controlBase.Opacity = 1.0;
            }
        }

        /// <summary>
        /// Fills the cube array and records each cube's resting position, which the zoom-in
        /// animates back to.
        /// </summary>
        private void InitCubeList()
        {
            // Array order follows the control names: slot 0 is cubeIconControl1, through slot 11,
            // which is cubeIconControl12.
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

            // 初期値の設定
            for (int i = 0; i < 12; i++)
            {
                // Read once, after InitializeComponent and before any storyboard moves the cubes,
                // so the values are the layout's resting positions rather than animated ones.
                _defaultX[i] = Canvas.GetLeft(_cubeList[i]);
                _defaultY[i] = Canvas.GetTop(_cubeList[i]);
            }
        }

        private void InitDisableList()
        {
            // Slot i maps to disableRectangle(i+1), in the same order as the other slot arrays.
            _disableList[0] = disableRectangle1;
            _disableList[1] = disableRectangle2;
            _disableList[2] = disableRectangle3;
            _disableList[3] = disableRectangle4;
            _disableList[4] = disableRectangle5;
            _disableList[5] = disableRectangle6;
            _disableList[6] = disableRectangle7;
            _disableList[7] = disableRectangle8;
            _disableList[8] = disableRectangle9;
            _disableList[9] = disableRectangle10;
            _disableList[10] = disableRectangle11;
            _disableList[11] = disableRectangle12;

            // One brush pair is created and shared by all twelve overlays, so a change made to
            // either brush instance would show on every overlay.
            System.Windows.Media.Brush bodyFill = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_SELECT_ITEM_FILL));
            System.Windows.Media.Brush bodyStroke = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_SELECT_ITEM_STROKE));

            for (int ctr = 0; ctr < 12; ctr++)
            {
                // The fill goes on the inner rectangle and the stroke on the button body's border.
                _disableList[ctr].bodyRectangle.Fill = bodyFill;
                _disableList[ctr].buttonBody.BorderBrush = bodyStroke;
            }
        }

        private void InitNumberList()
        {
            _numberList[0] = numberButtonControl1;
            _numberList[1] = numberButtonControl2;
            _numberList[2] = numberButtonControl3;
            _numberList[3] = numberButtonControl4;
            _numberList[4] = numberButtonControl5;
            _numberList[5] = numberButtonControl6;
            _numberList[6] = numberButtonControl7;
            _numberList[7] = numberButtonControl8;
            _numberList[8] = numberButtonControl9;
            _numberList[9] = numberButtonControl10;
            _numberList[10] = numberButtonControl11;
            _numberList[11] = numberButtonControl12;

            // Fill, stroke and text brushes are created once and shared by the twelve number
            // buttons.
            System.Windows.Media.Brush numberBrush = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_FILL));
            System.Windows.Media.Brush numberStroke = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_STROKE));
            System.Windows.Media.Brush numberText = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));

            for (int ctr = 0; ctr < 12; ctr++)
            {
                // Labels are one-based: slot 0 shows "1" and slot 11 shows "12".
                _numberList[ctr].buttonLabel.Content = (ctr + 1).ToString();
                _numberList[ctr].buttonLabel.FontSize = 40;
                _numberList[ctr].buttonBody.Background = numberBrush;
                _numberList[ctr].buttonBody.BorderBrush = numberStroke;
                _numberList[ctr].buttonLabel.Foreground = numberText;
            }
        }

        /// <summary>
        /// 各ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CubeIconButton1_Push(object sender, RoutedEventArgs e)
        {
            // Each cube handler records its zero-based slot first, because CustomCube and the
            // chooser's close handler read _clickIndex rather than taking the index as an
            // argument.
            _clickIndex = 0;
            // The host is told about the press through OnCustomControlMouseDown before CustomCube
            // opens a modal dialog. The event is invoked directly, so a handler has to be
            // attached.
            this.OnCustomControlMouseDown(sender, e);
            // CustomCube decides, from the slot's current data, whether to pick a file, warn, or
            // offer to clear.
            CustomCube();
        }

        private void CubeIconButton2_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 1;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton3_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 2;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton4_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 3;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton5_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 4;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton6_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 5;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton7_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 6;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton8_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 7;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton9_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 8;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton10_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 9;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        private void CubeIconButton11_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 10;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }
        /// <summary>
        /// Last of the twelve handlers. The indices 0 to 11 used here must match the array order
        /// set in InitCubeList.
        /// </summary>
        private void CubeIconButton12_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 11;
            this.OnCustomControlMouseDown(sender, e);
            CustomCube();
        }

        /// <summary>
        /// 表示処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ShowCubes(object sender, EventArgs e)
        {
            // Each case that plays a storyboard first hides the text and buttons with
            // HideControls, and the storyboard's Completed handler shows them again.
            // HIDE_ANIMATION and ALL_ANIMATION match no case, so the page is left as it is.
            switch (this._animationType)
            {
                case AnimationType.SHOW_ANIMATION:
                    HideControls();
                    ShowAnimation();
                    break;
                case AnimationType.NEXT_ANIMATION:
                    HideControls();
                    // NEXT slides in from the right: controlBaseTranslate.X goes from 2000 to 0
                    // while opacity goes from 0 to 1, after _slideWait2 seconds.
                    SlideAnimation(2000.0, 0, _slideWait2, 0.0, 1.0);
                    break;
                case AnimationType.PREV_ANIMATION:
                    HideControls();
                    // PREV is the mirror case and enters from X = -2000.
                    SlideAnimation(-2000.0, 0, _slideWait2, 0.0, 1.0);
                    break;
            }
            // Resetting the type after the first call means that if Loaded fires again, the page
            // zooms in instead of repeating the slide.
            this._animationType = AnimationType.SHOW_ANIMATION;
        }

        /// <summary>
        /// 非表示処理
        /// </summary>
        /// <param name="type"></param>
        public void HideCubes(AnimationType type = AnimationType.NEXT_ANIMATION)
        {
            // NEXT slides the page out to the left (X from 0 to -2000) and PREV slides it out to
            // the right (X from 0 to 2000), fading from 1 to 0 after _slideWait1 seconds. Because
            // start is 0, SlideAnimation also raises OnStoryboardCompleted when the slide ends.
            // Any other type does nothing.
            switch (type)
            {
                case AnimationType.NEXT_ANIMATION:
                    HideControls();
                    SlideAnimation(0, -2000.0, _slideWait1, 1.0, 0.0);
                    break;
                case AnimationType.PREV_ANIMATION:
                    HideControls();
                    SlideAnimation(0, 2000.0, _slideWait1, 1.0, 0.0);
                    break;
            }
        }
        
        /// <summary>
        /// スライド表示
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private void SlideAnimation(double start, double end, double waitTime, double sOpacity, double eOpacity)
        {
            // One storyboard holds an opacity animation on controlBase and an X animation on the
            // transform named controlBaseTranslate. Both share the same duration and begin time,
            // so the fade and the slide stay in step. For example, HideCubes(NEXT) moves X from 0
            // to -2000 and fades from 1 to 0 over 0.3 s.
            System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();

            //////////////////////////////////////////////////
            // 不透明度設定
            System.Windows.Media.Animation.DoubleAnimation offsetOpacityAnimation = new System.Windows.Media.Animation.DoubleAnimation(sOpacity, eOpacity, new Duration(TimeSpan.FromSeconds(_slideTime)));
            // The begin delay applies to this child only. The slide below sets the same value so
            // neither part starts early.
            offsetOpacityAnimation.BeginTime = TimeSpan.FromSeconds(waitTime);

            // Targets are resolved by name when BeginStoryboard runs on controlBase, so
            // controlBase's own name and the transform name controlBaseTranslate must both be
            // findable from it.
            System.Windows.Media.Animation.Storyboard.SetTargetName(offsetOpacityAnimation, this.controlBase.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offsetOpacityAnimation, new PropertyPath("Opacity"));
            storyboard.Children.Add(offsetOpacityAnimation);

            // スライド設定
            System.Windows.Media.Animation.DoubleAnimation offsetSlideAnimation = new System.Windows.Media.Animation.DoubleAnimation(start, end, new Duration(TimeSpan.FromSeconds(_slideTime)));
            offsetSlideAnimation.BeginTime = TimeSpan.FromSeconds(waitTime);

            // Animates X on the translate transform, not Canvas.Left, so the whole page moves as
            // one and the cubes' stored resting positions are unaffected.
            System.Windows.Media.Animation.Storyboard.SetTargetName(offsetSlideAnimation, "controlBaseTranslate");
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offsetSlideAnimation, new PropertyPath("X"));
            storyboard.Children.Add(offsetSlideAnimation);

            //////////////////////////////////////////////////
            // 0の場合はページ番号も切り替えにする
            if (start == 0)
            {
                // A start of 0 marks a slide-out; in this control only HideCubes passes 0. So only
                // a leaving page raises OnStoryboardCompleted. Both Completed handlers are
                // attached before the storyboard begins.
                storyboard.Completed += this._storyboard_Completed;
            }

            // 終了イベント登録
            storyboard.Completed += animation_Completed;

            // アニメーション開始
            this.controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// アニメーション終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void animation_Completed(object sender, EventArgs e)
        {
            // Runs after each storyboard from ShowAnimation and SlideAnimation, slide-outs
            // included. After a slide-out the controls become visible again, but the storyboard
            // holds controlBase at its final opacity of 0, which is WPF's default fill behaviour.
            ShowControls();
        }

        /// <summary>
        /// 終了イベント
        /// </summary>
        public event EventHandler OnStoryboardCompleted;

        /// <summary>
        /// Forwards the storyboard's completion to the host and passes the completion sender on
        /// unchanged.
        /// </summary>
        void _storyboard_Completed(object sender, System.EventArgs e)
        {
            // Invoked without a subscriber check, so a handler must be attached before a hide
            // animation ends.
            this.OnStoryboardCompleted(sender, e);
        }

        /// <summary>
        /// Puts the page in its locked look: the lock overlay is shown and every cube, name box,
        /// number button, the page number, the title and the password control are hidden. The
        /// per-slot overlays are left as they are.
        /// </summary>
        public void SetLockState()
        {
            // Visibility is set before ShowControl is called on the overlay.
            pageLockControl.Visibility = System.Windows.Visibility.Visible;
            pageLockControl.ShowControl();

            this.cubeIconControl1.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl2.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl3.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl4.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl5.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl6.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl7.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl8.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl9.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl10.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl11.Visibility = System.Windows.Visibility.Hidden;
            this.cubeIconControl12.Visibility = System.Windows.Visibility.Hidden;

            this.nameTextBox1.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox2.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox3.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox4.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox5.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox6.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox7.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox8.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox9.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox10.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox11.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox12.Visibility = System.Windows.Visibility.Hidden;

            this.numberButtonControl1.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl2.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl3.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl4.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl5.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl6.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl7.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl8.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl9.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl10.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl11.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl12.Visibility = System.Windows.Visibility.Hidden;

            this.pageNumberButtonControl.Visibility = System.Windows.Visibility.Hidden;
            this.pageTitleTextBox.Visibility = System.Windows.Visibility.Hidden;
            this.passwordControl.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Reverses SetLockState: hides the overlay and shows everything SetLockState hid. The
        /// enabled state of the name boxes stays as SetData or SetIsEnable last set it.
        /// </summary>
        public void SetUnlockState()
        {
            pageLockControl.Visibility = System.Windows.Visibility.Hidden;
            pageLockControl.HideControl();

            this.cubeIconControl1.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl2.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl3.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl4.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl5.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl6.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl7.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl8.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl9.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl10.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl11.Visibility = System.Windows.Visibility.Visible;
            this.cubeIconControl12.Visibility = System.Windows.Visibility.Visible;

            this.nameTextBox1.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox2.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox3.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox4.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox5.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox6.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox7.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox8.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox9.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox10.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox11.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox12.Visibility = System.Windows.Visibility.Visible;

            this.numberButtonControl1.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl2.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl3.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl4.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl5.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl6.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl7.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl8.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl9.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl10.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl11.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl12.Visibility = System.Windows.Visibility.Visible;

            this.pageNumberButtonControl.Visibility = System.Windows.Visibility.Visible;
            this.pageTitleTextBox.Visibility = System.Windows.Visibility.Visible;
            this.passwordControl.Visibility = System.Windows.Visibility.Visible;
        }
        
        /// <summary>
        /// Restores the controls that HideControls hides. The cubes are not touched, because they
        /// stay visible while the animations move them. pageLockControl only receives ShowControl;
        /// its Visibility keeps whatever SetLockState or SetUnlockState last set.
        /// </summary>
        private void ShowControls()
        {
            this.nameTextBox1.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox2.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox3.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox4.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox5.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox6.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox7.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox8.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox9.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox10.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox11.Visibility = System.Windows.Visibility.Visible;
            this.nameTextBox12.Visibility = System.Windows.Visibility.Visible;

            this.numberButtonControl1.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl2.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl3.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl4.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl5.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl6.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl7.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl8.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl9.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl10.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl11.Visibility = System.Windows.Visibility.Visible;
            this.numberButtonControl12.Visibility = System.Windows.Visibility.Visible;

            this.pageNumberButtonControl.Visibility = System.Windows.Visibility.Visible;
            this.pageTitleTextBox.Visibility = System.Windows.Visibility.Visible;
            this.passwordControl.Visibility = System.Windows.Visibility.Visible;

            // The lock overlay is shown again through its own ShowControl method.
            this.pageLockControl.ShowControl();
        }

        /// <summary>
        /// Hides the text and buttons for the length of an animation while the cubes stay visible
        /// and move.
        /// </summary>
        private void HideControls()
        {
            this.nameTextBox1.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox2.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox3.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox4.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox5.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox6.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox7.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox8.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox9.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox10.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox11.Visibility = System.Windows.Visibility.Hidden;
            this.nameTextBox12.Visibility = System.Windows.Visibility.Hidden;

            this.numberButtonControl1.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl2.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl3.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl4.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl5.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl6.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl7.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl8.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl9.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl10.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl11.Visibility = System.Windows.Visibility.Hidden;
            this.numberButtonControl12.Visibility = System.Windows.Visibility.Hidden;

            this.pageNumberButtonControl.Visibility = System.Windows.Visibility.Hidden;
            this.pageTitleTextBox.Visibility = System.Windows.Visibility.Hidden;
            this.passwordControl.Visibility = System.Windows.Visibility.Hidden;

            // The lock overlay is hidden through its own HideControl method; its Visibility
            // property is not changed.
            this.pageLockControl.HideControl();
        }

        private void InitNameList()
        {
            // Name box order matches _cubeList: slot 0 is nameTextBox1.
            _nameList[0] = nameTextBox1;
            _nameList[1] = nameTextBox2;
            _nameList[2] = nameTextBox3;
            _nameList[3] = nameTextBox4;
            _nameList[4] = nameTextBox5;
            _nameList[5] = nameTextBox6;
            _nameList[6] = nameTextBox7;
            _nameList[7] = nameTextBox8;
            _nameList[8] = nameTextBox9;
            _nameList[9] = nameTextBox10;
            _nameList[10] = nameTextBox11;
            _nameList[11] = nameTextBox12;
        }

        private void LoadIniFile()
        {
            // The page file path is the directory, then the page prefix, then the page number,
            // then the extension; for page 3 the number 3 sits just before the extension.
            // SaveIniFile builds the same path, so both must change together.
            string filepath = App.IniFileDirectory + LaunChanger.Properties.IniFileResource.INI_FILE_NAME_PAGE + _pageNumber + LaunChanger.Properties.IniFileResource.INI_FILE_EXTENSION;

            // ページのタイトル取得
            _pageTitle = ApplicationCommon.IniFileUtility.GetStringFromIniFile(filepath, LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON, LaunChanger.Properties.IniFileResource.INI_KEY_TITLE);
            
            // プログラム取得
            for (int i = 0; i < 12; i++)
            {
                // A new ProgramInformation replaces each slot on every load, so SetPageInfo
                // rebuilds all twelve slots instead of reusing old state.
                _programInfo[i] = new ApplicationCommon.ProgramInformation();
                // Load reads entry i + 1: slot 0 is entry 1 and slot 11 is entry 12.
                _programInfo[i].Load(filepath, i + 1);
            }
        }

        /// <summary>
        /// INIファイルの値設定
        /// </summary>
        private void InitData()
        {
            /** 設定 **/
            for (int ctr = 0; ctr < 12; ctr++)
            {
                // 何も情報の設定がない場合はinfoのクリア処理を行う
                if (!_programInfo[ctr].IsInfoSetting())
                {
                    // Slots for which IsInfoSetting is false are cleared first, so SetData and
                    // later saves see them in their cleared state.
                    _programInfo[ctr].ClearInformation();
                }
                // SetData runs for all twelve slots, filled or not, so every cube gets its image,
                // name and colours set.
                SetData(ctr);
            }
        }

        /// <summary>
        /// Listの値をあてはめる
        /// </summary>
        private void SetData(int index)
        {
            // Any exception from these steps is caught and ignored. A failing slot does not stop
            // InitData from filling the others, but the steps after the failing one are skipped
            // for that slot.
            try
            {
                /** キューブ **/
                SetImage(_cubeList[index], _programInfo[index]);

                /** 名前 **/
                _nameList[index].IsEnabled = _programInfo[index].IsInfoSetting();
                // The name box is editable only for a filled slot, and its text is taken directly
                // from strName.
                _nameList[index].Text = _programInfo[index].strName;

                /** キューブ枠 **/
                SetColor(_cubeList[index], _programInfo[index]);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses a cube's image in this order: none for an empty slot; the image file in strIcon
        /// when that is set; the tool-button image named in the option INI for tool entries;
        /// otherwise the icon Windows associates with strPath.
        /// </summary>
        private void SetImage(CubeIconButtonControl cubeIcon, ApplicationCommon.ProgramInformation info)
        {
            if (!info.IsInfoSetting())
            {
                cubeIcon.buttonImage.Source = null;
                return;
            }

            try
            {
                // Source is assigned only after the bitmap has been built. If loading throws, the
                // cube is left without an image.
                System.Windows.Media.ImageSource bitmap = null;
                // A null or empty strIcon means no custom icon, and only then do bTool and strPath
                // decide the image.
                if (info.strIcon == null ||info.strIcon == "")
                {
                    if (info.bTool)
                    {
                        // The tool image path is read from the icon section of the option INI and
                        // made absolute before it is loaded.
                        bitmap = App.GetBitmapImage(ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(App.OptionIniPath, LaunChanger.Properties.IniFileResource.INI_SECTION_ICON, LaunChanger.Properties.IniFileResource.INI_KEY_TOOL_BUTTON)));
                    }
                    else
                    {
                        // Extracting the icon fails for a path that does not exist. The catch
                        // below absorbs that, and the slot is left without an image.
                        Icon associatedIcon = Icon.ExtractAssociatedIcon(info.strPath);

                        // Converts the GDI icon handle to a WPF BitmapSource. An empty Int32Rect
                        // takes the whole icon, and the empty size options keep its own size.
                        bitmap
                            = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                associatedIcon.Handle,
                                System.Windows.Int32Rect.Empty,
                                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                        // The System.Drawing icon is disposed once the BitmapSource has been
                        // created from its handle.
                        associatedIcon.Dispose();
                        associatedIcon = null;
                    }
                }
                else
                {
                    bitmap = App.GetBitmapImage(info.strIcon);
                }

                // Source is set either here or in the catch on every call, so an image left from
                // the slot's previous program is always replaced or cleared.
                cubeIcon.buttonImage.Source = bitmap;
            }
            catch (Exception)
            {
                cubeIcon.buttonImage.Source = null;
            }
        }

        /// <summary>
        /// Colours a cube by slot state: default brushes for an empty slot, topmost brushes plus a
        /// visible topmostRectangle when bTopmost is set, and normal brushes otherwise. Every
        /// branch sets topmostRectangle, so a slot that changes from topmost to normal loses the
        /// marker.
        /// </summary>
        private void SetColor(CubeIconButtonControl cubeIcon, ApplicationCommon.ProgramInformation info)
        {
            if (!info.IsInfoSetting())
            {
                cubeIcon.buttonBody.Background = this._defaultFillBrush;
                cubeIcon.buttonBody.BorderBrush = this._defaultStrokeBrush;
                cubeIcon.topmostRectangle.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            
            if (info.bTopmost)
            {
                cubeIcon.buttonBody.Background = this._topmostFillBrush;
                cubeIcon.buttonBody.BorderBrush = this._topmostStrokeBrush;
                cubeIcon.topmostRectangle.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                cubeIcon.buttonBody.Background = this._normalFillBrush;
                cubeIcon.buttonBody.BorderBrush = this._normalStrokeBrush;
                cubeIcon.topmostRectangle.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// INIファイルの保存
        /// </summary>
        /// <returns></returns>
        public bool SaveIniFile()
        {
            // Starts as true and is ANDed with each write result, so a single failed write makes
            // the whole save fail.
            bool result = true;
            // Uses the same path formula as LoadIniFile, so the save goes to the file this page
            // was loaded from.
            string filepath = App.IniFileDirectory + LaunChanger.Properties.IniFileResource.INI_FILE_NAME_PAGE + _pageNumber + LaunChanger.Properties.IniFileResource.INI_FILE_EXTENSION;
            // The backup runs first so that RestoreFile below has a copy of the previous file to
            // return to.
            try
            {
                // バックアップを行う
                ApplicationCommon.IniFileUtility.BackupFile(filepath,true);

                // ページタイトルを書き込む
                result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(filepath, LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                    LaunChanger.Properties.IniFileResource.INI_KEY_TITLE, this.pageTitleTextBox.Text);
                // The bool &= operator always evaluates its right side, so every write is still
                // attempted after an earlier failure. The password flag is written as the string
                // form of PasswordOn.
                result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(filepath, LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                    LaunChanger.Properties.IniFileResource.INI_KEY_PASSWORD, passwordControl.PasswordOn.ToString());

                // プログラム情報の取得
                for (int i = 0; i < _programInfo.Count(); i++)
                {
                    // Name edits live only in the text boxes until this point. Each one is copied
                    // into strName before the slot is written as entry i + 1.
                    _programInfo[i].strName = _nameList[i].Text;
                    result &= _programInfo[i].SaveProgramToPageIni(filepath, i + 1);
                }
            }
            catch (Exception)
            {
                // Any exception, including one thrown by BackupFile, counts as a failed save.
                result = false;
            }

            // 失敗した場合の処理
            if (!result)
            {
                // On failure RestoreFile is called with the same path that was backed up at the
                // start. The strName values copied above stay updated in memory.
                ApplicationCommon.IniFileUtility.RestoreFile(filepath);
            }

            // True only when nothing threw and every write reported success.
            return result;
        }

        private void ShowAnimation()
        {

            // One storyboard holds the whole zoom-in. Every part starts after _waitTime1 = 1 s and
            // lasts _iniTime = 0.5 s: controlBase fades from 0 to 1, controlBaseScale shrinks from
            // 1.5 to 1.0 on both axes, and each cube flies back to its resting Canvas position.
            System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
            System.Windows.Media.Animation.DoubleAnimation offsetOpacityAnimation;
            // 不透明度設定
            offsetOpacityAnimation = new System.Windows.Media.Animation.DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(_iniTime)));
            // The begin delay is set on each child separately; any part added without it would
            // start at once.
            offsetOpacityAnimation.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offsetOpacityAnimation, this.controlBase.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offsetOpacityAnimation, new PropertyPath("Opacity"));
            storyboard.Children.Add(offsetOpacityAnimation);

            System.Windows.Media.Animation.DoubleAnimation offsetXAnimation;
            // scale
            offsetXAnimation = new System.Windows.Media.Animation.DoubleAnimation(_scale, 1.0, new Duration(TimeSpan.FromSeconds(_iniTime)));
            offsetXAnimation.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offsetXAnimation, "controlBaseScale");
            // ScaleX and ScaleY need separate animations on the same transform so the page shrinks
            // evenly in both directions.
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offsetXAnimation, new PropertyPath("ScaleX"));
            storyboard.Children.Add(offsetXAnimation);

            System.Windows.Media.Animation.DoubleAnimation offsetYAnimation;
            // scale
            offsetYAnimation = new System.Windows.Media.Animation.DoubleAnimation(_scale, 1.0, new Duration(TimeSpan.FromSeconds(_iniTime)));
            offsetYAnimation.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offsetYAnimation, "controlBaseScale");
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offsetYAnimation, new PropertyPath("ScaleY"));
            storyboard.Children.Add(offsetYAnimation);

            /** キューブ設定 **/
            #region
            // cubeIconControl1
            System.Windows.Media.Animation.DoubleAnimation offset151_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[0] + (_disX1 * -1), _defaultX[0], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // Slots 0, 4 and 8 start _disX1 = 150 to the left of their resting X. A resting left
            // of 20 animates from -130 to 20.
            offset151_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset151_X, this.cubeIconControl1.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset151_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset151_X);

            // cubeIconControl2
            System.Windows.Media.Animation.DoubleAnimation offset152_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[1] + (_disX2 * -1), _defaultX[1], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // Slots 1, 5 and 9 start _disX2 = 50 to the left.
            offset152_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset152_X, this.cubeIconControl2.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset152_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset152_X);

            // cubeIconControl3
            System.Windows.Media.Animation.DoubleAnimation offset153_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[2] + _disX2, _defaultX[2], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // Slots 2, 6 and 10 start 50 to the right.
            offset153_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset153_X, this.cubeIconControl3.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset153_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset153_X);

            // cubeIconControl4
            System.Windows.Media.Animation.DoubleAnimation offset154_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[3] + _disX1, _defaultX[3], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // Slots 3, 7 and 11 start 150 to the right. Together, each column moves toward the
            // middle, and the outer columns travel three times as far as the inner ones.
            offset154_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset154_X, this.cubeIconControl4.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset154_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset154_X);

            // cubeIconControl5
            System.Windows.Media.Animation.DoubleAnimation offset155_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[4] + (_disX1 * -1), _defaultX[4], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset155_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset155_X, this.cubeIconControl5.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset155_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset155_X);

            // cubeIconControl6
            System.Windows.Media.Animation.DoubleAnimation offset156_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[5] + (_disX2 * -1), _defaultX[5], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset156_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset156_X, this.cubeIconControl6.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset156_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset156_X);

            // cubeIconControl7
            System.Windows.Media.Animation.DoubleAnimation offset157_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[6] + _disX2, _defaultX[6], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset157_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset157_X, this.cubeIconControl7.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset157_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset157_X);

            // cubeIconControl8
            System.Windows.Media.Animation.DoubleAnimation offset158_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[7] + _disX1, _defaultX[7], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset158_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset158_X, this.cubeIconControl8.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset158_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset158_X);

            // cubeIconControl9
            System.Windows.Media.Animation.DoubleAnimation offset159_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[8] + (_disX1 * -1), _defaultX[8], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset159_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset159_X, this.cubeIconControl9.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset159_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset159_X);

            // cubeIconControl10
            System.Windows.Media.Animation.DoubleAnimation offset15a_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[9] + (_disX2 * -1), _defaultX[9], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15a_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15a_X, this.cubeIconControl10.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15a_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset15a_X);

            // cubeIconControl11
            System.Windows.Media.Animation.DoubleAnimation offset15b_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[10] + _disX2, _defaultX[10], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15b_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15b_X, this.cubeIconControl11.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15b_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset15b_X);

            // cubeIconControl12
            System.Windows.Media.Animation.DoubleAnimation offset15c_X = new System.Windows.Media.Animation.DoubleAnimation(_defaultX[11] + _disX1, _defaultX[11], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15c_X.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15c_X, this.cubeIconControl12.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15c_X, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(offset15c_X);

            // cubeIconControl1
            System.Windows.Media.Animation.DoubleAnimation offset151_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[0] + (_disY1 * -1), _defaultY[0], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // For the vertical part, slots 0 to 3 start _disY1 = 100 above their resting top and
            // slots 8 to 11 start 100 below. Slots 4 to 7 get no Canvas.Top animation, so the
            // middle row moves only sideways.
            offset151_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset151_Y, this.cubeIconControl1.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset151_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset151_Y);

            // cubeIconControl2
            System.Windows.Media.Animation.DoubleAnimation offset152_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[1] + (_disY1 * -1), _defaultY[1], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset152_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset152_Y, this.cubeIconControl2.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset152_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset152_Y);

            // cubeIconControl3
            System.Windows.Media.Animation.DoubleAnimation offset153_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[2] + (_disY1 * -1), _defaultY[2], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset153_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset153_Y, this.cubeIconControl3.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset153_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset153_Y);

            // cubeIconControl4
            System.Windows.Media.Animation.DoubleAnimation offset154_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[3] + (_disY1 * -1), _defaultY[3], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset154_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset154_Y, this.cubeIconControl4.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset154_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset154_Y);

            // cubeIconControl9
            System.Windows.Media.Animation.DoubleAnimation offset159_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[8] + _disY1, _defaultY[8], new Duration(TimeSpan.FromSeconds(_iniTime)));
            // The bottom row starts 100 below its resting top and rises into place, mirroring the
            // top row.
            offset159_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset159_Y, this.cubeIconControl9.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset159_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset159_Y);

            // cubeIconControl10
            System.Windows.Media.Animation.DoubleAnimation offset15a_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[9] + _disY1, _defaultY[9], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15a_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15a_Y, this.cubeIconControl10.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15a_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset15a_Y);

            // cubeIconControl11
            System.Windows.Media.Animation.DoubleAnimation offset15b_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[10] + _disY1, _defaultY[10], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15b_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15b_Y, this.cubeIconControl11.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15b_Y, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(offset15b_Y);

            // cubeIconControl12
            System.Windows.Media.Animation.DoubleAnimation offset15c_Y = new System.Windows.Media.Animation.DoubleAnimation(_defaultY[11] + _disY1, _defaultY[11], new Duration(TimeSpan.FromSeconds(_iniTime)));
            offset15c_Y.BeginTime = TimeSpan.FromSeconds(_waitTime1);

            System.Windows.Media.Animation.Storyboard.SetTargetName(offset15c_Y, this.cubeIconControl12.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(offset15c_Y, new PropertyPath("(Canvas.Top)"));
            // After this child, Completed is wired to animation_Completed, which shows the
            // controls that HideControls hid. Unlike SlideAnimation, this storyboard never raises
            // OnStoryboardCompleted.
            storyboard.Children.Add(offset15c_Y);
            #endregion

            // 終了イベント登録
            storyboard.Completed += animation_Completed;

            // アニメーション開始
            this.controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Returns true when the slot may take a new file: it is empty, or its file is missing and
        /// it is not protected. A protected slot with a missing file, and any slot whose file
        /// exists, return false, which sends CustomCube to the warning or delete branch.
        /// </summary>
        static private bool IsEditableInfo(ApplicationCommon.ProgramInformation progInfo)
        {
            // 情報がなければtrue
            if (!progInfo.IsInfoSetting())
            {
                // An empty slot can always receive a new file.
                return true;
            }

            // 有効のファイル情報じゃなかったらtrue
            if (!progInfo.IsExists() && !progInfo.bProtect)
            {
                // A missing file counts as replaceable unless the slot is protected.
                return true;
            }

            return false;
        }

        /// <summary>
        /// キューブのカスタマイズ
        /// </summary>
        private void CustomCube()
        {
            // _clickIndex must already hold the pushed slot; the cube push handlers set it just
            // before calling here.
            if(IsEditableInfo(_programInfo[_clickIndex]))
            {
                Microsoft.Win32.OpenFileDialog dialog = new OpenFileDialog();
                // ShowDialog returns a nullable bool, and only an explicit true, meaning a file
                // was chosen, continues. Cancelling leaves the slot unchanged.
                if (dialog.ShowDialog() == true)
                {
                    // The path is kept in a field because the result arrives in
                    // SelectTopmostWindow_Closed.
                    _fileName = dialog.FileName;
                    // The chooser is owned by the window that holds this control and receives the
                    // chosen path.
                    SelectTopmostWindow win = new SelectTopmostWindow(Window.GetWindow(this), _fileName);
                    win.Closed += SelectTopmostWindow_Closed;
                    // ShowDialog, so no other cube can be clicked and _clickIndex cannot change
                    // before the chooser closes.
                    win.ShowDialog();
                }
            }
            else
            {
                // A protected slot only shows a warning and keeps its data.
                if (_programInfo[_clickIndex].bProtect)
                {
                    // 保護中は警告を出す
                    App.ShowMessageBox(Window.GetWindow(this),
                        App.GetLocalizeString(LaunChanger.Properties.IniFileResource.INI_SECTION_MESSAGE, LaunChanger.Properties.LanguageResource.INI_KEY_WARNING_TITLE),
                        App.GetLocalizeString(LaunChanger.Properties.IniFileResource.INI_SECTION_MESSAGE, LaunChanger.Properties.LanguageResource.INI_KEY_PROTECT_MESSAGE),
                        App.ButtonType.OK, App.IconType.WARNING, false);
                }
                else
                {
                    // Unprotected slots whose file exists arrive here, and the slot is cleared
                    // only after the user confirms with OK.
                    if (App.ShowMessageBox(Window.GetWindow(this),
                        App.GetLocalizeString(LaunChanger.Properties.IniFileResource.INI_SECTION_MESSAGE, LaunChanger.Properties.LanguageResource.INI_KEY_WARNING_TITLE),
                        App.GetLocalizeString(LaunChanger.Properties.IniFileResource.INI_SECTION_MESSAGE, LaunChanger.Properties.LanguageResource.INI_KEY_DELETE_ICON_MESSAGE),
                        App.ButtonType.OK_CANCEL, App.IconType.WARNING, false) == App.ResultType.OK)
                    {
                        // ClearInformation changes only the in-memory slot. Nothing reaches the
                        // page file until SaveIniFile runs.
                        _programInfo[_clickIndex].ClearInformation();
                        SetData(_clickIndex);
                    }
                }
            }
        }

        /// <summary>
        /// トップモストの選択ウィンドウコールバック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectTopmostWindow_Closed(object sender, EventArgs e)
        {
            // The sender is the chooser opened by CustomCube, which is the only place this handler
            // is attached.
            SelectTopmostWindow win = (SelectTopmostWindow)sender;
            // Only a confirmed chooser changes the slot. Closing it any other way just drops the
            // pending file name.
            if (win.WindowResult)
            {
                // The slot is cleared before the new path is set, so the old program's name, icon
                // and flags do not carry over.
                _programInfo[_clickIndex].ClearInformation();
                _programInfo[_clickIndex].strPath = _fileName;
                // Type sets bTopmost. A value that matches neither case leaves it as
                // ClearInformation set it.
                switch (win.Type)
                {
                    case SelectTopmostWindow.CubeType.CUBE_NORMAL:
                        _programInfo[_clickIndex].bTopmost = false;
                        break;
                    case SelectTopmostWindow.CubeType.CUBE_TOPMOST:
                        _programInfo[_clickIndex].bTopmost = true;
                        break;

                }
                // Redraws the cube, name box and colours from the updated slot data.
                SetData(_clickIndex);   // 再読み込み
            }
            // Always reset, so a later close cannot reuse a stale path.
            _fileName = "";
        }

        /// <summary>
        /// パスワード用ボタン
        /// </summary>
        public event RoutedEventHandler OnPasswordButtonPush;

        /// <summary>
        /// パスワードボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasswordButton_Push(object sender, RoutedEventArgs e)
        {
            // The generic mouse-down event is raised before the password event, in the same order
            // the cube handlers use. Both are invoked directly and need attached handlers.
            this.OnCustomControlMouseDown(sender, e);
            // The host decides what the password button does.
            this.OnPasswordButtonPush(sender, e);
        }

        /// <summary>
        /// ボタン選択時の処理
        /// </summary>
        public void SelectPage()
        {
            // Marks this page as the selected one: the page-level overlay is shown, the page
            // number text takes the select colour, and every input on the page is disabled.
            this.disablePageButtonControl.Visibility = System.Windows.Visibility.Visible;
            this.pageNumberButtonControl.buttonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetSelectColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));

            SetIsEnable(false);
        }

        /// <summary>
        /// Enables or disables all inputs on the page. On enable, each name box follows
        /// IsInfoSetting, so empty slots stay read-only; on disable all are turned off. Every cube
        /// and number button is set regardless of SelectCubeIcon, and overlay visibility is never
        /// changed.
        /// </summary>
        public void SetIsEnable(bool isEnable)
        {
            pageNumberButtonControl.IsEnabled = isEnable;
            pageTitleTextBox.IsEnabled = isEnable;
            passwordControl.passwordButton.IsEnabled = isEnable;
            for (int ctr = 0; ctr < 12; ctr++)
            {
                _disableList[ctr].IsEnabled = isEnable;
                _numberList[ctr].IsEnabled = isEnable;
                _cubeList[ctr].IsEnabled = isEnable;
                if (isEnable)
                {
                    // Matches the rule in SetData: only a filled slot has an editable name.
                    _nameList[ctr].IsEnabled = _programInfo[ctr].IsInfoSetting();
                }
                else
                {
                    _nameList[ctr].IsEnabled = isEnable;
                }
            }
        }

        /// <summary>
        /// ボタン選択解除時の処理
        /// </summary>
        public void ResetPage()
        {
            // Undoes SelectPage: hides the page overlay, restores the normal number colour and
            // re-enables the inputs through SetIsEnable(true).
            this.disablePageButtonControl.Visibility = System.Windows.Visibility.Hidden;
            this.pageNumberButtonControl.buttonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));

            SetIsEnable(true);
        }

        /// <summary>
        /// ページ情報の再設定
        /// </summary>
        public void SetPageInfo(bool isLock)
        {
            // Iniファイルから値の取得
            LoadIniFile();

            // 各値の設定
            InitData();

            // ページタイトル
            this.pageTitleTextBox.Text = this._pageTitle;

            // 鍵の設定
            passwordControl.SetOnOff(isLock);
        }

        /// <summary>
        /// キューブボタン選択時の処理
        /// </summary>
        public void SelectCubeIcon(int index)
        {
            // Marks one slot as selected: its overlay is shown, its number button, cube and name
            // box are disabled, and its number is painted in the select colour. index must be 0 to
            // 11, or the array access throws.
            _disableList[index].Visibility = System.Windows.Visibility.Visible;
            _numberList[index].IsEnabled = false;
            _cubeList[index].IsEnabled = false;
            _nameList[index].IsEnabled = false;
            _numberList[index].buttonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetSelectColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }

        /// <summary>
        /// キューブボタン選択解除時の処理
        /// </summary>
        public void ResetCubeIcon(int index)
        {
            // Reverses SelectCubeIcon for the same index.
            _disableList[index].Visibility = System.Windows.Visibility.Hidden;
            _numberList[index].IsEnabled = true;
            _cubeList[index].IsEnabled = true;
            // Re-enables the name box only for a filled slot, matching SetData.
            _nameList[index].IsEnabled = _programInfo[index].IsInfoSetting();
            _numberList[index].buttonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(LaunChanger.Properties.IniFileResource.INI_SECTION_COMMON,
                LaunChanger.Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }

        public void SetProgramInfo(int index, ApplicationCommon.ProgramInformation info)
        {
            // The slot's own object takes the given info through Set and is redrawn. Nothing is
            // written to the page file here.
            _programInfo[index].Set(info);
            SetData(index);
        }

        public void GetProgramInfo(int index, ref ApplicationCommon.ProgramInformation info)
        {
            // リストボックスの名前だけここで取得
            _programInfo[index].strName = _nameList[index].Text;
            // The name box text is moved into strName first so the caller receives unsaved edits.
            // Get then passes the slot's data out through the ref argument.
            _programInfo[index].Get(ref info);
        }

        /// <summary>
        /// 置数ボタン押下時前かコール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="index"></param>
        public delegate void ucNumberButtonPush(object sender, RoutedEventArgs e, int index);

        /// <summary>
        /// 置数ボタン事前登録
        /// </summary>
        public event ucNumberButtonPush OnNumberButtonPush;

        private void NumberButton1_Push(object sender, RoutedEventArgs e)
        {
            // Each number button reports its zero-based slot, so the button labelled 1 reports 0.
            // The event is invoked directly, so a handler must be attached.
            this.OnNumberButtonPush(sender, e, 0);
        }

        private void NumberButton2_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 1);
        }

        private void NumberButton3_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 2);
        }

        private void NumberButton4_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 3);
        }

        private void NumberButton5_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 4);
        }

        private void NumberButton6_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 5);
        }

        private void NumberButton7_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 6);
        }

        private void NumberButton8_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 7);
        }

        private void NumberButton9_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 8);
        }

        private void NumberButton10_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 9);
        }

        private void NumberButton11_Push(object sender, RoutedEventArgs e)
        {
            this.OnNumberButtonPush(sender, e, 10);
        }

        private void NumberButton12_Push(object sender, RoutedEventArgs e)
        {
            // The button labelled 12 reports slot 11.
            this.OnNumberButtonPush(sender, e, 11);
        }

        /// <summary>
        /// 各タイトルマウスダウンコールバック
        /// </summary>
        public event RoutedEventHandler OnCustomControlMouseDown;

        /// <summary>
        /// タイトルマウスダウンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageTitleTextBox_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            // Because this is a preview event, the press on the title box reaches the host before
            // the box itself handles it.
            this.OnCustomControlMouseDown(sender, e);
        }

        /// <summary>
        /// ネームボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameTextBox_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            // Shared by all twelve name boxes; the sender tells which box was pressed.
            this.OnCustomControlMouseDown(sender, e);
        }

        /// <summary>
        /// 鍵ボタンコールバック
        /// </summary>
        public event RoutedEventHandler OnPageLockButtonPush;

        /// <summary>
        /// 鍵ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageLockButton_Push(object sender, RoutedEventArgs e)
        {
            // Passes this control as the sender instead of the lock button, so the handler
            // receives the page itself.
            this.OnPageLockButtonPush(this, e);
        }

        /// <summary>
        /// ページ番号ラベルボタンコールバック
        /// </summary>
        public event RoutedEventHandler OnLabelPreviewMouseDown;

        /// <summary>
        /// ページ番号ラベルボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // MouseButtonEventArgs derives from RoutedEventArgs, so it can be passed to a
            // RoutedEventHandler unchanged.
            this.OnLabelPreviewMouseDown(sender, e);
        }

        /// <summary>
        /// ページ番号ラベルボタンコールバック
        /// </summary>
        public event RoutedEventHandler OnLabelMouseUp;

        /// <summary>
        /// ページ番号ラベルボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same forwarding as the preview handler, for mouse release.
            this.OnLabelMouseUp(sender, e);
        }

        /// <summary>
        /// 置数ボタン押下時前かコール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="pageNum"></param>
        public delegate void ucPageNumberButtonPush(object sender, RoutedEventArgs e,  int pageNum);

        /// <summary>
        /// 置数ボタン事前登録
        /// </summary>
        public event ucPageNumberButtonPush OnPageNumberButtonPush;

        /// <summary>
        /// ページ番号ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageNumberButton_Push(object sender, RoutedEventArgs e)
        {
            // Adds this page's number, so one host handler can tell the pages apart.
            this.OnPageNumberButtonPush(sender, e, this._pageNumber);
        }
    }
}
