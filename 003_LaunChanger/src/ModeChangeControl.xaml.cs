/*
 * Runs the normal screen's runtime and mode-change buttons. It sets their labels, their hover and
 * focus scaling, and their colours from the ini-backed App helpers, and it re-raises each button's
 * Push as its own public event. The runtime button's colours show whether a process named in the
 * option ini is running. That check runs once in the constructor and again each time CheckState is
 * called. CreateStateIniFile separately records the origin of the screen that holds the host
 * window, so other programs can read it from the option ini.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// 通常画面のランタイムボタンとモード切替ボタン
    /// </summary>
    public partial class ModeChangeControl : UserControl
    {
        /// <summary>
        /// ランタイムボタン押下イベント
        /// </summary>
        public event RoutedEventHandler OnRuntimeButtonPush;

        /// <summary>
        /// モード切替ボタン押下イベント
        /// </summary>
        public event RoutedEventHandler OnModeChangeButtonPush;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ModeChangeControl()
        {
            // The named child buttons exist only after this call, so every step below must follow
            // it.
            InitializeComponent();
            InitializeString();
            InitializeTransform();

            // The mode-change button gets fixed normal colours here, while the runtime button's
            // colours are left to CheckState.
            modeChangeButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_FILL));
            modeChangeButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_STROKE));
            modeChangeButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_MODE_CHANGE_BUTTON_TEXT));

            // Called last so that the runtime button starts with colours matching the current
            // process state.
            CheckState();
        }

        /// <summary>
        /// 文字を初期化
        /// </summary>
        public void InitializeString()
        {
            runtimeButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_RUNTIME_BUTTON);
            modeChangeButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_NORMAL, LanguageResource.INI_KEY_MODE_CHANGE_BUTTON);
        }

        /// <summary>
        /// 移動演出を初期化
        /// </summary>
        public void InitializeTransform()
        {
            // Both buttons scale by 10% around the point (100, 40) in their own coordinates when
            // focused or hovered.
            runtimeButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            runtimeButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            modeChangeButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            modeChangeButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
        }

        /// <summary>
        /// 状態ファイル（Option.ini の [STATE]）に、シェルが表示されている液晶の左上位置（X, Y）を書き込む。
        /// ツールやランタイムは、これを見て同じ液晶に表示できる。
        /// </summary>
        public void CreateStateIniFile()
        {
            Window window = Window.GetWindow(this);
            // GetWindow gives null while the control is not yet inside a window; in that case
            // nothing is written.
            if (window == null)
            {
                return;
            }

            System.Drawing.Rectangle screen = App.GetCurrentScreen(window);
            // Only the screen's top-left corner is stored, written as decimal strings under the X
            // and Y keys of the STATE section.
            IniFileUtility.WriteStringToIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_STATE, IniFileResource.INI_KEY_X, screen.X.ToString());
            IniFileUtility.WriteStringToIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_STATE, IniFileResource.INI_KEY_Y, screen.Y.ToString());
        }

        /// <summary>
        /// ランタイム（[RUNTIME] ProcessName）が起動中かを、ランタイムボタンの色（起動中は選択色）で示す。
        /// </summary>
        public void CheckState()
        {
            string processName = IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_RUNTIME, IniFileResource.INI_KEY_PROCESS_NAME);
            // An empty ProcessName skips the lookup and counts as not running. Otherwise any
            // process with that name counts as running, so two instances give the same result as
            // one.
            bool isRunning = processName != "" && Process.GetProcessesByName(processName).Length > 0;

            // New brushes are built on every call, so CheckState can be called repeatedly to
            // refresh the colour.
            if (isRunning)
            {
                runtimeButtonControl.buttonBody.Background = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_FILL));
                runtimeButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_STROKE));
                runtimeButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetSelectColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_TEXT));
            }
            else
            {
                runtimeButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_FILL));
                runtimeButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_STROKE));
                runtimeButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_NORMAL, ColorResource.INI_KEY_RUNTIME_BUTTON_TEXT));
            }
        }

        private void RuntimeButton_Push(object sender, RoutedEventArgs e)
        {
            // The inner button is passed on as sender, so subscribers see the button and not this
            // control.
            OnRuntimeButtonPush(sender, e);
        }

        private void ModeChangeButton_Push(object sender, RoutedEventArgs e)
        {
            OnModeChangeButtonPush(sender, e);
        }
    }
}
