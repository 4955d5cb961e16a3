/*
 * Shows one window, or a desktop entry, as a styled button and switches to that window when it is
 * pushed. Construction puts the button colors and two scale transforms into the control's
 * resources and then sets the image. For the title "Desktop" the image is a configured picture;
 * otherwise it is the icon of the executable that owns the window handle, found by turning the
 * process's device-form image path into a drive-letter path. Building that icon also records the
 * owning process name. The push handler compares that name with the launcher's own process name to
 * decide between bringing up one window and moving all launcher windows onto the screen bounds.
 * Mouse, focus and click activity is passed to the owner through the public events, and the enter
 * and focus events also carry the title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using ApplicationCommon;
using System.Windows.Interop;
using TaskChanger.Properties;
using TaskChanger.Utility;


namespace TaskChanger
{
    public partial class CaptureControl : UserControl
    {
        #region fields

        const int PROCESS_VM_READ = 0x0010;

        [System.Runtime.InteropServices.DllImport("user32.dll")]        
        private static extern UInt32 GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern UInt32 QueryDosDevice(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            string lpDeviceName,
            [System.Runtime.InteropServices.Out]     
            System.Text.StringBuilder lpTargetPath,
            [System.Runtime.InteropServices.In]      
            UInt32 ucchMax
            );
         
        [System.Runtime.InteropServices.DllImport("psapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]     
        private static extern UInt32 GetProcessImageFileName(
            IntPtr hProcess,
            [System.Runtime.InteropServices.Out]
            System.Text.StringBuilder lpImageFileName,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            int nSize
            );

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess
                    (Int32 dwDesiredAccess,
                    bool bInheritHandle,
                    Int32 dwProcessId
                    );

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Handle of the window this button stands for. It is set once by the constructor and used
        /// for the title check, the process lookup and activation.
        /// </summary>
        private IntPtr _hWnd = System.IntPtr.Zero;
        private string _title = "";
        /// <summary>
        /// Filled by GetIcon only after the window's title text turns out to be nonempty; until
        /// then it keeps its initial value. The push handler compares it with the launcher's
        /// process name.
        /// </summary>
        private string _processName = "";

        /// <summary>
        /// Called once per window inside moveAllWindowInLaunChanger and handed to SetWindowPos as
        /// the target, so it is evaluated anew for each window moved.
        /// </summary>
        private ScreenBoundsDelegate _screenBounds;

        /// <summary>
        /// The enter and focus notifications add this button's title so the owner can tell which
        /// window is meant; lost-focus, mouse-leave and the clicks carry only the routed arguments.
        /// </summary>
        public delegate void ucCaptureControlMouseEnter(object sender, EventArgs e, string title);
        public event ucCaptureControlMouseEnter OnCaptureControlMouseEnter;

        public delegate void ucCaptureControlGotFocus(object sender, EventArgs e, string title);
        public event ucCaptureControlGotFocus OnCaptureControlGotFocus;

        public event RoutedEventHandler OnCaptureControlLostFocus;
        public event RoutedEventHandler OnCaptureControlMouseLeave;
        public event RoutedEventHandler OnCaptureControlButtonClick;
        public event RoutedEventHandler OnDesktopButtonClick;

        #endregion

        #region constructor

        public CaptureControl(IntPtr hWnd, string title, ScreenBoundsDelegate screenBounds)
        {
            _hWnd = hWnd;
            _title = title;
            _screenBounds = screenBounds;

            // Must run before the steps below, because it creates captureButton and windowImage,
            // which they assign to.
            InitializeComponent();
            InitializeColor();
            InitializeTransform();
            SetCapture();
        }

        #endregion

        #region Color

        /// <summary>
        /// Each block reads either a pair of colors (keys suffixed "1" and "2") or a single stroke
        /// color from the ini through App, and builds a vertical gradient or a solid brush from
        /// them. The button's own fill and border come from the common section. The default, select
        /// and over states come from the control section and are stored in this control's resources
        /// under the literal key strings below, which are the names they are looked up by.
        /// </summary>
        private void InitializeColor()
        {
        
            {
                Color normal1, normal2;
                LinearGradientBrush brush;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_FILL + "1");
                normal2 = App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_FILL + "2");
                brush = App.GetVerticalLinearBrush(normal1, normal2);
                captureButton.Background = brush;
            }
            {
                Color normal1, normal2;
                LinearGradientBrush brush;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_STROKE + "1");
                normal2 = App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_STROKE + "2");
                brush = App.GetVerticalLinearBrush(normal1, normal2);
                captureButton.BorderBrush = brush;
            }

            {
                Color normal1, normal2;
                LinearGradientBrush brushDefaultBackground;
                SolidColorBrush brushDefault;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_DEFAULT_BUTTON_FILL + "1");
                normal2 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_DEFAULT_BUTTON_FILL + "2");
                brushDefaultBackground = App.GetVerticalLinearBrush(normal1, normal2);
                this.Resources["defaultBackground"] = brushDefaultBackground;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_DEFAULT_BUTTON_STROKE);
                brushDefault = new SolidColorBrush(normal1);
                this.Resources["defaultBrush"] = brushDefault;
            }

            {
                Color normal1, normal2;
                LinearGradientBrush brushSelectBackground;
                SolidColorBrush brushSelect;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_SELECT_BUTTON_FILL + "1");
                normal2 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_SELECT_BUTTON_FILL + "2");
                brushSelectBackground = App.GetVerticalLinearBrush(normal1, normal2);
                this.Resources["selectBackground"] = brushSelectBackground;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_SELECT_BUTTON_STROKE);
                brushSelect = new SolidColorBrush(normal1);
                this.Resources["selectBrush"] = brushSelect;
            }
            {
                Color normal1, normal2;
                LinearGradientBrush brushOverBackground;
                SolidColorBrush brushOver;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_OVER_BUTTON_FILL + "1");
                normal2 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_OVER_BUTTON_FILL + "2");
                brushOverBackground = App.GetVerticalLinearBrush(normal1, normal2);
                this.Resources["overBackground"] = brushOverBackground;

                normal1 = App.GetNormalColor(IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_OVER_BUTTON_STROKE);
                brushOver = new SolidColorBrush(normal1);
                this.Resources["overBrush"] = brushOver;
            }
        }

        #endregion

        #region TransformInitialize

        private void InitializeTransform()
        {
            ScaleTransform transformKeyboard;

            // Scales by 1.1 around the point (80,40). That point stays put, while for example
            // (0,0) moves to (-8,-4) and (160,80) moves to (168,84).
            transformKeyboard = new ScaleTransform(1.1, 1.1, 80, 40);
           this.Resources["keyboardFocusTransform"] = transformKeyboard;

            ScaleTransform transformMouse;

            // A separate instance from the keyboard one, so each resource key holds its own
            // transform object.
            transformMouse = new ScaleTransform(1.1, 1.1, 80, 40);
            this.Resources["mouseOverTransform"] = transformMouse;
        }

        #endregion

        #region getIconImage

        /// <summary>
        /// Returns null when the window has no title text, or when any step throws (process lookup,
        /// path conversion or icon extraction), so the caller gets a blank image instead of an
        /// exception. The finally block disposes the Process object on every path.
        /// </summary>
        public ImageSource GetIcon()
        {
            ImageSource image = null;
            Process p = null;

            try
            {
                StringBuilder sb = new StringBuilder(4096);

                // Only the nonzero length matters here; the text itself is never used. An untitled
                // window gets no icon and no process name.
                if (GetWindowText(_hWnd, sb, 4096) == 0)
                {
                    return null;
                }

                int pid;
                GetWindowThreadProcessId(_hWnd, out pid);
                p = Process.GetProcessById(pid);

                // Recorded before the path and icon steps, so the name is kept even when one of
                // those steps throws.
                _processName = p.ProcessName;

                // get file pathname
                string pathName = GetFileName(pid, p.Handle);

                // convert icon
                System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(pathName);

                if (icon != null)
                {
                    image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    // The WPF bitmap is built from the icon handle before the icon is disposed,
                    // since the conversion needs that handle to be alive.
                    icon.Dispose();
                }

            }
            catch (Exception)
            {
                image = null;
            }
            finally
            {
                if (p != null)
                {
                    p.Dispose();
                }
            }

            return image;
        }

        #endregion

        #region filename from PID

        /// <summary>
        /// Converts the process image path from device form to drive-letter form.
        /// GetProcessImageFileName yields a path such as
        /// \Device\HarddiskVolume2\Windows\notepad.exe. For each drive, QueryDosDevice maps its
        /// letter, e.g. C:, to a device name such as \Device\HarddiskVolume2. The first drive whose
        /// device name starts the path supplies its letter, giving C:\Windows\notepad.exe. When no
        /// drive matches, the result is an empty string.
        /// </summary>
        private string GetFileName(int processID, IntPtr processHandle)
        {
            string fullPathName = "";

            IntPtr hProcess;

            hProcess = OpenProcess(PROCESS_VM_READ, false, processID);

            {
                StringBuilder sb = new StringBuilder(1024);
                GetProcessImageFileName(processHandle, sb, 1024);
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    StringBuilder strSBuilder = new StringBuilder(1024);
                    // A DriveInfo prints as its name with a trailing backslash, as in "C:\", so
                    // keeping the first two characters leaves the "C:" form that QueryDosDevice
                    // takes.
                    string driveName = drive.ToString().Remove(2);
                    QueryDosDevice(driveName, strSBuilder, 1024);

                    // Only a prefix match up to a path separator counts, so a device name that
                    // appears elsewhere in the path, or that begins a longer one, is not taken as
                    // the drive.
                    if (sb.ToString().IndexOf(strSBuilder.ToString() + "\\") == 0)
                    {
                        fullPathName = sb.ToString().Replace(strSBuilder.ToString(), driveName);
                        // Stops at the first matching drive, so later drives are not queried.
                        break;
                    }                    
                }
            }
            // Releases the handle returned by OpenProcess.
            CloseHandle(hProcess);

            return fullPathName;
        }

        #endregion

        #region capture from selected window

        public void SetCapture()
        {
            // The literal title "Desktop" marks the desktop entry. Its picture path is read from
            // the option ini and resolved by App.GetFullPath, and no window or process lookup
            // happens, so _processName is not set.
            if (_title == "Desktop")
            {
                windowImage.Source = App.GetBitmapImage(App.GetFullPath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_DESKTOP_IMAGE)));
            }
            else
            {
                windowImage.Source = GetIcon();
            }
        }

        #endregion

        #region OnCaptureControlMouseEnter event

        //
        // MouseEnter event
        //
        #region MouseEnter
        private void captureButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Forwards with the stored title; the focus handler follows the same pattern.
            OnCaptureControlMouseEnter(sender, e, _title);
        }
        #endregion

        #endregion

        #region OnCaptureControlGotFocus event

        //
        // GotFocus event
        //
        #region GotFocus
        private void captureButton_GotFocus(object sender, RoutedEventArgs e)
        {
            OnCaptureControlGotFocus(sender, e, _title);
        }
        #endregion

        #endregion

        #region OnCaptureControlLostFocus event

        //
        // LostFocus event
        //
        #region LostFocus
        private void captureButton_LostFocus(object sender, RoutedEventArgs e)
        {
            OnCaptureControlLostFocus(sender, e);
        }
        #endregion

        #endregion

        #region OnCaptureControlMouseLeave event

        //
        // MouseLeave event
        //
        #region MouseLeave
        private void captureButton_MouseLeave(object sender, MouseEventArgs e)
        {
            OnCaptureControlMouseLeave(sender, e);
        }
        #endregion

        #endregion

        #region Event OnCaptureControlButtonClick OnCaptureControlDesktopButtonClick

        private static System.Drawing.Point CenterPos(System.Drawing.Rectangle rect)
        {
            // Integer division truncates: a rectangle at (10,20) that is 101 wide and 50 high
            // gives (60,45).
            return new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        #region moveWindow
        /// <summary>
        /// For each title listed by LauncherPropertyAccess, finds the top-level window with that
        /// exact title and restores it. It then moves the window, hidden, onto the bounds from
        /// _screenBounds without changing its z-order, and finally maximizes it, which shows it
        /// again. Restoring first lets the move apply to the normal window rather than to a
        /// minimized or maximized state, and the maximize comes last so it takes place where the
        /// window was moved.
        /// </summary>
        private void moveAllWindowInLaunChanger()
        {
            System.Drawing.Rectangle rect;
            IntPtr hWnd;

            foreach (string title in LauncherPropertyAccess.Instance.WindowTitles)
            {
                hWnd = WindowUtility.FindWindow(null, title);
                // The rectangle is read only for the log line below.
                WindowUtility.GetWindowRect(hWnd, out rect);
                DebugWriteLine("Move [{0}] ({1},{2},{3},{4}))", title, rect.X, rect.Y, rect.Width, rect.Height);
                WindowUtility.ShowWindowAsync(hWnd, SpecialWindowHandles.SW_RESTORE);
                // SWP_ASYNCWINDOWPOS posts the request to the window's own thread, so, like the
                // ShowWindowAsync calls around it, this does not wait for that window to respond.
                WindowUtility.SetWindowPos(hWnd, SpecialWindowHandles.Top, _screenBounds(), SetWindowPosFlags.SWP_ASYNCWINDOWPOS | SetWindowPosFlags.SWP_HIDEWINDOW | SetWindowPosFlags.SWP_NOZORDER);
                WindowUtility.ShowWindowAsync(hWnd, SpecialWindowHandles.SW_MAXIMIZE);
            }
        }
        #endregion
        #region allcapture_Push
        /// <summary>
        /// Shared by mouse, touch and Enter-key presses.
        /// </summary>
        private void captureButton_Push(object sender, RoutedEventArgs e)
        {
            if (_title == "Desktop")
            {
                // The desktop entry only raises OnDesktopButtonClick. No window is activated and
                // OnCaptureControlButtonClick is not raised.
                DebugWriteLine("Show Desktop");
                OnDesktopButtonClick(sender, e);
            }
            else
            {
                // TaskChangerはまとめてあつかう
                if (_processName.Equals(LauncherPropertyAccess.Instance.ProcessName))
                {
                    moveAllWindowInLaunChanger();
                }
                else
                {
                    // A minimized window needs SW_RESTORE to return to its earlier size and
                    // position. SW_SHOW displays a window in its current state, so it would leave
                    // a minimized window minimized.
                    if (IsIconic(_hWnd))
                    {
                        DebugWriteLine(_processName + " : SW_RESTORE");
                        WindowUtility.ShowWindowAsync(_hWnd, SpecialWindowHandles.SW_RESTORE);
                    }
                    else
                    {
                        DebugWriteLine(_processName + " : SW_SHOW");
                        WindowUtility.ShowWindowAsync(_hWnd, SpecialWindowHandles.SW_SHOW);
                    }
                }
                
                // Runs after either branch, so this button's own window is brought to the front
                // before the owner is notified. That includes the launcher case, where all the
                // launcher windows were moved first.
                WindowUtility.SetForegroundWindow(_hWnd);
                OnCaptureControlButtonClick(sender, e);
            }
        }
        #endregion
        #region Event Handlings

        private void captureButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            captureButton_Push(sender, e);
        }
        private void captureButton_TouchDown(object sender, TouchEventArgs e)
        {
            captureButton_Push(sender, e);
            // Marking the touch handled keeps it from also being promoted to a mouse press, which
            // would reach captureButton_MouseDown and push a second time.
            e.Handled = true;
        }
        private void captureButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter pushes the button; other keys fall through unhandled.
            if (e.Key == Key.Enter)
            {
                captureButton_Push(sender, e);
            }
        }

        #endregion

        #endregion

        public static void DebugWriteLine(string format, params object[] args)
        {
        }
    }
}
