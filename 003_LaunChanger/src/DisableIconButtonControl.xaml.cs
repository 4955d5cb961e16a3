/*
 * Code-behind for a UserControl whose overlay look and behavior come entirely from its XAML.
 */
using System.Windows.Controls;

namespace LaunChanger
{
    /// <summary>
    /// 操作できない項目に重ねる半透明の覆い（無効のときだけ表示、押下は受けない）
    /// </summary>
    public partial class DisableIconButtonControl : UserControl
    {
        public DisableIconButtonControl()
        {
            InitializeComponent();
        }
    }
}
