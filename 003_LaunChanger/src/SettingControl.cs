/*
 * Base class for settings screens. Save asks Yes, No or Cancel only when the subclass's IsChange
 * reports edits, and on Yes returns the subclass's SaveIniFile result.
 */
using System.Windows;
using System.Windows.Controls;

namespace LaunChanger
{
    public class SettingControl : UserControl
    {
        public SettingControl()
        {
        }

        public bool Save()
        {
            // 値に変更がない場合は終了
            if (IsChange() == false)
            {
                return true;
            }
            App.ResultType result = App.ShowMessageBox( 
                                                        Window.GetWindow(this),
                                                        App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_QUESTION_TITLE),
                                                        App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_SAVE_FILE_MESSAGE),
                                                        App.ButtonType.YES_NO_CANCEL,
                                                        App.IconType.QUESTION,
                                                        false
                                                    );
            if (result == App.ResultType.YES)
            {
                return SaveIniFile();
            }
            else if (result == App.ResultType.NO)
            {
                return true;
            }
            // Cancel or any other result gives false. True means saved, discarded with No, or
            // nothing changed.
            return false;
        }

        /// <summary>
        /// The defaults report no change and a successful save, so a subclass that overrides
        /// neither never shows the prompt.
        /// </summary>
        virtual protected bool IsChange()
        {
            return false;
        }

        virtual protected bool SaveIniFile()
        {
            return true;
        }
    }
}
