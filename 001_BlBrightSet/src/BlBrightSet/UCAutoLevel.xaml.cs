/*
 * A user control with three radio buttons that selects an automatic level of dark, standard or
 * bright, and reports the user's choice through a bubbling routed Changed event. The AutoLevel
 * setter updates the field and the buttons from code. Level_Checked maps a checked button to a
 * level and raises Changed only when that level differs from the stored value.
 */
namespace BlBrightSet
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCAutoLevel.xaml の相互作用ロジック（自動調整レベル 1～3 の選択）
    /// </summary>
    public sealed partial class UCAutoLevel : UserControl
    {
        /// <summary>
        /// 値が変更されたときのイベント
        /// </summary>
        internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent("Changed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCAutoLevel));

        /// <summary>
        /// 自動調整レベル
        /// </summary>
        private int autoLevel = MachineControl.AutoLevelManual;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCAutoLevel()
        {
            this.InitializeComponent();

            // The label text from the XAML is the fallback when the language file has no entry for
            // the key.
            this.lblDark.Content = App.GetLocalizeString("Dark", this.lblDark.Content.ToString());
            this.lblBright.Content = App.GetLocalizeString("Bright", this.lblBright.Content.ToString());
        }

        /// <summary>
        /// 選択が変更されたときのイベント
        /// </summary>
        internal event RoutedEventHandler Changed
        {
            add { this.AddHandler(ChangedEvent, value); }
            remove { this.RemoveHandler(ChangedEvent, value); }
        }

        /// <summary>
        /// 自動調整レベル（0:マニュアル 1:暗 2:標準 3:明）
        /// </summary>
        public int AutoLevel
        {
            get
            {
                return this.autoLevel;
            }

            set
            {
                // The field is assigned before the buttons are checked, which lets Level_Checked
                // treat the resulting selection as already current. A manual value such as 0
                // matches none of the three levels and unchecks all of them.
                this.autoLevel = value;
                this.rbtnLevel1.IsChecked = value == MachineControl.AutoLevelDark;
                this.rbtnLevel2.IsChecked = value == MachineControl.AutoLevelStandard;
                this.rbtnLevel3.IsChecked = value == MachineControl.AutoLevelBright;
            }
        }

        /// <summary>
        /// レベル選択時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Level_Checked(object sender, RoutedEventArgs e)
        {
            // Any sender other than the first two buttons counts as bright.
            int level = sender == this.rbtnLevel1 ? MachineControl.AutoLevelDark : sender == this.rbtnLevel2 ? MachineControl.AutoLevelStandard : MachineControl.AutoLevelBright;

            // AutoLevel の設定による選択では通知しない
            if (level == this.autoLevel)
            {
                return;
            }

            this.autoLevel = level;
            this.RaiseEvent(new RoutedEventArgs(ChangedEvent));
        }
    }
}
