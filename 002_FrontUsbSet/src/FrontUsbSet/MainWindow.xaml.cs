/*
 * Main settings window that hosts the Client control with OK and Cancel buttons, using the same
 * full-screen styling and display-change shutdown as AbortWindow. On load it localizes its texts,
 * has the client read the front USB state, then disables the system menu and makes itself topmost
 * through the native handle. OK closes the window only when the client accepts, and Cancel closes
 * it without saving anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FrontUsbSet
{
    public sealed partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            if (App.IsFullScreen == true) {
                this.WindowStyle = WindowStyle.None;
                this.WindowState = WindowState.Maximized;
                this.Topmost = false;
                this.AllowsTransparency = true;
                // Alpha 129 of 255 gives a roughly half-transparent black backdrop;
                // AllowsTransparency must follow WindowStyle.None.
                this.Background = new SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(129, 0, 0, 0));
            }
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += 
                new EventHandler(SystemEvents_DisplaySettingsChanged);
        }

        private void InitializeString() {
            Title = App.GetLocalizeString("DlgTitle", Title);
            okBtn.Content = App.GetLocalizeString("OK", okBtn.Content.ToString());
            cancelBtn.Content = App.GetLocalizeString("Cancel", cancelBtn.Content.ToString());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeString();
            // Loads the state that OnOk later compares against, so it must run before OK can act
            // on real values.
            client.Initialize();
            // The handle exists only once the window is shown, hence these native calls are made
            // in Loaded.
            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            ApplicationCommon.WindowUtility.DisableSystemMenu(hWnd);
            ApplicationCommon.WindowUtility.SetTopMost(hWnd);
        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            // The window stays open when OnOk returns false, which happens when the confirm dialog
            // is dismissed without Yes or No, or when the save fails.
            if (client.OnOk(this)) {
                Close();
            }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // Any display change ends the application, discarding any selection that has not been
            // saved.
            Application.Current.Shutdown();
        }

    }
}
