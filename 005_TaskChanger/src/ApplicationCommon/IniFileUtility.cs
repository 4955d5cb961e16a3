using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ApplicationCommon
{ 
    /// <summary>
    /// iniファイルユーティリティクラス
    /// </summary>
    internal static class IniFileUtility
    {
        /// <summary>取得バッファサイズ</summary>
        private const int BUFF_SIZE = 256;
        /// <summary>セクション名最大文字数</summary>
        private const int SECTION_NAME_LEN_MAX = 128;
        /// <summary>セクション数最大</summary>
        private const int SECTION_COUNT_MAX = 32;

        /// <summary>
        /// システムのデフォルト言語を取得します
        /// </summary>
        /// <returns>システムのデフォルト言語</returns>       
        [DllImport("kernel32.dll")]
        public static extern int GetUserDefaultUILanguage();

        /// <summary>
        /// INIファイル値取得
        /// </summary>
        /// <param name="lpAppName">セクション名</param>
        /// <param name="lpKeyName">項目名</param>
        /// <param name="lpDefault">値が見つからなかったときに返す値</param>
        /// <param name="lpReturnedString">変数のポインタ</param>
        /// <param name="nSize">返す文字数</param>
        /// <param name="lpFileName">ファイルパス</param>
        [DllImport("kernel32.DLL", CharSet = CharSet.Unicode)]
        private static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);

        /// <summary>
        /// INIファイル値設定
        /// </summary>
        /// <param name="lpAppName">セクション名</param>
        /// <param name="lpKeyName">項目名</param>
        /// <param name="lpString">値</param>
        /// <param name="lpFileName">ファイルパス</param>
        [DllImport("kernel32.DLL", CharSet = CharSet.Unicode)]
        private static extern uint WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFileName);

        /// <summary>
        /// INIファイルセクション名取得
        /// </summary>
        /// <param name="lpszReturnBuffer">セクション名が格納される文字列配列</param>
        /// <param name="nSize">バッファサイズ</param>
        /// <param name="lpFileName">ファイルパス</param>
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, uint nSize, string lpFileName);

        /// <summary>
        /// INIファイル値取得
        /// </summary>
        /// <param name="strFilePath">INIファイルパス</param>
        /// <param name="strSection">セクション名</param>
        /// <param name="strKey">項目名</param>
        /// <returns>項目名に対する値</returns>
        public static string GetStringFromIniFile(string strFilePath, string strSection, string strKey)
        {
            // Stays empty when the key is missing, its value is empty or an exception is thrown,
            // so callers cannot tell these cases apart.
            string wReturn = "";
            try
            {
                // 文字列バッファサイズ保持
                int sectionBuffSize = 1;

                // 文字列バッファ初期サイズ設定
                StringBuilder wSb = new StringBuilder(BUFF_SIZE * sectionBuffSize);

                // INIファイルからデータを取得
                // (取得文字数がバッファ最大数-1と等しい場合は取得しなおし)
                while (GetPrivateProfileString(strSection, strKey, null, wSb, (uint)wSb.Capacity, strFilePath) == wSb.Capacity - 1)
                {
                    // ビルダ・オブジェクトをクリアする
                    wSb.Remove(0, wSb.Length);
                    wSb.Clear();
                    wSb = null;

                    // バッファサイズを大きくして再取得
                    sectionBuffSize++;
                    // The capacity grows by 256 characters each pass, e.g. 256, 512, 768, until
                    // the value fits with room to spare.
                    wSb = new StringBuilder(BUFF_SIZE * sectionBuffSize);
                }

                // The default passed to the API is null, so a missing key leaves the builder empty
                // and the method returns "".
                if (wSb.ToString() != "")
                {
                    wReturn = wSb.ToString();
                    wSb.Replace(wSb.ToString(), null);
                }
            }
            catch (Exception)
            {
                // エラー発生時は空文字返却
            }
            finally
            {
            }

            return wReturn;
        }


        /// <summary>
        /// INIファイル値設定
        /// </summary>
        /// <param name="strFilePath">INIファイルパス</param>
        /// <param name="strSection">セクション名</param>
        /// <param name="strKey">項目名</param>
        /// <param name="strValue">項目値</param>
        /// <returns>true(成功)/false(失敗)</returns>
        public static bool WriteStringToIniFile(string strFilePath, string strSection, string strKey, string strValue)
        {
            bool wRc = false;
            try
            {
                // The empty file is written with a UTF-16 byte order mark so that
                // WritePrivateProfileString keeps writing Unicode text into it; without it, new
                // files would be written in the ANSI code page and lose non-ASCII values.
                if (File.Exists(strFilePath) == false)
                {
                    // 指定ファイルが存在しない場合、生成
                    StreamWriter wFile = new StreamWriter(strFilePath, false, System.Text.Encoding.Unicode);
                    wFile.Close();
                }
            
                // INIファイルへデータを記録、返却
                if (WritePrivateProfileString(strSection, strKey, strValue, strFilePath) != 0)
                {
                    wRc = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }

            return wRc;
        }

        /// <summary>
        /// INIファイルから取得した値をdoubleにして返却
        /// </summary>
        /// <param name="strFilePath">INIファイルパス</param>
        /// <param name="strSection">セクション名</param>
        /// <param name="strKey">項目名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>doubleの値</returns>
        public static double GetDoubleFromIniFile(string strFilePath, string strSection, string strKey, double defaultValue)
        {
            // The default is returned when the key is missing, empty or not a number under the
            // current culture's number format.
            double wReturn = defaultValue;

            try
            {
                string wStrRead = GetStringFromIniFile(strFilePath, strSection, strKey);
                if (wStrRead.Length > 0)
                {
                    double tryRead = 0;
                    if (double.TryParse(wStrRead, out tryRead) == true)
                    {
                        wReturn = tryRead;
                    }
                }
            }
            catch (Exception)
            {
                // エラー発生時はデフォルト値返却
            }

            return wReturn;
        }

        /// <summary>
        /// 相対パスから絶対パスに変換します
        /// </summary>
        /// <param name="path">相対パス。"C:\aaa"のような絶対パスを指定されても可</param>
        /// <returns>絶対パス。</returns>
        public static string GetAbsolutePath(string path)
        {
            string iniFullPath = "";
            try
            {
                // An empty path is returned unchanged rather than resolving to the executable's
                // folder.
                if (path == "")
                {
                    return path;
                }
                Assembly myassem = Assembly.GetExecutingAssembly();
                // The base URI ends with a backslash so that a relative path is resolved inside
                // the executable's folder, not next to it; an absolute path given as the argument
                // replaces the base entirely.
                Uri base1 = new Uri(myassem.Location.Substring(0, myassem.Location.LastIndexOf('\\') + 1));
                Uri myUri = new Uri(base1, path);
                iniFullPath = myUri.LocalPath;
            }
            catch (Exception)
            {
            }
            finally
            {
            }

            // Empty when the path cannot be turned into a URI.
            return iniFullPath;
        }

        /// <summary>バックアップファイルの拡張子</summary>
        public static readonly string BACKUP_FILE = "_";

        /// <summary>
        /// ファイルをバックアップします
        /// </summary>
        /// <param name="strFilePath">コピー元ファイル</param>
        /// <param name="isCopy">true:コピー　false:移動</param>
        public static void BackupFile(string strFilePath, bool isCopy = true)
        {
            try
            {
                if (File.Exists(strFilePath) == false)
                {
                    return;
                }

                // The read-only flag is cleared first so that a later write or move of this file
                // is not refused.
                AwakeReadOnly(strFilePath);

                // An old backup is deleted before copying or moving, since File.Move fails when
                // the target already exists.
                if (File.Exists(strFilePath + BACKUP_FILE) == true)
                {
                    AwakeReadOnly(strFilePath + BACKUP_FILE);
                    File.Delete(strFilePath + BACKUP_FILE);
                }

                if (isCopy == true)
                {
                    File.Copy(strFilePath, strFilePath + BACKUP_FILE, true);
                }
                else
                {
                    // After a move the original file no longer exists, so the next write of
                    // settings starts from a new empty file.
                    File.Move(strFilePath, strFilePath + BACKUP_FILE);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// ファイルをリストアします
        /// </summary>
        /// <param name="strFilePath">リストア元ファイル</param>
        public static void RestoreFile(string strFilePath)
        {
            try
            {
                if (File.Exists(strFilePath + BACKUP_FILE) == false)
                {
                    return;
                }

                // The read-only flag is cleared on the current file, if there is one, so that the
                // overwrite flag lets the copy replace it.
                if (File.Exists(strFilePath) == true)
                {
                    AwakeReadOnly(strFilePath);
                }

                File.Copy(strFilePath + BACKUP_FILE, strFilePath, true);
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// ファイルを読み取り専用から書き込み可能に修正する
        /// </summary>
        /// <param name="strFilePath">対象ファイル</param>
        public static void AwakeReadOnly(string strFilePath)
        {
            FileInfo info = new FileInfo(strFilePath);

            // Any other attributes such as hidden or archive are reset along with the read-only
            // flag.
            if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                info.Attributes = FileAttributes.Normal;
            }
        }

        /// <summary>
        /// 指定したファイル名からセクション名をすべて返します
        /// </summary>
        /// <param name="iniFilePath">iniファイルのパス</param>
        /// <returns>セクション名の配列</returns>
        public static string[] GetPrivateProfileSectionNames(string iniFilePath)
        {
            // The buffer holds 8192 bytes but the API is told 4096, so the reported size never
            // exceeds the array. Names come back separated by NUL characters and the list ends
            // with a double NUL; empty entries are dropped, so a file with no sections gives an
            // empty array.
            uint maxBuffer = 4096; byte[] bytes = new byte[maxBuffer * 2];
            uint bytesReturned = GetPrivateProfileSectionNames(bytes, maxBuffer, iniFilePath);
            // The ANSI API writes the names in the system code page, so they are decoded with it.
            string wTmp = System.Text.Encoding.Default.GetString(bytes);
            return wTmp.Trim('\0').Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
