/*
 * Code-behind for a PushButtonControl subclass that only loads its XAML.
 */
namespace LaunChanger
{
    /// <summary>
    /// アイコンを表示するキューブ型のボタン（最前面起動の印つき）
    /// </summary>
    public partial class CubeIconButtonControl : PushButtonControl
    {
        public CubeIconButtonControl()
        {
            InitializeComponent();
        }
    }
}
