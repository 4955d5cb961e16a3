/*
 * Holds the settings of one entry as public fields and moves them between those fields and an ini
 * section named "ID" plus the entry number. Load reads every key through IniFileUtility, passing
 * Path, Directory, Icon and Image through GetAbsolutePath and parsing the flags and the tip count.
 * SaveAll writes every key back, while SaveProgramToPageIni and SaveProgramToToolIni each write a
 * different subset of keys to the section. Set and Get copy all fields between two instances, with
 * each keeping its own tip list. IsInfoSetting, IsExists and StartOption then judge the values
 * held.
 */
using System;
using System.Collections;
using System.IO;

namespace ApplicationCommon
{
    public class ProgramInformation
    {
        /// <summary>
        /// IsExists tests this against both directories and files, and it is the only field
        /// IsInfoSettingPath requires for a non-tool entry.
        /// </summary>
        public string strPath = "";
        /// <summary>
        /// After Load, a non-empty value ends in a backslash. Together with strIniFileName, it is
        /// what IsInfoSettingTool requires when bTool is set.
        /// </summary>
        public string strDirectory = "";
        public string strIniFileName = "";
        public string strParam = "";
        public string strIcon = "";
        public bool   bTopmost;
        public string strColor = "";
        public string strName = "";
        /// <summary>
        /// Chooses which check IsInfoSetting applies: tool entries need strDirectory and
        /// strIniFileName, and other entries need strPath.
        /// </summary>
        public bool   bTool;
        /// <summary>
        /// Sets how many TipN keys Load reads. The save methods write this value but write as many
        /// Tip keys as strTips holds, so keep it equal to strTips.Count for the tips to load back
        /// unchanged.
        /// </summary>
        public int    iLineNumber;
        /// <summary>
        /// Holds tip lines as objects. Saving writes each one through ToString under the one-based
        /// keys Tip1, Tip2 and so on.
        /// </summary>
        public ArrayList strTips = new ArrayList();
        public bool   bOkOnly;
        public string strTitle = "";
        public bool   bLeft;
        public string strComment = "";
        public string strImage = "";
        public string strNote1 = "";
        public string strNote2 = "";
        public bool   bExecuteMinimized;
        public bool   bProtect;
        public bool   bWait;
        /// <summary>
        /// Raw ini text, which the StartOption property maps to a StartProcessOption value.
        /// </summary>
        public string strStartOption = "";

        /// <summary>
        /// Section names are this prefix plus the entry number, so id 3 reads and writes the
        /// section "ID3".
        /// </summary>
        private readonly string INI_SECTION_ID = "ID";
        private readonly string INI_KEY_PATH = "Path";
        private readonly string INI_KEY_DIRECTORY = "Directory";
        private readonly string INI_KEY_INI_FILE_NAME = "IniFileName";
        private readonly string INI_KEY_PARAM = "Param";
        private readonly string INI_KEY_ICON = "Icon";
        private readonly string INI_KEY_TOPMOST = "Topmost";
        private readonly string INI_KEY_COLOR = "Color";
        private readonly string INI_KEY_NAME = "Name";
        private readonly string INI_KEY_TOOL = "Tool";
        private readonly string INI_KEY_LINE_NUMBER = "LineNumber";
        private readonly string INI_KEY_TIP = "Tip";
        private readonly string INI_KEY_OK_ONLY = "OkOnly";
        private readonly string INI_KEY_TITLE = "Title";
        private readonly string INI_KEY_LEFT = "Left";
        private readonly string INI_KEY_COMMENT = "Comment";
        private readonly string INI_KEY_IMAGE = "Image";
        private readonly string INI_KEY_NOTE1 = "Note1";
        private readonly string INI_KEY_NOTE2 = "Note2";
        private readonly string INI_KEY_EXECUTE_MINIMIZED = "ExecuteMinimized";
        private readonly string INI_KEY_PROTECT = "Protect";
        private readonly string INI_KEY_WAIT = "Wait";
        private readonly string INI_KEY_STARTOPTION = "StartOption";

