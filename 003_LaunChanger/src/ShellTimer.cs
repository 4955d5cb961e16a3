/*
 * Wraps a DispatcherTimer whose interval is given in whole minutes and records whether a timed
 * period has run out. StartTimer clears TimeUP and starts counting. Each Tick sets TimeUP back to
 * true before it calls the handler passed to the constructor. StopTimer only halts ticking and
 * leaves TimeUP alone, so a timer stopped early still reads as not timed out.
 */
using System;
using System.Windows.Threading;

namespace LaunChanger
{
    /// <summary>
    /// パスワードの有効時間（分）を計るタイマー。UIスレッドで Tick する。
    /// </summary>
    public class ShellTimer
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private readonly EventHandler _tick;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="interval">間隔（分）</param>
        /// <param name="tick">時間切れのときの処理</param>
        public ShellTimer(int interval, EventHandler tick)
        {
            _tick = tick;
            SetInterval(interval);
            _timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// 動作中か
        /// </summary>
        public bool IsEnable
        {
            get { return _timer.IsEnabled; }
        }

        /// <summary>
        /// 時間切れか（開始前と Tick の後は true、動作中は false）
        /// </summary>
        public bool TimeUP { get; private set; } = true;

        public void StartTimer()
        {
            TimeUP = false;
            _timer.Start();
        }

        public void StopTimer()
        {
            _timer.Stop();
        }

        /// <summary>
        /// 間隔を設定する
        /// </summary>
        /// <param name="interval">間隔（分）</param>
        public void SetInterval(int interval)
        {
            _timer.Interval = TimeSpan.FromMinutes(interval);
        }

        /// <summary>
        /// DispatcherTimer keeps running after a Tick, so this fires again every interval until the
        /// callback or the owner stops the timer.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            TimeUP = true;
            _tick(sender, e);
        }
    }
}
