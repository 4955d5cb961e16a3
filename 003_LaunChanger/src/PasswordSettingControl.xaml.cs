/*
 * Shows and edits the password protection settings for one password type, stored in the option ini
 * file section named for that type. The constructor sets colors, strings and transforms, loads the
 * stored values into snapshot fields and the inputs, then decides which inputs are visible. The
 * password change handlers keep applying those visibility rules as the user types. The base
 * class's Save calls IsChange, which compares the inputs with the snapshots, and then SaveIniFile.
 * SaveIniFile checks any new password, backs the file up, writes only the changed items and
 * restores the backup if any write fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;

namespace LaunChanger
{
    /// <summary>
    /// パスワード保護設定画面クラス
    /// </summary>
    public partial class PasswordSettingControl : SettingControl
    {
        /// <summary>
        /// Snapshot of the use setting, set only in LoadIniFile; IsUseChange compares the combo box
        /// selection against it.
        /// </summary>
        private bool _usePassword;
        /// <summary>
        /// Snapshot of the security level; true corresponds to levelComboBox index 0 and false to
        /// index 1.
        /// </summary>
        private bool _security = false;
        /// <summary>
        /// Effective time as loaded; it stays 0 when the ini value is missing or not an integer,
        /// because int.TryParse writes 0 on failure.
        /// </summary>
        private int _originalTime = 0;
        /// <summary>
        /// Decrypted stored password, or empty when none is stored. Empty selects the new-password
        /// layout in SetControlVisibility and makes CheckCurrentPassword match the hidden, cleared
        /// current box.
        /// </summary>
        private string _password = "";
        /// <summary>
        /// Selects the ini section through PasswordSecurity.GetTypeString and decides whether the
        /// use setting is shown.
        /// </summary>
        private PasswordSecurity.PasswordType _type;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">パスワードタイプ</param>
        public PasswordSettingControl(PasswordSecurity.PasswordType type )
        {
            // Set before anything else because LoadIniFile and SetControlVisibility both read it.
            _type = type;
            // 初期化処理
            InitializeComponent();
            InitializeColor();
            InitializeString();
            InitializeTransform();
            // LoadIniFile must follow InitializeString, because the combo box items must exist
            // before it sets SelectedIndex to 0 or 1. SetControlVisibility runs last since it
            // depends on the loaded selections and on _password.
            LoadIniFile();
            SetControlVisibility();
        }

        /// <summary>
        /// 色を初期化する
        /// </summary>
        public void InitializeColor()
        {
            // 文字列の色を変更
            useLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            effectiveLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            timeLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            levelLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            deleteLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));

            // 削除ボタンの色を変更
            deleteButton.Background = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_SETTING_BUTTON_FILL));
            deleteButton.BorderBrush = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_SETTING_BUTTON_STROKE));
            deleteButtonLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_SETTING_BUTTON_TEXT));

            // 文字列の色を変更
            currentLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            newLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));
            // The level message uses the message text color instead of the content color because
            // it shows the security check failures set by NewTextBox_PasswordChanged.
            levelMessage.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_MESSAGE_TEXT));
            confirmLabel.Foreground = new System.Windows.Media.SolidColorBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_SETTING, Properties.ColorResource.INI_KEY_CONTENT_TEXT));

        }

        /// <summary>
        /// 文字列を初期化する
        /// </summary>
        public void InitializeString()
        {
            useLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_USE_STRING);
            // On is added before Off, so index 0 means use and index 1 means do not use;
            // LoadIniFile, IsUseChange, SaveUseIniFile and SetControlVisibility all rely on this
            // order.
            useComboBox.Items.Add(App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_ON_STRING));
            useComboBox.Items.Add(App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_OFF_STRING));
            effectiveLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_EFFECTIVE_TIME_STRING);
            timeLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_MIN_STRING);
            levelLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_LEVEL_STRING);
            // High is added before Low, so index 0 is the level that CheckSecurity, IsLevelChange
            // and SaveLevelIniFile treat as true or "1".
            levelComboBox.Items.Add(App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_HIGH_STRING));
            levelComboBox.Items.Add(App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_LOW_STRING));
            deleteLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_DELETE_STRING);
            deleteButtonLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_DELETE_BUTTON);
            currentLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_CURRENT_PASSWORD_STRING);
            newLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_NEW_PASSWORD_STRING);
            confirmLabel.Content = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_SETTING, Properties.LanguageResource.INI_KEY_CONFIRM_PASSWORD_STRING);
        }

        /// <summary>
        /// トランスフォームを初期化する
        /// </summary>
        public void InitializeTransform()
        {
            // Keyboard focus and mouse over get the same 10% enlargement, centred on point (100,
            // 40) of the button, stored under these keys in the button's own resources.
            deleteButton.Resources["keyboardFocusTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1,100, 40);
            deleteButton.Resources["mouseOverTransform"] = new System.Windows.Media.ScaleTransform(1.1, 1.1, 100, 40);
        }

        /// <summary>
        /// 現在のパスワードを消す
        /// </summary>
        public void DeleteCurrentPassword()
        {
            //バックアップする
            ApplicationCommon.IniFileUtility.BackupFile(App.OptionIniPath,true);

            // The backup taken above lets the failure branch restore the option file if either
            // write fails. The &= operator still runs the second write after the first fails.
            bool result = true;
            string sectionString = PasswordSecurity.GetTypeString(_type);

            // iniファイルに保存
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_PASSWORD_MASK, "");
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_DATE, "");

            // On failure the method returns before touching the screen, so _password and the
            // visible inputs still describe the stored password.
            if (result == false)
            {
                App.ShowMessageBox(Window.GetWindow(this), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_WARNING_TITLE), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE) + "\n" + App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_FAILED_DELETE_MESSAGE), App.ButtonType.OK, App.IconType.WARNING, false);
                ApplicationCommon.IniFileUtility.RestoreFile(App.OptionIniPath);
                return;
            }

            // 表示を更新
            _password = "";

            // After deletion the control switches to the same layout SetControlVisibility uses for
            // an empty _password: delete and current inputs hidden, new password input shown, and
            // every password box cleared.
            deleteLabel.Visibility = Visibility.Collapsed;
            deleteButton.Visibility = Visibility.Collapsed;
            currentLabel.Visibility = Visibility.Collapsed;
            currentTextBox.Visibility = Visibility.Collapsed;
            currentTextBox.Password = "";
            newLabel.Visibility = Visibility.Visible;
            levelMessage.Visibility = Visibility.Visible;
            newTextBox.Visibility = Visibility.Visible;
            newTextBox.Password = "";
            confirmLabel.Visibility = Visibility.Collapsed;
            confirmTextBox.Visibility = Visibility.Collapsed;
            confirmTextBox.Password = "";

            //ページ変更画面のとき
            if(_type ==  PasswordSecurity.PasswordType.PASSWORD_PAGE_CHANGE)
            {
                //全ページで実行
                for (int i = 0; i < 7; i++)
                {
                    //ロード
                    string fileName = App.IniFileDirectory + Properties.IniFileResource.INI_FILE_NAME_PAGE + (i + 1) + Properties.IniFileResource.INI_FILE_EXTENSION;
                    // For the page change type, page files numbered 1 through 7 are read in turn;
                    // a missing or unparsable flag leaves password false, so that page is skipped.
                    bool password = false;
                    bool.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(fileName, Properties.IniFileResource.INI_SECTION_COMMON, Properties.IniFileResource.INI_KEY_PASSWORD),out password);
                    //ページが保護中だったとき
                    if (password == true )
                    {
                        // Each protected page file is backed up before its flag is rewritten as
                        // "False", the text bool.ToString gives. A failed write here does not stop
                        // the loop or restore the option file.
                        ApplicationCommon.IniFileUtility.BackupFile(fileName, true);
                        password = false;
                        ApplicationCommon.IniFileUtility.WriteStringToIniFile(fileName, Properties.IniFileResource.INI_SECTION_COMMON, Properties.IniFileResource.INI_KEY_PASSWORD, password.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// iniファイルを読み込む
        /// </summary>
        private void LoadIniFile()
        {
            // Any exception from the reads or the decryption ends loading at that point and is
            // swallowed. Values not yet read keep their defaults, and the constructor goes on to
            // SetControlVisibility.
            try
            {
                string sectionString = PasswordSecurity.GetTypeString(_type);
                // Only the exact string "1" counts as in use; a missing key or any other value
                // selects Off (index 1).
                _usePassword = (ApplicationCommon.IniFileUtility.GetStringFromIniFile( App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_USE) == "1");
                if (_usePassword == true)
                {
                    useComboBox.SelectedIndex = 0;
                }
                else
                {
                    useComboBox.SelectedIndex = 1;
                }

                // A true level selects High (index 0), false selects Low (index 1).
                _security = PasswordSecurity.GetLevel(_type);
                if (_security == true)
                {
                    levelComboBox.SelectedIndex = 0;
                }
                else
                {
                    levelComboBox.SelectedIndex = 1;
                }

                // On parse failure _originalTime is 0, so the box shows "0" and IsTimeChange later
                // compares against "0".
                int.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_EFFECTIVE_TIME), out _originalTime);
                timeTextBox.Text = _originalTime.ToString();

                string password = ApplicationCommon.IniFileUtility.GetStringFromIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_PASSWORD_MASK);
                // An empty stored mask leaves _password empty, which the rest of the control
                // treats as no password set.
                if (password != "")
                {
                    _password = ApplicationCommon.PasswordString.DecryptString(password, PasswordSecurity.ENCRYPT_PASSWORD);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// コントロールの表示非表示を設定する
        /// </summary>
        private void SetControlVisibility()
        {
            // Only the page change type shows the use combo box. For other types it is collapsed,
            // so the Off test below never matches and the remaining settings are always shown.
            if (_type == PasswordSecurity.PasswordType.PASSWORD_PAGE_CHANGE)
            {
                useLabel.Visibility = Visibility.Visible;
                useComboBox.Visibility = Visibility.Visible;
            }
            else
            {
                useLabel.Visibility = Visibility.Collapsed;
                useComboBox.Visibility = Visibility.Collapsed;
            }

            // Example: the page change type with Off selected hides every other input and clears
            // all three password boxes, so no partly typed password survives switching protection
            // off.
            if (useComboBox.Visibility == Visibility.Visible && useComboBox.SelectedIndex == 1)
            {
                effectiveLabel.Visibility = Visibility.Collapsed;
                timeTextBox.Visibility = Visibility.Collapsed;
                timeLabel.Visibility = Visibility.Collapsed;
                levelLabel.Visibility = Visibility.Collapsed;
                levelComboBox.Visibility = Visibility.Collapsed;
                deleteLabel.Visibility = Visibility.Collapsed;
                deleteButton.Visibility = Visibility.Collapsed;
                currentLabel.Visibility = Visibility.Collapsed;
                currentTextBox.Visibility = Visibility.Collapsed;
                currentTextBox.Password = "";
                newLabel.Visibility = Visibility.Collapsed;
                levelMessage.Visibility = Visibility.Collapsed;
                newTextBox.Visibility = Visibility.Collapsed;
                newTextBox.Password = "";
                confirmLabel.Visibility = Visibility.Collapsed;
                confirmTextBox.Visibility = Visibility.Collapsed;
                confirmTextBox.Password = "";

            }
            else
            {
                effectiveLabel.Visibility = Visibility.Visible;
                timeTextBox.Visibility = Visibility.Visible;
                timeLabel.Visibility = Visibility.Visible;
                levelLabel.Visibility = Visibility.Visible;
                levelComboBox.Visibility = Visibility.Visible;
                // With no stored password the user enters a new one directly. With one stored, the
                // current password must be typed first, and CurrentTextBox_PasswordChanged reveals
                // the new box once it matches.
                if (_password == "")
                {
                    deleteLabel.Visibility = Visibility.Collapsed;
                    deleteButton.Visibility = Visibility.Collapsed;
                    currentLabel.Visibility = Visibility.Collapsed;
                    currentTextBox.Visibility = Visibility.Collapsed;
                    currentTextBox.Password = "";
                    newLabel.Visibility = Visibility.Visible;
                    levelMessage.Visibility = Visibility.Visible;
                    newTextBox.Visibility = Visibility.Visible;
                    newTextBox.Password = "";
                }
                else
                {
                    deleteLabel.Visibility = Visibility.Visible;
                    deleteButton.Visibility = Visibility.Visible;
                    currentLabel.Visibility = Visibility.Visible;
                    currentTextBox.Visibility = Visibility.Visible;
                    newLabel.Visibility = Visibility.Collapsed;
                    levelMessage.Visibility = Visibility.Collapsed;
                    newTextBox.Visibility = Visibility.Collapsed;
                }
                // The confirm box always starts hidden and empty; NewTextBox_PasswordChanged shows
                // it only after the new password passes CheckSecurity.
                confirmLabel.Visibility = Visibility.Collapsed;
                confirmTextBox.Visibility = Visibility.Collapsed;
                confirmTextBox.Password = "";
            }
        }

        /// <summary>
        /// 現在のパスワードをチェックする
        /// </summary>
        private bool CheckCurrentPassword()
        {
            // A plain string comparison of the current box with the decrypted stored value. When
            // no password is stored, both are empty, so this returns true.
            return (currentTextBox.Password == _password);
        }

        /// <summary>
        /// 新パスワードと確認用パスワードをチェックする
        /// </summary>
        private bool CheckConfirmPassword()
        {
            // SavePasswordIniFile stores the confirm box value, so this equality is what makes the
            // stored password the same as the new one.
            return (newTextBox.Password == confirmTextBox.Password);
        }

        /// <summary>
        /// 現在の値と変更前の値に相違があるかをチェックする
        /// </summary>
        override protected bool IsChange()
        {
            // The || stops at the first change found; each Save helper calls its own check again
            // to decide whether to write its keys.
            return IsUseChange() || IsLevelChange() || IsTimeChange() || IsPasswordChange();
        }

        /// <summary>
        /// 現在の使用可否設定値と変更前の値に相違があるかをチェックする
        /// </summary>
        private bool IsUseChange()
        {
            bool current = false;
            if (useComboBox.SelectedIndex == 0)
            {
                current = true;
            }
            // Index 0 (On) maps to true; any other index, including -1 for no selection, maps to
            // false.
            return (_usePassword != current);
        }

        /// <summary>
        /// 現在のセキュリティ設定値と変更前の値に相違があるかをチェックする
        /// </summary>
        private bool IsLevelChange()
        {
            bool current = false;
            if (levelComboBox.SelectedIndex == 0)
            {
                current = true;
            }
            // As with the use setting, only index 0 (High) maps to true.
            return (_security != current);
        }

        /// <summary>
        /// 現在の保護解除有効時間と変更前の値に相違があるかをチェックする
        /// </summary>
        private bool IsTimeChange()
        {
            // Compares text, not numbers. With 5 loaded, typing "05" counts as a change, and
            // SaveTimeIniFile then writes 5 again.
            return (timeTextBox.Text != _originalTime.ToString());
        }

        /// <summary>
        /// 現在のパスワードと変更前の値に相違があるかチェックする
        /// (新パスワードに変更があり、現在のパスワードが合っているかで判定)
        /// </summary>
        private bool IsPasswordChange()
        {
            // Example: with "abc" stored, the current box holding "abc" and the new box holding
            // "xyz", this gives true. If the current box holds "abd", the new entries are ignored
            // and no password is saved. With no password stored, any text in the new or confirm
            // box counts.
            return CheckCurrentPassword() && (newTextBox.Password != "" || confirmTextBox.Password != "");
        }

        /// <summary>
        /// iniファイルへ保存する
        /// </summary>
        override protected bool SaveIniFile()
        {
            bool result = true;
            try
            {
                // 新パスワードがあるとき
                if (IsPasswordChange() == true)
                {
                    // Checking happens before the backup. A failure shows the specific reason and
                    // returns false with the file untouched, and the &= block below is skipped.
                    string message = "";
                    // セキュリティを満たしていないとき
                    if (CheckSecurity(newTextBox.Password, out message) == false)
                    {
                        App.ShowMessageBox(Window.GetWindow(this), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_WARNING_TITLE), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE) + "\n" + message, App.ButtonType.OK, App.IconType.WARNING, false);
                        return false;
                    }

                    // 確認用が一致しないとき
                    if (CheckConfirmPassword() == false)
                    {
                        App.ShowMessageBox(Window.GetWindow(this), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_WARNING_TITLE), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE) + "\n" + App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_CONFIRM_PASSWORD_INCORRECT_MESSAGE), App.ButtonType.OK, App.IconType.WARNING, false);
                        return false;
                    }
                }

                // iniファイル内容を更新
                ApplicationCommon.IniFileUtility.BackupFile(App.OptionIniPath,true);
                // Each helper writes only its own changed keys and returns true when it had
                // nothing to do. The &= operator runs every helper even after a failure, and the
                // restore below then undoes any partial writes.
                result &= SaveUseIniFile();
                result &= SaveTimeIniFile();
                result &= SaveLevelIniFile();
                result &= SavePasswordIniFile();
            }
            catch (Exception)
            {
                // An exception is treated as a failed save, so the generic failure message is
                // shown and the backup is restored.
                result = false;
            }
            if (result == false)
            {
                App.ShowMessageBox(Window.GetWindow(this), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_WARNING_TITLE), App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_FAILED_SAVE_FILE_MESSAGE), App.ButtonType.OK, App.IconType.WARNING, false);
                ApplicationCommon.IniFileUtility.RestoreFile(App.OptionIniPath);
            }

            // The result goes back through SettingControl.Save to its caller.
            return result;
        }

        /// <summary>
        /// セキュリティの判定を行う。
        /// </summary>
        private bool CheckSecurity(string targetStr,out string message)
        {
            // セキュリティの初期設定値を取得
            bool length = PasswordSecurity.GetLength(_type);
            // The stored length and character requirements apply unless the level combo box has
            // changed. In that case the new selection decides, so a password is checked against
            // the level that will be saved with it.
            bool character = PasswordSecurity.GetCharacter(_type);

            // セキュリティの設定に変更があるかチェック
            if (IsLevelChange() == true)
            {
                // 選択したセキュリティレベルを取得
                if (levelComboBox.SelectedIndex == 0)
                {
                    // High turns on both checks; Low turns off both, so CheckSecurity then returns
                    // true for any string.
                    length = true;
                    character = true;
                }
                else if (levelComboBox.SelectedIndex == 1)
                {
                    length = false;
                    character = false;
                }
            }
            // Message stays empty when the checks pass, and NewTextBox_PasswordChanged copies it
            // into levelMessage, clearing any earlier warning.
            message = "";
            // セキュリティレベルにより判定を行う
            if (length && PasswordSecurity.CheckLength(targetStr) == false)
            {
                // Length is checked before characters, so only the first failing rule is reported.
                message = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_SECURITY_LENGTH_MESSAGE);
                return false;
            }
            if (character && PasswordSecurity.CheckCharacter(targetStr) == false)
            {
                message = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_MESSAGE, Properties.LanguageResource.INI_KEY_SECURITY_CHARACTER_MESSAGE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// iniファイルの使用可否を保存する
        /// </summary>
        private bool SaveUseIniFile()
        {
            // 使用可否項目に変更がない場合は終了
            if (IsUseChange() == false)
            {
                return true;
            }

            bool result = true;
            // Writes "1" for On and "0" for Off, which matches the "1" test in LoadIniFile.
            string use = "0";

            if (useComboBox.SelectedIndex == 0)
            {
                use = "1";
            }

            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, PasswordSecurity.GetTypeString(_type), Properties.IniFileResource.INI_KEY_USE, use.ToString());
            return result;
        }

        /// <summary>
        /// iniファイルのセキュリティレベルを保存する
        /// </summary>
        private bool SaveLevelIniFile()
        {
            // セキュリティレベル項目に変更がない場合は終了
            if (IsLevelChange() == false)
            {
                return true;
            }

            bool result = true;
            string levelString = "0";

            // 選択したセキュリティレベルを取得
            if (levelComboBox.SelectedIndex == 0)
            {
                levelString = "1";
            }

            // セキュリティを保存
            string sectionString = PasswordSecurity.GetTypeString(_type);
            // The same "1" or "0" goes to three keys, so one combo box sets the duration, length
            // and character requirements together.
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_SECURITY_DURATION, levelString.ToString());
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_SECURITY_LENGTH, levelString.ToString());
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_SECURITY_CHARACTER, levelString.ToString());
            return result;
        }

        /// <summary>
        /// iniファイルの保護解除有効時間を保存する
        /// </summary>
        private bool SaveTimeIniFile()
        {
            // 保護解除有効時間項目に変更がない場合は終了
            if (IsTimeChange() == false)
            {
                return true;
            }

            bool result = true;
            int time = 0;
            // Text that is not an integer is saved as 0, because int.TryParse writes 0 on failure.
            int.TryParse(timeTextBox.Text, out time);
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, PasswordSecurity.GetTypeString(_type), Properties.IniFileResource.INI_KEY_EFFECTIVE_TIME, time.ToString());
            return result;
        }

        /// <summary>
        /// iniファイルのパスワードを保存する
        /// </summary>
        private bool SavePasswordIniFile()
        {
            // パスワード項目に変更がない場合は終了
            if (IsPasswordChange() == false)
            {
                return true;
            }

            bool result = true;

            // The confirm value, already found equal to the new one in SaveIniFile, is encrypted
            // and stored, together with today's date in yyyy/MM/dd form.
            string sectionString = PasswordSecurity.GetTypeString(_type);
            // 新パスワードを保存
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_PASSWORD_MASK, ApplicationCommon.PasswordString.EncryptString(confirmTextBox.Password, PasswordSecurity.ENCRYPT_PASSWORD));
            // 現在日時を保存
            result &= ApplicationCommon.IniFileUtility.WriteStringToIniFile(App.OptionIniPath, sectionString, Properties.IniFileResource.INI_KEY_DATE, DateTime.Today.ToString("yyyy/MM/dd"));
            return result;
        }

        /// <summary>
        /// 使用可否指定コンボボックスのイベント
        /// </summary>
        private void useComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Visibility is recomputed when the drop-down closes, so switching On or Off resets
            // the password boxes as SetControlVisibility describes.
            SetControlVisibility();
        }

        /// <summary>
        /// Subscribers receive the PasswordType as sender rather than this control.
        /// </summary>
        public event System.Windows.RoutedEventHandler OnDeletePasswordButtonPush;

        /// <summary>
        /// パスワード削除ボタン処理
        /// </summary>
        private void DeletePasswordButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            OnDeletePasswordButtonPush(_type, e);
        }

        /// <summary>
        /// パスワード削除ボタン処理
        /// </summary>
        private void DeletePasswordButton_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            OnDeletePasswordButtonPush(_type, e);
            // Marking the touch as handled stops WPF from promoting it to a mouse press, which
            // would raise the event a second time through the MouseDown handler.
            e.Handled = true;
        }

        private void LevelComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // A new level changes which rules CheckSecurity applies, so a new password typed under
            // the old level is cleared and must be entered again.
            newTextBox.Password = "";
            confirmTextBox.Password = "";
        }

        private void CurrentTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Typing the matching current password reveals the new password input. Any mismatch
            // hides that input and clears both it and the level message.
            if (CheckCurrentPassword())
            {
                newLabel.Visibility = Visibility.Visible;
                levelMessage.Visibility = Visibility.Visible;
                newTextBox.Visibility = Visibility.Visible;
            }
            else
            {
                newLabel.Visibility = Visibility.Collapsed;
                levelMessage.Visibility = Visibility.Collapsed;
                levelMessage.Content = "";
                newTextBox.Visibility = Visibility.Collapsed;
                newTextBox.Password = "";
            }
        }

        private void NewTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            string message = "";
            // Empty input never opens the confirm box. A failing check shows CheckSecurity's
            // message, and clearing the confirm box stops an old confirmation from matching a
            // changed new password.
            if (newTextBox.Password != "" && CheckSecurity(newTextBox.Password, out message))
            {
                confirmLabel.Visibility = Visibility.Visible;
                confirmTextBox.Visibility = Visibility.Visible;
                levelMessage.Content = "";
            }
            else
            {
                confirmLabel.Visibility = Visibility.Collapsed;
                confirmTextBox.Visibility = Visibility.Collapsed;
                confirmTextBox.Password = "";
                levelMessage.Content = message;

            }
        }
    }
}
