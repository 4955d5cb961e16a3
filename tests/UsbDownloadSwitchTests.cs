/*
 * Drives the mode switch form end to end. Each test gets a fresh temporary working folder and a
 * cleared Software\RTPB key, and Dispose undoes both. Where "C:" is not a drive root, the form's
 * C:/Utility paths and log.txt resolve inside that working folder. A test seeds the UsbServer
 * value or ini files, opens FormMain, and checks a radio button. It then presses OK and answers
 * the restart dialog from a timer. Finally it inspects the registry value, the rewritten ini files
 * and log.txt.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MiniUsbDownloadManager_Zallanex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 004: drives FormMain and RebootDialog in a working folder that holds the panel's folders,
    /// against Mono's registry.
    /// </summary>
    public class UsbDownloadSwitchTests : IDisposable
    {
        /// <summary>
        /// Saved so Dispose can restore it, because the current directory is shared by the whole
        /// process.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// The GUID in "N" format gives each test instance its own folder name, so leftover folders
        /// never collide.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "usbswitch-" + Guid.NewGuid().ToString("N"));

        public UsbDownloadSwitchTests()
        {
            // Combined with the temporary folder, these become the folders the form writes into.
            // Tests check which of them gain files.
            foreach (string sub in new[] { "C:/Utility/ini", "C:/Utility/exe/Startup/ini", "C:/Utility/exe/ResumeStartup/ini" })
            {
                Directory.CreateDirectory(Path.Combine(folder, sub));
            }
            // This must happen before any FormMain is built, because the form's relative paths and
            // log.txt resolve against the current directory.
            Environment.CurrentDirectory = folder;
            // Passing false means a missing key is not an error. Each test starts with no
            // UsbServer value, which is the null case of the theory.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\RTPB", false);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\RTPB", false);
            Environment.CurrentDirectory = previousDirectory;
            // Removed recursively, and only after the directory change above, so the folder is no
            // longer current when it is deleted.
            Directory.Delete(folder, true);
        }

        private static void SetUsbServer(object value)
        {
            // Registry.SetValue picks the kind from the .NET type: an int is stored as a DWord and
            // a string as a String value. This lets the theory try both 1 and "1".
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\RTPB", "UsbServer", value);
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls. Single throws if the name matches no control or more than
            // one.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Checks the option, presses OK and answers the restart dialog with the named button.</summary>
        private static void SwitchAndRestart(FormMain form, string option, string rebootButton)
        {
            form.Show();
            Find<RadioButton>(form, option).PerformClick();
            Assert.True(Find<Button>(form, "btnOk").Enabled);
            bool answered = false;
            // Pressing OK does not return while the restart dialog is open. A WinForms timer ticks
            // on this thread's message loop, so it can reach the dialog from inside that call.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                RebootDialog dialog = Application.OpenForms.OfType<RebootDialog>().FirstOrDefault();
                // Checking Visible waits until the dialog is actually shown before its button is
                // clicked.
                if (dialog != null && dialog.Visible)
                {
                    // Stopped first, so a later tick cannot click a second time.
                    timer.Stop();
                    answered = true;
                    Find<Button>(dialog, rebootButton).PerformClick();
                }
            };
            timer.Start();
            Find<Button>(form, "btnOk").PerformClick();
            timer.Dispose();
            Assert.True(answered);
            // Either outcome counts, since the form may close itself or only hide.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        private static string ReadIni(string path)
        {
            // Line endings are normalised, so expected contents can be written with "\n".
            return File.ReadAllText(path).Replace("\r\n", "\n");
        }

        /// <summary>
        /// Only an int 1 or a string "1" counts as not legacy. A missing value, "abc" and 2 all
        /// count as legacy.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("abc", true)]
        [InlineData(2, true)]
        [InlineData(1, false)]
        [InlineData("1", false)]
        public void StartShowsTheCurrentModeCheckedAndDisabled(object usbServer, bool legacy)
        {
            if (usbServer != null)
            {
                SetUsbServer(usbServer);
            }
            using (var form = new FormMain())
            {
                RadioButton upper = Find<RadioButton>(form, "radVijeoDesigner");
                RadioButton lower = Find<RadioButton>(form, "radVijeoXD");
                // The current mode's button is checked and disabled, and the other is unchecked
                // and enabled. OK stays disabled until the other mode is chosen.
                Assert.Equal(legacy, upper.Checked);
                Assert.Equal(!legacy, upper.Enabled);
                Assert.Equal(!legacy, lower.Checked);
                Assert.Equal(legacy, lower.Enabled);
                Assert.False(Find<Button>(form, "btnOk").Enabled);
            }
            Assert.Contains(legacy ? "The runtime is legacy." : "The runtime is not legacy.", File.ReadAllText("log.txt"));
        }

        [Fact]
        public void SwitchFromLegacySetsTheFlagAndRewritesTheIniFiles()
        {
            File.WriteAllText("C:/Utility/ini/Option.ini", "[LAUNCHER]\r\nPageNumber=3\r\n\r\n[RUNTIME]\r\npath=old.exe\r\nProcessName=old\r\n\r\n[KEYBOARD]\r\nPath=osk.exe\r\n");
            File.WriteAllText("C:/Utility/ini/HideStartup.ini", "[ID2]\r\nPath=two.exe\r\nParam=-x\r\n[ID3]\r\nPath=three.exe\r\n");

            using (var form = new FormMain())
            {
                SwitchAndRestart(form, "radVijeoXD", "btnRestartLater");
            }

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\RTPB"))
            {
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("UsbServer"));
                Assert.Equal(1, key.GetValue("UsbServer"));
            }
            // In [RUNTIME], the lowercase "path" key becomes "Path" with the new value,
            // ProcessName is replaced, and an empty Param is added. The other sections keep their
            // order and content.
            Assert.Equal("[LAUNCHER]\nPageNumber=3\n\n[RUNTIME]\nPath=C:\\Peltetro\\RTPrimaryBoot\\RTPrimaryBoot.exe\nProcessName=RTPrimaryBoot\nParam=\n\n[KEYBOARD]\nPath=osk.exe\n",
                ReadIni("C:/Utility/ini/Option.ini"));
            // [ID2] is blanked and [ID3] is left alone. [ID1] and [ID4] are appended after the
            // existing sections because they were absent.
            Assert.Equal("[ID2]\nPath=\nParam=\n[ID3]\nPath=three.exe\n[ID1]\nPath=C:\\Peltetro\\RTPrimaryBoot\\RTPrimaryBoot.exe\nParam=\n[ID4]\nPath=\nParam=\n",
                ReadIni("C:/Utility/ini/HideStartup.ini"));
            // None of these files exist beforehand; each is created holding only an empty [ID1]
            // Path.
            foreach (string path in new[] { "C:/Utility/exe/ResumeStartup/ini/Startup.ini", "C:/Utility/exe/Startup/ini/Hibernation.ini", "C:/Utility/exe/Startup/ini/HORMenable.ini" })
            {
                Assert.Equal("[ID1]\nPath=\n", ReadIni(path));
            }
            string log = File.ReadAllText("log.txt");
            Assert.Contains("The registry key has been create successfully.", log);
            Assert.DoesNotContain("Exception", log);
        }

        [Fact]
        public void MissingIniFolderStopsTheRestAndIsLogged()
        {
            // Without this folder, the registry write and the ResumeStartup file still happen, but
            // later writes stop. The exception goes to log.txt rather than out of the click.
            Directory.Delete("C:/Utility/exe/Startup/ini");

            using (var form = new FormMain())
            {
                SwitchAndRestart(form, "radVijeoXD", "btnRestartLater");
            }

            Assert.Equal(1, Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\RTPB", "UsbServer", null));
            Assert.True(File.Exists("C:/Utility/exe/ResumeStartup/ini/Startup.ini"));
            Assert.False(File.Exists("C:/Utility/exe/Startup/ini/HORMenable.ini"));
            Assert.Contains("DirectoryNotFoundException", File.ReadAllText("log.txt"));
        }

        [Fact]
        public void SwitchBackClearsTheFlagAndLeavesTheIniFiles()
        {
            SetUsbServer(1);

            using (var form = new FormMain())
            {
                SwitchAndRestart(form, "radVijeoDesigner", "btnRestartLater");
            }

            Assert.Equal(0, Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\RTPB", "UsbServer", null));
            // Only files are listed, so the empty folders from the constructor do not appear.
            // Switching back writes no ini file at all.
            Assert.Equal(new[] { "log.txt" }, Directory.GetFiles(".", "*", SearchOption.AllDirectories).Select(Path.GetFileName));
            Assert.Contains("The registry key has been update successfully.", File.ReadAllText("log.txt"));
        }

        [Fact]
        public void RestartNowRunsShutdownThroughCmd()
        {
            using (var form = new FormMain())
            {
                SwitchAndRestart(form, "radVijeoXD", "btnRestartNow");
            }

            // The restart command writes cmd.log from another process, so this polls up to 50
            // times 100 ms, about five seconds.
            for (int i = 0; i < 50 && !File.Exists("cmd.log"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal("/C shutdown -f -r -t 0\n", File.ReadAllText("cmd.log"));
        }

        [Fact]
        public void CancelClosesWithoutWriting()
        {
            using (var form = new FormMain())
            {
                form.Show();
                Find<RadioButton>(form, "radVijeoXD").PerformClick();
                Find<Button>(form, "btnCancel").PerformClick();
                Assert.False(form.Visible);
            }

            // Cancel writes nothing, so the key removed in the constructor stays absent.
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\RTPB"));
            Assert.Equal(new[] { "log.txt" }, Directory.GetFiles(".", "*", SearchOption.AllDirectories).Select(Path.GetFileName));
        }
    }
}
