/*
 * Loads UI strings for the current UI culture from a XAML resource file beside the executable, and
 * records at startup whether the window should run full screen. GetLocalizeString builds its
 * dictionary lazily on the first call and keeps it in a static field for all later lookups. On any
 * failure it falls back to the caller's text. Application_Startup sets IsFullScreen before it
 * creates MainWindow.
 */
namespace BlBrightSet
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 全画面表示を指定するコマンドライン引数
        /// </summary>
        private const string FullScreenSwitch = "/fullscreen";

        /// <summary>
        /// 言語ファイルのフォルダ名（実行ファイルと同じ場所）
        /// </summary>
        private const string LanguageFolderName = "Language";

        /// <summary>
        /// 現在のUI言語の文字列（読み込み前はnull）
        /// </summary>
        private static ResourceDictionary languageDictionary;

        /// <summary>
        /// 全画面表示かどうか
        /// </summary>
        internal static bool IsFullScreen { get; private set; }

        /// <summary>
        /// ローカライズ文字列を取得する
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="defaultText">見つからなかったときの文字列</param>
        /// <returns>ローカライズ文字列</returns>
        internal static string GetLocalizeString(string key, string defaultText)
        {
            try
            {
                // The empty dictionary is stored before the file is read. A missing file, or a
                // load that throws, therefore still leaves it cached, and the file is not read
                // again. Every later lookup then returns its default.
                if (languageDictionary == null)
                {
                    languageDictionary = new ResourceDictionary();
                    // 例: Language\ja-JP.xaml（x:Key 付きの sys:String を並べた ResourceDictionary）
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LanguageFolderName, CultureInfo.CurrentUICulture.Name + ".xaml");
                    if (File.Exists(path))
                    {
                        using (FileStream stream = File.OpenRead(path))
                        {
                            // The cast throws when the file's root element is not a
                            // ResourceDictionary. The catch then returns the default while the
                            // field keeps the empty dictionary.
                            languageDictionary = (ResourceDictionary)XamlReader.Load(stream);
                        }
                    }
                }

                string text = languageDictionary[key] as string;
                // A missing key or a non-string value gives null through 'as'. An empty string is
                // treated the same way, so all of these yield defaultText.
                return string.IsNullOrEmpty(text) ? defaultText : text;
            }
            catch (Exception)
            {
                return defaultText;
            }
        }

        /// <summary>
        /// 起動時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // ウィンドウのコンストラクタが参照するため、ウィンドウより先に設定する
            IsFullScreen = e.Args.Any(arg => string.Equals(arg, FullScreenSwitch, StringComparison.OrdinalIgnoreCase));

            new MainWindow().Show();
        }
    }
}
