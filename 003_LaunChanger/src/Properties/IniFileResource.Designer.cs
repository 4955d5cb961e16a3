namespace LaunChanger.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder という
    // ツールを使用して ResGen または Visual Studio によって自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class IniFileResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IniFileResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LaunChanger.Properties.IniFileResource", typeof(IniFileResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        
        internal static string INI_FILE_EXTENSION {
            get {
                return ResourceManager.GetString("INI_FILE_EXTENSION", resourceCulture);
            }
        }
        
        internal static string INI_FILE_FOLDER_NAME {
            get {
                return ResourceManager.GetString("INI_FILE_FOLDER_NAME", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_CFG_STARTUP {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_CFG_STARTUP", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_COLOR {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_COLOR", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_DOWN_COLOR {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_DOWN_COLOR", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_HIDE_STARTUP {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_HIDE_STARTUP", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_LANGUAGE {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_LANGUAGE", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_MESSAGE {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_NORMAL_COLOR {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_NORMAL_COLOR", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_OPTION {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_OPTION", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_PAGE {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_PAGE", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_SELECT_COLOR {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_SELECT_COLOR", resourceCulture);
            }
        }
        
        internal static string INI_FILE_NAME_STARTUP {
            get {
                return ResourceManager.GetString("INI_FILE_NAME_STARTUP", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ADD_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_ADD_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ANIMATION {
            get {
                return ResourceManager.GetString("INI_KEY_ANIMATION", resourceCulture);
            }
        }
        
        internal static string INI_KEY_COLOR {
            get {
                return ResourceManager.GetString("INI_KEY_COLOR", resourceCulture);
            }
        }
        
        internal static string INI_KEY_COMMENT {
            get {
                return ResourceManager.GetString("INI_KEY_COMMENT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONST_EXTENSION {
            get {
                return ResourceManager.GetString("INI_KEY_CONST_EXTENSION", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONST_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_CONST_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CREATE_INI_FILE {
            get {
                return ResourceManager.GetString("INI_KEY_CREATE_INI_FILE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CURRENT_ID {
            get {
                return ResourceManager.GetString("INI_KEY_CURRENT_ID", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CUSTOM_IMAGE_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_CUSTOM_IMAGE_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DATE {
            get {
                return ResourceManager.GetString("INI_KEY_DATE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DIRECTORY {
            get {
                return ResourceManager.GetString("INI_KEY_DIRECTORY", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DISABLE_TIME {
            get {
                return ResourceManager.GetString("INI_KEY_DISABLE_TIME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DURATION {
            get {
                return ResourceManager.GetString("INI_KEY_DURATION", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EFFECTIVE_TIME {
            get {
                return ResourceManager.GetString("INI_KEY_EFFECTIVE_TIME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ERROR_ICON {
            get {
                return ResourceManager.GetString("INI_KEY_ERROR_ICON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EXECUTE_ONCE {
            get {
                return ResourceManager.GetString("INI_KEY_EXECUTE_ONCE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_FLICK {
            get {
                return ResourceManager.GetString("INI_KEY_FLICK", resourceCulture);
            }
        }
        
        internal static string INI_KEY_FONT_FAMILY {
            get {
                return ResourceManager.GetString("INI_KEY_FONT_FAMILY", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ICON {
            get {
                return ResourceManager.GetString("INI_KEY_ICON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_INFORMATION_ICON {
            get {
                return ResourceManager.GetString("INI_KEY_INFORMATION_ICON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_INI_FILE_NAME {
            get {
                return ResourceManager.GetString("INI_KEY_INI_FILE_NAME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_INI_FILE_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_INI_FILE_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LEFT_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_LEFT_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LENGTH {
            get {
                return ResourceManager.GetString("INI_KEY_LENGTH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LINE_NUMBER {
            get {
                return ResourceManager.GetString("INI_KEY_LINE_NUMBER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_IMAGE {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_IMAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MEMORY {
            get {
                return ResourceManager.GetString("INI_KEY_MEMORY", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MESSAGE {
            get {
                return ResourceManager.GetString("INI_KEY_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MESSAGE_BOX_WINDOW {
            get {
                return ResourceManager.GetString("INI_KEY_MESSAGE_BOX_WINDOW", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NAME {
            get {
                return ResourceManager.GetString("INI_KEY_NAME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NORMAL_IMAGE_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_NORMAL_IMAGE_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NOTE {
            get {
                return ResourceManager.GetString("INI_KEY_NOTE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NUMBER {
            get {
                return ResourceManager.GetString("INI_KEY_NUMBER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OLD_DURATION {
            get {
                return ResourceManager.GetString("INI_KEY_OLD_DURATION", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ORDER {
            get {
                return ResourceManager.GetString("INI_KEY_ORDER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_NUMBER {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_NUMBER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PARAM {
            get {
                return ResourceManager.GetString("INI_KEY_PARAM", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_MASK {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_MASK", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PROCESS_NAME {
            get {
                return ResourceManager.GetString("INI_KEY_PROCESS_NAME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_QUESTION_ICON {
            get {
                return ResourceManager.GetString("INI_KEY_QUESTION_ICON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RETURN_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_RETURN_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RIGHT_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_RIGHT_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SECURITY_CHARACTER {
            get {
                return ResourceManager.GetString("INI_KEY_SECURITY_CHARACTER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SECURITY_DURATION {
            get {
                return ResourceManager.GetString("INI_KEY_SECURITY_DURATION", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SECURITY_LENGTH {
            get {
                return ResourceManager.GetString("INI_KEY_SECURITY_LENGTH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_IMAGE_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_IMAGE_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTING_TYPE {
            get {
                return ResourceManager.GetString("INI_KEY_STARTING_TYPE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_IMAGE_PATH {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_IMAGE_PATH", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TIME {
            get {
                return ResourceManager.GetString("INI_KEY_TIME", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TIP {
            get {
                return ResourceManager.GetString("INI_KEY_TIP", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TITLE {
            get {
                return ResourceManager.GetString("INI_KEY_TITLE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOL {
            get {
                return ResourceManager.GetString("INI_KEY_TOOL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOL_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_TOOL_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOL_NUMBER {
            get {
                return ResourceManager.GetString("INI_KEY_TOOL_NUMBER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_TYPE {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_TYPE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOPMOST {
            get {
                return ResourceManager.GetString("INI_KEY_TOPMOST", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TYPE {
            get {
                return ResourceManager.GetString("INI_KEY_TYPE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_UNIT {
            get {
                return ResourceManager.GetString("INI_KEY_UNIT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_UNLOCK_BUTTON {
            get {
                return ResourceManager.GetString("INI_KEY_UNLOCK_BUTTON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_USE {
            get {
                return ResourceManager.GetString("INI_KEY_USE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WARNING_ICON {
            get {
                return ResourceManager.GetString("INI_KEY_WARNING_ICON", resourceCulture);
            }
        }
        
        internal static string INI_KEY_X {
            get {
                return ResourceManager.GetString("INI_KEY_X", resourceCulture);
            }
        }
        
        internal static string INI_KEY_Y {
            get {
                return ResourceManager.GetString("INI_KEY_Y", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_ANIMATION {
            get {
                return ResourceManager.GetString("INI_SECTION_ANIMATION", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_COMMON {
            get {
                return ResourceManager.GetString("INI_SECTION_COMMON", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_CUSTOM {
            get {
                return ResourceManager.GetString("INI_SECTION_CUSTOM", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_DELPASSWORD {
            get {
                return ResourceManager.GetString("INI_SECTION_DELPASSWORD", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_ERROR {
            get {
                return ResourceManager.GetString("INI_SECTION_ERROR", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_ICON {
            get {
                return ResourceManager.GetString("INI_SECTION_ICON", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_ID {
            get {
                return ResourceManager.GetString("INI_SECTION_ID", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_KEYBOARD {
            get {
                return ResourceManager.GetString("INI_SECTION_KEYBOARD", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_LAUNCHER {
            get {
                return ResourceManager.GetString("INI_SECTION_LAUNCHER", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_LOCK {
            get {
                return ResourceManager.GetString("INI_SECTION_LOCK", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_MESSAGE {
            get {
                return ResourceManager.GetString("INI_SECTION_MESSAGE", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_MODEPASS {
            get {
                return ResourceManager.GetString("INI_SECTION_MODEPASS", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_NOPASSWORD {
            get {
                return ResourceManager.GetString("INI_SECTION_NOPASSWORD", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_NORMAL {
            get {
                return ResourceManager.GetString("INI_SECTION_NORMAL", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_PAGEPASS {
            get {
                return ResourceManager.GetString("INI_SECTION_PAGEPASS", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_PASSWORD {
            get {
                return ResourceManager.GetString("INI_SECTION_PASSWORD", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_POSITION {
            get {
                return ResourceManager.GetString("INI_SECTION_POSITION", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_RUNTIME {
            get {
                return ResourceManager.GetString("INI_SECTION_RUNTIME", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_SECURITY {
            get {
                return ResourceManager.GetString("INI_SECTION_SECURITY", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_SELECT {
            get {
                return ResourceManager.GetString("INI_SECTION_SELECT", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_SETTING {
            get {
                return ResourceManager.GetString("INI_SECTION_SETTING", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_STARTUP {
            get {
                return ResourceManager.GetString("INI_SECTION_STARTUP", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_STATE {
            get {
                return ResourceManager.GetString("INI_SECTION_STATE", resourceCulture);
            }
        }
        
        internal static string INI_SECTION_TOOL {
            get {
                return ResourceManager.GetString("INI_SECTION_TOOL", resourceCulture);
            }
        }
        
        internal static string LOCALE_FOLDER_NAME {
            get {
                return ResourceManager.GetString("LOCALE_FOLDER_NAME", resourceCulture);
            }
        }
    }
}
