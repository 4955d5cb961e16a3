/*
 * Shows a message dialog whose only button, OK, closes it. In full-screen mode it becomes a
 * borderless, maximized window over a translucent black backdrop. Once loaded it localizes its
 * texts and uses the native handle to disable the system menu and make itself topmost. Any change
 * of display settings shuts down the whole application.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FrontUsbSet
{
    public sealed partial class AbortWindow : Window
    {
        public AbortWindow()
        {
            InitializeComponent();
            if (App.IsFullScreen == true) {
                // WPF throws if AllowsTransparency is set while WindowStyle is anything but None,
                // so the style must be set before transparency.
                this.WindowStyle = WindowStyle.None;
                this.WindowState = WindowState.Maximized;
                this.Topmost = false;
                this.AllowsTransparency = true;
                // Alpha 129 of 255 gives roughly half-transparent black behind the dialog content.
                this.Background = new SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(129, 0, 0, 0));
            }
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += 
                new EventHandler(SystemEvents_DisplaySettingsChanged);
        }
        private void InitializeString() {
            Title = App.GetLocalizeString("DlgTitle", Title);
            messageTxt.Text = App.GetLocalizeString("NotSupportMsg", messageTxt.Text);
            okBtn.Content = App.GetLocalizeString("OK", okBtn.Content.ToString());
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeString();
            // The HWND exists only once the window is shown, which is why the native menu and
            // topmost calls run in Loaded rather than in the constructor.
            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            ApplicationCommon.WindowUtility.DisableSystemMenu(hWnd);
            ApplicationCommon.WindowUtility.SetTopMost(hWnd);
        }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // Shuts down the application, not just this dialog.
            Application.Current.Shutdown();
        }

    }
}
