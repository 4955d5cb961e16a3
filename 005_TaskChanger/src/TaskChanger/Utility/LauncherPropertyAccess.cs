using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TaskChanger.Utility
{
    /// <summary>
    /// Properties of the launcher shell, whose windows are moved together as one group.
    /// </summary>
    public class LauncherPropertyAccess
    {
        #region fields

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        private static readonly LauncherPropertyAccess _instance = new LauncherPropertyAccess();

        #endregion

        #region properties

        public static LauncherPropertyAccess Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The launcher's process name.
        /// </summary>
        public string ProcessName
        {
            get { return "LaunChanger"; }
        }

        /// <summary>
        /// The titles of the launcher's visible top-level windows.
        /// </summary>
        public IEnumerable<string> WindowTitles
        {
            get
            {
                var processIds = Process.GetProcessesByName(ProcessName).Select(p => p.Id).ToList();
                var titles = new List<string>();
                EnumWindows((hWnd, lParam) =>
                {
                    int pid;
                    GetWindowThreadProcessId(hWnd, out pid);
                    var sb = new StringBuilder(1024);
                    if (processIds.Contains(pid) && IsWindowVisible(hWnd) && GetWindowText(hWnd, sb, sb.Capacity) > 0)
                    {
                        titles.Add(sb.ToString());
                    }
                    return true;
                }, IntPtr.Zero);
                return titles;
            }
        }

        #endregion
    }
}
