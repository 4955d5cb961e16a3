using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ApplicationCommon;

namespace TaskChanger.Utility
{
    /// <summary>
    /// Properties of the launcher shell, whose windows are moved together as one group.
    /// </summary>
    public class LauncherPropertyAccess
    {
        #region fields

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
                return WindowUtility.GetVisibleWindows().Where(w => processIds.Contains(w.Item2)).Select(w => w.Item3).ToList();
            }
        }

        #endregion
    }
}
