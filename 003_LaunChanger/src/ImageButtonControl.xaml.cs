/*
 * Image variant of PushButtonControl whose own code only loads its XAML.
 */
namespace LaunChanger
{
    /// <summary>
    /// 画像を表示するボタン
    /// </summary>
    public partial class ImageButtonControl : PushButtonControl
    {
        public ImageButtonControl()
        {
            InitializeComponent();
        }
    }
}
