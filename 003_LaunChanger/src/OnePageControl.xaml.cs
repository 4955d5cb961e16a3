/*
 * Builds one launcher page of twelve cube buttons. Slots 0 to 10 are filled from an ini file and
 * launch programs; the twelfth cube shows a return image and raises a close event. The constructor
 * puts the named XAML controls into index-aligned arrays and reads up to eleven ProgramInformation
 * entries plus a tooltip style from the ini file. It then sets each slot's icon, colour, and name
 * label or tooltip. On load, ShowCubes plays a zoom-in or a horizontal slide; clicking a filled
 * slot plays a zoom-out whose completion raises OnExecuteIconButtonPush. _clickIndex and _isClose
 * carry the click from the button handlers into those storyboard completion callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Documents;

namespace LaunChanger
{
    public partial class OnePageControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Chooses the animation ShowCubes plays on load and the one HideCubes plays on exit.
        /// ShowCubes acts on SHOW_ANIMATION, NEXT_ANIMATION and PREV_ANIMATION and ignores the
        /// rest; HideCubes acts on HIDE_ANIMATION, NEXT_ANIMATION and PREV_ANIMATION.
        /// </summary>
        public enum AnimationType
        {
            /// <summary>
            /// Zoom-in entry: after a delay the page fades in and shrinks from scale 1.5 to 1 while
            /// each cube moves from an offset back to its XAML position.
            /// </summary>
            SHOW_ANIMATION,
            /// <summary>
            /// Zoom-out exit for a clicked cube; its completion either launches the slot's program
            /// or, for the twelfth cube, raises the close event.
            /// </summary>
            HIDE_ANIMATION,
            /// <summary>
            /// Slide for the next page: entering moves the page from X = 2000 to 0, leaving moves
            /// it from 0 to X = -2000.
            /// </summary>
            NEXT_ANIMATION,
            /// <summary>
            /// Mirror of NEXT_ANIMATION: entering comes from X = -2000, leaving goes toward X =
            /// 2000.
            /// </summary>
            PREV_ANIMATION,
            ALL_ANIMATION,
        }

        /// <summary>
        /// Entry animation requested by the creator; ShowCubes reads it and then resets it to
        /// SHOW_ANIMATION, so any later ShowCubes call plays the zoom-in.
        /// </summary>
        private AnimationType _animationType;
        /// <summary>
        /// Selects name labels or one of the two tooltip kinds for every slot; this starting value
        /// is replaced in LoadIniFile by whatever App.GetToolTipType returns for the ini value.
        /// </summary>
        private App.ToolTipType _toolTipType = App.ToolTipType.TYPE_TEXT;
        /// <summary>
        /// Path of this page's ini file, given to the constructor and read in LoadIniFile for the
        /// tool count, each tool entry and the tooltip type.
        /// </summary>
        private String _iniFilePath = "";

        /// <summary>
        /// One entry per launch slot, index-aligned with the first eleven cubes, the tooltip
        /// controls and the labels. LoadIniFile creates every element, even past the configured
        /// tool count, so later code can call IsInfoSetting on any index from 0 to 10 without a
        /// null check.
        /// </summary>
        private ApplicationCommon.ProgramInformation[] _programInfo = new ApplicationCommon.ProgramInformation[11];

        /// <summary>
        /// Gradient brushes built once in InitializeColor; the normal pair is the default look of
        /// every cube and SetColor reapplies it before any per-tool colour.
        /// </summary>
        private Brush _normalFillBrush;
        private Brush _normalStrokeBrush;
        private Brush _topmostFillBrush;
        private Brush _topmostStrokeBrush;
        /// <summary>
        /// Solid foreground shared by all eleven name labels, assigned in InitLabelList.
        /// </summary>
        private Brush _nameBrush;

        /// <summary>
        /// Twelve entries: indices 0 to 10 are launch slots and index 11 is the return cube, which
        /// has no ProgramInformation, tooltip or label.
        /// </summary>
        private CubeIconButtonControl[] _cubeList = new CubeIconButtonControl[12];
        /// <summary>
        /// Per-slot tooltip trigger buttons; the tooltip builders make a slot's button visible only
        /// when the slot has at least one tip line.
        /// </summary>
        private ToolTipButtonControl[] _toolTipButtonList = new ToolTipButtonControl[11];
        /// <summary>
        /// Per-slot hosts whose Content is a TextToolTipControl, an OptionToolTipControl or null;
        /// ShowToolTip and HideToolTip cast that Content according to _toolTipType.
        /// </summary>
        private ContentControl[] _toolTipList = new ContentControl[11];
        /// <summary>
        /// Per-slot name labels, used when the tooltip type is TYPE_NAME or any value the switches
        /// do not list.
        /// </summary>
        private Label[] _labelList = new Label[11];

        /// <summary>
        /// Side each slot's tooltip opens to, fixed in InitToolTipList and handed to the tooltip
        /// control when it is built.
        /// </summary>
        private App.ToolTipDisplayType[] _toolTipDisplayType = new App.ToolTipDisplayType[11];

        /// <summary>
        /// Zero-based slot of the last pressed launch cube; -1 until one of cubes 1 to 11 is
        /// pressed. The twelfth cube never changes it.
        /// </summary>
        private int _clickIndex = -1;

        /// <summary>
        /// Canvas.Left and Canvas.Top of every cube as laid out in XAML, captured once in
        /// InitCubeList; every zoom animation starts or ends at these values.
        /// </summary>
        private double[] _defaultX = new double[12];
        private double[] _defaultY = new double[12];

        /// <summary>
        /// Horizontal spread for the zoom animations: cubes whose index modulo 4 is 0 or 3 move 150
        /// units, those at 1 or 2 move 50 units.
        /// </summary>
        private double _disX1 = 150;
        private double _disX2 = 50;
        /// <summary>
        /// Vertical spread: cubes 0 to 3 move 100 units up and cubes 8 to 11 move 100 units down;
        /// cubes 4 to 7 have no vertical animation.
        /// </summary>
        private double _disY1 = 100;

        /// <summary>
        /// Seconds each zoom animation runs.
        /// </summary>
        private double _iniTime = 0.5;
        /// <summary>
        /// Seconds of delay before the zoom-in starts, so with _iniTime the page is fully in place
        /// 1.5 seconds after it loads.
        /// </summary>
        private double _waitTime = 1;
        /// <summary>
        /// Seconds each slide animation runs.
        /// </summary>
        private double _slideTime = 0.3;
        /// <summary>
        /// Page scale at the spread-out end: hide goes from 1 to 1.5 and show comes back from 1.5
        /// to 1.
        /// </summary>
        private double _scale = 1.5;

        /// <summary>
        /// Set by the twelfth cube before HideAnimation and cleared inside HideAnimation, so only
        /// that one zoom-out ends in the close event instead of a launch.
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// One-based number of the pressed slot: _clickIndex 0 gives 1, index 10 gives 11, and
        /// before any click the value is 0.
        /// </summary>
        public int ClickID
        {
            get{ return _clickIndex + 1; }
        }

        /// <summary>
        /// The call order matters. InitializeComponent creates the named controls every later step
        /// uses. InitializeColor must come before InitLabelList, which applies _nameBrush. The
        /// three list builders and LoadIniFile must come before InitData, which indexes the arrays
        /// and reads _programInfo and _toolTipType.
        /// </summary>
        public OnePageControl(AnimationType type, String iniFilePath)
        {
            this._animationType = type;
            this._iniFilePath = iniFilePath;

            InitializeComponent();

            InitializeColor();
            InitializeImage();
            InitializeTransform();

            InitCubeList();
            InitToolTipList();
            InitLabelList();

            LoadIniFile();
            InitData();

            // The entry animation waits for the Loaded event, after the control is in the visual
            // tree, instead of starting from the constructor.
            this.Loaded += this.OnePageControl_Loaded;
        }

        /// <summary>
        /// Builds the shared brushes from colours looked up by App.GetNormalColor. Each vertical
        /// gradient reads two keys from the COMMON section, the key name followed by 1 and the key
        /// name followed by 2.
        /// </summary>
        public void InitializeColor()
        {
            _normalFillBrush = App.GetVerticalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NORMAL_ICON_FILL + "1"),
                                                            App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NORMAL_ICON_FILL + "2")) as Brush;
            _normalStrokeBrush = App.GetVerticalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NORMAL_ICON_STROKE + "1"),
                                                            App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NORMAL_ICON_STROKE + "2")) as Brush;
            _topmostFillBrush = App.GetVerticalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOPMOST_ICON_FILL + "1"),
                                                            App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOPMOST_ICON_FILL + "2")) as Brush;
            _topmostStrokeBrush = App.GetVerticalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "1"),
                                                            App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "2")) as Brush;
            
            // Name text uses one solid colour from the NORMAL section rather than a gradient.
            _nameBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_NORMAL, Properties.ColorResource.INI_KEY_NAME_TEXT));

            // The return cube gets the normal colours here because SetData and SetColor only cover
            // slots 0 to 10.
            cubeIconControl12.buttonBody.Background = _normalFillBrush;
            cubeIconControl12.buttonBody.BorderBrush = _normalStrokeBrush;
        }

        public void InitializeImage()
        {
            // The return cube's picture comes from the option ini at App.OptionIniPath, not the
            // page ini. It is read from the return-button key of the icon section and resolved to
            // an absolute path before loading.
            cubeIconControl12.buttonImage.Source = App.GetBitmapImage(
                                                    ApplicationCommon.IniFileUtility.GetAbsolutePath(
                                                        ApplicationCommon.IniFileUtility.GetStringFromIniFile(App.OptionIniPath, Properties.IniFileResource.INI_SECTION_ICON, Properties.IniFileResource.INI_KEY_RETURN_BUTTON)));
        }

        public void InitializeTransform()
        {
            // Each of the twelve cubes gets its own pair of ScaleTransform resources that enlarge
            // by 10 percent around the point (70, 70). One is stored under keyboardFocusTransform
            // and one under mouseOverTransform, and a new instance is created for every entry
            // rather than sharing one object.
            this.cubeIconControl1.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl2.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl3.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl4.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl5.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl6.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl7.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl8.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl9.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl10.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl11.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl12.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);

            this.cubeIconControl1.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl2.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl3.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl4.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl5.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl6.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl7.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl8.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl9.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl10.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl11.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
            this.cubeIconControl12.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70.0, 70.0);
        }

        /// <summary>
        /// Reads the tool count and fills all eleven slots. With a count of 4, slots 0 to 3 load
        /// tools 1 to 4 and slots 4 to 10 stay as fresh empty objects. With 20, only tools 1 to 11
        /// are read.
        /// </summary>
        private void LoadIniFile()
        {
            int toolMax = 11;
            int toolIndex = 1;

            int toolNumber = 0;
            // int.TryParse leaves toolNumber at 0 when the value is missing or not numeric, so
            // such a file loads no tools.
            int.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
                                              Properties.IniFileResource.INI_SECTION_COMMON,
                                              Properties.IniFileResource.INI_KEY_TOOL_NUMBER), out toolNumber);

            // toolMax becomes the smaller of 11 and the count; a zero or negative count keeps it
            // below 1, so no slot is loaded.
            if (toolMax > toolNumber) { toolMax = toolNumber; }

            for (int i = 0; i < 11; i++)
            {
                // Every slot gets a new object before the range check, so no array element is left
                // null.
                _programInfo[i] = new ApplicationCommon.ProgramInformation();

                if (toolIndex <= toolMax)
                {
                    _programInfo[i].Load(_iniFilePath, toolIndex);
                }

                // toolIndex stays equal to i + 1, the one-based tool number passed to Load as the
                // ini index.
                toolIndex++;
            }

            // The tooltip type is read after the tools; SetToolTip, ShowControls, ShowToolTip and
            // HideToolTip all branch on it.
            _toolTipType = App.GetToolTipType(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
                                              Properties.IniFileResource.INI_SECTION_COMMON,
                                              Properties.IniFileResource.INI_KEY_TOOLTIP_TYPE));

        }

        /// <summary>
        /// Fills the visuals of the eleven launch slots in index order.
        /// </summary>
        private void InitData()
        {
            for (int i = 0; i < 11; i++)
            {
                // Slots without set information are cleared first. They still go through SetData,
                // where SetImage gives them no picture and SetColor the normal colours.
                if (!_programInfo[i].IsInfoSetting())
                    _programInfo[i].ClearInformation();

                SetData(i);
            }

        }

        /// <summary>
        /// Sets the picture, the tooltip or label, and the colour of one slot. Every exception is
        /// caught and dropped here, so if SetToolTip throws, SetColor is skipped for that slot and
        /// InitData moves on to the next one.
        /// </summary>
        private void SetData(int index)
        {
            try
            {
                this.SetImage(_cubeList[index], _programInfo[index]);
                this.SetToolTip(index, _programInfo[index]);
                this.SetColor(_cubeList[index], _programInfo[index]);
            }catch(Exception){ }
        }

        /// <summary>
        /// Picks a slot's picture. An unset slot gets none. With no icon path, a tool entry (bTool)
        /// uses the shared tool-button image from the option ini, and any other entry uses the
        /// Windows icon associated with the file at strPath. A non-empty strIcon is loaded through
        /// App.GetBitmapImage.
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
                ImageSource image = null;

                // An icon path counts as absent when it is null or empty.
                if (info.strIcon == null || info.strIcon == "")
                {
                    if (info.bTool)
                    {
                        // The tool-button image comes from the option ini's icon section, resolved
                        // to an absolute path the same way as the return-button image.
                        image = App.GetBitmapImage(ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(App.OptionIniPath, Properties.IniFileResource.INI_SECTION_ICON, Properties.IniFileResource.INI_KEY_TOOL_BUTTON)));
                    }
                    else if (info.strIcon == null || info.strIcon == "")
                    {
                        // ExtractAssociatedIcon throws when the file at strPath does not exist;
                        // the catch below absorbs it, and the cube's picture is left as it was.
                        System.Drawing.Icon iconImage = System.Drawing.Icon.ExtractAssociatedIcon(info.strPath);

                        // Converts the icon handle into a WPF BitmapSource; Int32Rect.Empty
                        // selects the whole image and the empty size options keep its own size.
                        image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                iconImage.Handle,
                                System.Windows.Int32Rect.Empty,
                                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                        // The System.Drawing.Icon is disposed only after the conversion call has
                        // returned.
                        iconImage.Dispose();
                        iconImage = null;
                    }
                }
                else
                {
                    image = App.GetBitmapImage(info.strIcon);
                }

                // The picture is assigned once at the end, so any exception before this line
                // leaves the previous Source in place.
                cubeIcon.buttonImage.Source = image;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Dispatches on _toolTipType: TYPE_NAME and any unlisted value show the name label,
        /// TYPE_TEXT a multi-line text tooltip, and TYPE_OPTION a key/value tooltip. Each slot uses
        /// one kind only: either its label or its tooltip host is made visible.
        /// </summary>
        private void SetToolTip(int toolTipIndex, ApplicationCommon.ProgramInformation info)
        {
            switch (_toolTipType)
            {
                case App.ToolTipType.TYPE_NAME:
                    CreateTextLabel(toolTipIndex, info);
                    break;
                case App.ToolTipType.TYPE_TEXT:
                    CreateTextToolTip(toolTipIndex, info);
                    break;
                case App.ToolTipType.TYPE_OPTION:
                    CreateOptionToolTip(toolTipIndex, info);
                    break;
                default:
                    CreateTextLabel(toolTipIndex, info);
                    break;
            }
        }

        /// <summary>
        /// Resets the slot to the normal brushes first, so a slot that is unset or has an empty
        /// strColor keeps them. Otherwise strColor names two keys in the TOOL section: for "Red",
        /// Red1 and Red2 form the vertical fill gradient and Red1 alone gives the solid border.
        /// </summary>
        private void SetColor(CubeIconButtonControl cubeIcon, ApplicationCommon.ProgramInformation info)
        {
            cubeIcon.buttonBody.Background = _normalFillBrush;
            cubeIcon.buttonBody.BorderBrush = _normalStrokeBrush;

            if (!info.IsInfoSetting())
                return;

            // Any strColor other than the empty string is used as a key prefix.
            if (info.strColor != "")
            {
                cubeIcon.buttonBody.Background = App.GetVerticalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL, info.strColor + "1"), App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL, info.strColor + "2"));
                cubeIcon.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL, info.strColor + "1"));
            }
        }

        /// <summary>
        /// Shows the slot's name label with strName as its text.
        /// </summary>
        private void CreateTextLabel(int toolTipIndex, ApplicationCommon.ProgramInformation info)
        {
            _labelList[toolTipIndex].Visibility = Visibility.Visible;
            _labelList[toolTipIndex].Content = info.strName;
        }

        /// <summary>
        /// Builds a TextToolTipControl from the slot's tip lines, one line per entry.
        /// </summary>
        private void CreateTextToolTip(int toolTipIndex, ApplicationCommon.ProgramInformation info)
        {
            _toolTipList[toolTipIndex].Visibility = Visibility.Visible;

            // With no tips the host stays visible but empty, and the trigger button is not made
            // visible.
            if (info.strTips == null || info.strTips.Count == 0)
            {
                _toolTipList[toolTipIndex].Content = null;
                return;
            }

            // The trigger button appears only for slots that have tip text.
            _toolTipButtonList[toolTipIndex].Visibility = Visibility.Visible;

            // The array interleaves runs and line breaks, so n lines need 2n - 1 slots. Three tips
            // fill indices 0, 2 and 4 with runs and 1 and 3 with breaks; a single tip gives a
            // one-element array with no break.
            Inline[] content = new Inline[info.strTips.Count * 2 -1];
            for (int i = 0; i < info.strTips.Count; i++)
            {
                content[i * 2] = new Run(info.strTips[i].ToString());
                // No break follows the last line, which keeps the array exactly full.
                if (i + 1 != info.strTips.Count)
                {
                    content[i * 2 + 1] = new LineBreak();
                }
            }

            // _toolTipDisplayType supplies the side this slot's tooltip opens to.
            _toolTipList[toolTipIndex].Content = new TextToolTipControl(content, _toolTipDisplayType[toolTipIndex]);
        }

        /// <summary>
        /// Builds a two-column OptionToolTipControl. Each tip line is split at its first '|' into a
        /// key column and a value column, and both columns share the same run-and-break layout so
        /// their rows line up.
        /// </summary>
        private void CreateOptionToolTip(int toolTipIndex, ApplicationCommon.ProgramInformation info)
        {
            _toolTipList[toolTipIndex].Visibility = Visibility.Visible;

            // As in CreateTextToolTip, an empty tip list leaves a visible but empty host and a
            // hidden trigger button.
            if (info.strTips == null || info.strTips.Count == 0)
            {
                _toolTipList[toolTipIndex].Content = null;
                return;
            }

            _toolTipButtonList[toolTipIndex].Visibility = Visibility.Visible;

            // Both arrays use the 2n - 1 interleaving of CreateTextToolTip, so row i sits at index
            // 2i in each column.
            Inline[] keyContent = new Inline[info.strTips.Count * 2 - 1];
            Inline[] valueContent = new Inline[info.strTips.Count * 2 - 1];

            for (int i = 0; i < info.strTips.Count; i++)
            {
                // Only the first '|' splits: "Mode|Fast|Safe" gives the key "Mode" and the value
                // "：Fast|Safe".
                int first = info.strTips[i].ToString().IndexOf('|');

                // A line without '|' becomes a key whose value is only the full-width colon, so
                // both columns keep the same row count.
                if (first == -1)
                {
                    keyContent[i * 2] = new Run(info.strTips[i].ToString());
                    valueContent[i * 2] = new Run("：");
                }
                else
                {
                    keyContent[i * 2] = new Run(info.strTips[i].ToString().Substring(0, first));
                    // The value always starts with the full-width colon; a line that ends in '|'
                    // gets just that colon as its value.
                    valueContent[i * 2] = new Run("：" + info.strTips[i].ToString().Substring(first + 1));
                }

                
                // Both columns get a break after every row but the last.
                if (i + 1 != info.strTips.Count)
                {
                    keyContent[i * 2 + 1] = new LineBreak();
                    valueContent[i * 2 + 1] = new LineBreak();
                }
            }

            _toolTipList[toolTipIndex].Content = new OptionToolTipControl(keyContent, valueContent, _toolTipDisplayType[toolTipIndex]);
        }

        /// <summary>
        /// With animations disabled, the page is made fully opaque at once instead of fading in.
        /// The labels and tooltips keep the visibility InitData gave them.
        /// </summary>
        private void OnePageControl_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            if (App.IsEnableAnimation())
                ShowCubes(sender, e);
            else
                controlBase.Opacity = 1.0;
        }


        #region アニメーション表示制御（表示／非表示）

        /// <summary>
        /// Plays the entry animation chosen at construction. Each handled case first hides the
        /// labels and tooltips; the storyboard's completion calls animation_Completed, which shows
        /// them again once the page is in place. SHOW uses the delayed zoom-in; NEXT slides in from
        /// X = 2000 and PREV from X = -2000, both fading from 0 to 1. HIDE_ANIMATION and
        /// ALL_ANIMATION match no case and change nothing.
        /// </summary>
        public void ShowCubes(System.Object sender, System.EventArgs e)
        {
            switch (_animationType)
            {
                
                case OnePageControl.AnimationType.SHOW_ANIMATION:

                    HideControls();

                    ShowAnimation();
                    break;

                case OnePageControl.AnimationType.NEXT_ANIMATION:

                    HideControls();
                    SlideAnimation(2000, 0, 0, 1);

                    break;

                case OnePageControl.AnimationType.PREV_ANIMATION:

                    HideControls();
                    SlideAnimation(-2000, 0, 0, 1);
                    break;
            }

            // After this reset, a second ShowCubes call plays the zoom-in whatever type the
            // constructor received.
            _animationType = OnePageControl.AnimationType.SHOW_ANIMATION;
        }


        /// <summary>
        /// Maps the twelve named cubes into _cubeList in name order and records their starting
        /// Canvas offsets. This must run before any animation, since every zoom endpoint is
        /// computed from _defaultX and _defaultY.
        /// </summary>
        private void InitCubeList()
        {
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

            for (int i = 0; i < 12; i++)
            {
                // Positions are read once here, so moving a cube in XAML changes where every
                // animation starts and ends.
                _defaultX[i] = Canvas.GetLeft(_cubeList[i]);
                _defaultY[i] = Canvas.GetTop(_cubeList[i]);
            }
        }

        /// <summary>
        /// Maps the tooltip buttons and hosts into index-aligned arrays and fixes each slot's
        /// display side.
        /// </summary>
        private void InitToolTipList()
        {
            _toolTipButtonList[0] = toolTipButtonControl1;
            _toolTipButtonList[1] = toolTipButtonControl2;
            _toolTipButtonList[2] = toolTipButtonControl3;
            _toolTipButtonList[3] = toolTipButtonControl4;
            _toolTipButtonList[4] = toolTipButtonControl5;
            _toolTipButtonList[5] = toolTipButtonControl6;
            _toolTipButtonList[6] = toolTipButtonControl7;
            _toolTipButtonList[7] = toolTipButtonControl8;
            _toolTipButtonList[8] = toolTipButtonControl9;
            _toolTipButtonList[9] = toolTipButtonControl10;
            _toolTipButtonList[10] = toolTipButtonControl11;

            _toolTipList[0] = toolTipControl1;
            _toolTipList[1] = toolTipControl2;
            _toolTipList[2] = toolTipControl3;
            _toolTipList[3] = toolTipControl4;
            _toolTipList[4] = toolTipControl5;
            _toolTipList[5] = toolTipControl6;
            _toolTipList[6] = toolTipControl7;
            _toolTipList[7] = toolTipControl8;
            _toolTipList[8] = toolTipControl9;
            _toolTipList[9] = toolTipControl10;
            _toolTipList[10] = toolTipControl11;

            // Sides repeat every four slots: index modulo 4 of 0 or 1 opens to the right, 2 or 3
            // opens to the left. The zoom animations use the same grouping, moving 0 and 1 left
            // and 2 and 3 right.
            _toolTipDisplayType[0] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[1] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[2] = App.ToolTipDisplayType.DISPLAY_LEFT;
            _toolTipDisplayType[3] = App.ToolTipDisplayType.DISPLAY_LEFT;
            _toolTipDisplayType[4] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[5] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[6] = App.ToolTipDisplayType.DISPLAY_LEFT;
            _toolTipDisplayType[7] = App.ToolTipDisplayType.DISPLAY_LEFT;
            _toolTipDisplayType[8] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[9] = App.ToolTipDisplayType.DISPLAY_RIGHT;
            _toolTipDisplayType[10] = App.ToolTipDisplayType.DISPLAY_LEFT;
        }

        /// <summary>
        /// Maps the eleven name labels into _labelList.
        /// </summary>
        private void InitLabelList()
        {
            _labelList[0] = nameLabel1;
            _labelList[1] = nameLabel2;
            _labelList[2] = nameLabel3;
            _labelList[3] = nameLabel4;
            _labelList[4] = nameLabel5;
            _labelList[5] = nameLabel6;
            _labelList[6] = nameLabel7;
            _labelList[7] = nameLabel8;
            _labelList[8] = nameLabel9;
            _labelList[9] = nameLabel10;
            _labelList[10] = nameLabel11;

            for (int i = 0; i < 11; i++)
            {
                // _nameBrush must already exist here, which the constructor ensures by calling
                // InitializeColor first.
                _labelList[i].Foreground = _nameBrush;
            }

        }


        /// <summary>
        /// Each of the eleven launch handlers stores its zero-based slot before calling the shared
        /// handler, so HideCubes, ExecuteProgram and ClickID all see the pressed slot; the third
        /// button stores 2, and ClickID then returns 3.
        /// </summary>
        private void CubeIconButton1_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 0;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton2_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 1;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton3_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 2;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton4_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 3;
            CubeIconButtonPush(sender, e);
        }

        /// <summary>
        /// Same pattern as the other launch handlers, for slot index 4.
        /// </summary>
        private void cubeIconControl5_Push(object sender, RoutedEventArgs e)
        {
            _clickIndex = 4;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton6_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 5;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton7_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 6;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton8_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 7;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton9_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 8;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton10_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 9;
            CubeIconButtonPush(sender, e);
        }

        private void CubeIconButton11_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            _clickIndex = 10;
            CubeIconButtonPush(sender, e);
        }

        /// <summary>
        /// 終了通知イベントハンドラ
        /// </summary>
        public event System.EventHandler OnCloseIconButtonPush;

        /// <summary>
        /// Handles the return cube. With animations on, it flags _isClose, hides the labels and
        /// tooltips and plays the zoom-out, and the close event is raised when the last cube
        /// animation completes. With animations off, the close event is raised at once. _clickIndex
        /// is left unchanged either way.
        /// </summary>
        private void CubeIconButton12_Push(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            if (App.IsEnableAnimation())
            {
                // The flag must be set before HideAnimation, which reads it while it builds the
                // storyboard.
                _isClose = true;
                HideControls();

                HideAnimation();
            }
            else
                this.OnCloseIconButtonPush(sender, e);
        }

        /// <summary>
        /// Shared launch path. With animations on, the launch waits for the end of the zoom-out;
        /// otherwise ExecuteProgram runs now. Both paths do nothing when the pressed slot has no
        /// program set.
        /// </summary>
        private void CubeIconButtonPush(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            if (App.IsEnableAnimation())
                HideCubes(AnimationType.HIDE_ANIMATION);
            else
                ExecuteProgram(sender, e);
        }

        /// <summary>
        /// Shows the slot controls again after an animation. For the two tooltip types, all eleven
        /// tooltip hosts become visible; for any other type, all eleven name labels do. Empty slots
        /// are included, so their empty host or cleared label becomes visible too.
        /// </summary>
        private void ShowControls()
        {
            switch (_toolTipType)
            {
                case App.ToolTipType.TYPE_TEXT:
                case App.ToolTipType.TYPE_OPTION:

                    for (int i = 0; i < 11; i++)
                    {
                        _toolTipList[i].Visibility = Visibility.Visible;
                    }

                    break;

                default:

                    for (int i = 0; i < 11; i++)
                    {
                        _labelList[i].Visibility = Visibility.Visible;
                    }

                    break;
            }
        }

        /// <summary>
        /// Hides the tooltip hosts and labels of all eleven slots whatever the tooltip type, so
        /// nothing stays over the cubes while they move. Visibility.Hidden keeps the space they
        /// take in layout.
        /// </summary>
        private void HideControls()
        {
            for (int i = 0; i < 11; i++)
            {
                _toolTipList[i].Visibility = Visibility.Hidden;
                _labelList[i].Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Plays an exit animation. HIDE_ANIMATION relies on _clickIndex set by a launch handler,
        /// and for an empty slot it returns before hiding anything. NEXT slides the page toward X =
        /// -2000 and PREV toward X = 2000, both fading from 1 to 0, and these exits raise
        /// OnStoryboardCompleted when done. SHOW_ANIMATION and ALL_ANIMATION change nothing.
        /// </summary>
        public void HideCubes(AnimationType type = AnimationType.HIDE_ANIMATION)
        {
            switch (type)
            {
                case AnimationType.HIDE_ANIMATION:
                    // Clicking an empty slot leaves the page as it is, with no animation and no
                    // launch.
                    if (!_programInfo[_clickIndex].IsInfoSetting())
                        return;

                    HideControls();
                    HideAnimation();

                    break;

                case AnimationType.NEXT_ANIMATION:
                    HideControls();
                    // Exit slides start at 0, which is how SlideAnimation recognises them.
                    SlideAnimation(0, -2000, 1, 0);

                    break;

                case AnimationType.PREV_ANIMATION:
                    HideControls();
                    SlideAnimation(0, 2000, 1, 0);
                    break;
            }
        }

        /// <summary>
        /// ボタンを非表示
        /// </summary>
        private void HideAnimation()
        {
            // Zoom-out over _iniTime. The page fades to 0 and grows to _scale while the cubes
            // spread out. Horizontally, index modulo 4 of 0 moves 150 left, 1 moves 50 left, 2
            // moves 50 right and 3 moves 150 right; vertically, cubes 0 to 3 rise 100 and 8 to 11
            // drop 100. A cube with index 0 at default (300, 200) ends at (150, 100).
            Storyboard storyboard = new Storyboard();

            DoubleAnimation animation1 = new DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation1, "controlBase");
            Storyboard.SetTargetProperty(animation1, new PropertyPath("Opacity"));
            storyboard.Children.Add(animation1);

            // ScaleX and ScaleY run as two animations on controlBaseScale with equal values, so
            // the page grows evenly in both directions.
            DoubleAnimation animation2 = new DoubleAnimation(1, _scale, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation2, "controlBaseScale");
            Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
            storyboard.Children.Add(animation2);

            DoubleAnimation animation3 = new DoubleAnimation(1, _scale, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation3, "controlBaseScale");
            Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
            storyboard.Children.Add(animation3);

            // From is the stored XAML value, so the cube starts from its layout position even if
            // an earlier animation left it elsewhere.
            DoubleAnimation animation4 = new DoubleAnimation(_defaultX[0], _defaultX[0] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation4, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation4, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation4);

            DoubleAnimation animation5 = new DoubleAnimation(_defaultX[1], _defaultX[1] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation5, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation5, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation5);

            DoubleAnimation animation6 = new DoubleAnimation(_defaultX[2], _defaultX[2] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation6, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation6, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation6);

            DoubleAnimation animation7 = new DoubleAnimation(_defaultX[3], _defaultX[3] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation7, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation7, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation7);

            DoubleAnimation animation8 = new DoubleAnimation(_defaultX[4], _defaultX[4] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation8, "cubeIconControl5");
            Storyboard.SetTargetProperty(animation8, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation8);

            DoubleAnimation animation9 = new DoubleAnimation(_defaultX[5], _defaultX[5] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation9, "cubeIconControl6");
            Storyboard.SetTargetProperty(animation9, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation9);

            DoubleAnimation animation10 = new DoubleAnimation(_defaultX[6], _defaultX[6] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation10, "cubeIconControl7");
            Storyboard.SetTargetProperty(animation10, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation10);

            DoubleAnimation animation11 = new DoubleAnimation(_defaultX[7], _defaultX[7] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation11, "cubeIconControl8");
            Storyboard.SetTargetProperty(animation11, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation11);

            DoubleAnimation animation12 = new DoubleAnimation(_defaultX[8], _defaultX[8] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation12, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation12, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation12);

            DoubleAnimation animation13 = new DoubleAnimation(_defaultX[9], _defaultX[9] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation13, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation13, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation13);

            DoubleAnimation animation14 = new DoubleAnimation(_defaultX[10], _defaultX[10] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation14, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation14, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation14);

            DoubleAnimation animation15 = new DoubleAnimation(_defaultX[11], _defaultX[11] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation15, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation15, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation15);

            DoubleAnimation animation16 = new DoubleAnimation(_defaultY[0], _defaultY[0] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation16, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation16, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation16);

            DoubleAnimation animation17 = new DoubleAnimation(_defaultY[1], _defaultY[1] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation17, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation17, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation17);

            DoubleAnimation animation18 = new DoubleAnimation(_defaultY[2], _defaultY[2] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation18, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation18, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation18);

            DoubleAnimation animation19 = new DoubleAnimation(_defaultY[3], _defaultY[3] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation19, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation19, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation19);

            // No Canvas.Top animation exists for indices 4 to 7, so those cubes move only
            // sideways.
            DoubleAnimation animation20 = new DoubleAnimation(_defaultY[8], _defaultY[8] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation20, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation20, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation20);

            DoubleAnimation animation21 = new DoubleAnimation(_defaultY[9], _defaultY[9] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation21, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation21, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation21);

            DoubleAnimation animation22 = new DoubleAnimation(_defaultY[10], _defaultY[10] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation22, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation22, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation22);

            DoubleAnimation animation23 = new DoubleAnimation(_defaultY[11], _defaultY[11] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation23, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation23, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation23);

            // Only one completion path is attached to each storyboard. For the return cube, the
            // close event is attached to the Completed of the last child animation, and
            // animation_Completed is not attached, so the labels and tooltips stay hidden. For a
            // launch, ExecuteProgram runs before ShowControls, in the order the handlers are
            // added.
            if (_isClose)
            {
                // Clearing the flag here means the next launch click plays a normal zoom-out.
                _isClose = false;
                animation23.Completed += ExitApplication;
            }
            else
            {
                storyboard.Completed += ExecuteProgram;
                storyboard.Completed += animation_Completed;
            }



            // A new Storyboard is built on each call, so handlers never pile up across clicks. The
            // target names are resolved in controlBase's name scope.
            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Fades controlBase from sOpacity to eOpacity while moving controlBaseTranslate.X from
        /// start to end over _slideTime. Entries call it with (±2000, 0, 0, 1) and exits with (0,
        /// ∓2000, 1, 0).
        /// </summary>
        private void SlideAnimation(double start, double end, double sOpacity, double eOpacity)
        {
            Storyboard storyboard = new Storyboard();

            DoubleAnimation opacityAnimation = new DoubleAnimation(sOpacity, eOpacity, new System.Windows.Duration(TimeSpan.FromSeconds(_slideTime)));
            Storyboard.SetTargetName(opacityAnimation, "controlBase");
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));
            storyboard.Children.Add(opacityAnimation);

            DoubleAnimation slideAnimation = new DoubleAnimation(start, end, new System.Windows.Duration(TimeSpan.FromSeconds(_slideTime)));
            Storyboard.SetTargetName(slideAnimation, "controlBaseTranslate");
            Storyboard.SetTargetProperty(slideAnimation, new PropertyPath("X"));
            storyboard.Children.Add(slideAnimation);

            // A start of 0 marks an exit, so only exit slides raise OnStoryboardCompleted; any
            // call that starts at 0 would raise it as well.
            if (start == 0)
            {
                storyboard.Completed += _storyboard_Completed;
            }

            // Both entry and exit slides end by making the labels or tooltips visible again.
            storyboard.Completed += animation_Completed;

            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// アニメーション終了時通知イベントハンドラ
        /// </summary>
        public event System.EventHandler OnStoryboardCompleted;
        /// <summary>
        /// Forwards the slide-out completion to OnStoryboardCompleted, passing the sender and
        /// arguments unchanged.
        /// </summary>
        void _storyboard_Completed(object sender, EventArgs e)
        {
            this.OnStoryboardCompleted(sender, e);
        }

        /// <summary>
        /// アプリケーション実行通知イベントハンドラ
        /// </summary>
        public event System.EventHandler OnExecuteIconButtonPush;

        /// <summary>
        /// アプリケーションを実行
        /// </summary>
        protected void ExecuteProgram(System.Object sender, System.EventArgs e)
        {
            // Checked again because this also runs directly from CubeIconButtonPush when
            // animations are off. The event carries no slot number, but ClickID already reports
            // the pressed slot when it is raised.
            if (!_programInfo[_clickIndex].IsInfoSetting())
                return;

            this.OnExecuteIconButtonPush(sender, e);
        }

        /// <summary>
        /// Shared completion handler that shows the slot controls hidden before an animation.
        /// </summary>
        private void animation_Completed(object sender, EventArgs e)
        {
            ShowControls();
        }

        /// <summary>
        /// ボタンを表示
        /// </summary>
        private void ShowAnimation()
        {
            // Zoom-in, the reverse of HideAnimation. After _waitTime (1 s), every animation runs
            // for _iniTime (0.5 s): the page fades from 0 to 1, shrinks from _scale to 1, and each
            // cube moves from its spread-out offset back to its XAML position. A cube with index 0
            // at default (300, 200) travels from (150, 100) to (300, 200).
            Storyboard storyboard = new Storyboard();

            DoubleAnimation animation1 = new DoubleAnimation(0, 1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            // Every child gets the same BeginTime, so all motion starts together after the delay.
            animation1.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation1, "controlBase");
            Storyboard.SetTargetProperty(animation1, new PropertyPath("Opacity"));
            storyboard.Children.Add(animation1);

            DoubleAnimation animation2 = new DoubleAnimation(_scale, 1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation2.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation2, "controlBaseScale");
            Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
            storyboard.Children.Add(animation2);

            DoubleAnimation animation3 = new DoubleAnimation(_scale, 1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation3.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation3, "controlBaseScale");
            Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
            storyboard.Children.Add(animation3);

            // Each From applies the same offset HideAnimation ends at, so a zoom-out followed by a
            // zoom-in returns every cube to its layout position.
            DoubleAnimation animation4 = new DoubleAnimation(_defaultX[0] + _disX1 * -1, _defaultX[0], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation4.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation4, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation4, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation4);

            DoubleAnimation animation5 = new DoubleAnimation(_defaultX[1] + _disX2 * -1, _defaultX[1], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation5.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation5, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation5, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation5);

            DoubleAnimation animation6 = new DoubleAnimation(_defaultX[2] + _disX2, _defaultX[2], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation6.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation6, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation6, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation6);

            DoubleAnimation animation7 = new DoubleAnimation(_defaultX[3] + _disX1, _defaultX[3], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation7.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation7, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation7, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation7);

            DoubleAnimation animation8 = new DoubleAnimation(_defaultX[4] + _disX1 * -1, _defaultX[4], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation8.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation8, "cubeIconControl5");
            Storyboard.SetTargetProperty(animation8, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation8);

            DoubleAnimation animation9 = new DoubleAnimation(_defaultX[5] + _disX2 * -1, _defaultX[5], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation9.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation9, "cubeIconControl6");
            Storyboard.SetTargetProperty(animation9, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation9);

            DoubleAnimation animation10 = new DoubleAnimation(_defaultX[6] + _disX2, _defaultX[6], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation10.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation10, "cubeIconControl7");
            Storyboard.SetTargetProperty(animation10, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation10);

            DoubleAnimation animation11 = new DoubleAnimation(_defaultX[7] + _disX1, _defaultX[7], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation11.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation11, "cubeIconControl8");
            Storyboard.SetTargetProperty(animation11, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation11);

            DoubleAnimation animation12 = new DoubleAnimation(_defaultX[8] + _disX1 * -1, _defaultX[8], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation12.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation12, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation12, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation12);

            DoubleAnimation animation13 = new DoubleAnimation(_defaultX[9] + _disX2 * -1, _defaultX[9], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation13.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation13, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation13, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation13);

            DoubleAnimation animation14 = new DoubleAnimation(_defaultX[10] + _disX2, _defaultX[10], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation14.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation14, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation14, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation14);

            DoubleAnimation animation15 = new DoubleAnimation(_defaultX[11] + _disX1, _defaultX[11], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation15.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation15, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation15, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation15);

            DoubleAnimation animation16 = new DoubleAnimation(_defaultY[0] + _disY1 * -1, _defaultY[0], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation16.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation16, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation16, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation16);

            DoubleAnimation animation17 = new DoubleAnimation(_defaultY[1] + _disY1 * -1, _defaultY[1], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation17.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation17, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation17, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation17);

            DoubleAnimation animation18 = new DoubleAnimation(_defaultY[2] + _disY1 * -1, _defaultY[2], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation18.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation18, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation18, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation18);

            DoubleAnimation animation19 = new DoubleAnimation(_defaultY[3] + _disY1 * -1, _defaultY[3], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation19.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation19, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation19, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation19);

            // Cubes with indices 8 to 11 come up from 100 below; as on hide, indices 4 to 7 get no
            // vertical animation.
            DoubleAnimation animation20 = new DoubleAnimation(_defaultY[8] + _disY1, _defaultY[8], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation20.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation20, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation20, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation20);

            DoubleAnimation animation21 = new DoubleAnimation(_defaultY[9] + _disY1, _defaultY[9], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation21.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation21, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation21, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation21);

            DoubleAnimation animation22 = new DoubleAnimation(_defaultY[10] + _disY1, _defaultY[10], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation22.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation22, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation22, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation22);

            DoubleAnimation animation23 = new DoubleAnimation(_defaultY[11] + _disY1, _defaultY[11], new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            animation23.BeginTime = TimeSpan.FromSeconds(_waitTime);
            Storyboard.SetTargetName(animation23, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation23, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation23);

            // ShowControls runs only when the whole storyboard, delay included, has finished.
            storyboard.Completed += animation_Completed;

            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Same zoom-out as HideAnimation, with identical offsets, scale and duration. It always
        /// ends in ExitApplication and never shows the slot controls again.
        /// </summary>
        private void ExitAnimation()
        {
            Storyboard storyboard = new Storyboard();

            DoubleAnimation animation1 = new DoubleAnimation(1, 0, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation1, "controlBase");
            Storyboard.SetTargetProperty(animation1, new PropertyPath("Opacity"));
            storyboard.Children.Add(animation1);

            DoubleAnimation animation2 = new DoubleAnimation(1, _scale, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation2, "controlBaseScale");
            Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
            storyboard.Children.Add(animation2);

            DoubleAnimation animation3 = new DoubleAnimation(1, _scale, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation3, "controlBaseScale");
            Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
            storyboard.Children.Add(animation3);

            DoubleAnimation animation4 = new DoubleAnimation(_defaultX[0], _defaultX[0] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation4, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation4, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation4);

            DoubleAnimation animation5 = new DoubleAnimation(_defaultX[1], _defaultX[1] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation5, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation5, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation5);

            DoubleAnimation animation6 = new DoubleAnimation(_defaultX[2], _defaultX[2] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation6, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation6, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation6);

            DoubleAnimation animation7 = new DoubleAnimation(_defaultX[3], _defaultX[3] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation7, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation7, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation7);

            DoubleAnimation animation8 = new DoubleAnimation(_defaultX[4], _defaultX[4] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation8, "cubeIconControl5");
            Storyboard.SetTargetProperty(animation8, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation8);

            DoubleAnimation animation9 = new DoubleAnimation(_defaultX[5], _defaultX[5] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation9, "cubeIconControl6");
            Storyboard.SetTargetProperty(animation9, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation9);

            DoubleAnimation animation10 = new DoubleAnimation(_defaultX[6], _defaultX[6] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation10, "cubeIconControl7");
            Storyboard.SetTargetProperty(animation10, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation10);

            DoubleAnimation animation11 = new DoubleAnimation(_defaultX[7], _defaultX[7] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation11, "cubeIconControl8");
            Storyboard.SetTargetProperty(animation11, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation11);

            DoubleAnimation animation12 = new DoubleAnimation(_defaultX[8], _defaultX[8] + _disX1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation12, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation12, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation12);

            DoubleAnimation animation13 = new DoubleAnimation(_defaultX[9], _defaultX[9] + _disX2 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation13, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation13, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation13);

            DoubleAnimation animation14 = new DoubleAnimation(_defaultX[10], _defaultX[10] + _disX2, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation14, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation14, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation14);

            DoubleAnimation animation15 = new DoubleAnimation(_defaultX[11], _defaultX[11] + _disX1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation15, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation15, new PropertyPath("(Canvas.Left)"));
            storyboard.Children.Add(animation15);

            DoubleAnimation animation16 = new DoubleAnimation(_defaultY[0], _defaultY[0] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation16, "cubeIconControl1");
            Storyboard.SetTargetProperty(animation16, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation16);

            DoubleAnimation animation17 = new DoubleAnimation(_defaultY[1], _defaultY[1] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation17, "cubeIconControl2");
            Storyboard.SetTargetProperty(animation17, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation17);

            DoubleAnimation animation18 = new DoubleAnimation(_defaultY[2], _defaultY[2] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation18, "cubeIconControl3");
            Storyboard.SetTargetProperty(animation18, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation18);

            DoubleAnimation animation19 = new DoubleAnimation(_defaultY[3], _defaultY[3] + _disY1 * -1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation19, "cubeIconControl4");
            Storyboard.SetTargetProperty(animation19, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation19);

            DoubleAnimation animation20 = new DoubleAnimation(_defaultY[8], _defaultY[8] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation20, "cubeIconControl9");
            Storyboard.SetTargetProperty(animation20, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation20);

            DoubleAnimation animation21 = new DoubleAnimation(_defaultY[9], _defaultY[9] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation21, "cubeIconControl10");
            Storyboard.SetTargetProperty(animation21, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation21);

            DoubleAnimation animation22 = new DoubleAnimation(_defaultY[10], _defaultY[10] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation22, "cubeIconControl11");
            Storyboard.SetTargetProperty(animation22, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation22);

            DoubleAnimation animation23 = new DoubleAnimation(_defaultY[11], _defaultY[11] + _disY1, new System.Windows.Duration(TimeSpan.FromSeconds(_iniTime)));
            Storyboard.SetTargetName(animation23, "cubeIconControl12");
            Storyboard.SetTargetProperty(animation23, new PropertyPath("(Canvas.Top)"));
            storyboard.Children.Add(animation23);

            // The close event is attached to this child's Completed rather than the storyboard's.
            animation23.Completed += ExitApplication;

            controlBase.BeginStoryboard(storyboard);
        }

        /// <summary>
        /// Raises OnCloseIconButtonPush when an animation completes, passing that animation's
        /// sender and arguments.
        /// </summary>
        private void ExitApplication(object sender, EventArgs e)
        {
            this.OnCloseIconButtonPush(sender, e);
        }
        #endregion

        #region ツールチップの表示制御

        /// <summary>
        /// Calls ShowToolTip on the control in the slot's host, cast to the class that matches
        /// _toolTipType. For TYPE_NAME or any other type nothing happens, since labels have no
        /// pop-up.
        /// </summary>
        private void ShowToolTip(int index)
        {
            switch (_toolTipType)
            {
                case App.ToolTipType.TYPE_TEXT:
                    ((TextToolTipControl)_toolTipList[index].Content).ShowToolTip();
                    break;

                case App.ToolTipType.TYPE_OPTION:
                    ((OptionToolTipControl)_toolTipList[index].Content).ShowToolTip();
                    break;
            }
        }

        /// <summary>
        /// Counterpart of ShowToolTip, using the same type-based cast to hide the slot's pop-up.
        /// </summary>
        private void HideToolTip(int index)
        {
            switch (_toolTipType)
            {
                case App.ToolTipType.TYPE_TEXT:
                    ((TextToolTipControl)_toolTipList[index].Content).HideToolTip();
                    break;

                case App.ToolTipType.TYPE_OPTION:
                    ((OptionToolTipControl)_toolTipList[index].Content).HideToolTip();
                    break;
            }
        }


        /// <summary>
        /// Keyboard focus on a tooltip button shows that slot's tooltip, and losing focus hides it.
        /// Each handler pair passes its zero-based slot: button 1 uses 0 and button 11 uses 10.
        /// </summary>
        private void ToolTipButton1_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(0);
        }

        private void ToolTipButton1_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(0);
        }

        private void ToolTipButton2_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(1);
        }

        private void ToolTipButton2_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(1);
        }

        private void ToolTipButton3_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(2);
        }

        private void ToolTipButton3_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(2);
        }

        private void ToolTipButton4_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(3);
        }

        private void ToolTipButton4_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(3);
        }

        private void ToolTipButton5_KeyboardFocused(object sender, RoutedEventArgs e)
        {
            ShowToolTip(4);
        }

        private void ToolTipButton5_KeyboardUnfocused(object sender, RoutedEventArgs e)
        {
            HideToolTip(4);
        }

        private void ToolTipButton6_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(5);
        }

        private void ToolTipButton6_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(5);
        }

        private void ToolTipButton7_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(6);
        }

        private void ToolTipButton7_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(6);
        }

        private void ToolTipButton8_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(7);
        }

        private void ToolTipButton8_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(7);
        }

        private void ToolTipButton9_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(8);
        }

        private void ToolTipButton9_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(8);
        }

        private void ToolTipButton10_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(9);
        }

        private void ToolTipButton10_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(9);
        }

        private void ToolTipButton11_KeyboardFocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ShowToolTip(10);
        }

        private void ToolTipButton11_KeyboardUnfocused(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            HideToolTip(10);
        }

        #endregion
    }
}
