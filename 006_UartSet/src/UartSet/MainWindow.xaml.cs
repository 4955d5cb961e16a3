/*
 * Hosts the UART settings control named client, with OK, Cancel and Apply buttons whose captions
 * are localized. Loading fills the control and passes the window handle to WindowUtility. Apply
 * and OK both call client.OnApply, and OK then closes. Setting_Changed keeps Apply enabled only
 * while client.IsChanged is true.
 */
using System;
using System.Windows;

namespace UartSet {
	///----------------------------------------------------------------------------
	/// MainWindow
	///----------------------------------------------------------------------------
	public sealed partial class MainWindow : Window {

		// --- constructor-----
		public MainWindow() {
			InitializeComponent();
			// A change in display settings ends the application, as in the other settings tools.
			Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
		}

		// --- private method -----
		private void InitializeString() {
			Title = App.GetLocalizeString("Title", Title);
			// The XAML caption serves as the fallback, so a key absent from the language file
			// keeps the designer text.
			okBtn.Content = App.GetLocalizeString("OK", okBtn.Content.ToString());
			cancelBtn.Content = App.GetLocalizeString("Cancel", cancelBtn.Content.ToString());
			applyBtn.Content = App.GetLocalizeString("Apply", applyBtn.Content.ToString());
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			InitializeString();
			// Apply starts disabled; Initialize raises Changed, which enables it only when the
			// load failed.
			applyBtn.IsEnabled = false;
			client.Initialize();
			// The window handle exists once the window's source is created, which is why this runs
			// in Loaded rather than in the constructor.
			IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			ApplicationCommon.WindowUtility.DisableSystemMenu(hWnd);
			ApplicationCommon.WindowUtility.SetTopMost(hWnd);
		}

		private void OkBtn_Click(object sender, RoutedEventArgs e) {
			client.OnApply();
			Close();
		}

		private void CancelBtn_Click(object sender, RoutedEventArgs e) {
			Close();
		}

		private void ApplyBtn_Click(object sender, RoutedEventArgs e) {
			client.OnApply();
		}

		private void Setting_Changed(object sender, RoutedEventArgs e) {
			applyBtn.IsEnabled = client.IsChanged;
		}

		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e) {
			Application.Current.Shutdown();
		}
	}
}
