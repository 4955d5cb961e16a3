/*
 * Abstract base for one row control of the startup settings screen. It holds the row number behind
 * the read-only ID, plus a height and a saved path string for subclasses, and leaves all loading,
 * saving and selection to the abstract members.
 */
using System.Windows.Controls;
using ApplicationCommon;

namespace LaunChanger
{
    /// <summary>
    /// 起動設定画面の1行（TopStartupControl / NormalStartupControl）の基底クラス
    /// </summary>
    public abstract class StartupControl : UserControl
    {
        /// <summary>
        /// 行番号（1から）
        /// </summary>
        protected int _id;

        /// <summary>
        /// 詳細表示の高さ
        /// </summary>
        protected double _textBlockHeight;

        /// <summary>
        /// 詳細表示で退避したパスの文字列
        /// </summary>
        protected string _textBoxPath = "";

        /// <summary>
        /// 行番号（1から）
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        public abstract void SetStartupInformation(StartupInformation info);

        /// <summary>
        /// The argument is passed by ref, so an implementation may replace the caller's variable
        /// itself rather than only fill its fields.
        /// </summary>
        public abstract void GetStartupInformation(ref StartupInformation info);

        public abstract void SetID(int id);

        public abstract void InitializeTransform();

        public abstract void SelectStartupControl();

        public abstract void ResetStartupControl();
    }
}
