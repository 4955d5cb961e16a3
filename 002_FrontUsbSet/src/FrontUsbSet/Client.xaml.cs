/*
 * User control with an enable/disable radio pair for the front USB setting. Initialize selects the
 * radio from the stored setting and records the state in effect now, read from XRAM or, failing
 * that, from the display unit. OnOk compares that state with the selected one and asks for
 * confirmation when they differ. It then saves through MachineControl and reboots only if Yes was
 * chosen and the save succeeded.
 */
using System.Windows;
using System.Windows.Controls;

namespace FrontUsbSet
{
    /// <summary>
    /// Client.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class Client : UserControl
    {
        #region [Private fields]

        /// <summary>
        /// Front USB state in effect now; starts true and is overwritten by Initialize, so OnOk
        /// only compares against real state after Initialize has run.
        /// </summary>
        private bool currentEnabled = true;
        #endregion

        public Client()
        {
            InitializeComponent();
        }

        #region [Property]

        internal bool Enabled
        {
            // IsChecked is a nullable bool, so only an explicit true counts as enabled.
            get { return enableRbtn.IsChecked == true; }
        }

        #endregion

        #region [Internal functions]

        internal void Initialize()
        {
            InitializeString();
            enableRbtn.IsChecked = true;
            bool settingFlag = true;
            // LoadFromXram sets both flags to true before reading, so on failure settingFlag stays
            // true (Enable stays selected) and only currentEnabled is taken again from the display
            // unit.
            if (MachineControl.LoadFromXram(ref settingFlag, ref currentEnabled) == false) {
                MachineControl.GetCurrentFromDispUnit(ref currentEnabled);
            }
            if (settingFlag == false) {
                disableRbtn.IsChecked = true;
            }
        }

        /// <summary>
        /// The process after you click the OK button.
        /// </summary>
        /// <returns>true is OK button available, false is OK button unavailable.</returns>
        internal bool OnOk(Window ownerWnd)
        {
            bool rebootOption = false;
            // The dialog only appears when the selection differs from the state in effect now; an
            // unchanged selection is saved without a prompt or reboot.
            if (currentEnabled != Enabled)
            {
                ConfirmDialog dlg = new ConfirmDialog();
                dlg.Owner = ownerWnd;
                dlg.ShowDialog();
                // Yes saves and then reboots, No saves without rebooting, and any other result
                // cancels the OK so the window stays open.
                if (dlg.Result == MessageBoxResult.Yes)
                {
                    rebootOption = true;
                }
                else if (dlg.Result != MessageBoxResult.No)
                {
                    return false;
                }
            }

            // A failed save keeps the window open and skips the reboot.
            if (MachineControl.SaveFrontUsbEnable(Enabled) == false)
            {
                return false;
            }

            if (rebootOption)
            {
                MachineControl.ExitWindows(MachineControl.EWXReboot);
            }
            return true;
        }

        #endregion
        #region [Private functions]

        private void InitializeString()
        {
            TitleLbl.Content = App.GetLocalizeString("Title", TitleLbl.Content.ToString());
            enableRbtn.Content = App.GetLocalizeString("Enable", enableRbtn.Content.ToString());
            disableRbtn.Content = App.GetLocalizeString("Disable", disableRbtn.Content.ToString());
        }

        #endregion
    }
}
