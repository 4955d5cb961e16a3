/*
 * Reads password policy switches from the option INI file and checks candidate passwords against
 * them. GetTypeString maps each PasswordType to an INI section. GetDuration, GetLength and
 * GetCharacter each read one key in that section and count only the exact string "1" as on, and
 * GetLevel reports whether any of the three is on. CheckLength and CheckCharacter test a string
 * against the minimum length in the security section and against a required mix of character
 * classes.
 */
using ApplicationCommon;
using System.Text.RegularExpressions;
using LaunChanger.Properties;

namespace LaunChanger
{
    public static class PasswordSecurity
    {
        public const string ENCRYPT_PASSWORD = "ENCRYPT_PASSWORD_PLACEHOLDER";

        public enum PasswordType : int
        {
            //モード変更
            PASSWORD_MODE_CHANGE = 0,

            //ページ変更
            PASSWORD_PAGE_CHANGE = 1,
        }

        /// <summary>
        /// 有効化されているかどうか
        /// </summary>
        public static bool GetLevel(PasswordSecurity.PasswordType type)
        {
            // Short-circuits, so the INI file is read only until the first switch that is "1".
            return PasswordSecurity.GetDuration(type) || PasswordSecurity.GetLength(type) || PasswordSecurity.GetCharacter(type);
        }

        public static bool GetDuration(PasswordSecurity.PasswordType type)
        {
            return IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                PasswordSecurity.GetTypeString(type),
                IniFileResource.INI_KEY_SECURITY_DURATION) == "1";
        }

        public static bool GetLength(PasswordSecurity.PasswordType type)
        {
            return IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                PasswordSecurity.GetTypeString(type),
                IniFileResource.INI_KEY_SECURITY_LENGTH) == "1";
        }

        public static bool GetCharacter(PasswordSecurity.PasswordType type)
        {
            return IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                PasswordSecurity.GetTypeString(type),
                IniFileResource.INI_KEY_SECURITY_CHARACTER) == "1";
        }

        public static string GetTypeString(PasswordSecurity.PasswordType type)
        {
            // An enum value outside the two cases leaves this empty, and the lookups then use an
            // empty section name.
            string str = "";
            switch (type)
            {
                case PasswordSecurity.PasswordType.PASSWORD_MODE_CHANGE:
                    str = IniFileResource.INI_SECTION_MODEPASS;
                    break;
                case PasswordSecurity.PasswordType.PASSWORD_PAGE_CHANGE:
                    str = IniFileResource.INI_SECTION_PAGEPASS;
                    break;
            }
            return str;
        }

        public static bool CheckLength(string str)
        {
            int size = 0;
            // If the key is missing or not a number, TryParse leaves size at 0 and every string
            // passes. With "8", "abc" fails because 3 < 8. A null str throws on Length.
            int.TryParse(IniFileUtility.GetStringFromIniFile(App.OptionIniPath,
                IniFileResource.INI_SECTION_SECURITY,
                IniFileResource.INI_KEY_LENGTH), out size);
            if (str.Length < size) return false;
            return true;
        }

        public static bool CheckCharacter(string str)
        {
            // Each single-character class must match at least once, and a failed Match has Length
            // 0.
            Regex rUppercase = new Regex("[A-Z]");
            if (rUppercase.Match(str).Length == 0) return false;
            Regex rLowercase = new Regex("[a-z]");
            if (rLowercase.Match(str).Length == 0) return false;
            Regex rNumber = new Regex("[0-9]");
            if (rNumber.Match(str).Length == 0) return false;
            // The four ranges cover the printable ASCII punctuation, from '!' to '/', ':' to '@',
            // '[' to '`' and '{' to '~'.
            Regex rSymbol = new Regex(@"[!-/:-@\[-`\{-~]");
            if (rSymbol.Match(str).Length == 0) return false;
            // Rejects any character outside those sets, such as a space or a non-ASCII letter. So
            // "Ab1!" passes, but "Ab1! x" fails.
            Regex rOnly = new Regex(@"^[a-zA-Z0-9!-/:-@\[-`\{-~]+$");
            if (rOnly.Match(str).Length == 0) return false;
            return true;
        }
    }
}
