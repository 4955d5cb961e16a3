/*
 * A WPF user control that lets the user choose manual brightness or an automatic level and writes
 * live changes to XRAM while keeping a baseline for Apply and Cancel. Initialize loads the saved
 * level and brightness, sets the radio buttons and child controls, and only then sets initialized,
 * so handlers fired during setup neither mark changes nor write settings. Once initialized, the
 * handlers set the changed flag, raise the bubbling Changed event, and usually call
 * ReflectSetting, which writes XRAM and signals the service. OnApply makes the current state the
 * new baseline, and OnCancel writes the baseline back. Initialize must run before user edits take
 * effect.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Resources;
using System.Threading;

namespace BlBrightSet
{
    /// <summary>
    /// Client.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class Client : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Stays false until Initialize has finished setting controls, which keeps the Checked and
        /// Changed handlers inert during setup.
        /// </summary>
        bool initialized = false;
        /// <summary>
        /// True when the shown state differs from the last applied baseline; OnCancel restores
        /// nothing unless this is set.
        /// </summary>
        bool changed = false;
        /// <summary>
        /// The baseline level and brightness start as manual at maximum brightness, are filled by
        /// LoadFromXram, are replaced by OnApply, and are written back by OnCancel.
        /// </summary>
        int defaultAutoLevel = MachineControl.AutoLevelManual;
        int defaultBrightness = MachineControl.BrightnessMax;

        /// <summary>
        /// Bubble routing lets any ancestor element listen for Changed without a direct reference
        /// to this control.
        /// </summary>
        internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent("Changed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Client));

        /// <summary>
        /// 変更通知イベント
        /// </summary>
        internal event RoutedEventHandler Changed
        {
            add { this.AddHandler(ChangedEvent, value); }
            remove { this.RemoveHandler(ChangedEvent, value); }
        }

        /// <summary>
        /// 変更フラグを返す
        /// </summary>
        internal bool IsChanged
        {
            get { return this.changed; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Client()
        {
            InitializeComponent();

            // 言語情報の更新
            InitializeString();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="disptype">0:ディスプレイ 0以外:タブレット</param>
        internal void Initialize(int disptype)
        {
            // A failed load marks the control changed and notifies listeners, so a later cancel
            // writes the baseline values to XRAM.
            if (!MachineControl.LoadFromXram(ref this.defaultAutoLevel, ref this.defaultBrightness))
            {
                this.changed = true;    // 読み込めなかったので変更フラグを立てる
                RaiseChangedEvent();
            }

            // On the analog panel type, automatic mode is unavailable, so manual mode is forced
            // and the Auto button is disabled.
            if (disptype == MachineControl.TpTypeAnalog)
            {
                this.uCBrightness.Brightness = this.defaultBrightness;
                this.rbtnManual.IsChecked = true;
                this.uCBrightness.UpdateEnable = true;
                this.rbtnAuto.IsEnabled = false;
            }
            else
            {
                this.uCBrightness.Brightness = this.defaultBrightness;
                // A level at or below manual, or above AutoLevelMax, is treated as manual; for
                // example, a stored level of AutoLevelMax + 1 selects Manual.
                if ((this.defaultAutoLevel <= MachineControl.AutoLevelManual) || (this.defaultAutoLevel > MachineControl.AutoLevelMax))
                {
                    this.rbtnManual.IsChecked = true;
                    this.uCBrightness.UpdateEnable = true;
                }
                else
                {
                    this.rbtnAuto.IsChecked = true;
                    this.uCBrightness.UpdateEnable = false;
                }
            }

            // This is set after the radio buttons, so it overwrites the Standard level that
            // AutoRbtn_Checked may have put in uCAutoLevel.
            this.uCAutoLevel.AutoLevel = this.defaultAutoLevel;
            this.initialized = true;

            // Runs after initialized is true, so the loaded state is written to XRAM and, in
            // manual mode, applied to the screen.
            ReflectSetting();
        }

        /// <summary>
        /// 適用ボタン押下時処理
        /// </summary>
        internal void OnApply()
        {
            // IsChecked is a nullable bool, and comparing it to true treats an indeterminate state
            // as auto.
            if (this.rbtnManual.IsChecked == true)
            {   // 手動設定のほうにチェック
                // In manual mode both baselines are updated; in auto mode only the level changes
                // and the previous brightness baseline is kept.
                this.defaultAutoLevel = MachineControl.AutoLevelManual;
                this.defaultBrightness = this.uCBrightness.Brightness;

                // 現在のレベルに設定
                MachineControl.SetBrightness(this.uCBrightness.Brightness);

                // 輝度設定を保存
                MachineControl.SaveBrightness(this.defaultBrightness);
            }
            else
            {   // 自動設定のほうにチェック
                this.defaultAutoLevel = this.uCAutoLevel.AutoLevel;
            }

            MachineControl.SaveToXram(this.defaultAutoLevel, this.defaultBrightness);   // XRAMに設定保存
            MachineControl.SetEventToService(); // サービスにイベントを投げる

            // Clearing the flag makes a following OnCancel return without writing anything.
            this.changed = false;
            RaiseChangedEvent();
        }

        /// <summary>
        /// キャンセルボタン押下時処理
        /// </summary>
        internal void OnCancel()
        {
            if (this.changed == false) return;

            // Only a manual baseline is applied to the screen directly; an auto baseline is just
            // stored in XRAM for the service.
            if (this.defaultAutoLevel == MachineControl.AutoLevelManual)
            {
                MachineControl.SetBrightness(this.defaultBrightness);   // 保存しておいた輝度を設定する
            }
            MachineControl.SaveToXram(this.defaultAutoLevel, this.defaultBrightness);   // XRAMに設定を戻す
            MachineControl.SetEventToService(); // サービスにイベントを投げる
        }

        /// <summary>
        /// 変更イベントを発生させる
        /// </summary>
        private void RaiseChangedEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(ChangedEvent);
            this.RaiseEvent(args);
        }


        /// <summary>
        /// 【手動】チェックon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualRbtn_Checked(object sender, RoutedEventArgs e)
        {
            // Manual mode enables the brightness slider and disables the auto level selector.
            this.uCAutoLevel.IsEnabled = false;
            this.uCBrightness.IsEnabled = true;
            this.uCBrightness.UpdateEnable = true;

            if (this.initialized == true)
            {
                this.changed = true;
                RaiseChangedEvent();

                ReflectSetting();
            }
        }

        /// <summary>
        /// 【自動】チェックon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoRbtn_Checked(object sender, RoutedEventArgs e)
        {
            this.uCAutoLevel.IsEnabled = true;
            this.uCBrightness.IsEnabled = false;
            this.uCBrightness.UpdateEnable = false;
            // Switching to auto resets the slider to the baseline brightness, discarding any
            // unapplied manual adjustment.
            this.uCBrightness.Brightness = this.defaultBrightness;
            // If the selector still holds the manual value, Standard is chosen so that auto mode
            // always has a real level.
            if (this.uCAutoLevel.AutoLevel == MachineControl.AutoLevelManual)
            {
                this.uCAutoLevel.AutoLevel = MachineControl.AutoLevelStandard;
            }

            if (this.initialized == true)
            {
                this.changed = true;
                RaiseChangedEvent();

                ReflectSetting();
            }
        }

        /// <summary>
        /// 言語列の更新
        /// </summary>
        private void InitializeString()
        {
            lblTitle.Content = App.GetLocalizeString("Title", lblTitle.Content.ToString());
            this.rbtnManual.Content = App.GetLocalizeString("Manual", this.rbtnManual.Content.ToString());
            this.rbtnAuto.Content = App.GetLocalizeString("Auto", this.rbtnAuto.Content.ToString());
        }

        /// <summary>
        /// 輝度値変更通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Brightness_Changed(object sender, RoutedEventArgs e)
        {
            // This only marks the state changed; unlike the other handlers, it does not call
            // ReflectSetting.
            if (this.initialized == true)
            {
                this.changed = true;
                RaiseChangedEvent();
            }
        }

        /// <summary>
        /// 自動輝度調整設定値変更通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoLevel_Changed(object sender, RoutedEventArgs e)
        {
            if (this.initialized == true)
            {
                this.changed = true;
                RaiseChangedEvent();

                ReflectSetting();
            }
        }

        /// <summary>
        /// 設定値の反映
        /// </summary>
        private void ReflectSetting()
        {
            if (this.initialized == true)
            {
                if (this.rbtnManual.IsChecked == true)
                {   // 手動設定
                    // The manual level is stored with the slider brightness, the service is
                    // signalled, and then the brightness is set directly after a 1 ms pause on the
                    // UI thread.
                    MachineControl.SaveToXram(MachineControl.AutoLevelManual, uCBrightness.Brightness);  // XRAMに設定を保存
                    MachineControl.SetEventToService(); // サービスにイベントを投げる

                    Thread.Sleep(1);
                    MachineControl.SetBrightness(this.uCBrightness.Brightness);   // 実際に設定
                }
                else
                {   // 自動設定
                    // Auto mode stores the chosen level with the slider value, which
                    // AutoRbtn_Checked reset to the baseline, and leaves the actual brightness to
                    // the service.
                    MachineControl.SaveToXram(this.uCAutoLevel.AutoLevel, uCBrightness.Brightness);  // XRAMに設定を保存
                    MachineControl.SetEventToService(); // サービスにイベントを投げる
                }
            }
        }
    }
}
