using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using ApplicationCommon;
using TaskChanger.Properties;

namespace TaskChanger
{
    /// <summary>
    /// The task list: one tile per open window and a "Desktop" tile. It opens when the trigger in
    /// the configured corner is held, and hides again once a tile is chosen.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region fields

        private const int SW_MINIMIZE = 6;
        private const int TRIGGER_SIZE = 40;
        private const string DESKTOP_TITLE = "Desktop";

        private readonly Window _triggerWindow;
        private readonly DispatcherTimer _holdTimer = new DispatcherTimer();
        private readonly List<IntPtr> _windows = new List<IntPtr>();

        #endregion

        #region constructor

        public MainWindow()
        {
            InitializeComponent();
            InitializeColor();
            settingText.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_WINDOW_TITLE);

            // The trigger is a nearly transparent top-most square (not fully transparent, so it is hit).
            // A held mouse button or finger opens the list; a finger is timed by its own events,
            // because a press made from a held finger reaches the mouse events only when it lifts.
            _triggerWindow = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0)),
                Topmost = true,
                ShowInTaskbar = false,
                ResizeMode = ResizeMode.NoResize,
                Width = TRIGGER_SIZE,
                Height = TRIGGER_SIZE,
            };
            _triggerWindow.MouseLeftButtonDown += (s, e) => _holdTimer.Start();
            _triggerWindow.MouseLeftButtonUp += (s, e) => _holdTimer.Stop();
            _triggerWindow.MouseLeave += (s, e) => _holdTimer.Stop();
            _triggerWindow.TouchDown += (s, e) => _holdTimer.Start();
            _triggerWindow.TouchUp += (s, e) => _holdTimer.Stop();
            _triggerWindow.TouchLeave += (s, e) => _holdTimer.Stop();
            _holdTimer.Tick += (s, e) =>
            {
                _holdTimer.Stop();
                ShowList();
            };
            LoadTrigger();
            _triggerWindow.Show();

            // Started with the list shown (GUI), or with only the trigger (HIDE).
            if (IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_STARTUP_TYPE) == "GUI")
            {
                ShowList();
            }
        }

        #endregion

        #region Initialize

        private void InitializeColor()
        {
            Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_BACK_FILL));
            BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_BACK_STROKE));
            titleLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_TITLE_TEXT));
            settingButton.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_SETTING_BUTTON_FILL));
            settingButton.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_SETTING_BUTTON_STROKE));
            settingText.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_SETTING_BUTTON_TEXT));
        }

        /// <summary>
        /// Places the trigger in the [Push] Area corner (unknown: upper right) and sets the hold
        /// time to [Push] Time milliseconds.
        /// </summary>
        private void LoadTrigger()
        {
            var area = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_AREA);
            var time = IniFileUtility.GetDoubleFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_TIME, 1000);

            _triggerWindow.Left = (area == "UPPER_LEFT" || area == "LOWER_LEFT") ? 0 : SystemParameters.PrimaryScreenWidth - TRIGGER_SIZE;
            _triggerWindow.Top = (area == "LOWER_LEFT" || area == "LOWER_RIGHT") ? SystemParameters.PrimaryScreenHeight - TRIGGER_SIZE : 0;
            _holdTimer.Interval = TimeSpan.FromMilliseconds(time);
        }

        #endregion

        #region List

        /// <summary>
        /// Rebuilds the tiles from the open windows and shows the list.
        /// </summary>
        private void ShowList()
        {
            tilePanel.Children.Clear();
            _windows.Clear();
            titleLabel.Content = "";

            var ownId = Process.GetCurrentProcess().Id;
            foreach (var window in WindowUtility.GetVisibleWindows().Where(w => w.Item2 != ownId && WindowUtility.IsTaskWindow(w.Item1)))
            {
                _windows.Add(window.Item1);
                AddTile(new CaptureControl(window.Item1, window.Item3, GetScreenBounds));
            }
            AddTile(new CaptureControl(IntPtr.Zero, DESKTOP_TITLE, GetScreenBounds));

            while (tilePanel.Children.Count % tilePanel.Columns != 0)
            {
                tilePanel.Children.Add(new DummyControl());
            }

            Show();
            Activate();
        }

        private void AddTile(CaptureControl tile)
        {
            tile.Width = 160;
            tile.Height = 80;
            tile.Margin = new Thickness(8);
            tile.OnCaptureControlMouseEnter += (sender, e, title) => titleLabel.Content = title;
            tile.OnCaptureControlGotFocus += (sender, e, title) => titleLabel.Content = title;
            tile.OnCaptureControlMouseLeave += (sender, e) => titleLabel.Content = "";
            tile.OnCaptureControlLostFocus += (sender, e) => titleLabel.Content = "";
            tile.OnCaptureControlButtonClick += (sender, e) => Hide();
            tile.OnDesktopButtonClick += (sender, e) =>
            {
                foreach (var hWnd in _windows)
                {
                    WindowUtility.ShowWindowAsync(hWnd, SW_MINIMIZE);
                }
                Hide();
            };
            tilePanel.Children.Add(tile);
        }

        /// <summary>
        /// The bounds of the screen the list is on.
        /// </summary>
        private System.Drawing.Rectangle GetScreenBounds()
        {
            return System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle).Bounds;
        }

        #endregion

        #region Event

        private void Window_Deactivated(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Opens the settings dialog; the trigger follows the saved values afterwards.
        /// </summary>
        private void OpenSettingWindow()
        {
            Hide();
            new SettingWindow(GetScreenBounds()).ShowDialog();
            LoadTrigger();
        }

        private void settingButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenSettingWindow();
        }

        private void settingButton_TouchDown(object sender, TouchEventArgs e)
        {
            OpenSettingWindow();
            // Not promoted to a mouse press, which would open the dialog again.
            e.Handled = true;
        }

        #endregion
    }
}
