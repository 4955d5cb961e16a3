/*
 * Builds the lock-page button: a bordered body with five touch labels, message elements, a line
 * rectangle and an optional image area, all colored and worded from settings read through App. The
 * constructor runs InitializeComponent before the three setup methods because those methods write
 * to the named elements it creates. The image path is read from the option ini file both at start
 * and again in ShowControl, while HideControl drops the image and hides the touch labels. Mouse,
 * touch and Return-key input each move focus to the body, call App.DisableWindow and then raise
 * Push.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Drawing.Imaging;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger {
    public partial class PageLockButtonControl : UserControl {

        /// <summary>
        /// Fixed extension list used by CheckStillImage; unlike CheckImage it does not depend on
        /// the decoders installed on the machine.
        /// </summary>
        private readonly string[] _extensionStr = {
                                                      ".bmp", ".dib", ".jpg", ".jpeg", ".jpe", ".jfif", ".tif", ".tiff", ".png", ".ico"
                                                  };

        #region === イベント宣言 ===

        /// <summary>
        /// Raised by each of the three input handlers with their sender and original input
        /// arguments, so a subscriber may receive MouseButtonEventArgs, TouchEventArgs or
        /// KeyEventArgs.
        /// </summary>
        public event RoutedEventHandler Push;

        #endregion

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public PageLockButtonControl() {
            //  コンポーネント初期化処理
            InitializeComponent();
            //  [フィルド色\ボタン]の欄 の設定
            InitializeColor();
            //  表示文言初期化
            InitializeString();
            //  イメージ初期化
            InitializeImage();
        }

        /// <summary>
        /// [フィルド色\ボタン]の欄 の設定
        /// </summary>
        public void InitializeColor() {
            // Body fill and border come from the lock section, while the line rectangle further
            // down reads the common section; each element gets its own new brush.
            buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_BACK_FILL));
            buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_BACK_STROKE));

            touchLabel1.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT));
            touchLabel2.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT));
            touchLabel3.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT));
            touchLabel4.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT));
            touchLabel5.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_TOUCH_TEXT));

            messageLabel1.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_MESSAGE_TEXT));
            messageLabel2.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_MESSAGE_TEXT));
            messageLabel3.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_MESSAGE_TEXT));
            messageTextBlock.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_LOCK, ColorResource.INI_KEY_MESSAGE_TEXT));

            lineRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_LOCK_LINE_FILL));
            lineRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_LOCK_LINE_STROKE));
        }

        /// <summary>
        /// 表示文言を設定する
        /// </summary>
        public void InitializeString() {
            // Keys are built by appending a digit to a base key, so the touch labels read keys
            // ending in 1 to 5 and the message elements keys ending in 1 to 4.
            touchLabel1.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "1");
            touchLabel2.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "2");
            touchLabel3.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "3");
            touchLabel4.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "4");
            touchLabel5.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_STRING + "5");
            messageLabel1.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "1");
            messageLabel2.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "2");
            messageLabel3.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "3");
            // The fourth message goes to a TextBlock, so it is set through Text rather than
            // Content.
            messageTextBlock.Text = App.GetLocalizeString(IniFileResource.INI_SECTION_COMMON, LanguageResource.INI_KEY_TOUCH_MESSAGE + "4");
        }

        /// <summary>
        /// Lockの標示を初期化する
        /// </summary>
        public void InitializeImage() {
            //  オプションイメージファイルパス
            string optionFilePath = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LOCK,
                IniFileResource.INI_KEY_LOCK_IMAGE));

            // Only a non-empty resolved path loads a FileDisplayControl sized to the placeholder's
            // current Height and Width; otherwise the placeholder keeps whatever content it had.
            if (optionFilePath != "") {
                //  画像の表示
                fileDisplayControl.Content = new FileDisplayControl(optionFilePath, fileDisplayControl.Height, fileDisplayControl.Width);
            }
        }

        /// <summary>
        /// 画像ファイルか画像ファイルかチェックする
        /// iniファイルから取得した拡張子がWindowsでデフォルト登録されている画像ファイルの
        /// 拡張子に部分一致する場合画像ファイルと判定する
        /// </summary>
        /// <param name="path">画像パス</param>
        /// <returns>true:画像ファイル、false:画像ファイルではない</returns>
        public bool CheckImage(string path) {

            // Asks GDI+ for every installed decoder, so the accepted extensions depend on the
            // machine rather than on a fixed list.
            ImageCodecInfo[] imageEncoderInfos = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo imageEncoderInfo in imageEncoderInfos) {
                //  Windowsにデフォルトで登録されている画像ファイルの
                //  拡張子を取得する、
                string[] separators = {";", "*"};
                // FilenameExtension holds patterns such as "*.BMP;*.DIB;*.RLE"; splitting on ';'
                // and '*' and dropping empty entries leaves ".BMP", ".DIB" and ".RLE".
                string[] fileExtension = imageEncoderInfo.FilenameExtension.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in fileExtension) {
                    //  iniファイルから取得した拡張子が画像ファイルの
                    //  拡張子に部分一致するかチェックする
                    int strLength = path.LastIndexOf(s, StringComparison.OrdinalIgnoreCase);

                    // LastIndexOf finds the last occurrence, so this only matches when the
                    // extension ends the path. For example, "a.png" has length 5, and ".png" has
                    // length 4 and is found at index 1, so 5 - 4 == 1 and the check passes. An
                    // extension that is not found (-1) never matches.
                    if (strLength != -1 && path.Length - s.Length == strLength) {
                        // The first decoder extension that ends the path returns at once; case is
                        // ignored, so "photo.jpg" matches ".JPG".
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 静止画ファイルか静止画ファイルかチェックする
        /// iniファイルから取得した拡張子が静止画ファイルの
        /// 拡張子に部分一致する場合静止画ファイルと判定する
        /// </summary>
        /// <param name="path">静止画パス</param>
        /// <returns>true:静止画ファイル、false:静止画ファイルではない</returns>
        public bool CheckStillImage(string path) {
            for (int i = 0; i < _extensionStr.Length; i++) {
                //  iniファイルから取得した拡張子が静止画ファイルの
                //  拡張子に部分一致するかチェックする
                int strLength = path.LastIndexOf(_extensionStr[i], StringComparison.OrdinalIgnoreCase);

                // Same end-of-path test as in CheckImage. For "a.jpeg", ".jpe" is found at index 1
                // but 6 - 4 = 2, so it fails, and the later ".jpeg" entry matches because 6 - 5 =
                // 1.
                if (strLength != -1 && path.Length - _extensionStr[i].Length == strLength) {
                    return true;
                }
            }
            // A listed extension that only appears inside the name is rejected: "a.png.txt"
            // contains ".png" at index 1, but 9 - 4 = 5.
            return false;
        }

        /// <summary>
        /// Rereads the image path on every call, so a changed setting shows up the next time the
        /// control is shown, and restores the touch labels hidden by HideControl.
        /// </summary>
        public void ShowControl() {
            //  オプションイメージファイルパス
            string optionFilePath = IniFileUtility.GetAbsolutePath(IniFileUtility.GetStringFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LOCK,
                IniFileResource.INI_KEY_LOCK_IMAGE));

            if (optionFilePath != "") {
                //  画像の表示
                fileDisplayControl.Content = new FileDisplayControl(optionFilePath, fileDisplayControl.Height, fileDisplayControl.Width);
            }

            touchLabel1.Visibility = Visibility.Visible;
            touchLabel2.Visibility = Visibility.Visible;
            touchLabel3.Visibility = Visibility.Visible;
            touchLabel4.Visibility = Visibility.Visible;
            touchLabel5.Visibility = Visibility.Visible;
        }

        public void HideControl() {
            // Clearing Content drops the FileDisplayControl; ShowControl builds a new one rather
            // than reusing it.
            fileDisplayControl.Content = null;

            // Hidden, unlike Collapsed, keeps the labels' layout space so the button does not
            // reflow; the message elements are left visible.
            touchLabel1.Visibility = Visibility.Hidden;
            touchLabel2.Visibility = Visibility.Hidden;
            touchLabel3.Visibility = Visibility.Hidden;
            touchLabel4.Visibility = Visibility.Hidden;
            touchLabel5.Visibility = Visibility.Hidden;
        }

        #region === イベントルーチン ===

        private void PageLockButton_MouseDown(object sender, MouseButtonEventArgs e) {
            // Focus moves to the body before the window is disabled and Push is raised, the same
            // order in all three handlers.
            buttonBody.Focus();
            App.DisableWindow();
            Push(sender, e);
        }

        private void PageLockButton_TouchDown(object sender, TouchEventArgs e) {
            buttonBody.Focus();
            App.DisableWindow();
            Push(sender, e);
            // Marking the touch handled keeps WPF from promoting it to a mouse event, which could
            // otherwise reach PageLockButton_MouseDown and raise Push a second time.
            e.Handled = true;
        }

        private void PageLockButton_KeyDown(object sender, KeyEventArgs e) {
            // Only Return triggers the press; other keys pass through without being marked
            // handled.
            if (e.Key == Key.Return) {
                buttonBody.Focus();
                App.DisableWindow();
                Push(sender, e);
            }
        }

        #endregion
    }
}
