/*
 * Checks the launcher's password helpers and the data files it ships. Passwords are encrypted and
 * decrypted with PasswordString under the PasswordSecurity key, and CheckCharacter is tried on one
 * valid password and on ones that each lack or break one rule. The resource classes are then
 * checked as a whole, and the shipped INI files are read through ShippedData to make sure every
 * section and key the code looks up is there. For colours and texts the value must also be
 * non-empty; for the option file only the lookup is needed.
 */
using System;
using System.Linq;
using ApplicationCommon;
using LaunChanger;
using LaunChanger.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 003: password rules and encryption, and the resources and INI files that ship with the launcher.
    /// </summary>
    public class LauncherTests
    {
        /// <summary>
        /// Relative folder of the shipped INI files; each path is this folder, a file name from
        /// IniFileResource and the ".ini" extension, and the locale file adds a subfolder in
        /// between.
        /// </summary>
        private const string IniFolder = "003_LaunChanger/src/ini/";

        [Fact]
        public void PasswordStringRoundTripsAndRejectsAWrongKey()
        {
            // The key is PasswordSecurity.ENCRYPT_PASSWORD, the key the launcher itself encrypts
            // with.
            string encrypted = PasswordString.EncryptString("Secret#1", PasswordSecurity.ENCRYPT_PASSWORD);

            // An empty result or the plain text itself would both mean nothing was encrypted.
            Assert.NotEqual("", encrypted);
            Assert.NotEqual("Secret#1", encrypted);
            Assert.Equal("Secret#1", PasswordString.DecryptString(encrypted, PasswordSecurity.ENCRYPT_PASSWORD));
            // One extra character on the key must be enough to keep the plain text from coming
            // back; decryption is expected to return some other string here rather than throw.
            Assert.NotEqual("Secret#1", PasswordString.DecryptString(encrypted, PasswordSecurity.ENCRYPT_PASSWORD + "x"));
        }

        /// <summary>
        /// Only the first case is valid. Each of the next four drops one class in turn: no upper
        /// case, no lower case, no digit, no symbol. The last two have all four classes but add a
        /// space or a non-ASCII letter, and still fail. All cases are at least eight characters
        /// long, so length plays no part here.
        /// </summary>
        [Theory]
        [InlineData("Abcdef1!", true)]
        [InlineData("abcdef1!", false)]
        [InlineData("ABCDEF1!", false)]
        [InlineData("Abcdefg!", false)]
        [InlineData("Abcdefg1", false)]
        [InlineData("Abc def1!", false)]
        [InlineData("Abcdef1!\u00e9", false)]
        public void CheckCharacterNeedsEveryClassOfAsciiCharacter(string password, bool valid)
        {
            Assert.Equal(valid, PasswordSecurity.CheckCharacter(password));
        }

        [Fact]
        public void EveryResourceKeyResolves()
        {
            // Each resource class is passed as a Type, so the check covers all of its keys at once
            // rather than a hand-kept list.
            ShippedData.AssertEveryKeyResolves(typeof(IniFileResource));
            ShippedData.AssertEveryKeyResolves(typeof(ColorResource));
            ShippedData.AssertEveryKeyResolves(typeof(LanguageResource));
            // Three literal values are pinned because the tests below build names from them: the
            // extension ends every file path, and INI_SECTION_ID plus a number gives section names
            // such as "ID1" to "ID12".
            Assert.Equal(".ini", IniFileResource.INI_FILE_EXTENSION);
            Assert.Equal("COMMON", IniFileResource.INI_SECTION_COMMON);
            Assert.Equal("ID", IniFileResource.INI_SECTION_ID);
        }

        /// <summary>
        /// keys is a table of rows, each row a section in column 0 and a key in column 1. The file
        /// is looked up under IniFolder with the ".ini" extension added, and every row is looked up
        /// in it. With valueNeeded the value must also be non-empty; without it only the lookup is
        /// done.
        /// </summary>
        private static void AssertIniHolds(string file, string[,] keys, bool valueNeeded)
        {
            var ini = ShippedData.ReadIni(IniFolder + file + IniFileResource.INI_FILE_EXTENSION);
            // GetLength(0) is the number of rows, one per section and key pair.
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                string value = ShippedData.Value(ini, keys[i, 0], keys[i, 1]);
                if (valueNeeded)
                {
                    // The message names the file, section and key, so a failing row can be found
                    // without stepping through the loop.
                    Assert.False(value == "", file + " [" + keys[i, 0] + "] " + keys[i, 1] + " is empty");
                }
            }
        }

        [Fact]
        public void ColourIniFilesHoldEveryColourTheCodeReads()
        {
            // Both colour files are checked with values required, each against its own table.
            AssertIniHolds(IniFileResource.INI_FILE_NAME_NORMAL_COLOR, NormalColors, true);
            AssertIniHolds(IniFileResource.INI_FILE_NAME_SELECT_COLOR, SelectColors, true);
        }

        [Fact]
        public void LanguageIniHoldsEveryText()
        {
            // 1033 is the Windows locale ID for English (United States), so this reads the English
            // language file in its locale subfolder.
            AssertIniHolds(IniFileResource.LOCALE_FOLDER_NAME + "/1033/" + IniFileResource.INI_FILE_NAME_LANGUAGE, Texts, true);
        }

        [Fact]
        public void OptionStartupAndPageIniFilesHoldWhatTheCodeReads()
        {
            // The option file is checked without requiring values, since some keys, such as the
            // password mask, are empty in the shipped file.
            AssertIniHolds(IniFileResource.INI_FILE_NAME_OPTION, Options, false);

            var option = ShippedData.ReadIni(IniFolder + IniFileResource.INI_FILE_NAME_OPTION + IniFileResource.INI_FILE_EXTENSION);
            // No password is set yet, so the mode change asks to set one instead of asking for it.
            Assert.Equal("1", ShippedData.Value(option, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_USE));
            Assert.Equal("", ShippedData.Value(option, IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_PASSWORD_MASK));
            // int.Parse throws if the page count is missing a number, which fails the test before
            // any page is read.
            int pages = int.Parse(ShippedData.Value(option, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER));
            // Pages are numbered from 1 up to and including the count, so a count of 2 reads the
            // page file name with "1" and then with "2" appended.
            for (int page = 1; page <= pages; page++)
            {
                var ini = ShippedData.ReadIni(IniFolder + IniFileResource.INI_FILE_NAME_PAGE + page + IniFileResource.INI_FILE_EXTENSION);
                // Only the lookup of the title is exercised; its value is not compared.
                ShippedData.Value(ini, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_TITLE);
                // The password flag must be exactly "True" or "False", in that case.
                Assert.Contains(ShippedData.Value(ini, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_PASSWORD), new[] { "True", "False" });
                // Every page is looked up for sections ID1 to ID12, twelve icon slots, whatever
                // the count of used icons.
                for (int id = 1; id <= 12; id++)
                {
                    ShippedData.Value(ini, IniFileResource.INI_SECTION_ID + id, IniFileResource.INI_KEY_PATH);
                }
            }

            var startup = ShippedData.ReadIni(IniFolder + IniFileResource.INI_FILE_NAME_STARTUP + IniFileResource.INI_FILE_EXTENSION);
            // The startup file gives its own number of entries, and IDs from 1 up to that number
            // are checked.
            int number = int.Parse(ShippedData.Value(startup, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_NUMBER));
            for (int id = 1; id <= number; id++)
            {
                // Each entry must be either a program to start or a wait.
                Assert.Contains(ShippedData.Value(startup, IniFileResource.INI_SECTION_ID + id, IniFileResource.INI_KEY_TYPE), new[] { "EXE", "TIME" });
                // An empty unit is allowed alongside SEC and MSEC.
                Assert.Contains(ShippedData.Value(startup, IniFileResource.INI_SECTION_ID + id, IniFileResource.INI_KEY_UNIT), new[] { "SEC", "MSEC", "" });
            }
        }

        /// <summary>
        /// Every colour the launcher reads from the normal colour file, as section and key pairs.
        /// Where the key name has "1" or "2" appended, both numbered keys are checked, so
        /// INI_KEY_HEADER_FILL yields rows for its name with "1" and with "2". In the startup
        /// section the add, delete, detail and wait button fills and strokes are checked both with
        /// no suffix and with each numbered suffix. The table is consumed by AssertIniHolds with
        /// values required, so an empty colour fails the test.
        /// </summary>
        private static readonly string[,] NormalColors =
        {
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CLOSE_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_FILL + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_FILL + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_DEFAULT_ICON_STROKE + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_FILL + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_HEADER_STROKE + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_KEYBOARD_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_LOCK_LINE_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_LOCK_LINE_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_FILL + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_FILL + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_STROKE + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NORMAL_ICON_STROKE + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_PAGE_ICON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_PAGE_ICON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_POPUP_BACKGROUND },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SELECT_ITEM_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SELECT_ITEM_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_FILL + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_FILL + "2" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "1" },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOPMOST_ICON_STROKE + "2" },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_FILL },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_ARROW_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_FILL },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_OK_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_PASSWORD_BUTTON_FILL },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_PASSWORD_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_CUSTOM, ColorResource.INI_KEY_SELECT_TEXT },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_MESSAGE_TEXT },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_FILL },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_OK_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_DELPASSWORD, ColorResource.INI_KEY_TITLE_TEXT },
            { IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_MESSAGE_TEXT },
            { IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_MESSAGE_TEXT },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_OK_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_OK_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_OK_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_NOPASSWORD, ColorResource.INI_KEY_TITLE_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_ARROW_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_NAME_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_PAGE_NUMBER_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_TITLE_TEXT },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_MESSAGE_TEXT },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_FILL },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_OK_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_PASSWORD, ColorResource.INI_KEY_TITLE_TEXT },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_CONTENT_TEXT },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_FILL },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MESSAGE_TEXT },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SETTING_BUTTON_FILL },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SETTING_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_SETTING_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_ADD_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DELETE_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_BACK_FILL },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_BACK_STROKE },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CONTENT_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_FILL },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_PAGE_NUMBER_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_POPUP_BACKGROUND },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TITLE_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL },
        };

        /// <summary>
        /// Colours read from the select colour file. Every row here also appears in NormalColors:
        /// common buttons, the runtime button, the setting menu button, the startup detail and wait
        /// buttons with their numbered variants, and the tool tooltip button fill.
        /// </summary>
        private static readonly string[,] SelectColors =
        {
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_CUSTOM_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_NUMBER_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_PAGE_ICON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_PAGE_ICON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_SETTING_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_FILL },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_STARTUP_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_FILL },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_FILL },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_MENU_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_DETAIL_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_FILL + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + "1" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_STROKE + "2" },
            { IniFileResource.INI_SECTION_STARTUP, ColorResource.INI_KEY_WAIT_BUTTON_TEXT },
            { IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TOOLTIP_BUTTON_FILL },
        };

        /// <summary>
        /// Every text the launcher reads from the English language file, checked with values
        /// required. TOUCH_MESSAGE is checked with suffixes 1 to 4, TOUCH_STRING with 1 to 5 and
        /// EXPIRATION_MESSAGE with 1 and 2, so each numbered line must be present and non-empty.
        /// The same key, such as the window title, is looked up separately in each section that
        /// uses it.
        /// </summary>
        private static readonly string[,] Texts =
        {
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_CLOSE_BUTTON },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_CUSTOM_BUTTON },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_SETTING_BUTTON },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_STARTUP_BUTTON },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "1" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "2" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "3" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "4" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "1" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "2" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "3" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "4" },
            { IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "5" },
            { IniFileResource.INI_SECTION_CUSTOM, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_CANCEL_BUTTON },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_OK_BUTTON },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_PAGE_MESSAGE },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_DELPASSWORD, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_CONFIRM_PASSWORD_INCORRECT_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_DELETE_ICON_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_ERROR_TITLE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_FAILED_DELETE_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_FILE_PATH_STRING },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_MEMORY_LIMIT_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_NOT_EXIST_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_PASSWORD_INCORRECT_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_PROTECT_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_QUESTION_TITLE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_RETRY_PASSWORD_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_SAVE_FILE_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_SECURITY_CHARACTER_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_SECURITY_LENGTH_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_STARTUP_MAX_MESSAGE },
            { IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_WARNING_TITLE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_MODE_MESSAGE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_NO_BUTTON },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_PAGE_MESSAGE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_NOPASSWORD, LanguageResource.INI_KEY_YES_BUTTON },
            { IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_MODE_CHANGE_BUTTON },
            { IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_RUNTIME_BUTTON },
            { IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_CANCEL_BUTTON },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_CHANGE_MESSAGE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_DATE_WARNING_MESSAGE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_EXPIRATION_MESSAGE + "1" },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_EXPIRATION_MESSAGE + "2" },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_MODE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_OK_BUTTON },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_PAGE_PASSWORD_TITLE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_RESETTING_MESSAGE },
            { IniFileResource.INI_SECTION_PASSWORD, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CANCEL_BUTTON },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CONST_MESSAGE },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_CONST_TITLE },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_NORMAL_STRING },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_OK_BUTTON },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_TOPMOST_STRING },
            { IniFileResource.INI_SECTION_SELECT, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_CONFIRM_PASSWORD_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_CURRENT_PASSWORD_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_DELETE_BUTTON },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_DELETE_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_EFFECTIVE_TIME_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_HIGH_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LAUNCHER_PAGE_NUMBER_MENU },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LAUNCHER_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LEVEL_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_LOW_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_MIN_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_MODE_CHANGE_PASSWORD_MENU },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_NEW_PASSWORD_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_OFF_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_ON_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_PAGE_CHANGE_PASSWORD_MENU },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_USE_STRING },
            { IniFileResource.INI_SECTION_SETTING, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_DETAIL_BUTTON },
            { IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_PUSH_STRING },
            { IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_WAIT_BUTTON },
            { IniFileResource.INI_SECTION_STARTUP, LanguageResource.INI_KEY_WINDOW_TITLE },
            { IniFileResource.INI_SECTION_TOOL, LanguageResource.INI_KEY_CANCEL_BUTTON },
            { IniFileResource.INI_SECTION_TOOL, LanguageResource.INI_KEY_OK_BUTTON },
            { IniFileResource.INI_SECTION_TOOL, LanguageResource.INI_KEY_WINDOW_TITLE },
        };

        /// <summary>
        /// Keys the launcher reads from the option file, checked only for presence because the
        /// shipped values may be empty. The MODEPASS and PAGEPASS sections carry the same seven
        /// keys, one set for the mode change password and one for page passwords. The rows are
        /// looked up one at a time, so their order has no effect on the check.
        /// </summary>
        private static readonly string[,] Options =
        {
            { IniFileResource.INI_SECTION_ANIMATION, IniFileResource.INI_KEY_ANIMATION },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_ADD_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_DELETE_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_LEFT_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_RETURN_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_RIGHT_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_TOOLTIP_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_TOOL_BUTTON },
            { IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_ICON },
            { IniFileResource.INI_SECTION_KEYBOARD, IniFileResource.INI_KEY_PATH },
            { IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_DISABLE_TIME },
            { IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_FLICK },
            { IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_MEMORY },
            { IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_PAGE_NUMBER },
            { IniFileResource.INI_SECTION_LOCK, IniFileResource.INI_KEY_LOCK_IMAGE },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_DATE },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_EFFECTIVE_TIME },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_PASSWORD_MASK },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_SECURITY_CHARACTER },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_SECURITY_DURATION },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_SECURITY_LENGTH },
            { IniFileResource.INI_SECTION_MODEPASS, IniFileResource.INI_KEY_USE },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_DATE },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_EFFECTIVE_TIME },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_PASSWORD_MASK },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_SECURITY_CHARACTER },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_SECURITY_DURATION },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_SECURITY_LENGTH },
            { IniFileResource.INI_SECTION_PAGEPASS, IniFileResource.INI_KEY_USE },
            { IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PATH },
            { IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PROCESS_NAME },
            { IniFileResource.INI_SECTION_SECURITY, IniFileResource.INI_KEY_DURATION },
            { IniFileResource.INI_SECTION_SECURITY, IniFileResource.INI_KEY_LENGTH },
            { IniFileResource.INI_SECTION_SECURITY, IniFileResource.INI_KEY_OLD_DURATION },
            { IniFileResource.INI_SECTION_SELECT, IniFileResource.INI_KEY_CONST_EXTENSION },
            { IniFileResource.INI_SECTION_SELECT, IniFileResource.INI_KEY_CONST_PATH },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_LOCK_BUTTON },
            { IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_UNLOCK_BUTTON },
        };
    }
}
