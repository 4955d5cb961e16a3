/*
 * Rectangular text variant of PushButtonControl; its code only loads the XAML.
 */
namespace LaunChanger
{
    /// <summary>
    /// 文字を表示する長方形のボタン（OK・キャンセル・メニューなど）
    /// </summary>
    public partial class RectangleButtonControl : PushButtonControl
    {
        public RectangleButtonControl()
        {
            InitializeComponent();
        }
    }
}
