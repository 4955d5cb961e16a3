/*
 * Drives one startup entry that either launches a program, showing its file name, or pauses for a
 * time in seconds or milliseconds. The constructor loads colors, localized text, icons and hover
 * and focus scale transforms from configuration. SetStartupInformation pushes an entry into the
 * controls. GetStartupInformation rebuilds it from the controls' state, so the visibility of the
 * detail button, the path text, _fullPath, the unit index and the time text are the state both
 * sides share. Push handlers first raise OnStartupControlPreviewMouseDown, then their own event
 * with this control as sender; SelectStartupControl and ResetStartupControl lock and unlock the
 * entry's inputs behind an overlay.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// TopStartupControl.xamlの相互作用ロジック
    /// </summary>
    public partial class TopStartupControl : StartupControl
    {
        /// <summary>
        /// Full path from the last SetStartupInformation with a real path. The text box shows only
        /// the file name, so GetStartupInformation returns this field instead of the box text, and
        /// only when the box does not hold the placeholder.
        /// </summary>
        private string _fullPath = "";

        public TopStartupControl()
        {
            // Must run before the Initialize* calls, because they set properties on the named XAML
            // elements that it creates.
            InitializeComponent();
            InitializeColor();
            // Puts the placeholder into pathTextBox, so a fresh control reads back as an entry
            // with an empty path.
            InitializeString();
            InitializeImage();
            InitializeTransform();

            _id = 1;
            // The font size set on the next line is not touched by SetID, which only replaces the
            // label content, so it holds for every later number.
            numberButtonControl.buttonLabel.Content = _id.ToString();
            numberButtonControl.buttonLabel.FontSize = 35;
            // Index 0 maps to TIME_SEC in both SetStartupInformation and GetStartupInformation;
            // any other index is read back as TIME_MSEC.
            unitComboBox.SelectedIndex = 0;
        }
        public void InitializeColor()
        {
            // The separator lines reuse the first color of the add buttons' fill gradient, so they
            // follow that setting rather than having a key of their own.
            Brush lineBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL + 1));
            topLineRectangle.Fill = lineBrush;
            topLineRectangle.Stroke = lineBrush;
            lineRectangle.Fill = lineBrush;
            lineRectangle.Stroke = lineBrush;

            // Each gradient is built from two colors read under keys formed from one base key plus
            // 1 and plus 2, in that order.
            Brush addNFillBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL + 2));
            Brush addNBorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_STROKE + 2));
            // Both add buttons are given the same brush objects rather than separate copies.
            addTopButtonControl.buttonBody.Background = addNFillBrush;
            addTopButtonControl.buttonBody.BorderBrush = addNBorderBrush;
            addButtonControl.buttonBody.Background = addNFillBrush;
            addButtonControl.buttonBody.BorderBrush = addNBorderBrush;

            Brush deleteNFillBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_FILL + 2));
            Brush deleteNBorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_STROKE + 2));
            deleteButtonControl.buttonBody.Background = deleteNFillBrush;
            deleteButtonControl.buttonBody.BorderBrush = deleteNBorderBrush;

            Brush detailsNFillBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 2));
            Brush detailsNBorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 2));
            detailButtonControl.buttonBody.Background = detailsNFillBrush;
            detailButtonControl.buttonBody.BorderBrush = detailsNBorderBrush;
            // These label colors come from the normal palette; SetStartupInformation,
            // WaitButton_Push and DetailButton_Push later switch between normal and select
            // palettes to show a pressed state.
            detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

            Brush waitNFillBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 2));
            Brush waitNBorderBrush = App.GetVerticalLinearBrush(
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 1),
                App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 2));
            waitButtonControl.buttonBody.Background = waitNFillBrush;
            waitButtonControl.buttonBody.BorderBrush = waitNBorderBrush;
            waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT));

            // The number button uses solid colors from the common section instead of a gradient
            // from the startup section.
            numberButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_FILL));
            numberButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_STROKE));
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));

            // Colors for the overlay that SelectStartupControl shows over the entry.
            disableRectangle.bodyRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SELECT_ITEM_FILL));
            disableRectangle.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SELECT_ITEM_STROKE));

            // Popup colors, used when DetailButton_Push opens the full-path popup.
            detailRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_FILL));
            detailRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_STROKE));
            detailTextBlock.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_TEXT));

        }
        public void InitializeString()
        {
            detailButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_DETAIL_BUTTON);
            detailButtonControl.buttonLabel.FontSize = 22;
            waitButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_WAIT_BUTTON);
            waitButtonControl.buttonLabel.FontSize = 22;
            // This placeholder is the "no path" marker: SetStartupInformation,
            // GetStartupInformation and DetailButton_Push all compare the box text against the
            // same localized string. A real path equal to it would therefore be treated as empty.
            pathTextBox.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING);
        }
        public void InitializeImage()
        {
            // Each icon path is read from the option INI file's icon section, made absolute, then
            // loaded as a bitmap. Both add buttons read the same key, so they show the same icon.
            addTopButtonControl.buttonImage.Source = App.GetBitmapImage(ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(
                App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_ADD_BUTTON)));
            addButtonControl.buttonImage.Source = App.GetBitmapImage(ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(
                App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_ADD_BUTTON)));
            deleteButtonControl.buttonImage.Source = App.GetBitmapImage(ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(
                App.OptionIniPath, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_DELETE_BUTTON)));
        }
        public override void SetStartupInformation(ApplicationCommon.StartupInformation info)
        {
            // Null, empty, or the placeholder string itself all count as no path. In that case the
            // placeholder is shown centered and the popup text is cleared. _fullPath is left as it
            // was, but GetStartupInformation ignores it while the placeholder is shown.
            if (info.strPath == null || info.strPath == "" || info.strPath == App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING))
            {
                pathTextBox.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING);
                pathTextBox.TextAlignment = TextAlignment.Center;
                detailTextBlock.Text = "";
            }
            else
            {
                _fullPath = info.strPath;
                // Example: strPath "C:\Tools\app.exe" shows "app.exe" left-aligned, while the
                // popup text and _fullPath keep the whole path.
                pathTextBox.Text = System.IO.Path.GetFileName(info.strPath);
                pathTextBox.TextAlignment = TextAlignment.Left;
                detailTextBlock.Text = info.strPath;
            }
            // The time is written for every type, including program entries, where the box is
            // hidden. A later switch to pause therefore shows the stored value.
            timeTextBox.Text = info.iTime.ToString();

            // Only TIME_SEC selects index 0; any other unit selects index 1.
            if (info.tuUnit == ApplicationCommon.StartupInformation.TimeUnit.TIME_SEC)
            {
                unitComboBox.SelectedIndex = 0;
            }
            else
            {
                unitComboBox.SelectedIndex = 1;
            }

            // Whether the detail button is visible is the row's type: GetStartupInformation reads
            // it back from detailButtonControl.Visibility, which the detail popup leaves alone.
            if (info.stType == ApplicationCommon.StartupInformation.StartupType.TYPE_EXE)
            {
                timeTextBox.Visibility = Visibility.Hidden;
                unitComboBox.Visibility = Visibility.Hidden;
                detailButtonControl.Visibility = Visibility.Visible;
                pathTextBox.Visibility = Visibility.Visible;

                // A program entry gets the normal wait palette and a pause entry gets the select
                // palette, so the wait button looks pressed while the entry is a pause.
                // WaitButton_Push sets the same pairs.
                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 2));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 2));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
            else
            {
                timeTextBox.Visibility = Visibility.Visible;
                unitComboBox.Visibility = Visibility.Visible;
                detailButtonControl.Visibility = Visibility.Hidden;
                pathTextBox.Visibility = Visibility.Hidden;

                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 2));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 2));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
            // The color is decided from the final box text: black for a real file name, light gray
            // for the placeholder.
            if (pathTextBox.Text != App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING))
            {
                pathTextBox.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                pathTextBox.Foreground = new SolidColorBrush(Colors.LightGray);
            }
        }
        /// <summary>
        /// Rebuilds the entry from the current UI state rather than from stored fields: type from
        /// detail button visibility, unit from combo index, time parsed from text.
        /// </summary>
        public override void GetStartupInformation(ref ApplicationCommon.StartupInformation info)
        {
            // Hidden and Collapsed both give TYPE_TIME; only Visible gives TYPE_EXE.
            if (detailButtonControl.Visibility == Visibility.Visible)
            {
                info.stType = ApplicationCommon.StartupInformation.StartupType.TYPE_EXE;
            }
            else
            {
                info.stType = ApplicationCommon.StartupInformation.StartupType.TYPE_TIME;
            }
            // The placeholder maps to an empty path whatever _fullPath holds, which matches the
            // null or empty check in SetStartupInformation.
            if (pathTextBox.Text == App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING))
            {
                info.strPath = "";
            }
            else
            {
                info.strPath = _fullPath;
            }
            if (unitComboBox.SelectedIndex == 0)
            {
                info.tuUnit = ApplicationCommon.StartupInformation.TimeUnit.TIME_SEC;
            }
            else
            {
                info.tuUnit = ApplicationCommon.StartupInformation.TimeUnit.TIME_MSEC;
            }
            // The parse result is not checked. Text that is empty, not numeric, or outside the
            // Int32 range (for example "abc") leaves info.iTime at 0, as TryParse writes 0 on
            // failure.
            Int32.TryParse(timeTextBox.Text.ToString(), out info.iTime);
        }
        public override void SetID(int id)
        {
            // Only the label content changes here; colors and the font size from the constructor
            // stay as they were.
            _id = id;
            numberButtonControl.buttonLabel.Content = _id.ToString();
        }
        public event RoutedEventHandler OnAddTopButtonPush;
        private void AddTopButton_Push(object sender, RoutedEventArgs e)
        {
            // The preview event goes out first, with the original sender, so a listener can react
            // to the press before the add request arrives with this control as sender.
            OnStartupControlPreviewMouseDown(sender, e);
            OnAddTopButtonPush(this, e);
        }
        public event RoutedEventHandler OnAddButtonPush;
        private void AddButton_Push(object sender, RoutedEventArgs e)
        {
            OnStartupControlPreviewMouseDown(sender, e);
            OnAddButtonPush(this, e);
        }
        /// <summary>
        /// The extra id argument tells the handler which entry number was pressed, without reading
        /// it from the sender.
        /// </summary>
        public delegate void ucNumberButtonPush(object sender, RoutedEventArgs e, int id);
        public event ucNumberButtonPush OnNumberButtonPush;
        private void NumberButton_Push(object sender, RoutedEventArgs e)
        {
            // If the detail popup is open, it is closed first and the detail button, path box and
            // wait button are restored exactly as in DetailButton_Push's closing branch. Unlike
            // the other push handlers, this one does not raise the preview event.
            if (detailTextBlock.Visibility == Visibility.Visible)
            {
                detailTextBlock.Visibility = Visibility.Hidden;
                detailRectangle.Visibility = Visibility.Hidden;
                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 2));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 2));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

                pathTextBox.Visibility = Visibility.Visible;
                waitButtonControl.Visibility = Visibility.Visible;
            }
            // The current _id is passed, which is 1 until SetID changes it.
            OnNumberButtonPush(this, e, _id);
        }
        public event RoutedEventHandler OnPathTextBoxPreviewPush;
        private void PathTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse and touch presses on the path box raise the same two events in the same order.
            OnStartupControlPreviewMouseDown(sender, e);
            OnPathTextBoxPreviewPush(this, e);
        }
        private void PathTextBox_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            OnStartupControlPreviewMouseDown(sender, e);
            OnPathTextBoxPreviewPush(this, e);
            // Marking the touch as handled stops WPF from promoting it to mouse events. Without
            // this, PathTextBox_PreviewMouseDown would raise both events a second time for the
            // same touch.
            e.Handled = true;
        }

        public event RoutedEventHandler OnDeleteButtonPush;
        private void DeleteButton_Push(object sender, RoutedEventArgs e)
        {
            OnStartupControlPreviewMouseDown(sender, e);
            OnDeleteButtonPush(this, e);
        }
        /// <summary>
        /// Toggles the row between program and pause; the detail button's visibility set here is
        /// what GetStartupInformation later reads as the row's type.
        /// </summary>
        private void WaitButton_Push(object sender, RoutedEventArgs e)
        {
            // A hidden path box means the entry is currently a pause, so this branch switches it
            // to a program. While the detail popup is open the wait button itself is hidden, so it
            // cannot be pressed in that other state that also hides the path box.
            if (pathTextBox.Visibility == Visibility.Hidden)
            {
                timeTextBox.Visibility = Visibility.Hidden;
                unitComboBox.Visibility = Visibility.Hidden;
                detailButtonControl.Visibility = Visibility.Visible;
                pathTextBox.Visibility = Visibility.Visible;

                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 2));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 2));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
            else
            {
                timeTextBox.Visibility = Visibility.Visible;
                unitComboBox.Visibility = Visibility.Visible;
                // The unit list opens at once, so the user picks seconds or milliseconds as soon
                // as the entry becomes a pause.
                unitComboBox.IsDropDownOpen = true;
                detailButtonControl.Visibility = Visibility.Hidden;
                pathTextBox.Visibility = Visibility.Hidden;

                waitButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + 2));
                waitButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + 2));
                waitButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT));
            }
        }
        /// <summary>
        /// Raised by the add, delete and path handlers before their own events. The time box and
        /// unit combo raise only this event, so a listener sees every press that lands on an input.
        /// </summary>
        public event RoutedEventHandler OnStartupControlPreviewMouseDown;
        private void TimeTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            OnStartupControlPreviewMouseDown(sender, e);
        }
        private void UnitComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            OnStartupControlPreviewMouseDown(sender, e);
        }
        private void DetailButton_Push(object sender, RoutedEventArgs e)
        {
            // A hidden text block means the popup is closed, so this branch opens it; the other
            // branch closes it.
            if (detailTextBlock.Visibility == Visibility.Hidden)
            {
                // ActualHeight comes from the last layout pass, which still measures a Hidden
                // element. The extra 30 adds margin around the text; for example, a text height of
                // 40 gives a rectangle 70 high.
                _textBlockHeight = detailTextBlock.ActualHeight + 30;
                // With the placeholder showing, the popup repeats the placeholder text. Otherwise
                // it shows the full path that SetStartupInformation stored in the text block.
                if (pathTextBox.Text == App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING))
                {
                    _textBoxPath = App.GetLocalizeString(IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING);
                }
                else
                {
                    _textBoxPath = detailTextBlock.Text;
                }
                detailTextBlock.Visibility = Visibility.Visible;
                detailRectangle.Visibility = Visibility.Visible;
                detailTextBlock.Text = _textBoxPath;
                detailRectangle.Height = _textBlockHeight;
                // Both popup parts are centered vertically on the detail button: top = buttonTop +
                // buttonHeight / 2 - partHeight / 2. For example, a button at 10 with height 60
                // and a rectangle 70 high gives 10 + 30 - 35 = 5.
                Canvas.SetTop(detailRectangle, Canvas.GetTop(detailButtonControl) + detailButtonControl.ActualHeight / 2 - detailRectangle.Height / 2);
                Canvas.SetTop(detailTextBlock, Canvas.GetTop(detailButtonControl) + detailButtonControl.ActualHeight / 2 - detailTextBlock.ActualHeight / 2);

                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 2));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 1),
                    App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 2));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

                // The path box and wait button are hidden while the popup covers them, so the type
                // cannot be toggled with the popup open. Both are restored by the closing branch
                // below or by NumberButton_Push.
                pathTextBox.Visibility = Visibility.Hidden;
                waitButtonControl.Visibility = Visibility.Hidden;
            }
            else
            {
                // Closing restores the normal palette and shows the path box and wait button
                // again, leaving the type untouched.
                detailTextBlock.Visibility = Visibility.Hidden;
                detailRectangle.Visibility = Visibility.Hidden;
                detailButtonControl.buttonBody.Background = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + 2));
                detailButtonControl.buttonBody.BorderBrush = App.GetVerticalLinearBrush(
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 1),
                    App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + 2));
                detailButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT));

                pathTextBox.Visibility = Visibility.Visible;
                waitButtonControl.Visibility = Visibility.Visible;
            }
        }
        public override void InitializeTransform()
        {
            // Every button gets its own ScaleTransform enlarging it by 10% about the point (40,
            // 40), stored under the same two resource keys for keyboard focus and mouse-over.
            addTopButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
            addTopButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 40, 40);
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
        public override void SelectStartupControl()
        {
            // The overlay is shown and the number, detail, path, wait, time and unit inputs are
            // disabled. The add, add-top and delete buttons stay enabled, and the number label
            // switches to the select color.
            disableRectangle.Visibility = Visibility.Visible;
            numberButtonControl.IsEnabled = false;
            detailButtonControl.IsEnabled = false;
            pathTextBox.IsEnabled = false;
            waitButtonControl.IsEnabled = false;
            timeTextBox.IsEnabled = false;
            unitComboBox.IsEnabled = false;
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }
        public override void ResetStartupControl()
        {
            // Reverses each change made by SelectStartupControl, returning the number label to the
            // normal color.
            disableRectangle.Visibility = Visibility.Hidden;
            numberButtonControl.IsEnabled = true;
            detailButtonControl.IsEnabled = true;
            pathTextBox.IsEnabled = true;
            waitButtonControl.IsEnabled = true;
            timeTextBox.IsEnabled = true;
            unitComboBox.IsEnabled = true;
            numberButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_TEXT));
        }
    }
}
