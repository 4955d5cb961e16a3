namespace LaunChanger {
    /// <summary>Shellのウインドウの種類を指定する</summary>
    public enum WindowType {
        /// <summary>通常ウインドウ</summary>
        SHELL_NORMAL_WINDOW = 0,

        /// <summary>ユーザーが未定義の領域を操作しようとした時に現れるウインドウ</summary>
        SHELL_CUSTOM_WINDOW = 1,

        /// <summary>設定ウインドウ</summary>
        SHELL_SETTING_WINDOW = 2,

        /// <summary>起動中に現れるウインドウ</summary>
        SHELL_STARTUP_WINDOW = 3
    }
}
