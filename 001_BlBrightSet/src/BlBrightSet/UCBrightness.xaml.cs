/*
 * User control for choosing a brightness from 0 to 100 with minus and plus buttons, an indicator
 * and a text box. Pressing a button by mouse or with the Space key steps the value by one at once
 * and starts a timer that keeps stepping while held: after 500 ms it repeats every 100 ms, and
 * from its eleventh tick it moves in steps of 10. The indicator change handler raises the bubbling
 * Changed event and, when UpdateEnable is set, pushes the value to the backlight through
 * MachineControl.SetBrightness. The text box handler keeps typed input within 0 to 100.
 */
namespace BlBrightSet
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows;

    /// <summary>
    /// UCBrightness.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class UCBrightness : UserControl
    {
        /// <summary>
        /// 値が変更されたときのイベント
        /// </summary>
        internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent("Changed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCBrightness));

        /// <summary>
        /// 輝度の即時反映を有効にするかどうか
        /// </summary>
        private bool updateEnable = false;

        /// <summary>
        /// リピートボタン用タイマー
        /// </summary>
        private DispatcherTimer repeatTimer = null;

        /// <summary>
        /// インジケータに対する加算値
        /// </summary>
        private int repeatAddValue = 0;

        /// <summary>
        /// リピートボタンがクリックされた回数
        /// </summary>
        private int repeatCount = 0;

        /// <summary>
        /// 最後に表示されていた値を退避する変数
        /// </summary>
        private string oldText = MachineControl.BrightnessMax.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCBrightness()
        {
            this.InitializeComponent();
            this.InitializeString();

            // If the button image cannot be set, a plain "-" or "+" text label is shown instead.
            if (false == btnDec.SetImagePath(".\\res\\Dec.png"))
            {
                btnDec.SetText("-");
            }

            if (false == btnInc.SetImagePath(".\\res\\Inc.png"))
            {
                btnInc.SetText("+");
            }
        }

        /// <summary>
        /// 値が変更されたときのイベント
        /// </summary>
        internal event RoutedEventHandler Changed
        {
            // Handlers attach through the routed event system, so Changed raised here bubbles and
            // also reaches handlers on ancestor elements.
            add { this.AddHandler(ChangedEvent, value); }
            remove { this.RemoveHandler(ChangedEvent, value); }
        }

        #region プロパティ

        /// <summary>
        /// 更新を有効にするかどうか
        /// </summary>
        public bool UpdateEnable
        {
            get
            {
                return updateEnable;
            }

            set
            {
                updateEnable = value;
            }
        }

        /// <summary>
        /// 明るさの値
        /// </summary>
        public int Brightness
        {
            get
            {
                // Brightness reads and writes the indicator directly, and this property adds no
                // range check of its own.
                return uCIndicator.IndicatorValue;
            }

            set
            {
                uCIndicator.IndicatorValue = value;
            }
        }

        #endregion

        /// <summary>
        /// UserControl側で取得したイベントをEvent購読者に通知する
        /// </summary>
        private void RaiseChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCBrightness.ChangedEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// ローカライズ文字の初期化
        /// </summary>
        private void InitializeString()
        {
            // 明るさラベル
            this.lblDark.Content = App.GetLocalizeString("Dark", this.lblDark.Content.ToString());
            this.lblBright.Content = App.GetLocalizeString("Bright", this.lblBright.Content.ToString());
        }

        /// <summary>
        /// インジケータの変更時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Indicator_Changed(object sender, RoutedEventArgs e)
        {
            // Values outside 0 to 100 are ignored here, with no hardware update and no Changed
            // event.
            if (0 > this.uCIndicator.IndicatorValue || MachineControl.BrightnessMax < this.uCIndicator.IndicatorValue)
            {
                return;
            }

            // With UpdateEnable on, every accepted change, each repeat step included, calls
            // SetBrightness, which opens and closes the display device each time; its result is
            // ignored.
            if (true == this.updateEnable)
            {
                MachineControl.SetBrightness(this.Brightness);
            }

            this.RaiseChangedEvent();
        }

        /// <summary>
        /// リピートタイマー開始
        /// </summary>
        private void StartTimer()
        {
            // Resetting repeatCount makes each press begin again with the 500 ms delay and single
            // steps.
            this.repeatCount = 0;

            // The timer is created once and reused, and its Tick handler is attached only at
            // creation, so it runs once per tick.
            if (null == this.repeatTimer)
            {
                this.repeatTimer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
                this.repeatTimer.Tick += this.DispatcherTimer_Tick;
            }

            this.repeatTimer.Interval = TimeSpan.FromMilliseconds(500);
            this.repeatTimer.Start();
        }

        /// <summary>
        /// リピートタイマー停止
        /// </summary>
        private void StopTimer()
        {
            if (null != this.repeatTimer)
            {
                this.repeatTimer.Stop();
            }

            // Zeroing repeatAddValue also marks that no repeat is running, which the Space-key
            // handlers check before starting one.
            this.repeatAddValue = 0;
            this.repeatCount = 0;
        }

        /// <summary>
        /// リピートタイマー処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The first tick, 500 ms after the press, switches to 100 ms repeats; the tick with
            // repeatCount 10, the eleventh, multiplies the step to ±10, and since repeatCount
            // stops at 11 this happens only once.
            if (0 == this.repeatCount)
            {
                this.repeatTimer.Interval = TimeSpan.FromMilliseconds(100);
            }
            else if (10 == this.repeatCount)
            {
                this.repeatAddValue *= 10;
            }

            this.AddValue(this.repeatAddValue);

            if (10 >= this.repeatCount)
            {
                this.repeatCount++;
            }
        }

        /// <summary>
        /// インジケータの値を加算
        /// </summary>
        /// <param name="add_value">加算値</param>
        private void AddValue(int add_value)
        {
            if (0 == add_value)
            {
                return;
            }

            // The sum is clamped to 0 to 100 first, e.g. 98 + 10 becomes 100.
            int value = this.uCIndicator.IndicatorValue + add_value;

            if (MachineControl.BrightnessMax < value)
            {
                value = MachineControl.BrightnessMax;
            }
            else if (0 > value)
            {
                value = 0;
            }

            // The value is then truncated to a multiple of the step; integer division rounds
            // toward zero, so with step 10, 57 becomes 50, and with step -10, 43 / -10 = -4 gives
            // 40; a step of ±1 leaves the value unchanged.
            int steps = value / this.repeatAddValue;
            value = this.repeatAddValue * steps;
            this.uCIndicator.IndicatorValue = value;
        }

        /// <summary>
        /// 輝度をデクリメントする
        /// </summary>
        private void StartDecrease()
        {
            // The first step happens immediately on press, and the timer only supplies the
            // repeats.
            this.repeatAddValue = -1;

            this.AddValue(this.repeatAddValue);
            this.StartTimer();
        }

        /// <summary>
        /// 輝度をインクリメントする
        /// </summary>
        private void StartIncrease()
        {
            this.repeatAddValue = 1;

            this.AddValue(this.repeatAddValue);
            this.StartTimer();
        }

        /// <summary>
        /// インクリメントボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void IncBtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.StartIncrease();
        }

        /// <summary>
        /// インクリメントボタンリリース
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void IncBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.StopTimer();
        }

        /// <summary>
        /// デクリメントボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DecBtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.StartDecrease();
        }

        /// <summary>
        /// デクリメントボタンリリース
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DecBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.StopTimer();
        }

        /// <summary>
        /// キー押し下げ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DecBtn_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 誤動作防止のため、リピート中は無効にする
            // 大量に動作すると他処理に影響を及ぼす
            // 例 Enter...ダイアログ等に影響を及ぼす
            if (Key.Space == e.Key && 0 == this.repeatAddValue)
            {
                this.StartDecrease();
            }
        }

        /// <summary>
        /// キーリリース
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void DecBtn_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.StopTimer();
        }

        /// <summary>
        /// キー押し下げ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void IncBtn_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key auto-repeat sends further KeyDown events while Space is held; the zero check
            // ignores them while a repeat is running.
            if (Key.Space == e.Key && 0 == this.repeatAddValue)
            {
                this.StartIncrease();
            }
        }

        /// <summary>
        /// キーリリース
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void IncBtn_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.StopTimer();
        }

        /// <summary>
        /// テキストボックスの変更時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Brightness_TextChanged(object sender, TextChangedEventArgs e)
        {
            // 任意入力で0～100以外の値になることを防止する
            if (false == string.IsNullOrEmpty(txtValue.Text))
            {
                // A parsed value is only range-checked here and is not copied to the indicator.
                int value = 0;
                if (int.TryParse(txtValue.Text, out value) == true)
                {
                    // A negative number restores the last accepted text, e.g. "-5" after "40"
                    // reverts to "40", and the restored text is selected.
                    if (value < 0)
                    {
                        txtValue.Text = this.oldText;
                        txtValue.Select(0, 3);
                    }
                    else if (MachineControl.BrightnessMax < value)
                    {
                        // A number above 100 is replaced by "100" rather than reverted, e.g. "150"
                        // becomes "100".
                        txtValue.Text = MachineControl.BrightnessMax.ToString(CultureInfo.InvariantCulture);
                        txtValue.Select(0, 3);
                    }

                    // oldText is updated after every parsed number, including a replacement just
                    // written, so it holds text that parsed within 0 to 100.
                    this.oldText = txtValue.Text;
                }
                else
                {
                    // Text that is not an integer, such as "4a" or a number too large for int,
                    // reverts to the last accepted text.
                    txtValue.Text = this.oldText;
                    txtValue.Select(0, 3);
                }
            }
            else
            {
                // An emptied box becomes "0" rather than being reverted, and "0" becomes the last
                // accepted text.
                txtValue.Text = "0";
                this.oldText = txtValue.Text;
                txtValue.Select(0, 1);
            }
        }
    }
}