        /// <summary>
        /// Result of StartOption: None for "NONE", MoveAndResize for "MAXIMIZED", and Move for any
        /// other text.
        /// </summary>
        public enum StartProcessOption
        {
            None,
            Move,
            MoveAndResize,
        };

        public ProgramInformation()
        {
        }

        /// <summary>
        /// Resets every field to its initial value. strTips is emptied in place rather than
        /// replaced, so any code holding the same list sees it cleared.
        /// </summary>
        public void ClearInformation()
        {
            strPath = "";
            strDirectory = "";
            strIniFileName = "";
            strParam = "";
            strIcon = "";
            bTopmost = false;
            strColor = "";
            strName = "";
            bTool = false;
            iLineNumber = 0;
            if (strTips != null)
            {
                strTips.Clear();
            }
            bOkOnly = false;
            strTitle = "";
            bLeft = false;
            strComment = "";
            strImage = "";
            strNote1 = "";
            strNote2 = "";
            bExecuteMinimized = false;
            bProtect = false;
            bWait = false;
            strStartOption = "";
        }

        /// <summary>
        /// 情報をiniファイルから読み込んで設定する
        /// 情報はメンバ変数に保持する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public void Load(string iniFilePath, int id)
        {
            // Each key is read from section "ID" + id. Path-like values go through
            // IniFileUtility.GetAbsolutePath; the rest are stored as read.
            strPath = IniFileUtility.GetAbsolutePath(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH));

            strDirectory = IniFileUtility.GetAbsolutePath(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_DIRECTORY));
            // Adds a trailing backslash unless the value is empty or already ends with one.
            // "C:\Tools" has length 8 and its last backslash at 2, so it becomes "C:\Tools\".
            // "C:\Tools\" has length 9 and its last backslash at 8, so 9 equals 8 + 1 and nothing
            // is added.
            Int32 index = strDirectory.LastIndexOf("\\");
            if (strDirectory.Length != 0 &&
                strDirectory.Length != (index + 1))
            {
                strDirectory += "\\";
            }

