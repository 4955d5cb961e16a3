/*
 * Checks that the data files shipped beside the executable hold every value the resource classes
 * point at. Each test builds a path from IniFileResource constants under a fixed relative folder,
 * reads it with ShippedData.ReadIni and looks keys up with ShippedData.Value. A resource constant
 * that no longer matches a shipped file therefore fails a test here. The tests share no state and
 * need no set order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TaskChanger.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 005: the resource classes and the INI files that ship beside the executable.
    /// </summary>
    public class TaskChangerDataTests
    {
        /// <summary>
        /// Relative to ShippedData.Root, as the image check joins them. The trailing slash lets
        /// IniPath and the language path append with plain concatenation.
        /// </summary>
        private const string IniFolder = "005_TaskChanger/src/TaskChanger/";

        private static string IniPath(string name)
        {
            // For a name "X" this yields IniFolder, then the ini folder name, then "/X.ini",
            // because the extension is pinned to ".ini" below.
            return IniFolder + IniFileResource.INI_FILE_FOLDER_NAME + "/" + name + IniFileResource.INI_FILE_EXTENSION;
        }

        [Fact]
        public void EveryResourceKeyResolves()
        {
            ShippedData.AssertEveryKeyResolves(typeof(IniFileResource));
            ShippedData.AssertEveryKeyResolves(typeof(ColorResource));
            ShippedData.AssertEveryKeyResolves(typeof(LanguageResource));
            // Pinned because both path builders append the extension directly to a file name with
            // no separator of their own.
            Assert.Equal(".ini", IniFileResource.INI_FILE_EXTENSION);
        }

        [Fact]
        public void OptionIniHoldsWhatSettingWindowAndTheTriggerRead()
        {
            var ini = ShippedData.ReadIni(IniPath(IniFileResource.INI_FILE_NAME_OPTION));

            // Only the four corner names and the two startup modes are accepted. Any other
            // spelling or case fails.
            Assert.Contains(ShippedData.Value(ini, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_AREA), new[] { "UPPER_LEFT", "UPPER_RIGHT", "LOWER_LEFT", "LOWER_RIGHT" });
            Assert.Contains(ShippedData.Value(ini, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_STARTUP_TYPE), new[] { "HIDE", "GUI" });
            // The hold time (ms) is one of the three durations (s), so one duration button is checked.
            var durations = Enumerable.Range(1, 3).Select(i => double.Parse(ShippedData.Value(ini, IniFileResource.INI_SECTION_SETTING, "Duration" + i)) * 1000);
            // Durations are seconds and the hold time is milliseconds, so a Duration2 of 1.5
            // becomes 1500 and matches a Time of 1500.
            Assert.Contains(double.Parse(ShippedData.Value(ini, IniFileResource.INI_SECTION_PUSH, IniFileResource.INI_KEY_TIME)), durations);
            foreach (string image in new[] { ShippedData.Value(ini, IniFileResource.INI_SECTION_COMMON, IniFileResource.INI_KEY_DESKTOP_IMAGE), ShippedData.Value(ini, IniFileResource.INI_SECTION_ICON, IniFileResource.INI_KEY_CLOSE_BUTTON) })
            {
                // Backslashes in the stored relative image paths become slashes, so the path
                // resolves on a system whose separator is '/'. The image name is passed as the
                // failure message.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(ShippedData.Root, IniFolder, image.Replace('\\', '/'))), image);
            }
        }

        [Fact]
        public void ColourIniFilesHoldEveryColourTheCodeReads()
        {
            var normal = ShippedData.ReadIni(IniPath(IniFileResource.INI_FILE_NAME_NORMAL_COLOR));
            var select = ShippedData.ReadIni(IniPath(IniFileResource.INI_FILE_NAME_SELECT_COLOR));
            // Each row starts with its section name, followed by the keys the code reads from that
            // section in the normal colour file.
            var read = new[]
            {
                new[] { IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BUTTON_FILL + "1", ColorResource.INI_KEY_BUTTON_FILL + "2", ColorResource.INI_KEY_BUTTON_STROKE + "1", ColorResource.INI_KEY_BUTTON_STROKE + "2", ColorResource.INI_KEY_RADIOBUTTON_STROKE, ColorResource.INI_KEY_POPUP_BACKGROUND },
                new[] { IniFileResource.INI_SECTION_CONTROL, ColorResource.INI_KEY_DEFAULT_BUTTON_FILL + "1", ColorResource.INI_KEY_DEFAULT_BUTTON_FILL + "2", ColorResource.INI_KEY_DEFAULT_BUTTON_STROKE, ColorResource.INI_KEY_SELECT_BUTTON_FILL + "1", ColorResource.INI_KEY_SELECT_BUTTON_FILL + "2", ColorResource.INI_KEY_SELECT_BUTTON_STROKE, ColorResource.INI_KEY_OVER_BUTTON_FILL + "1", ColorResource.INI_KEY_OVER_BUTTON_FILL + "2", ColorResource.INI_KEY_OVER_BUTTON_STROKE },
                new[] { IniFileResource.INI_SECTION_SETTING, ColorResource.INI_KEY_DIALOG_FILL, ColorResource.INI_KEY_DIALOG_STROKE, ColorResource.INI_KEY_AREA_FILL, ColorResource.INI_KEY_AREA_STROKE, ColorResource.INI_KEY_SELECT_AREA_FILL, ColorResource.INI_KEY_MENU_TEXT, ColorResource.INI_KEY_OTHER_TEXT },
                new[] { IniFileResource.INI_SECTION_TASK, ColorResource.INI_KEY_BACK_FILL, ColorResource.INI_KEY_BACK_STROKE, ColorResource.INI_KEY_TITLE_TEXT, ColorResource.INI_KEY_SETTING_BUTTON_FILL, ColorResource.INI_KEY_SETTING_BUTTON_STROKE, ColorResource.INI_KEY_SETTING_BUTTON_TEXT },
            };
            foreach (string[] keys in read)
            {
                // Skip(1) drops the section name at index 0.
                foreach (string key in keys.Skip(1))
                {
                    // Only '#' followed by exactly six uppercase hex digits passes. For example,
                    // "#ff0000", "#FF000080" and "FF0000" all fail.
                    Assert.Matches("^#[0-9A-F]{6}$", ShippedData.Value(normal, keys[0], key));
                }
            }
            // Only the radio button stroke is checked in the select colour file.
            Assert.Matches("^#[0-9A-F]{6}$", ShippedData.Value(select, IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_RADIOBUTTON_STROKE));
        }

        [Fact]
        public void LanguageIniHoldsEveryText()
        {
            // The language file lives one level deeper than the other ini files, in the "1033"
            // folder under the locale folder.
            var ini = ShippedData.ReadIni(IniFolder + IniFileResource.INI_FILE_FOLDER_NAME + "/" + IniFileResource.LOCALE_FOLDER_NAME + "/1033/" + IniFileResource.INI_FILE_NAME_LANGUAGE + IniFileResource.INI_FILE_EXTENSION);

            foreach (string key in new[] { LanguageResource.INI_KEY_WINDOW_TITLE, LanguageResource.INI_KEY_PRESS_HOLD_MENU, LanguageResource.INI_KEY_STARTUP_MENU, LanguageResource.INI_KEY_AREA, LanguageResource.INI_KEY_DURATION, LanguageResource.INI_KEY_HIDE_MODE, LanguageResource.INI_KEY_GUI_MODE, LanguageResource.INI_KEY_DURATION_UNIT })
            {
                // Every setting window text must be present and non-empty.
                Assert.NotEmpty(ShippedData.Value(ini, IniFileResource.INI_SECTION_SETTING, key));
            }
            Assert.NotEmpty(ShippedData.Value(ini, IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_SAVE_FILE_MESSAGE));
            Assert.NotEmpty(ShippedData.Value(ini, IniFileResource.INI_SECTION_MESSAGE, LanguageResource.INI_KEY_QUESTION_TITLE));
        }
    }
}
