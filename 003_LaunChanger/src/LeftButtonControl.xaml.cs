/*
 * Left-arrow PushButtonControl that loads its XAML and then replaces its focus and hover resources
 * with 10% scale transforms.
 */
using System.Windows.Media;

namespace LaunChanger
{
    /// <summary>
    /// 前のページへ移る左向き矢印のボタン（RightButtonControl の左右反転）
    /// </summary>
    public partial class LeftButtonControl : PushButtonControl
    {
        public LeftButtonControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so these entries replace any that the XAML placed
            // under the same keys.
            InitializeTransform();
        }

        public void InitializeTransform()
        {
            // RightButtonControl と同じく、点 (35, 70) を中心に 10% 拡大する
            this.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 35d, 70d);
            this.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 35d, 70d);
        }
    }
}
