/*
 * A confirmation window that offers restart, save without restart, or cancel; the choice is read
 * from Result after the window closes. In full-screen mode it becomes a maximized, borderless,
 * semi-transparent overlay. On load it localizes its texts, disables the system menu and makes
 * itself topmost through the native handle. Any change of display settings while it exists shuts
 * the whole application down.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace FrontUsbSet
{
    /// <summary>
    /// Asks whether to restart Windows so that the new setting takes effect.
    /// </summary>
    public sealed partial class ConfirmDialog : Window
    {
        public ConfirmDialog()
        {
            InitializeComponent();
            // As in AbortWindow: in full-screen mode a semi-transparent black backdrop covers
            // the whole screen.
            if (App.IsFullScreen == true) {
                this.WindowStyle = WindowStyle.None;
                this.WindowState = WindowState.Maximized;
                this.Topmost = false;
                // WPF accepts AllowsTransparency only with WindowStyle None and only before the
                // window is shown. That is why it is set here in the constructor, after the style.
                this.AllowsTransparency = true;
                // An alpha of 129 out of 255 makes the black backdrop roughly half transparent.
                this.Background = new SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(129, 0, 0, 0));
            }
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += 
                new EventHandler(SystemEvents_DisplaySettingsChanged);
        }

        /// <summary>
        /// Yes: save and restart. No: save without restart. None (Cancel): back to the main window.
        /// </summary>
        internal MessageBoxResult Result { get; private set; } = MessageBoxResult.None;

        private void InitializeString() {
            Title = App.GetLocalizeString("DlgTitle", Title);
            messageTxt.Text = App.GetLocalizeString("RestartMsg", messageTxt.Text);
            yesBtn.Content = App.GetLocalizeString("Yes", yesBtn.Content.ToString());
            noBtn.Content = App.GetLocalizeString("No", noBtn.Content.ToString());
            cancelBtn.Content = App.GetLocalizeString("Cancel", cancelBtn.Content.ToString());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeString();
            // The native handle exists only once the window is loaded, so these calls run here
            // rather than in the constructor. The texts fall back to their XAML content when no
            // translation is found.
            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            ApplicationCommon.WindowUtility.DisableSystemMenu(hWnd);
            ApplicationCommon.WindowUtility.SetTopMost(hWnd);
        }

        private void YesBtn_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void NoBtn_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves Result at None, the same as closing the window in any other way.
            Close();
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
