/*
 * Holds one startup step, either a program to run or a timed pause, and reads or writes it in ini
 * section "ID" plus its number. The count of steps is kept under Number in section COMMON.
 * GetNumber gives the count a caller loops over, and Load fills the public fields for one step.
 * Save writes the fields back after blanking those the step's type does not use.
 */
using System;
using System.IO;

namespace ApplicationCommon
{
	public class StartupInformation
	{
        private static readonly string INI_SECTION_COMMON = "COMMON";
        private static readonly string INI_SECTION_ID = "ID";
        private static readonly string INI_KEY_NUMBER = "Number";
        private static readonly string INI_KEY_TYPE = "Type";
        private static readonly string INI_KEY_PATH = "Path";
        private static readonly string INI_KEY_PARAM = "Param";
        private static readonly string INI_KEY_WAIT = "Wait";
        private static readonly string INI_KEY_CHECK = "Check";
        private static readonly string INI_KEY_TIME = "Time";
        private static readonly string INI_KEY_UNIT = "Unit";

        private static readonly string INI_VALUE_TIME = "TIME";
        private static readonly string INI_VALUE_MSEC = "MSEC";

        public enum StartupType
        {
            TYPE_EXE,
            TYPE_TIME
        };
        public enum TimeUnit
        {
            TIME_MSEC,
            TIME_SEC
        };

        public StartupType stType;
		public string strPath = "";
		public string strParam = "";
        public bool bWait;
        public bool bCheck;
        /// <summary>
        /// Length of a timed pause, in the units given by tuUnit. Save forces it to 0 for program
        /// steps.
        /// </summary>
        public int iTime;
        public TimeUnit tuUnit;

        /// <summary>
        /// プログラムの起動情報をクリアする
        /// </summary>
        public void ClearInformation()
        {
            stType = StartupType.TYPE_EXE;
            strPath = "";
            strParam = "";
            bWait = false;
            bCheck = false;
            iTime = 0;
            tuUnit = TimeUnit.TIME_MSEC;
        }

        /// <summary>
        /// 登録数を取得する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <returns>登録数</returns>
		public int GetNumber(string iniFilePath)
		{
            // A missing or non-numeric Number yields 0, so a caller loops over no entries.
            int number = 0;

            Int32.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath,
                    INI_SECTION_COMMON,
                    INI_KEY_NUMBER), out number);

            return number;
		}

        /// <summary>
        /// 情報をiniファイルから読み込んで設定する
        /// 情報はメンバ変数に保持する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public void Load(string iniFilePath, int id)
        {
            string type = IniFileUtility.GetStringFromIniFile(
                iniFilePath,
                INI_SECTION_ID + id.ToString(),
                INI_KEY_TYPE);

            // Type
            if (type == INI_VALUE_TIME)
            {
                stType = StartupType.TYPE_TIME;
            }
            else
            {
                stType = StartupType.TYPE_EXE;
            }

            // Path
            strPath = IniFileUtility.GetAbsolutePath(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH));

            // Param
            strParam = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM);

            // Wait
            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_WAIT), out bWait);

            // Check
            Boolean.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_CHECK), out bCheck);

            // Time
            int.TryParse(
                IniFileUtility.GetStringFromIniFile(
                    iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TIME), out iTime);

            // Unit
            string unit = IniFileUtility.GetStringFromIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_UNIT);
            // Only "MSEC" gives milliseconds. Any other text, including the empty unit Save writes
            // for program steps, gives TIME_SEC, whereas ClearInformation defaults to TIME_MSEC.
            // An EXE step saved and loaded again therefore comes back with tuUnit TIME_SEC.
            if (unit == INI_VALUE_MSEC)
            {
                tuUnit = TimeUnit.TIME_MSEC;
            }
            else
            {
                tuUnit = TimeUnit.TIME_SEC;
            }
        }

        /// <summary>
        /// 情報をiniファイルに保存する
        /// </summary>
        /// <param name="iniFilePath">iniファイルパス</param>
        /// <param name="id">登録ID</param>
        public bool Save(string iniFilePath, int id)
        {
            // Save changes this object as well as the file: a program step gets iTime 0 and an
            // empty unit, and a timed step gets strPath cleared, so unused fields are written
            // blank. Every write is attempted, and the result is false if any failed.
            Boolean ret = true;
            string type = "";
            string unit = "";

            if (stType == StartupType.TYPE_EXE)
            {
                // Load has no test for "EXE"; it maps this back to TYPE_EXE only because the value
                // is not "TIME".
                type = "EXE";
                iTime = 0;
                unit = "";
            }
            else
            {
                type = "TIME";
                if (tuUnit == TimeUnit.TIME_SEC)
                {
                    // "SEC" reads back as TIME_SEC because Load treats anything other than "MSEC"
                    // as seconds.
                    unit = "SEC";
                }
                else
                {
                    unit = "MSEC";
                }
                strPath = "";
            }

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TYPE, type);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PATH, strPath);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_PARAM, strParam);

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_WAIT, bWait.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_CHECK, bCheck.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_TIME, iTime.ToString());

            ret &= IniFileUtility.WriteStringToIniFile(
                iniFilePath, INI_SECTION_ID + id.ToString(), INI_KEY_UNIT, unit);

            return ret;
        }
	};
}
