namespace LaunChanger.Properties {
    /// <summary>
    ///   指定された型の厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LanguageResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LanguageResource() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LaunChanger.Properties.LanguageResource", typeof(LanguageResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての
        ///   リソース参照の現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string INI_KEY_ANIMATION_ONOFF_MENU {
            get {
                return ResourceManager.GetString("INI_KEY_ANIMATION_ONOFF_MENU", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ANIMATION_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_ANIMATION_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CANCEL_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_CANCEL_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHANGE_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHANGE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CLOSE_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_CLOSE_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONFIRM_PASSWORD_INCORRECT_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_CONFIRM_PASSWORD_INCORRECT_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONFIRM_PASSWORD_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_CONFIRM_PASSWORD_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONST_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_CONST_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONST_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_CONST_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CURRENT_PASSWORD_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_CURRENT_PASSWORD_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CUSTOM_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_CUSTOM_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DATE_WARNING_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_DATE_WARNING_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_ICON_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_ICON_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DETAIL_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_DETAIL_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DISABLE_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_DISABLE_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EFFECTIVE_TIME_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_EFFECTIVE_TIME_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ENABLE_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_ENABLE_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ERROR_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EXPIRATION_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_EXPIRATION_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_FAILED_DELETE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_FAILED_DELETE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_FAILED_SAVE_FILE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_FAILED_SAVE_FILE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_FILE_PATH_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_FILE_PATH_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_HIGH_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_HIGH_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_INFORMATION_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_INFORMATION_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LAUNCHER_PAGE_NUMBER_MENU {
            get {
                return ResourceManager.GetString("INI_KEY_LAUNCHER_PAGE_NUMBER_MENU", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LAUNCHER_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_LAUNCHER_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LEVEL_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_LEVEL_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOW_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_LOW_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MEMORY_LIMIT_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_MEMORY_LIMIT_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MIN_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_MIN_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_CHANGE_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_CHANGE_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_CHANGE_PASSWORD_MENU {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_CHANGE_PASSWORD_MENU", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_PASSWORD_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_PASSWORD_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NEW_PASSWORD_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_NEW_PASSWORD_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NO_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_NO_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NORMAL_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_NORMAL_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NOT_EXIST_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_NOT_EXIST_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OFF_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_OFF_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OK_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_OK_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ON_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_ON_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OUT_OF_PRIMARY_MONITOR {
            get {
                return ResourceManager.GetString("INI_KEY_OUT_OF_PRIMARY_MONITOR", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_CHANGE_PASSWORD_MENU {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_CHANGE_PASSWORD_MENU", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_PASSWORD_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_PASSWORD_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_EFFECTIVE_TIME_MENU {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_EFFECTIVE_TIME_MENU", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_INCORRECT_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_INCORRECT_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PROTECT_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_PROTECT_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PUSH_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_PUSH_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_QUESTION_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_QUESTION_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RESETTING_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_RESETTING_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RETRY_PASSWORD_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_RETRY_PASSWORD_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RUNTIME_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_RUNTIME_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SAVE_FILE_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_SAVE_FILE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SECURITY_CHARACTER_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_SECURITY_CHARACTER_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SECURITY_LENGTH_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_SECURITY_LENGTH_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_MAX_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_MAX_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOPMOST_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_TOPMOST_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOUCH_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_TOUCH_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOUCH_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_TOUCH_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_USE_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_USE_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WARNING_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_WARNING_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_WINDOW_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_YES_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_YES_BUTTON", resourceCulture);
            }
        }
    }
}
