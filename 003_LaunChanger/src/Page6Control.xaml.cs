/*
 * Builds a page that holds six icon buttons. The constructor loads the XAML, gathers the six named
 * icon controls into the page's icon array and clears a lock flag for each, then installs per-icon
 * scale transforms. InitializeTransform reads that array by index, so it has to run after
 * InitializeControl.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Media.Effects;

namespace LaunChanger
{
    public partial class Page6Control : PageControl
    {
        private const int NUM = 6;

        public Page6Control()
        {
            InitializeComponent();
            InitializeControl();
            InitializeTransform();
        }

        private void InitializeControl()
        {
            // Slot order follows the control names, so slot 0 is pageIconControl1 and slot 5 is
            // pageIconControl6.
            this._pageIconList = new PageIconButtonControl[Page6Control.NUM];
            this._pageIconList[0] = this.pageIconControl1;
            this._pageIconList[1] = this.pageIconControl2;
            this._pageIconList[2] = this.pageIconControl3;
            this._pageIconList[3] = this.pageIconControl4;
            this._pageIconList[4] = this.pageIconControl5;
            this._pageIconList[5] = this.pageIconControl6;

            this._isLocked = new bool[Page6Control.NUM];
            for (int n = 0; n < Page6Control.NUM; n++)
            {
                this._isLocked[n] = false;
            }
        }

        public override void InitializeTransform()
        {
            for (int n = 0; n < Page6Control.NUM; n++)
            {
                // Each icon gets its own transform objects, which scale it by 10% about the point
                // (25, 25) when it has keyboard focus or the mouse is over it.
                this._pageIconList[n].Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 25d, 25d);
                this._pageIconList[n].Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 25d, 25d);
            }
        }
    }
}
