/*
 * Drives one row of a startup list, which either launches an executable or waits a set time. The
 * constructor styles the row from INI-backed colors, localized strings and icons, then loads a
 * StartupInformation through SetStartupInformation. GetStartupInformation reads the same widgets
 * back: the row type lives only in which controls are visible, and the full path lives in
 * _fullPath while the box shows just the file name. Handlers switch between exe and wait layouts,
 * toggle a popup showing the full path, and forward presses to the owner through the public
 * events.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using ApplicationCommon;

namespace LaunChanger
{
    /// <summary>
    /// NormalStartupControl.xaml の相互作用ロジック
    /// </summary>
    public partial class NormalStartupControl : StartupControl
    {
        /// <summary>
        /// Suffix appended to INI color keys to pick the two colors of each vertical gradient: key
        /// + BASE_INDEX gives the key ending in "1", and key + (BASE_INDEX + 1) gives the one
        /// ending in "2".
        /// </summary>
        private const int BASE_INDEX = 1;

        /// <summary>
        /// Like a routed handler, but also carries the row's current _id, so the listener knows
        /// which row's number button was pressed.
        /// </summary>
        public delegate void ucNumberButtonPush(object sender, RoutedEventArgs e, int id);

        /// <summary>
        /// Raised with this row as sender after OnStartupControlPreviewMouseDown has been raised
        /// for the same press.
        /// </summary>
        public event RoutedEventHandler OnAddButtonPush;
        /// <summary>
        /// Raised with this row as sender after OnStartupControlPreviewMouseDown, so the owner sees
        /// the row being touched before it is asked to delete it.
        /// </summary>
        public event RoutedEventHandler OnDeleteButtonPush;
        /// <summary>
        /// Raised by NumberButton_Push after any open detail popup has been closed, with the row's
        /// id as the third argument.
        /// </summary>
        public event ucNumberButtonPush OnNumberButtonPush;
        /// <summary>
        /// Raised for both mouse and touch presses on the path box, each time after
        /// OnStartupControlPreviewMouseDown.
        /// </summary>
        public event RoutedEventHandler OnPathTextBoxPreviewPush;
        /// <summary>
        /// Raised first by every forwarding handler here: add, delete, path, time and unit. The
        /// owner therefore gets one common notice for a press anywhere on the row, and the original
        /// control is passed as sender rather than the row.
        /// </summary>
        public event RoutedEventHandler OnStartupControlPreviewMouseDown;
        
        /// <summary>
        /// Full executable path. pathTextBox shows only its file name. It is written only when
        /// SetStartupInformation receives a real path; GetStartupInformation ignores it while the
        /// box shows the prompt text.
        /// </summary>
        private string _fullPath = "";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="num"></param>
        /// <param name="info"></param>
        public NormalStartupControl(int num, StartupInformation info)
        {
            // Stored before the label below reads it; SetID later changes both together.
            _id = num;

            // Creates the named XAML elements, so it must run before any Initialize call touches
            // them.
            InitializeComponent();
            // Colors, strings, images and transforms are applied in this order. The prompt text
            // set by InitializeString is then overwritten or kept by SetStartupInformation at the
            // end.
            InitializeColor();
            InitializeString();
            InitializeImage();
            InitializeTransform();

            // The number button shows the row id in a larger font than the 22 used for the detail
            // and wait labels.
            numberButtonControl.buttonLabel.Content = _id.ToString();
            numberButtonControl.buttonLabel.FontSize = 35;

            // Default is index 0 (seconds); SetStartupInformation sets the index again from
            // info.tuUnit.
            unitComboBox.SelectedIndex = 0;
            // Loads path, time, unit and type into the widgets and picks the exe or wait layout.
            SetStartupInformation(info);
        }

        /// <summary>
        /// 色を初期化
        /// </summary>
        public void InitializeColor()
        {
            // The separator line uses the same first fill color as the add button, as one solid
            // brush for both fill and stroke.
            SolidColorBrush lineBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_ADD_BUTTON_FILL + BASE_INDEX));
            lineRectangle.Fill = lineBrush;
            lineRectangle.Stroke = lineBrush;

            // The add button's fill and border each blend color 1 and color 2 of their key. The
            // parentheses keep the string key from becoming "…11" instead of "…2".
            Brush fillBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_ADD_BUTTON_FILL + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_ADD_BUTTON_FILL + (BASE_INDEX + 1)));
            Brush strokeBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_ADD_BUTTON_STROKE + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_ADD_BUTTON_STROKE + (BASE_INDEX + 1)));
            addButtonControl.buttonBody.Background = fillBrush;
            addButtonControl.buttonBody.BorderBrush = strokeBrush;

            // The delete, detail and wait buttons follow the same two-color gradient pattern, each
            // with its own fill and stroke keys.
            deleteButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DELETE_BUTTON_FILL + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DELETE_BUTTON_FILL + (BASE_INDEX + 1)));
            deleteButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DELETE_BUTTON_STROKE + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DELETE_BUTTON_STROKE + (BASE_INDEX + 1)));

            detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + (BASE_INDEX + 1)));
            detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + (BASE_INDEX + 1)));
            // Detail and wait labels get a solid text color; SetStartupInformation,
            // WaitButton_Push and DetailButton_Push swap these brushes between normal and select
            // colors.
            detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

            waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + (BASE_INDEX + 1)));
            waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + BASE_INDEX),
                App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + (BASE_INDEX + 1)));
            waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_TEXT));

            // The number button uses flat colors from the common section, not the startup section.
            numberButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NUMBER_BUTTON_FILL));
            numberButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NUMBER_BUTTON_STROKE));
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
            
            // The overlay shown by SelectStartupControl and the detail popup are colored here
            // once; only their visibility changes later.
            disableRectangle.bodyRectangle.Fill = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_SELECT_ITEM_FILL));
            disableRectangle.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_SELECT_ITEM_STROKE));
            detailRectangle.Fill = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOOLTIP_POP_FILL));
            detailRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOOLTIP_POP_STROKE));
            detailTextBlock.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_TOOLTIP_POP_TEXT));
        }

        /// <summary>
        /// テキスト文言を初期化
        /// </summary>
        public void InitializeString()
        {
            // Both labels use font size 22, smaller than the number button's 35.
            detailButtonControl.buttonLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_DETAIL_BUTTON);
            detailButtonControl.buttonLabel.FontSize = 22;

            waitButtonControl.buttonLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_WAIT_BUTTON);
            waitButtonControl.buttonLabel.FontSize = 22;

            // The localized prompt string also serves as an "empty path" marker:
            // SetStartupInformation, GetStartupInformation and DetailButton_Push all compare the
            // box text against it.
            pathTextBox.Text = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING);
        }

        /// <summary>
        /// 画像を初期化
        /// </summary>
        public void InitializeImage()
        {
            // Icon file paths are read from the option INI's icon section and resolved to absolute
            // paths before the bitmaps are loaded. Only the add and delete buttons get images.
            addButtonControl.buttonImage.Source = App.GetBitmapImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, Properties.IniFileResource.INI_SECTION_ICON, Properties.IniFileResource.INI_KEY_ADD_BUTTON)));
            deleteButtonControl.buttonImage.Source = App.GetBitmapImage(IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, Properties.IniFileResource.INI_SECTION_ICON, Properties.IniFileResource.INI_KEY_DELETE_BUTTON)));
        }

        #region StartupControl

        /// <summary>
        /// 起動するアプリケーション情報をUIにセット
        /// </summary>
        /// <param name="info">起動するアプリケーションの情報</param>
        public override void SetStartupInformation(StartupInformation info)
        {
            // Null, empty, and the prompt string itself all count as no path. The prompt is then
            // shown centered with a gray foreground, and the popup text is cleared. _fullPath
            // keeps any earlier value, which GetStartupInformation ignores while the prompt is
            // shown.
            if (info.strPath == null || info.strPath == "" || info.strPath == App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING))
            {
                pathTextBox.Text = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING);
                pathTextBox.TextAlignment = TextAlignment.Center;
                detailTextBlock.Text = "";
            }
            else
            {
                // The box shows only the file name. For example, a path ending in
                // "\\Apps\\tool.exe" shows "tool.exe", while the popup text and _fullPath hold the
                // whole string.
                _fullPath = info.strPath;
                pathTextBox.Text = System.IO.Path.GetFileName(info.strPath);
                pathTextBox.TextAlignment = TextAlignment.Left;
                detailTextBlock.Text = info.strPath;
            }
            // The time is loaded for both row types, so switching an exe row to a wait row keeps
            // its earlier value.
            timeTextBox.Text = info.iTime.ToString();

            // Only TIME_SEC selects index 0; every other unit selects index 1, which
            // GetStartupInformation turns back into TIME_MSEC.
            if (info.tuUnit == StartupInformation.TimeUnit.TIME_SEC)
            {
                unitComboBox.SelectedIndex = 0;
            }
            else
            {
                unitComboBox.SelectedIndex = 1;
            }

            // An exe row hides the time editor and shows the path editor; a wait row does the
            // reverse. GetStartupInformation reads the type back from detailButtonControl, which
            // the detail popup leaves visible.
            if (info.stType == StartupInformation.StartupType.TYPE_EXE)
            {
                timeTextBox.Visibility = Visibility.Hidden;
                unitComboBox.Visibility = Visibility.Hidden;
                detailButtonControl.Visibility = Visibility.Visible;
                pathTextBox.Visibility = Visibility.Visible;
                // On an exe row the wait button uses normal colors. On a wait row it uses select
                // colors, so its highlight marks wait mode.
                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + (BASE_INDEX + 1)));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + (BASE_INDEX + 1)));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
            else
            {
                timeTextBox.Visibility = Visibility.Visible;
                unitComboBox.Visibility = Visibility.Visible;
                detailButtonControl.Visibility = Visibility.Hidden;
                pathTextBox.Visibility = Visibility.Hidden;
                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + (BASE_INDEX + 1)));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + (BASE_INDEX + 1)));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }

            // Real file names are drawn black and the prompt light gray.
            if (pathTextBox.Text != App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING))
            {
                pathTextBox.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                pathTextBox.Foreground = new SolidColorBrush(Colors.LightGray);
            }
        }
        /// <summary>
        /// 起動するアプリケーション情報に値をセット
        /// </summary>
        /// <param name="info">起動するアプリケーションの情報格納用</param>
        public override void GetStartupInformation(ref StartupInformation info)
        {
            // The row type is not stored in a field. It is read back from the detail button, which
            // only the row type shows or hides; the detail popup hides pathTextBox, not this button.
            if (detailButtonControl.Visibility == Visibility.Visible)
            {
                info.stType = StartupInformation.StartupType.TYPE_EXE;
            }
            else
            {
                info.stType = StartupInformation.StartupType.TYPE_TIME;
            }

            // A row still showing the prompt returns an empty path. Otherwise the full path is
            // returned, not the displayed file name.
            if (pathTextBox.Text == App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING))
            {
                info.strPath = "";
            }
            else
            {
                info.strPath = _fullPath;
            }

            // Index 0 means seconds and any other index means milliseconds, matching the mapping
            // in SetStartupInformation.
            if (unitComboBox.SelectedIndex == 0)
            {
                info.tuUnit = StartupInformation.TimeUnit.TIME_SEC;
            }
            else
            {
                info.tuUnit = StartupInformation.TimeUnit.TIME_MSEC;
            }

            // int.TryParse writes 0 when parsing fails. For example, "" or "12a" gives 0, and a
            // value beyond int range also gives 0, while "1500" gives 1500. The unit is stored
            // separately above.
            int.TryParse(timeTextBox.Text.ToString(), out info.iTime);
        }
        /// <summary>
        /// コントロールのIDをセット
        /// </summary>
        /// <param name="id">新しいID</param>
        public override void SetID(int id)
        {
            // Used when rows are renumbered. Both the label and the id later passed by
            // OnNumberButtonPush follow the new value.
            _id = id;
            numberButtonControl.buttonLabel.Content = _id.ToString();
        }

        #endregion StartupControl

        #region EventHandler

        /// <summary>
        /// 追加ボタンにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void AddButton_Push(object sender, RoutedEventArgs e)
        {
            // The preview event keeps the button as sender; the add event passes this row.
            OnStartupControlPreviewMouseDown(sender, e);
            OnAddButtonPush(this, e);
        }
        /// <summary>
        /// 番号ボタンにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void NumberButton_Push(object sender, RoutedEventArgs e)
        {
            // An open detail popup is closed first, with the same resets as the close branch of
            // DetailButton_Push. This returns the row to its exe layout before the owner is
            // notified.
            if (detailTextBlock.Visibility == Visibility.Visible)
            {
                detailTextBlock.Visibility = Visibility.Hidden;
                detailRectangle.Visibility = Visibility.Hidden;
                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + (BASE_INDEX + 1)));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + (BASE_INDEX + 1)));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));
                
                pathTextBox.Visibility = Visibility.Visible;
                waitButtonControl.Visibility = Visibility.Visible;
            }

            // Raised whether or not a popup was open, with the row's current id.
            OnNumberButtonPush(this, e, _id);
        }
        /// <summary>
        /// アプリケーションパステキストボックスにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void PathTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse presses forward without marking the event handled, so the press continues to
            // the text box.
            OnStartupControlPreviewMouseDown(sender, e);
            OnPathTextBoxPreviewPush(this, e);
        }
        /// <summary>
        /// アプリケーションパステキストボックスにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void PathTextBox_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // Same forwarding as the mouse handler, but the touch is marked handled, which stops
            // this touch event from routing further.
            OnStartupControlPreviewMouseDown(sender, e);
            OnPathTextBoxPreviewPush(this, e);
            e.Handled = true;
        }
        /// <summary>
        /// 削除ボタンにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void DeleteButton_Push(object sender, RoutedEventArgs e)
        {
            // Like the add button: the preview event goes out first, then the delete request with
            // this row as sender.
            OnStartupControlPreviewMouseDown(sender, e);
            OnDeleteButtonPush(this, e);
        }
        /// <summary>
        /// 待ち時間ボタンにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void WaitButton_Push(object sender, RoutedEventArgs e)
        {
            // pathTextBox is hidden either in wait mode or while the detail popup is open. The
            // popup also hides this button, so a press can only arrive here in wait mode, and this
            // branch switches to exe mode.
            if (pathTextBox.Visibility == Visibility.Hidden)
            {
                timeTextBox.Visibility = Visibility.Hidden;
                unitComboBox.Visibility = Visibility.Hidden;
                detailButtonControl.Visibility = Visibility.Visible;
                pathTextBox.Visibility = Visibility.Visible;
                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + (BASE_INDEX + 1)));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + (BASE_INDEX + 1)));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
            else
            {
                // Switching to wait mode opens the unit drop-down at once. Path and time values
                // are kept, and the detail button is hidden so GetStartupInformation will report
                // TYPE_TIME.
                timeTextBox.Visibility = Visibility.Visible;
                unitComboBox.Visibility = Visibility.Visible;
                unitComboBox.IsDropDownOpen = true;
                detailButtonControl.Visibility = Visibility.Hidden;
                pathTextBox.Visibility = Visibility.Hidden;
                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_FILL + (BASE_INDEX + 1)));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_STROKE + (BASE_INDEX + 1)));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
        }
        /// <summary>
        /// テキストボックスにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void TimeTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only forwards the press; the time box raises no event of its own.
            OnStartupControlPreviewMouseDown(sender, e);
        }
        /// <summary>
        /// 単位コンボボックスにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void UnitComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only forwards the press; unit changes are read later by GetStartupInformation.
            OnStartupControlPreviewMouseDown(sender, e);
        }
        /// <summary>
        /// 詳細ボタンにイベントハンドラを設定
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベント発生時の情報</param>
        private void DetailButton_Push(object sender, RoutedEventArgs e)
        {
            // Opens the popup when it is hidden and closes it otherwise. Hidden rather than
            // Collapsed keeps the text block in layout, so its ActualHeight is available here.
            if (detailTextBlock.Visibility == Visibility.Hidden)
            {
                // The popup box is the text block's last measured height plus 30 units of padding.
                _textBlockHeight = detailTextBlock.ActualHeight + 30;
                // With no path set, the popup shows the prompt string. Otherwise it shows the full
                // path that SetStartupInformation put in the text block.
                if (pathTextBox.Text == App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING))
                {
                    _textBoxPath = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.LanguageResource.INI_KEY_PUSH_STRING);
                }
                else
                {
                    _textBoxPath = detailTextBlock.Text;
                }
                detailTextBlock.Visibility = Visibility.Visible;
                detailRectangle.Visibility = Visibility.Visible;
                detailTextBlock.Text = _textBoxPath;
                detailRectangle.Height = _textBlockHeight;
                // Centers the popup vertically on the detail button. For example, a button top of
                // 10 and height of 60 with a box height of 80 gives a top of 10 + 30 − 40 = 0; the
                // text block is centered the same way by its own height.
                Canvas.SetTop(detailRectangle, Canvas.GetTop(detailButtonControl) + (detailButtonControl.ActualHeight / 2) - detailRectangle.Height / 2);
                Canvas.SetTop(detailTextBlock, Canvas.GetTop(detailButtonControl) + (detailButtonControl.ActualHeight / 2) - detailTextBlock.ActualHeight / 2);

                // The detail button switches to select colors while the popup is open, and the
                // close branch restores normal colors.
                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + (BASE_INDEX + 1)));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + BASE_INDEX),
                    App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + (BASE_INDEX + 1)));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

                // The popup takes the place of the path box and the wait button. Keeping the
                // detail button visible is what lets GetStartupInformation still report TYPE_EXE.
                pathTextBox.Visibility = Visibility.Hidden;
                waitButtonControl.Visibility = Visibility.Hidden;
            }
            else
            {
                // Closing reverses every change made on opening, matching the reset in
                // NumberButton_Push.
                detailTextBlock.Visibility = Visibility.Hidden;
                detailRectangle.Visibility = Visibility.Hidden;
                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_FILL + (BASE_INDEX + 1)));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + BASE_INDEX),
                    App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + (BASE_INDEX + 1)));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_STARTUP, Properties.ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

                pathTextBox.Visibility = Visibility.Visible;
                waitButtonControl.Visibility = Visibility.Visible;         
            }
        }

        #endregion EventHandler

        /// <summary>
        /// 画像のTransformを初期化
        /// </summary>
        public override void InitializeTransform()
        {
            // Each button's two resources are replaced with a 10% enlargement centered on the
            // point (40, 40), one new ScaleTransform per resource.
            deleteButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            deleteButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            numberButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            numberButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            detailButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            detailButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            waitButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            waitButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            addButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            addButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
        }
        /// <summary>
        /// コントロールを選択したときの挙動
        /// </summary>
        public override void SelectStartupControl()
        {
            // The overlay covers the row, and every input except the add and delete buttons is
            // disabled, so those two stay usable while the row is selected.
            disableRectangle.Visibility = Visibility.Visible;
            numberButtonControl.IsEnabled = false;
            detailButtonControl.IsEnabled = false;
            pathTextBox.IsEnabled = false;
            waitButtonControl.IsEnabled = false;
            timeTextBox.IsEnabled = false;
            unitComboBox.IsEnabled = false;
            // The number text switches to the common section's select color; ResetStartupControl
            // restores the normal color.
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }
        /// <summary>
        /// コントロールの選択を解除したときの挙動
        /// </summary>
        public override void ResetStartupControl()
        {
            // Reverses SelectStartupControl step for step: hides the overlay and re-enables the
            // same six controls.
            disableRectangle.Visibility = Visibility.Hidden;
            numberButtonControl.IsEnabled = true;
            detailButtonControl.IsEnabled = true;
            pathTextBox.IsEnabled = true;
            waitButtonControl.IsEnabled = true;
            timeTextBox.IsEnabled = true;
            unitComboBox.IsEnabled = true;
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }
    }
}
