/*
 * Lets the user switch a runtime between two USB download modes by writing a DWORD value under
 * HKLM\SOFTWARE\RTPB and, when the mode is turned on, rewriting several INI files to point at a
 * fixed executable. The constructor reads the registry value once into isLegacy, and
 * EnableControls uses it to pre-select the current mode and leave only the other radio button
 * selectable. Picking that button enables OK, and btnOk_Click writes the opposite value, updates
 * the INI files only on the enable path, then shows a restart dialog and closes. Each helper
 * catches and logs its own exceptions and reports success as a bool.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Principal;

namespace MiniUsbDownloadManager_Zallanex
{    
    public partial class FormMain : Form
    {      
        /// <summary>
        /// Fixed absolute INI paths; UpdateConfigFile writes into all five of them.
        /// </summary>
        private const string iniOption = "C:/Utility/ini/Option.ini";

        private const string iniHideStartup = "C:/Utility/ini/HideStartup.ini";

        private const string iniHibernation = "C:/Utility/exe/Startup/ini/Hibernation.ini";

        private const string iniHORMenable = "C:/Utility/exe/Startup/ini/HORMenable.ini";

        private const string iniStartup = "C:/Utility/exe/ResumeStartup/ini/Startup.ini";
        
        /// <summary>
        /// Executable path and process name written into the RUNTIME and ID1 entries when the mode
        /// is enabled.
        /// </summary>
        private const string theITMPath = @"C:\Peltetro\RTPrimaryBoot\RTPrimaryBoot.exe";
        
        private const string theITMName = "RTPrimaryBoot";

        /// <summary>
        /// registry
        /// </summary>
        private const string registryRTPB = @"HKEY_LOCAL_MACHINE\SOFTWARE\RTPB";

        /// <summary>
        /// registry key name 
        /// </summary>
        private const string registryRTPBKeyName = "UsbServer";

        private const string legacyAppName = "PCRuntime";

        private const string imaginAppName = "PCPlatform";
        
        private const string logFileName = "log.txt";
        
        /// <summary>
        /// True when UsbServer is not exactly 1 (missing, non-numeric or any other number). It is
        /// set once in the constructor and never refreshed, so OK always writes the opposite of the
        /// state read at startup.
        /// </summary>
        private bool isLegacy;

        public FormMain()
        {
            InitializeComponent();

            try
            {
                // If anything in this block throws, EnableControls is skipped and the radio
                // buttons and OK keep their designer defaults.
                isLegacy = IsUsbServerEnabled () == false;
                Logs.Log(string.Format("The runtime is {0}legacy.", isLegacy ? string.Empty : "not " ));

                EnableControls();
            }
            catch (Exception ex)
            {
                Logs.Log(ex);
            }            
        }

        /// <summary>
        /// Returns true when any running process name contains name as a case-sensitive substring,
        /// so a longer name that includes it also matches. An exception while enumerating is logged
        /// and the result is whatever found held at that point.
        /// </summary>
        private bool FindRunningProcess(string name)
        {
            bool found = false;
            Logs.Log(string.Format("Try to find the process named \"{0}\"", name));
            

            try
            {
               foreach (Process p in Process.GetProcesses())
               {
                  if (p.ProcessName.Contains(name))
                  {
                      found = true;
                      break;
                   }
               }
            }
            catch(Exception ex)
            {
                Logs.Log(ex);
            }

            if (found) 
            {
                Logs.Log(string.Format("Found the process named \"{0}\"", name));
            }
            else
            {
                Logs.Log(string.Format("Coulnd find he process named \"{0}\"", name));
            }
            return found;
        }

        /// <summary>
        /// Registry.GetValue returns null when the value is missing. Otherwise the value is turned
        /// into text and parsed, so only something that parses to the integer 1 counts as enabled:
        /// a DWORD 1 or the string "1" gives true, while 0, "yes" or a missing value gives false.
        /// Any exception also gives false.
        /// </summary>
        private bool IsUsbServerEnabled()
        {
            bool enabled = false;

            try
            {
                object keyValue = Registry.GetValue(registryRTPB, registryRTPBKeyName, null);
                if (keyValue == null)
                {
                    Logs.Log(string.Format("The registry key \"{0}\\{1}\" does NOT exist", registryRTPB, registryRTPBKeyName));
                }
                else
                {
                    Logs.Log(string.Format("The registry key \"{0}\\{1}\" exists, its value is {2}", registryRTPB, registryRTPBKeyName, keyValue));
                    int intValue;
                    enabled = int.TryParse(keyValue.ToString(), out intValue);
                    enabled = enabled && (intValue == 1);
                }
            }
            catch (Exception ex)
            {
                enabled = false;
                Logs.Log(ex);
            }
            return enabled;
        }

        /// <summary>
        /// Makes sure Software\RTPB exists under HKLM, then opens it writable and stores newValue
        /// as a DWORD named UsbServer. It returns false after logging if any step throws, for
        /// example when the process may not write to HKLM.
        /// </summary>
        private bool SetRegistryValue(int newValue)
        {
            bool success = true;

            try
            {
                // Opened read-only only to test whether the key exists; the handle is closed in
                // both branches before the writable open below.
                RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"Software\RTPB");
                if (subKey == null)
                {
                    Logs.Log(string.Format("The registry subkey \"{0}\" does NOT exist", registryRTPB));
                    Logs.Log("Try to create the registry subkey...");
                    Registry.LocalMachine.CreateSubKey(@"Software\RTPB").Close();
                    Logs.Log(string.Format("The registry subkey \"{0}\" created.", registryRTPB));
                }
                else
                {
                    subKey.Close();
                }

                // This read only decides whether the log messages say create or update.
                object keyValue = Registry.GetValue(registryRTPB, registryRTPBKeyName, null);
                string operation = keyValue == null ? "create" : "update";
                Logs.Log(string.Format("Try to {0} the registry key...", operation));
   
                RegistryKey updateRegistry = Registry.LocalMachine.OpenSubKey(@"Software\RTPB", true);
                updateRegistry.SetValue(registryRTPBKeyName, newValue, RegistryValueKind.DWord);
                updateRegistry.Close();
                Logs.Log(string.Format("The registry key has been {0} successfully.", operation));
                       
            }
            catch (Exception ex)
            {
                success = false;
                Logs.Log(ex);
            }

            return success;
        }

        /// <summary>
        /// Points startup at the fixed executable: RUNTIME in Option.ini and ID1 in HideStartup.ini
        /// get its path, while ID2 and ID4 there and the ID1 path in the other three files are set
        /// to empty. Writes stop at the first exception, so files written before it stay changed
        /// when false is returned.
        /// </summary>
        private bool UpdateConfigFile()
        {
            bool success = true;
          
            try
            {
                  IniFile itmOption = new IniFile(iniOption);
                  itmOption.IniWriteValue("RUNTIME", "Path", theITMPath);
                  itmOption.IniWriteValue("RUNTIME", "ProcessName", theITMName);
                  itmOption.IniWriteValue("RUNTIME", "Param", string.Empty);

                  

                  itmOption = new IniFile(iniHideStartup);
                  itmOption.IniWriteValue("ID1", "Path", theITMPath);
                  itmOption.IniWriteValue("ID1", "Param", string.Empty);

                  itmOption.IniWriteValue("ID2", "Path", string.Empty);
                  itmOption.IniWriteValue("ID2", "Param", string.Empty);

                  itmOption.IniWriteValue("ID4", "Path", string.Empty);
                  itmOption.IniWriteValue("ID4", "Param", string.Empty);

                  itmOption = new IniFile(iniStartup);
                  itmOption.IniWriteValue("ID1", "Path", string.Empty);                  

                  itmOption = new IniFile(iniHibernation);
                  itmOption.IniWriteValue("ID1", "Path", string.Empty);                  

                  itmOption = new IniFile(iniHORMenable);
                  itmOption.IniWriteValue("ID1", "Path", string.Empty);
                                  
                  itmOption = null;
            }
            catch (Exception ex)
            {
                success = false;
                Logs.Log(ex);
            }

            return success;
        }

        /// <summary>
        /// Checks the radio button for the current mode and disables it, so only the other mode can
        /// be chosen. For example, isLegacy true checks and disables the first button and enables
        /// the second.
        /// </summary>
        private void EnableControls()
        {
            radVijeoDesigner.Checked = isLegacy;
            radVijeoXD.Checked = ! isLegacy;
            radVijeoDesigner.Enabled = ! isLegacy;
            radVijeoXD.Enabled = isLegacy;
            // Must come last: setting Checked above raises CheckedChanged, which turns OK on, and
            // this line turns it back off until the user makes a choice.
            btnOk.Enabled = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enabling writes 1 and rewrites the INI files only if that write succeeded; disabling
        /// writes 0 and leaves the INI files as they are. The restart dialog is shown whatever
        /// these calls return, and both buttons stay disabled until the form closes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            btnOk.Enabled = false;
            btnCancel.Enabled = false;

            if (isLegacy)
            {
                if (SetRegistryValue(1))
                {
                    UpdateConfigFile();
                }
            }
            else
            {
                SetRegistryValue(0);
            }

            Cursor = Cursors.Arrow;
            // ShowDialog blocks until the user picks a restart option, and the dialog is disposed
            // before this form closes.
            RebootDialog rebootDlg = new RebootDialog();
            rebootDlg.ShowDialog();
            rebootDlg.Dispose();
            Close();
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Shared by both radio buttons; every check change, including those made by
        /// EnableControls, turns OK on.
        /// </summary>
        private void rad_CheckedChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = true; 
        }
    }
}
