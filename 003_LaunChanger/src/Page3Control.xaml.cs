/*
 * Three-icon PageControl. It fills the base's _pageIconList with the three named icons, sets every
 * _isLocked entry to false, and gives each icon a 10% scale around (25, 25) on focus and hover.
 * InitializeControl must run before InitializeTransform, which loops over the array it creates.
 */
using System;
using System.Windows.Media;

namespace LaunChanger
{
    public partial class Page3Control : PageControl
    {
        /// <summary>
        /// Sets the length of both arrays and bounds both loops.
        /// </summary>
        const Int32 NUM = 3;

        public Page3Control()
        {
            InitializeComponent();
            InitializeControl();
            // Must follow InitializeControl, since the loop reads _pageIconList.
            InitializeTransform();
        }

        void InitializeControl()
        {
            _pageIconList = new PageIconButtonControl[NUM];
            _pageIconList[0] = pageIconControl1;
            _pageIconList[1] = pageIconControl2;
            _pageIconList[2] = pageIconControl3;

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
                _pageIconList[i].Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
                _pageIconList[i].Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
            }
        }
    }
}
