/*
 * Code-behind that only loads the XAML for the overlay placed over a selected startup item.
 */
using System.Windows.Controls;

namespace LaunChanger
{
    /// <summary>
    /// 選択中の起動項目に重ねる半透明の覆い
    /// </summary>
    public partial class DisableStartupControl : UserControl
    {
        public DisableStartupControl()
        {
            InitializeComponent();
        }
    }
}
