/*
 * Covers the rectangle App.GetCurrentScreen returns for the owner with the common background
 * color, so the area is blank while the next window draws. It only sizes and colors itself and
 * keeps no other state.
 */
using System.Windows;
using System.Windows.Media;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// 次のウィンドウが描画されるまで、元のウィンドウの範囲を背景色で覆うウィンドウ（ちらつき対策）
    /// </summary>
    public partial class DummyWindow : Window
    {
        public DummyWindow(Window owner)
        {
            InitializeComponent();
            Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_BACKGROUND));

            System.Drawing.Rectangle screen = App.GetCurrentScreen(owner);
            Left = screen.Left;
            Top = screen.Top;
            Width = screen.Width;
            Height = screen.Height;
        }
    }
}
