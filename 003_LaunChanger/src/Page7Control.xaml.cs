/*
 * Builds a page of seven icon buttons: the constructor loads the XAML, gathers the buttons into
 * the shared icon array with every lock flag cleared, then gives each button enlarging transforms
 * for keyboard focus and mouse hover.
 */
using System.Windows.Media;

namespace LaunChanger
{
    /// <summary>
    /// UserControlを7個組み合わせたページ
    /// </summary>
    public partial class Page7Control : PageControl
    {
        #region 定数
        /// <summary>
        /// Sizes both arrays and bounds every loop.
        /// </summary>
        private const int NUM = 7;
        #endregion
        /// <summary>
        /// 初期化
        /// </summary>
        public Page7Control()
        {
            InitializeComponent();
            InitializeControl();
            // Runs after InitializeControl because it reads the _pageIconList that call fills.
            InitializeTransform();
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeControl()
        {
            _pageIconList    = new PageIconButtonControl[NUM];
            // Slot i holds pageIconControl(i+1).
            _pageIconList[0] = pageIconControl1;
            _pageIconList[1] = pageIconControl2;
            _pageIconList[2] = pageIconControl3;
            _pageIconList[3] = pageIconControl4;
            _pageIconList[4] = pageIconControl5;
            _pageIconList[5] = pageIconControl6;
            _pageIconList[6] = pageIconControl7;
            _isLocked        = new bool[NUM];
            for (int i = 0 ; i < NUM ; i++) {
                _isLocked[i] = false;
            }
        }

        /// <summary>
        /// パネル上の各コントロールにTransformを行う
        /// </summary>
        override public void InitializeTransform()
        {
            for (int i = 0; i < NUM ; i++) {
                // Scales 1.1 on both axes, a 10% enlargement centred on point (25,25).
                _pageIconList[i].Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 25, 25);
                _pageIconList[i].Resources["mouseOverTransform"]     = new ScaleTransform(1.1, 1.1, 25, 25);
            }
        }
    }
}
