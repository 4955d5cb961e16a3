namespace TaskChanger.Properties {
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
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TaskChanger.Properties.ColorResource", typeof(ColorResource).Assembly);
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
        
        /// <summary>
        ///   .#C0D8F0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_AREA_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_AREA_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#78A0C0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_AREA_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_AREA_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#0000FF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_ARROW_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_ARROW_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#0000FF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_ARROW_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_ARROW_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3494C4 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_BACK_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_BACK_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#E0E0E0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_BACK_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_BACK_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#969696 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3494C4 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_CHANGE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#969696 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_CHANGE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CHANGE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#0080FF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_CIRCLE_BACK_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CIRCLE_BACK_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FF0000 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_CIRCLE_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_CIRCLE_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_DEFAULT_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_DEFAULT_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#808080 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_DEFAULT_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_DEFAULT_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#E5AF97 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_DIALOG_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_DIALOG_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#A15F54 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_DIALOG_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_DIALOG_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#808080 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HEADER_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_HEADER_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HEADER_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_HEADER_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3494C4 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HIDE_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_HIDE_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HIDE_BUTTON_SHADOW {
            get {
                return ResourceManager.GetString("INI_KEY_HIDE_BUTTON_SHADOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#D8E8F0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HIDE_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_HIDE_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_HIDE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_HIDE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#E0E0E0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_MENU_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_MENU_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#0000FF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_OTHER_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_OTHER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FF0000 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_OVER_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_OVER_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FF0000 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_OVER_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_OVER_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_POPUP_BACKGROUND {
            get {
                return ResourceManager.GetString("INI_KEY_POPUP_BACKGROUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#808080 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_RADIOBUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_RADIOBUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3070B0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SELECT_AREA_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_AREA_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3494C4 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SELECT_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#969696 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SELECT_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_SELECT_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#3494C4 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SETTING_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SETTING_BUTTON_SHADOW {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_SHADOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#D8E8F0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SETTING_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_SETTING_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_SETTING_BUTTON_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#E0E0E0 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_STRING {
            get {
                return ResourceManager.GetString("INI_KEY_STRING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#A2DDF8 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_TASK_BUTTON_FILL {
            get {
                return ResourceManager.GetString("INI_KEY_TASK_BUTTON_FILL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_TASK_BUTTON_SHADOW {
            get {
                return ResourceManager.GetString("INI_KEY_TASK_BUTTON_SHADOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#A2DDF8 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_TASK_BUTTON_STROKE {
            get {
                return ResourceManager.GetString("INI_KEY_TASK_BUTTON_STROKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_TASK_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_TASK_BUTTON_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .#FFFFFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string INI_KEY_TITLE_TEXT {
            get {
                return ResourceManager.GetString("INI_KEY_TITLE_TEXT", resourceCulture);
            }
        }
    }
}
