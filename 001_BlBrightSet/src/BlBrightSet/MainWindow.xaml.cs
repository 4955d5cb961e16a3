namespace BlBrightSet
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Win32;
    using ApplicationCommon;

    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// メインウィンドウ初期化
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // In full-screen mode the window becomes a borderless maximized overlay. WPF accepts
            // AllowsTransparency only together with WindowStyle.None and only before the window is
            // shown, so these must stay in the constructor.
            if (App.IsFullScreen)
            {
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Maximized;
                Topmost = false;
                AllowsTransparency = true;

                // 半透明の黒で塗りつぶす
                this.Background = new SolidColorBrush(Color.FromArgb(0x81, 0x00, 0x00, 0x00));
            }

            // 画面の設定を変更させないためアプリケーション終了させる
            SystemEvents.DisplaySettingsChanged += this.SystemEvents_DisplaySettingsChanged;
        }

        /// <summary>
        /// ローカライズ文字の初期化
        /// </summary>
        private void InitializeString()
        {
            // ウィンドウタイトル
            this.Title = App.GetLocalizeString("Title", this.Title);

            // ボタン
            this.okBtn.Content = App.GetLocalizeString("OK", this.okBtn.Content.ToString());
            this.cancelBtn.Content = App.GetLocalizeString("Cancel", this.cancelBtn.Content.ToString());
            this.applyBtn.Content = App.GetLocalizeString("Apply", this.applyBtn.Content.ToString());
        }

        /// <summary>
        /// ロード時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ローカライズ文字の初期化
            this.InitializeString();
            // Apply starts disabled. Only Setting_Changed turns it back on, from client.IsChanged.
            this.applyBtn.IsEnabled = false;

            // 表示タイプの取得
            int tpType = MachineControl.TpTypeAnalog;
            // The return value is not checked. If the read fails, tpType stays TpTypeAnalog.
            MachineControl.GetDispType(ref tpType);

            this.client.Initialize(tpType);

            // ウィンドウサイズの変更禁止
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // The window handle is only valid once the window exists, so this runs on Loaded and
            // not in the constructor.
            ApplicationCommon.WindowUtility.DisableSystemMenu(hwnd);
            ApplicationCommon.WindowUtility.SetTopMost(hwnd);
        }

        /// <summary>
        /// クローズ時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing runs for OK, Cancel and the title-bar close alike, so OnCancel is also
            // called after OnApply on the OK path.
            this.client.OnCancel();
        }

        /// <summary>
        /// OKボタン クリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            // OnApply must come before Close, because Close raises Closing, which calls OnCancel.
            this.client.OnApply();

            this.Close();
        }

        /// <summary>
        /// キャンセルボタン クリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 適用ボタン クリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            this.client.OnApply();
        }

        /// <summary>
        /// 設定の変更時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Setting_Changed(object sender, RoutedEventArgs e)
        {
            this.applyBtn.IsEnabled = this.client.IsChanged;
        }

        /// <summary>
        /// ディスプレイ設定変更通知
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // Any display settings change ends the whole application instead of re-laying out the
            // window.
            App.Current.Shutdown();
        }
    }
}
