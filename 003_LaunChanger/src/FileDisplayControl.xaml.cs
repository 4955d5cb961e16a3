/*
 * Displays one file at a fixed size, either as a still image or as a looping media clip. The
 * choice waits until Loaded, where the nearest PageLockButtonControl ancestor decides through
 * CheckStillImage. MediaEnded rewinds and replays the clip to keep it looping.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LaunChanger
{
    /// <summary>
    /// ロック画面の画像ファイル（[LOCK] LockImage）を表示するコントロール
    /// </summary>
    /// <remarks>
    /// 静止画かどうかは表示先の PageLockButtonControl が判定し、静止画は画像として、
    /// それ以外（動画など）は繰り返し再生する。
    /// </remarks>
    public partial class FileDisplayControl : UserControl
    {
        private readonly string _path;

        public FileDisplayControl(string path, double height, double width)
        {
            InitializeComponent();
            _path = path;
            Height = height;
            Width = width;
            Loaded += FileDisplayControl_Loaded;
        }

        private void FileDisplayControl_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyObject parent = this;
            // Walks up the visual tree, which exists only once the control is loaded; with no
            // PageLockButtonControl ancestor, the file is played as media.
            while (parent != null && !(parent is PageLockButtonControl))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            if (parent != null && ((PageLockButtonControl)parent).CheckStillImage(_path))
            {
                fileImage.Source = App.GetBitmapImage(_path);
            }
            else
            {
                fileMedia.Source = new Uri(_path);
                fileMedia.Play();
            }
        }

        private void FileMedia_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding to zero and playing again each time the clip ends makes it loop without
            // stopping.
            fileMedia.Position = TimeSpan.Zero;
            fileMedia.Play();
        }
    }
}
