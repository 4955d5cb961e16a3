using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace UartSet {
	///----------------------------------------------------------------------------
	/// App
	///----------------------------------------------------------------------------
	public partial class App : Application {

		/// <summary>
		/// The language files (Language\&lt;culture&gt;.xaml) lie beside the executable.
		/// </summary>
		private const string LanguageFolderName = "Language";

		private static ResourceDictionary languageDictionary;

		// --- public method -----
		/// <summary>
		/// Returns the text of the current UI language, or defaultText when there is none. Works
		/// before any window exists (PortSet's field initialisers call it).
		/// </summary>
		internal static string GetLocalizeString(string key, string defaultText) {
			try {
				string text = LanguageDictionary[key] as string;
				return String.IsNullOrEmpty(text) ? defaultText : text;
			} catch (Exception) {
				return defaultText;
			}
		}

		/// <summary>
		/// Merges the shared resources (the language dictionary) into a control's resources.
		/// </summary>
		internal static void SetResources(ResourceDictionary resources) {
			resources.MergedDictionaries.Add(LanguageDictionary);
		}

		// --- private property -----
		private static ResourceDictionary LanguageDictionary {
			get {
				if (languageDictionary == null) {
					languageDictionary = new ResourceDictionary();
					try {
						string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LanguageFolderName, CultureInfo.CurrentUICulture.Name + ".xaml");
						if (File.Exists(path)) {
							using (FileStream stream = File.OpenRead(path)) {
								languageDictionary = (ResourceDictionary)XamlReader.Load(stream);
							}
						}
					} catch (Exception) {
					}
				}
				return languageDictionary;
			}
		}
	}
}
