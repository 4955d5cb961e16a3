/*
 * A user control that draws a value as a horizontally scaled fill and raises a bubbling Changed
 * routed event on every change. The value lives in a dependency property that binds two-way by
 * default. Its change callback both rescales the fill and raises the event, so bindings and code
 * setters behave alike.
 */
namespace BlBrightSet
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCTriangleIndicator.xaml の相互作用ロジック（0～100 の値を三角形の塗りで示す）
    /// </summary>
    public sealed partial class UCTriangleIndicator : UserControl
    {
        /// <summary>
        /// インジケータの値
        /// </summary>
        public static readonly DependencyProperty IndicatorValueProperty = DependencyProperty.Register("IndicatorValue", typeof(int), typeof(UCTriangleIndicator), new FrameworkPropertyMetadata(100, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIndicatorValueChanged));

        /// <summary>
        /// 値が変更されたときのイベント
        /// </summary>
        internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent("Changed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCTriangleIndicator));

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCTriangleIndicator()
        {
            // The change callback does not run for the default value of 100. The fill therefore
            // keeps the ScaleX that InitializeComponent gave it until the value first changes.
            this.InitializeComponent();
        }

        /// <summary>
        /// 値が変更されたときのイベント
        /// </summary>
        internal event RoutedEventHandler Changed
        {
            add { this.AddHandler(ChangedEvent, value); }
            remove { this.RemoveHandler(ChangedEvent, value); }
        }

        /// <summary>
        /// インジケータの値（0～100）
        /// </summary>
        public int IndicatorValue
        {
            get { return (int)this.GetValue(IndicatorValueProperty); }
            set { this.SetValue(IndicatorValueProperty, value); }
        }

        /// <summary>
        /// 値の変更時の処理（表示を更新し、Changed を発生させる）
        /// </summary>
        /// <param name="d">インジケータ</param>
        /// <param name="e">イベント引数</param>
        private static void OnIndicatorValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCTriangleIndicator indicator = (UCTriangleIndicator)d;
            // Only the displayed scale is clamped; the stored value is not. For example, 37 gives
            // 0.37, 150 gives 1.0 and -5 gives 0.
            indicator.fillScale.ScaleX = System.Math.Max(0, System.Math.Min(100, (int)e.NewValue)) / 100.0;
            indicator.RaiseEvent(new RoutedEventArgs(ChangedEvent));
        }
    }
}
