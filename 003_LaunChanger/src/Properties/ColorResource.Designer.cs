namespace LaunChanger.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ColorResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ColorResource() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LaunChanger.Properties.ColorResource", typeof(ColorResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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

        internal static string INI_KEY_ADD_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_ADD_BUTTON_FILL", resourceCulture);
            }
        }

        internal static string INI_KEY_ADD_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_ADD_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ADD_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_ADD_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ARROW_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_ARROW_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_ARROW_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_ARROW_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_BACK_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_BACK_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_BACK_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_BACK_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_BACKGROUND {
            get {
                return ResourceManager.GetString("INI_KEY_BACKGROUND", resourceCulture);
            }
        }
        
        internal static string INI_KEY_BORDER {
            get {
                return ResourceManager.GetString("INI_KEY_BORDER", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CANCEL_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CANCEL_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CANCEL_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CANCEL_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CANCEL_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_CANCEL_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHANGE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHANGE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHANGE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHECK_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CHECK_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CHECK_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CHECK_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CLOSE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CLOSE_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CLOSE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CLOSE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CLOSE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_CLOSE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_COMBOBOX_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_COMBOBOX_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_COMBOBOX_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_COMBOBOX_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CONTENT_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_CONTENT_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CUSTOM_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CUSTOM_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CUSTOM_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CUSTOM_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_CUSTOM_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_CUSTOM_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DEFAULT_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_DEFAULT_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DEFAULT_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_DEFAULT_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DELETE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_DELETE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DETAIL_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_DETAIL_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DETAIL_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_DETAIL_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_DETAIL_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_DETAIL_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EXECUTE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_EXECUTE_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EXECUTE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_EXECUTE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_EXECUTE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_EXECUTE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_HEADER_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_HEADER_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_HEADER_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_HEADER_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_KEYBOARD_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_KEYBOARD_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_KEYBOARD_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_KEYBOARD_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LEFT_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_LEFT_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LEFT_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_LEFT_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_LINE_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_LINE_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_LINE_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_LINE_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_PAGE_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_PAGE_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_LOCK_PAGE_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_LOCK_PAGE_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MENU_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_MENU_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MENU_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_MENU_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MENU_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_MENU_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MESSAGE_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_MESSAGE_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_CHANGE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_CHANGE_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_CHANGE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_CHANGE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_MODE_CHANGE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_MODE_CHANGE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NAME_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_NAME_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NO_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_NO_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NO_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_NO_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NO_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_NO_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NORMAL_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_NORMAL_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NORMAL_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_NORMAL_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NUMBER_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_NUMBER_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NUMBER_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_NUMBER_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_NUMBER_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_NUMBER_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OK_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_OK_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OK_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_OK_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_OK_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_OK_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PAGE_NUMBER_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_PAGE_NUMBER_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORD_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORD_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_PASSWORDBOX_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_PASSWORDBOX_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_POPUP_BACKGROUND {
            get {
                return ResourceManager.GetString("INI_KEY_POPUP_BACKGROUND", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RIGHT_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_RIGHT_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RIGHT_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_RIGHT_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RUNTIME_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_RUNTIME_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RUNTIME_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_RUNTIME_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_RUNTIME_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_RUNTIME_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SCROLLBAR_BACK {
            get {
                return ResourceManager.GetString("INI_KEY_SCROLLBAR_BACK", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SCROLLBAR_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SCROLLBAR_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SCROLLBAR_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_SCROLLBAR_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SELECT_ITEM_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_ITEM_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SELECT_ITEM_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_ITEM_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SELECT_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_SETTING_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STARTUP_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_STARTUP_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_STRING", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TEXTBOX_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_TEXTBOX_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TITLE_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_TITLE_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_POP_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_POP_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_POP_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_POP_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOOLTIP_POP_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_TOOLTIP_POP_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOPMOST_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_TOPMOST_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOPMOST_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_TOPMOST_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_TOUCH_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_TOUCH_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_UNLOCK_PAGE_ICON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_UNLOCK_PAGE_ICON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_UNLOCK_PAGE_ICON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_UNLOCK_PAGE_ICON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_WAIT_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_WAIT_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string INI_KEY_YES_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_YES_BUTTON_FILL", resourceCulture);
            }
        }
        
        internal static string INI_KEY_YES_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_YES_BUTTON_STROKE", resourceCulture);
            }
        }
        
        internal static string INI_KEY_YES_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_YES_BUTTON_TEXT", resourceCulture);
            }
        }
    }
}
