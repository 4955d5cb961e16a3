/*
 * A user control that shows either an image loaded from disk or text, and keeps the mouse captured
 * between a left press and the release. SetImagePath resolves the path against the executable
 * folder and reports whether loading succeeded. SetText only replaces the text block's content.
 */
namespace BlBrightSet
{
    using System;
    using System.IO;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// UCImageButton.xaml の相互作用ロジック（画像または文字を表示するボタン）
    /// </summary>
    public sealed partial class UCImageButton : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCImageButton()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 画像を設定する（相対パスは実行ファイルの場所から）
        /// </summary>
        /// <param name="path">画像ファイルのパス</param>
        /// <returns>読み込めたらtrue、読み込めなかったらfalse</returns>
        internal bool SetImagePath(string path)
        {
            try
            {
                // With OnLoad caching the whole file is read during EndInit. A missing or
                // undecodable file therefore throws inside this try, the method returns false, and
                // the previous image stays in place.
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                // Path.Combine returns an absolute path unchanged, so only relative paths are
                // taken from the base directory. A null path throws and gives false.
                bitmap.UriSource = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
                bitmap.EndInit();
                this.image.Source = bitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 文字を設定する
        /// </summary>
        /// <param name="text">表示する文字</param>
        internal void SetText(string text)
        {
            this.text.Text = text;
        }

        /// <summary>
        /// 左ボタン押下でマウスをキャプチャする（ボタン外で離しても離したことを受け取るため）
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.CaptureMouse();
        }

        /// <summary>
        /// 左ボタンを離したらマウスのキャプチャを解放する
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // This pairs with the capture taken on press. Without the release, the control would
            // go on receiving all mouse input.
            this.ReleaseMouseCapture();
        }
    }
}
