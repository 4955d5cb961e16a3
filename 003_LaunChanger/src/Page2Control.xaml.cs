/*
 * Shows two page icons and fills the base class arrays with them. The constructor must fill the
 * icon array before InitializeTransform runs, because that method loops over the array and sets a
 * 10% hover and focus zoom around (25, 25) on each icon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace LaunChanger
{
    /// <summary>
    /// Page2Control.xaml に対するインタラクション ロジック
    /// </summary>
    public partial class Page2Control : PageControl
    {
        /// <summary>
        /// This count sizes both base arrays and bounds both loops.
        /// </summary>
        const int NUM = 2;

        public Page2Control()
        {
            InitializeComponent();
            InitializeControl();
            InitializeTransform();
        }

        private void InitializeControl()
        {
            _pageIconList = new PageIconButtonControl[NUM];
            _pageIconList[0] = pageIconControl1;
            _pageIconList[1] = pageIconControl2;

            _isLocked = new bool[NUM];
            for (int i = 0; i < NUM; i++)
            {
                // Every page of this control starts unlocked.
                _isLocked[i] = false;
            }
        }

        public override void InitializeTransform()
        {
            for (int i = 0; i < NUM; i++)
            {
                _pageIconList[i].Resources["keyboardFocusTransform"] = 
                    new ScaleTransform(1.1, 1.1, 25,25);

                _pageIconList[i].Resources["mouseOverTransform"] = 
                    new ScaleTransform(1.1, 1.1, 25,25);
            }
        }
    }
}
