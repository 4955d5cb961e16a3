/*
 * Static helpers the TaskChanger windows use to reach their settings. Every INI path is built from
 * the ini folder, colours and localized strings are read from INI files, and images are loaded
 * fully into memory. Read failures are absorbed: a colour falls back to black, a missing language
 * file falls back to 1033, and an unreadable image yields null. On startup the application only
 * constructs MainWindow, whose constructor shows the trigger window and, when configured, the list
 * itself.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ApplicationCommon;
using TaskChanger.Properties;

namespace TaskChanger
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        #region Constant

        /// <summary>言語ファイルが無いときに使う言語（英語）</summary>
        private const int DEFAULT_LANGUAGE = 1033;

        /// <summary>色が読めなかったときの色</summary>
        private static readonly Color FALLBACK_COLOR = Colors.Black;

        #endregion
        #region Property

        /// <summary>
        /// iniファイルのフォルダ（実行ファイルと同じ場所）
        /// </summary>
        private static string IniFileDirectory
        {
            // The separator is appended before resolving, so callers can concatenate file names
            // directly onto the result.
            get { return GetFullPath(IniFileResource.INI_FILE_FOLDER_NAME + Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// Option.ini のパス
        /// </summary>
        public static string OptionIniPath
        {
            get { return IniFileDirectory + IniFileResource.INI_FILE_NAME_OPTION + IniFileResource.INI_FILE_EXTENSION; }
        }

        #endregion
        #region Method

        /// <summary>
        /// 通常時の色を取得します
        /// </summary>
        public static Color GetNormalColor(string section, string key)
        {
            return GetColor(IniFileDirectory + IniFileResource.INI_FILE_NAME_NORMAL_COLOR + IniFileResource.INI_FILE_EXTENSION, section, key);
        }

        /// <summary>
        /// 選択時の色を取得します
        /// </summary>
        public static Color GetSelectColor(string section, string key)
        {
            return GetColor(IniFileDirectory + IniFileResource.INI_FILE_NAME_SELECT_COLOR + IniFileResource.INI_FILE_EXTENSION, section, key);
        }

        /// <summary>
        /// 上から下へのグラデーションブラシを作成します
        /// </summary>
        public static LinearGradientBrush GetVerticalLinearBrush(Color top, Color bottom)
        {
            return new LinearGradientBrush(top, bottom, new Point(0.5, 0), new Point(0.5, 1));
        }

        /// <summary>
        /// UI言語の言語ファイルから文字列を取得します（無いときは英語）
        /// </summary>
        public static string GetLocalizeString(string section, string key)
        {
            // The user's default UI language ID names a subfolder of the locale folder. For
            // example, 1041 gives the ini folder, then the locale folder, then 1041, then the
            // language file. When that file is missing, the 1033 folder is used, and that file's
            // existence is not checked again.
            var path = GetLanguageIniPath(IniFileUtility.GetUserDefaultUILanguage());
            if (!File.Exists(path))
            {
                path = GetLanguageIniPath(DEFAULT_LANGUAGE);
            }

            return IniFileUtility.GetStringFromIniFile(path, section, key);
        }

        /// <summary>
        /// 画像を読み込みます（パスが空またはファイルが無いときはnull）
        /// </summary>
        public static BitmapImage GetBitmapImage(string path)
        {
            try
            {
                if (path == "" || !File.Exists(path))
                {
                    return null;
                }

                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards and read errors surface here, inside the try.
                image.CacheOption = BitmapCacheOption.OnLoad;
                // new Uri needs an absolute path. A relative one throws UriFormatException, which
                // the catch turns into null.
                image.UriSource = new Uri(path);
                image.EndInit();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 実行ファイルの場所からの絶対パスに変換します
        /// </summary>
        public static string GetFullPath(string path)
        {
            return IniFileUtility.GetAbsolutePath(path);
        }

        /// <summary>
        /// ファイルをバックアップします
        /// </summary>
        public static void BackupFile(string path, bool isCopy)
        {
            IniFileUtility.BackupFile(path, isCopy);
        }

        /// <summary>
        /// 起動時の処理（タスク一覧はトリガーまたは起動モードで表示される）
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow();
        }

        private static string GetLanguageIniPath(int language)
        {
            return IniFileDirectory + IniFileResource.LOCALE_FOLDER_NAME + Path.DirectorySeparatorChar + language + Path.DirectorySeparatorChar + IniFileResource.INI_FILE_NAME_LANGUAGE + IniFileResource.INI_FILE_EXTENSION;
        }

        private static Color GetColor(string path, string section, string key)
        {
            try
            {
                // Accepts any string ColorConverter knows, such as a colour name or #AARRGGBB. An
                // unknown or missing value makes it throw, and the catch returns black.
                return (Color)ColorConverter.ConvertFromString(IniFileUtility.GetStringFromIniFile(path, section, key));
            }
            catch (Exception)
            {
                return FALLBACK_COLOR;
            }
        }

        #endregion
    }
}
