/*
 * Starts the application with either the main window or an abort window, depending on whether the
 * display type can be read, and supplies localized strings. GetLocalizeString lazily loads
 * Language\<culture>.xaml into a static dictionary on first use and keeps it for all later calls.
 * It returns the caller's default on any missing key or error. IsFullScreen is set from the
 * command line before either window is created.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace FrontUsbSet
{
    public partial class App : Application
    {
        #region [Private fields]

        private const string FullScreenSwitch = "/fullscreen";

        /// <summary>
        /// The language files (Language\&lt;culture&gt;.xaml) lie beside the executable.
        /// </summary>
        private const string LanguageFolderName = "Language";

        private static ResourceDictionary languageDictionary;

        #endregion

        #region [Property]

        internal static bool IsFullScreen { get; private set; }

        #endregion

        #region [Internal functions]

        /// <summary>
        /// Returns the text of the current UI language, or defaultText when there is none.
        /// </summary>
        internal static string GetLocalizeString(string key, string defaultText)
        {
            try {
                if (languageDictionary == null) {
                    // Caching the empty dictionary first means a missing or unreadable file is not
                    // tried again. Every later lookup then returns its default.
                    languageDictionary = new ResourceDictionary();
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LanguageFolderName, CultureInfo.CurrentUICulture.Name + ".xaml");
                    if (File.Exists(path)) {
                        using (FileStream stream = File.OpenRead(path)) {
                            languageDictionary = (ResourceDictionary)XamlReader.Load(stream);
                        }
                    }
                }
                string text = languageDictionary[key] as string;
                // Null from a missing key or a non-string value, and an empty string, all fall
                // back to defaultText.
                return string.IsNullOrEmpty(text) ? defaultText : text;
            }
            catch (Exception) {
                return defaultText;
            }
        }

        #endregion
        #region [Private functions]

        /// <summary>
        /// Without a readable display unit the function is not supported: AbortWindow instead of
        /// MainWindow.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The switch is compared case-insensitively with each argument, so /FullScreen also
            // counts.
            IsFullScreen = e.Args.Any(arg => string.Equals(arg, FullScreenSwitch, StringComparison.OrdinalIgnoreCase));

            int dispType = MachineControl.TpTypeAnalog;
            // Only the success flag of GetDispType decides which window is shown here.
            if (MachineControl.GetDispType(ref dispType)) {
                new MainWindow().Show();
            } else {
                new AbortWindow().Show();
            }
        }

        #endregion
    }
}
