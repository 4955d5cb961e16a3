/*
 * Shows a topmost settings dialog that edits three values in the option INI file: the screen
 * corner (area), a time value and the startup type. The constructor sets colors, captions, the
 * icon and the close-button transforms, then fills the enum-indexed control arrays. LoadIniFile
 * then checks the radio buttons that match the file and records those indexes in
 * _defaultOptionInfo. On load the window is moved to the given bounds, and a message hook swallows
 * the system close command. Closing runs through CloseSettingWindow, which uses IsChange to
 * compare the current selections with the recorded indexes and offers to save through SaveIniFile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using ApplicationCommon;
using TaskChanger.Properties;

namespace TaskChanger
{
    public partial class SettingWindow
    {
        #region Constant

        private const int WM_CLOSE = 0x0010;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_F4 = 0x73;
        /// <summary>
        /// WM_SYSCOMMAND carrying SC_CLOSE is the close request sent by the system menu, the
        /// title-bar close box and Alt+F4; WndProc matches this pair.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WM_KEYDOWN = 0x100;
        private const long SC_CLOSE = 0xF060L;
        private const int VK_ESCAPE = 0x1b;

        #endregion
        #region Enumeration

        /// <summary>
        /// Values double as indexes into _areaRadioButton, _areaRectangle and AREA_STRING, so their
        /// order must match AREA_STRING; AREA_NUM is the count that sizes those arrays.
        /// </summary>
        private enum Area
        {
            AREA_UPPER_LEFT,
            AREA_UPPER_RIGHT,
            AREA_LOWER_LEFT,
            AREA_LOWER_RIGHT,
            AREA_NUM
        }

        /// <summary>
        /// STARTUP_HIDE is 0 and STARTUP_GUI is 1, matching the order of STARTUP_STRING.
        /// </summary>
        private enum Startup
        {
            STARTUP_HIDE,
            STARTUP_GUI,
            STARTUP_NUM
        }

        /// <summary>
        /// DURATION_1 to DURATION_3 map to the INI keys Duration1 to Duration3 through index + 1 in
        /// LoadIniFile.
        /// </summary>
        private enum Duration
        {
            DURATION_1,
            DURATION_2,
            DURATION_3,
            DURATION_NUM
        }

        #endregion
        #region Variable

        /// <summary>
        /// Screen rectangle passed to the constructor and applied in Window_Loaded once the native
        /// handle exists.
        /// </summary>
        private System.Drawing.Rectangle _bounds;

        /// <summary>
        /// Raw seconds text read from the Duration keys, kept so SaveIniFile can turn the selected
        /// one into milliseconds.
        /// </summary>
        private string[] _durationButtonString = new string[(int)Duration.DURATION_NUM];
        private RadioButton[] _areaRadioButton = new RadioButton[(int)Area.AREA_NUM];
        private Rectangle[] _areaRectangle = new Rectangle[(int)Area.AREA_NUM];
        private RadioButton[] _durationRadioButton = new RadioButton[(int)Duration.DURATION_NUM];
        private RadioButton[] _startupRadioButton = new RadioButton[(int)Startup.STARTUP_NUM];
        /// <summary>
        /// A struct held in a field, so LoadIniFile updates its members in place.
        /// </summary>
        private OptionInformation _defaultOptionInfo = new OptionInformation();

        /// <summary>
        /// Exact strings stored under the area key, compared case-sensitively with == in
        /// LoadIniFile.
        /// </summary>
        private readonly string[] AREA_STRING = {
            "UPPER_LEFT",
            "UPPER_RIGHT",
            "LOWER_LEFT",
            "LOWER_RIGHT",
        };

        private readonly string[] STARTUP_STRING = {
            "HIDE",
            "GUI",
        };

        #endregion
        #region Struct

        /// <summary>
        /// Holds the indexes read from the file when the dialog opened. IsChange compares the
        /// current selection against these values.
        /// </summary>
        private struct OptionInformation
        {
            /// <summary>
            /// Each index is -1 when the file value matched no entry, so IsChange reports a change
            /// for whatever button is checked in that group.
            /// </summary>
            public int areaIndex;
            public int durationIndex;
            public int startupTypeIndex;
        }

        #endregion
        #region Constructor

        public SettingWindow(System.Drawing.Rectangle bounds)
        {
            InitializeComponent();

            InitializeColor();
            InitializeString();
            InitializeImage();
            InitializeTransform();

            // The control arrays are indexed by the enum values. LoadIniFile, IsChange and
            // SaveIniFile all rely on this, so the arrays must be filled before LoadIniFile runs.
            _areaRadioButton[(int)Area.AREA_UPPER_LEFT] = areaUpperLeftButton;
            _areaRadioButton[(int)Area.AREA_UPPER_RIGHT] = areaUpperRightButton;
            _areaRadioButton[(int)Area.AREA_LOWER_LEFT] = areaLowerLeftButton;
            _areaRadioButton[(int)Area.AREA_LOWER_RIGHT] = areaLowerRightButton;
            _areaRectangle[(int)Area.AREA_UPPER_LEFT] = upperLeftRectangle;
            _areaRectangle[(int)Area.AREA_UPPER_RIGHT] = upperRightRectangle;
            _areaRectangle[(int)Area.AREA_LOWER_LEFT] = lowerLeftRectangle;
            _areaRectangle[(int)Area.AREA_LOWER_RIGHT] = lowerRightRectangle;
            _durationRadioButton[(int)Duration.DURATION_1] = durationButton1;
            _durationRadioButton[(int)Duration.DURATION_2] = durationButton2;
            _durationRadioButton[(int)Duration.DURATION_3] = durationButton3;
            _startupRadioButton[(int)Startup.STARTUP_GUI] = guiModeButton;
            _startupRadioButton[(int)Startup.STARTUP_HIDE] = hideModeButton;

            LoadIniFile();

            Loaded += Window_Loaded;

            // Storing this after subscribing still works, because Loaded can only fire after the
            // constructor has returned.
            _bounds = bounds;
        }

        /// <summary>
        /// Window_Loaded
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists only after the window has been created, which is why this
            // work waits for Loaded instead of running in the constructor.
            var hwnd = new WindowInteropHelper(this).Handle;

            WindowUtility.DisableSystemMenu(hwnd);

            var source = HwndSource.FromHwnd(hwnd);
            // Passes every message for this window through WndProc before WPF's own processing.
            source.AddHook(WndProc);

            // Moves the window onto the constructor's bounds with SWP_NOZORDER, leaving the
            // z-order unchanged here; SetTopMost handles topmost placement afterwards.
            WindowUtility.SetWindowPos(hwnd, SpecialWindowHandles.TopMost, _bounds, SetWindowPosFlags.SWP_NOZORDER);
            WindowUtility.SetTopMost(hwnd);
        }

        /// <summary>
        /// WndProc
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The system uses the low four bits of SC_ values, so wParam is masked with 0xFFF0
            // before the comparison; for example 0xF062 becomes 0xF060 and still matches SC_CLOSE.
            if ((msg == WM_SYSCOMMAND) && ((wParam.ToInt64() & 0xFFF0L) == SC_CLOSE))
            {
                // Marking the message handled stops the default close, so Alt+F4 and the close box
                // do nothing, and the user leaves through the close button, where unsaved changes
                // are checked.
                handled = true;
            }

            // For a processed WM_SYSCOMMAND, zero is the expected result; when handled stays false
            // the return value is ignored.
            return IntPtr.Zero;
        }

        /// <summary>
        /// InitializeColor
        /// </summary>
        private void InitializeColor()
        {
            // Placed in the window's resource dictionary rather than on a control, so styles can
            // look these brushes up by key.
            Resources["radioBorderBrush"] = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_RADIOBUTTON_STROKE));
            Resources["radioSelectBorderBrush"] = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_RADIOBUTTON_STROKE));
            Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_POPUP_BACKGROUND));

            // Each brush is built from a color that App looks up by section and key; shared keys
            // come from the COMMON section and dialog-specific ones from SETTING.
            baseRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_DIALOG_FILL));
            baseRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_DIALOG_STROKE));

            desktopRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_AREA_FILL));
            desktopRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_AREA_STROKE));
            // All four corner rectangles share one fill; which one reads as selected is decided by
            // Opacity in the Checked handlers.
            upperLeftRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SELECT_AREA_FILL));
            upperRightRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SELECT_AREA_FILL));
            lowerLeftRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SELECT_AREA_FILL));
            lowerRightRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SELECT_AREA_FILL));

            pressHoldMenuLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_TEXT));
            startupMenuLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_TEXT));
            areaLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            durationLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            durationButton1.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            durationButton2.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            durationButton3.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            hideModeButton.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));
            guiModeButton.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_OTHER_TEXT));

            // Keys with the suffixes 1 and 2 supply the two colors of the vertical gradient, for
            // both the fill and the border of the close button.
            closeButton.Background = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_FILL + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_FILL + "2"));
            closeButton.BorderBrush = App.GetVerticalLinearBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_STROKE + "1"), App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_STROKE + "2"));
        }

        /// <summary>
        /// InitializeString
        /// </summary>
        private void InitializeString()
        {
            // Every caption here comes from the localized string table; duration captions are set
            // later in LoadIniFile, because they combine INI values with a unit.
            Title = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_WINDOW_TITLE);
            pressHoldMenuLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_PRESS_HOLD_MENU);
            startupMenuLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_STARTUP_MENU);
            areaLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_AREA);
            durationLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_DURATION);
            hideModeButton.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_HIDE_MODE);
            guiModeButton.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_GUI_MODE);
        }

        /// <summary>
        /// InitializeImage
        /// </summary>
        private void InitializeImage()
        {
            // The close icon path is read from the ICON section of the option INI file and made
            // into a full path before the image is loaded.
            closeImage.Source = App.GetBitmapImage(App.GetFullPath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_CLOSE_BUTTON)));
        }

        /// <summary>
        /// InitializeTransform
        /// </summary>
        private void InitializeTransform()
        {
            // Scales by 1.1 about the point (30, 30); the same scale is stored under both the
            // keyboard-focus key and the mouse-over key.
            closeButton.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 30, 30);
            closeButton.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 30, 30);
        }

        /// <summary>
        /// LoadIniFile
        /// </summary>
        private void LoadIniFile()
        {
            // Area
            var areaString = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_AREA);

            // Records whether the file value matched one of AREA_STRING, which decides whether the
            // fallback below runs.
            var isSelect = false;
            _defaultOptionInfo.areaIndex = -1;
            for (var i = 0; i < (int)Area.AREA_NUM; i++)
            {
                if (areaString == AREA_STRING[i])
                {
                    isSelect = true;
                    _areaRadioButton[i].IsChecked = true;
                    _defaultOptionInfo.areaIndex = i;
                    // Only the matching rectangle is made visible here; the fallback does the same
                    // for upper right.
                    _areaRectangle[i].Visibility = Visibility.Visible;

                    break;
                }
            }

            if (!isSelect)
            {
                // Runs when the key is missing or unrecognized: upper right gets checked, but
                // areaIndex stays -1, so IsChange sees a change and closing prompts to save.
                var select = (int)Area.AREA_UPPER_RIGHT;
                _areaRadioButton[select].IsChecked = true;
                _areaRectangle[select].Visibility = Visibility.Visible;
            }

            // Duration

            for (var i = 0; i < (int)Duration.DURATION_NUM; i++)
            {
                // Reads Duration1 to Duration3 from the SETTING section; each value is seconds as
                // text.
                _durationButtonString[i] = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_SETTING, "Duration" + (i + 1));
            }
            // The unit is prefixed with a space; for example "1.5" and a unit of "s" give "1.5 s".
            var durationUnit = " " + App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING,LanguageResource.INI_KEY_DURATION_UNIT);
            durationButton1.Content = _durationButtonString[0] + durationUnit;
            durationButton2.Content = _durationButtonString[1] + durationUnit;
            durationButton3.Content = _durationButtonString[2] + durationUnit;

            // The PUSH time is stored in milliseconds while the button values are in seconds, so
            // both sides are converted to seconds before comparing.
            var timeString = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_TIME);

            _defaultOptionInfo.durationIndex = -1;
            for (var i = 0; i < (int)Duration.DURATION_NUM; i++)
            {
                // Example: Time 1500 gives 1500 / 1000 = 1.5, which matches a button value of
                // "1.5". Unparseable text becomes 0 on either side, so it matches a button whose
                // text also fails to parse or is 0. If nothing matches, no duration button is
                // checked here and durationIndex stays -1.
                if (GetSecondFromMsec(timeString) == GetSecondFromSec(_durationButtonString[i]))
                {
                    _durationRadioButton[i].IsChecked = true;
                    _defaultOptionInfo.durationIndex = i;
                    break;
                }
            }

            // Startup Type

            var startupTypeString = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_STARTUP_TYPE);
            _defaultOptionInfo.startupTypeIndex = -1;

            isSelect = false;
            for (var i = 0; i < (int)Startup.STARTUP_NUM; i++)
            {
                // There is no break, but the strings differ, so at most one iteration matches.
                if (startupTypeString == STARTUP_STRING[i])
                {
                    isSelect = true;
                    _startupRadioButton[i].IsChecked = true;
                    _defaultOptionInfo.startupTypeIndex = i;

                    SetEnableControl(i == (int)Startup.STARTUP_GUI);
                }
            }

            if (!isSelect)
            {
                // A missing or unknown startup type falls back to HIDE with startupTypeIndex left
                // at -1, so closing will prompt to save.
                var select = (int)Startup.STARTUP_HIDE;
                _startupRadioButton[select].IsChecked = true;

                SetEnableControl(false);
            }
        }

        private void SetEnableControl(bool enable)
        {
            enable = true;
            for (var i = 0; i < (int)Area.AREA_NUM; i++)
            {
                _areaRadioButton[i].IsEnabled = enable;
                _areaRectangle[i].IsEnabled = enable;
            }
            for (var i = 0; i < (int)Duration.DURATION_NUM; i++)
            {
                _durationRadioButton[i].IsEnabled = enable;
            }
        }

        /// <summary>
        /// GetSecondFromMsec
        /// </summary>
        private double GetSecondFromMsec(string str)
        {
            // Null, empty or non-numeric text throws inside Parse and leaves 0, so the caller gets
            // 0 instead of an exception.
            var sec = default(double);
            try
            {
                sec = double.Parse(str);
            }
            catch (Exception)
            {
            }

            // Converts milliseconds to seconds; for example "2500" gives 2.5.
            return sec / 1000;
        }

        /// <summary>
        /// GetSecondFromSec
        /// </summary>
        private double GetSecondFromSec(string str)
        {
            // Same parsing as GetSecondFromMsec but without scaling; a failed parse gives 0.
            var sec = default(double);
            try
            {
                sec = double.Parse(str);
            }
            catch (Exception)
            {
            }

            return sec;
        }

        /// <summary>
        /// IsChange
        /// </summary>
        private bool IsChange()
        {
            // Area
            for (var i = 0; i < (int)Area.AREA_NUM; i++)
            {
                // The first checked button decides: a different index returns true at once, and a
                // matching one ends this group. A group with no checked button is skipped and
                // counts as unchanged.
                if (_areaRadioButton[i].IsChecked == true)
                {
                    if (_defaultOptionInfo.areaIndex != i)
                    {
                        return true;
                    }

                    break;
                }
            }

            // Duration

            for (var i = 0; i < (int)Duration.DURATION_NUM; i++)
            {
                if (_durationRadioButton[i].IsChecked == true)
                {
                    if (_defaultOptionInfo.durationIndex != i)
                    {
                        return true;
                    }

                    break;
                }
            }

            // Startup Type

            for (var i = 0; i < (int)Startup.STARTUP_NUM; i++)
            {
                if (_startupRadioButton[i].IsChecked == true)
                {
                    if (_defaultOptionInfo.startupTypeIndex != i)
                    {
                        return true;
                    }

                    break;
                }
            }

            // Reached only when each group's checked index equals the one recorded at load, or the
            // group has nothing checked.
            return false;
        }

        /// <summary>
        /// SaveIniFile
        /// </summary>
        private void SaveIniFile()
        {
            // Backup Option.ini
            App.BackupFile(App.OptionIniPath, true);

            // Area

            for (var i = 0; i < (int)Area.AREA_NUM; i++)
            {
                // Writes the checked area's string; if no area button is checked, the key keeps
                // its old value.
                if (_areaRadioButton[i].IsChecked == true)
                {
                    IniFileUtility.WriteStringToIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_AREA, AREA_STRING[i]);
                    break;
                }
            }

            // Duration

            for (var i = 0; i < (int)Duration.DURATION_NUM; i++)
            {
                if (_durationRadioButton[i].IsChecked == true)
                {
                    var msec = 0;
                    try
                    {
                        // Converts seconds text to whole milliseconds and truncates any fraction;
                        // for example "1.5" gives 1500 and "0.0015" gives 1.
                        msec = (int)(double.Parse(_durationButtonString[i]) * 1000);
                    }
                    catch (Exception)
                    {
                        // Text that fails to parse is saved as 1000 ms.
                        msec = 1000; // default value
                    }

                    IniFileUtility.WriteStringToIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_TIME, msec.ToString());
                    break;
                }
            }
            
            // Startup Type

            for (var i = 0; i < (int)Startup.STARTUP_NUM; i++)
            {
                if (_startupRadioButton[i].IsChecked == true)
                {
                    // Writes HIDE or GUI to the COMMON section.
                    IniFileUtility.WriteStringToIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_STARTUP_TYPE, STARTUP_STRING[i]);
                    break;
                }
            }
        }

        #endregion
        #region Event

        /// <summary>
        /// Area selection is changed.
        /// </summary>
        private void areaUpperLeftButton_Checked(object sender, RoutedEventArgs e)
        {
            // The selected rectangle becomes fully opaque and the other three drop to 0.001, which
            // leaves them nearly invisible; each of the four Checked handlers follows this
            // pattern.
            upperLeftRectangle.Opacity = 1;
            upperRightRectangle.Opacity = 0.001;
            lowerLeftRectangle.Opacity = 0.001;
            lowerRightRectangle.Opacity = 0.001;
        }

        /// <summary>
        /// Area selection is changed.
        /// </summary>
        private void areaUpperRightButton_Checked(object sender, RoutedEventArgs e)
        {
            upperLeftRectangle.Opacity = 0.001;
            upperRightRectangle.Opacity = 1;
            lowerLeftRectangle.Opacity = 0.001;
            lowerRightRectangle.Opacity = 0.001;
        }

        /// <summary>
        /// Area selection is changed.
        /// </summary>
        private void areaLowerLeftButton_Checked(object sender, RoutedEventArgs e)
        {
            upperLeftRectangle.Opacity = 0.001;
            upperRightRectangle.Opacity = 0.001;
            lowerLeftRectangle.Opacity = 1;
            lowerRightRectangle.Opacity = 0.001;
        }

        /// <summary>
        /// Area selection is changed.
        /// </summary>
        private void areaLowerRightButton_Checked(object sender, RoutedEventArgs e)
        {
            upperLeftRectangle.Opacity = 0.001;
            upperRightRectangle.Opacity = 0.001;
            lowerLeftRectangle.Opacity = 0.001;
            lowerRightRectangle.Opacity = 1;
        }

        /// <summary>
        /// Close
        /// </summary>
        private void CloseSettingWindow()
        {
            // Yes saves and then closes, No closes without saving, and Cancel, which a dismissed
            // message box also returns, keeps the window open.
            if (IsChange())
            {
                var result = MessageBox.Show(App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE,LanguageResource.INI_KEY_SAVE_FILE_MESSAGE), App.GetLocalizeString(IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_QUESTION_TITLE), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Save
                    SaveIniFile();
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // Reached when nothing changed, or after the user answered Yes or No.
            Close();
        }

        private void upperLeftRectangle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking a corner rectangle checks the matching radio button, so the rectangle and
            // the button stay in step; the other three rectangle handlers do the same.
            areaUpperLeftButton.IsChecked = true;
        }

        private void upperRightRectangle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            areaUpperRightButton.IsChecked = true;
        }

        private void lowerLeftRectangle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            areaLowerLeftButton.IsChecked = true;
        }

        private void lowerRightRectangle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            areaLowerRightButton.IsChecked = true;
        }

        /// <summary>
        /// closeButton_MouseDown
        /// </summary>
        private void closeButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CloseSettingWindow();
        }

        private void closeButton_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            CloseSettingWindow();

            // Marking the touch handled stops WPF from promoting it to a mouse press, which would
            // call CloseSettingWindow a second time through closeButton_MouseDown.
            e.Handled = true;
        }

        #endregion
    }
}
