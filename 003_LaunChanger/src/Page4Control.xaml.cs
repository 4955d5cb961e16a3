/*
 * Code-behind for a page with four icon buttons. It gathers them into _pageIconList, marks all
 * four entries of _isLocked false, and gives each button a 1.1 scale for focus and mouse-over.
 */
using System;
using System.Windows.Media;

namespace LaunChanger
{
    public partial class Page4Control : PageControl
    {
        const Int32 NUM = 4;

        public Page4Control()
        {
            // InitializeComponent must run first because it assigns the pageIconControl fields
            // that InitializeControl stores, and InitializeTransform then relies on that array.
            InitializeComponent();
            InitializeControl();
            InitializeTransform();
        }

        void InitializeControl()
        {
            _pageIconList = new PageIconButtonControl[NUM];
            _pageIconList[0] = pageIconControl1;
            _pageIconList[1] = pageIconControl2;
            _pageIconList[2] = pageIconControl3;
            _pageIconList[3] = pageIconControl4;

            _isLocked = new bool[NUM];
            for (int i = 0; i < NUM; i++)
            {
                _isLocked[i] = false;
            }
        }

        public override void InitializeTransform()
        {
            for (int i = 0; i < NUM; i++)
            {
                // Each button gets its own new transforms, scaling by 1.1 around the point (25,
                // 25).
                _pageIconList[i].Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
                _pageIconList[i].Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
            }
        }
    }
}
