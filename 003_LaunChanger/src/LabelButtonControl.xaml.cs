/*
 * Label variant of PushButtonControl; its code only loads the XAML.
 */
namespace LaunChanger
{
    /// <summary>
    /// 文字を表示する小さなボタン（番号・詳細・待ち時間など）
    /// </summary>
    public partial class LabelButtonControl : PushButtonControl
    {
        public LabelButtonControl()
        {
            InitializeComponent();
        }
    }
}
