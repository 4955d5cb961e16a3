/*
 * Page holding a single icon button: it fills the inherited lock-flag and icon arrays with one
 * entry and then sets that icon's focus and hover zoom.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace LaunChanger
{
    /// <summary>
    /// Page1Control.xaml の相互作用ロジック
    /// </summary>
    public partial class Page1Control : PageControl
    {
        #region 定数

        // ページ数
        private const int NUM = 1;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ページ1コントロールコンストラクタ
        /// </summary>
        public Page1Control()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because pageIconControl1 exists only once
            // the XAML has loaded. It must also run before InitializeTransform, which reads the
            // filled array.
            InitializeControl();

            // 初期化処理
            InitializeTransform();
        }



        private void InitializeControl()
        {
            // NUM is 1, so both arrays hold exactly one element, at index 0.
            _isLocked = new bool[NUM];

            _pageIconList = new PageIconButtonControl[NUM];
            _pageIconList[0] = this.pageIconControl1; // 1番目

            for (int i = 0; i < NUM; i++)
            {
                // アイコン操作可能
                _isLocked[i] = false;
            }
        }

        /// <summary>
        /// コントロールごとの初期化処理(色等)を行うメソッド
        /// </summary>
        /// <remarks>
        /// 子クラスでoverrideして使う
        /// </remarks>
        public override void InitializeTransform()
        {
            // For each icon, the keyboard-focus and mouse-over resources are replaced with a 10%
            // enlargement centred on the point (25, 25).
            for (int i = 0; i < NUM; i++)
            {
                // プロパティ指定の場合は以下のようにする
                this._pageIconList[i].Resources["keyboardFocusTransform"]
                    = new ScaleTransform(1.1, 1.1, 25, 25);
                this._pageIconList[i].Resources["mouseOverTransform"]
                    = new ScaleTransform(1.1, 1.1, 25, 25);
            }
        }

        #endregion
    }
}