            strIniFileName = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_INI_FILE_NAME);

            strParam = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM);

            strIcon = IniFileUtility.GetAbsolutePath(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_ICON));

            // Boolean.TryParse accepts "True" or "False" in any letter case, the form
            // bool.ToString writes on save. On a missing or other value it sets the field to
            // false, as with every flag read below.
            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOPMOST), out bTopmost);

            strColor = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COLOR);

            strName = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NAME);

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOOL), out bTool);

            // A missing or non-numeric LineNumber parses to 0, so no tips are read. A negative
            // count also makes the loop read none.
            Int32.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LINE_NUMBER), out iLineNumber);
            // The list is cleared before filling, so a reused instance does not keep tips from an
            // earlier Load. LineNumber 2 reads Tip1 and Tip2.
            strTips.Clear();
            for (Int32 i = 0; i < iLineNumber; i++)
            {
                strTips.Add(
                    IniFileUtility.GetStringFromIniFile(
                        iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TIP + (i + 1)));
            }

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_OK_ONLY), out bOkOnly);

            strTitle = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TITLE);

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LEFT), out bLeft);

            strComment = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COMMENT);

            strImage = IniFileUtility.GetAbsolutePath(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_IMAGE));

            strNote1 = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE1);

            strNote2 = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE2);

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_EXECUTE_MINIMIZED), out bExecuteMinimized);

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PROTECT), out bProtect);

            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_WAIT), out bWait);

            // Stored as text; the StartOption property interprets it each time it is read.
            strStartOption = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_STARTOPTION);
        }

        /// <summary>
        /// 情報をiniファイルに一括で保存する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public bool SaveAll(string iniFilePath, int id)
        {
            // ret &= still performs every write after one fails, since & does not short-circuit.
            // The method returns false if any single write returned false.
            Boolean ret = true;

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH, strPath);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_DIRECTORY, strDirectory);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_INI_FILE_NAME, strIniFileName);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM, strParam);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_ICON, strIcon);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOPMOST, bTopmost.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COLOR, strColor);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NAME, strName);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOOL, bTool.ToString());

            // LineNumber comes from iLineNumber, while the loop below writes strTips.Count keys.
            // Load trusts LineNumber, so the two must agree.
            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LINE_NUMBER, iLineNumber.ToString());

            // Keys are one-based, so strTips[0] is written as Tip1, matching the keys Load reads.
            for (Int32 i = 0; i < strTips.Count; i++)
            {
                ret &= IniFileUtility.WriteStringToIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TIP + (i + 1), strTips[i].ToString());
            }

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_OK_ONLY, bOkOnly.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TITLE, strTitle);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LEFT, bLeft.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COMMENT, strComment);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_IMAGE, strImage);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE1, strNote1);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE2, strNote2);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_EXECUTE_MINIMIZED, bExecuteMinimized.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PROTECT, bProtect.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_WAIT, bWait.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_STARTOPTION, strStartOption);

            return ret;
        }

        /// <summary>
        /// プログラム情報をページ定義ファイルに保存する(簡易版)
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public bool SaveProgramToPageIni(string iniFilePath, int id)
        {
            // Writes only Path, Directory, IniFileName, Param, Icon, Topmost, Color, Name, Tool,
            // ExecuteMinimized, Protect and StartOption. The tips, OkOnly, Title, Left, Comment,
            // Image, notes and Wait keys are not written here. Every write is attempted, as in
            // SaveAll.
            Boolean ret = true;

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH, strPath);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_DIRECTORY, strDirectory);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_INI_FILE_NAME, strIniFileName);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM, strParam);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_ICON, strIcon);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOPMOST, bTopmost.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COLOR, strColor);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NAME, strName);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TOOL, bTool.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_EXECUTE_MINIMIZED, bExecuteMinimized.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PROTECT, bProtect.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_STARTOPTION, strStartOption);

            return ret;
        }

        /// <summary>
        /// プログラム情報をツール定義ファイルに保存する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public bool SaveProgramToToolIni(string iniFilePath, int id)
        {
            // Writes Path, Param, Icon, Color, Name, the tip count and tips, OkOnly, Title, Left,
            // Comment, Image, both notes, ExecuteMinimized, Wait and StartOption. It does not
            // write Directory, IniFileName, Topmost, Tool or Protect. Every write is attempted,
            // and the result is false if any write failed.
            Boolean ret = true;

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH, strPath);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM, strParam);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_ICON, strIcon);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COLOR, strColor);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NAME, strName);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LINE_NUMBER, iLineNumber.ToString());

            for (Int32 i = 0; i < strTips.Count; i++)
            {
                ret &= IniFileUtility.WriteStringToIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TIP + (i + 1), strTips[i].ToString());
            }

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_OK_ONLY, bOkOnly.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TITLE, strTitle);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_LEFT, bLeft.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_COMMENT, strComment);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_IMAGE, strImage);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE1, strNote1);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_NOTE2, strNote2);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_EXECUTE_MINIMIZED, bExecuteMinimized.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_WAIT, bWait.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_STARTOPTION, strStartOption);

            return ret;
        }

        /// <summary>
        /// プログラム情報に情報を設定する
        /// </summary>
        /// <param name="info">参照するプログラム情報</param>
        public void Set(ProgramInformation info)
        {
            // Copies every field from info, which must not be null since its fields are read
            // directly. Tips are copied element by element, so the two instances keep separate
            // lists.
            strPath = info.strPath;
            strDirectory = info.strDirectory;
            strIniFileName = info.strIniFileName;
            strParam = info.strParam;
            strIcon = info.strIcon;
            bTopmost = info.bTopmost;
            strColor = info.strColor;
            strName = info.strName;
            bTool = info.bTool;
            iLineNumber = info.iLineNumber;
            // When info has no tip list, this instance keeps its current tips instead of clearing
            // them. The elements added are the same objects held in info's list.
            if (info.strTips != null)
            {
                strTips.Clear();
                for (Int32 i = 0; i < info.strTips.Count; i++)
                {
                    strTips.Add(info.strTips[i]);
                }
            }
            bOkOnly = info.bOkOnly;
            strTitle = info.strTitle;
            bLeft = info.bLeft;
            strComment = info.strComment;
            strImage = info.strImage;
            strNote1 = info.strNote1;;
            strNote2 = info.strNote2;;
            bExecuteMinimized = info.bExecuteMinimized;
            bProtect = info.bProtect;
            bWait = info.bWait;
            strStartOption = info.strStartOption;
        }

        /// <summary>
        /// プログラム情報の情報を取得する
        /// </summary>
        /// <param name="info">プログラム情報</param>
        public void Get(ref ProgramInformation info)
        {
            // Writes every field into the object info refers to. info.strTips must already exist
            // because it is cleared before the copy; if this instance has no tip list, the target
            // ends with an empty one.
            info.strPath = strPath;
            info.strDirectory = strDirectory;
            info.strIniFileName = strIniFileName;
            info.strParam = strParam;
            info.strIcon = strIcon;
            info.bTopmost = bTopmost;
            info.strColor = strColor;
            info.strName = strName;
            info.bTool = bTool;
            info.iLineNumber = iLineNumber;
            info.strTips.Clear();
            if (strTips != null)
            {
                for (Int32 i = 0; i < strTips.Count; i++)
                {
                    info.strTips.Add(strTips[i]);
                }
            }
            info.bOkOnly = bOkOnly;
            info.strTitle = strTitle;
            info.bLeft = bLeft;
            info.strComment = strComment;
            info.strImage = strImage;
            info.strNote1 = strNote1;;
            info.strNote2 = strNote2;;
            info.bExecuteMinimized = bExecuteMinimized;
            info.bProtect = bProtect;
            info.bWait = bWait;
            info.strStartOption = strStartOption;
        }

        /// <summary>
        /// プログラム情報が設定されているか
        /// </summary>
        /// <returns>true: OK, false: NG</returns>
        public bool IsInfoSetting()
        {
            Boolean ret = false;

            // Tool entries are judged by directory and ini file name, others by path. For example,
            // bTool true with only strPath set returns false.
            if (bTool)
            {
                ret = IsInfoSettingTool();
            }
            else
            {
                ret = IsInfoSettingPath();
            }

            return ret;
        }

        /// <summary>
        /// ツール情報が設定されているか
        /// </summary>
        /// <returns>true: OK, false: NG</returns>
        public bool IsInfoSettingTool()
        {
            // Null and empty both count as unset; whitespace-only text counts as set.
            return ((strDirectory != null) && (strDirectory != "") &&
                    (strIniFileName != null) && (strIniFileName != ""));
        }

        /// <summary>
        /// PATH情報が設定されているか
        /// </summary>
        /// <returns>true: OK, false: NG</returns>
        public bool IsInfoSettingPath()
        {
            // Only null and the empty string fail; the path is not checked for existence here,
            // which IsExists does.
            return ((strPath != null) && (strPath != ""));
        }

        /// <summary>
        /// パスのファイルが存在するか
        /// </summary>
        /// <returns>true: OK, false: NG</returns>
        public bool IsExists()
        {
            // True when strPath names an existing directory or an existing file, so folder entries
            // pass as well as program files.
            return Directory.Exists(strPath) || File.Exists(strPath);
        }

        public StartProcessOption StartOption
        {
            get
            {
                // The comparisons are exact and case-sensitive, so "maximized" falls through to
                // Move. An empty value, as after ClearInformation or a missing key, also gives
                // Move.
                if (strStartOption == "MAXIMIZED")
                {
                    return StartProcessOption.MoveAndResize;
                }
                else if (strStartOption == "NONE")
                {
                    return StartProcessOption.None;
                }

                return StartProcessOption.Move;
            }
        }
    }
}
