/*
 * Shows one tool entry loaded from the tool ini by ID, with its title, comment, notes and image,
 * colored and labeled from the tool section of the color and language settings. The constructor
 * does all the setup: it loads ProgramInformation, styles the buttons, places the image according
 * to the Left flag and hides Cancel for OkOnly tools. OK starts the tool, arranges its window for
 * the owner and minimizes the tool menu, and for Wait tools it waits for the process to exit. Both
 * buttons end by raising OnCloseButtonPush so the host can remove the control.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// ツールメニューで選んだツール（ツールiniの [ID&lt;id&gt;]）の説明と実行ボタン
    /// </summary>
    /// <remarks>
    /// OK でツールを起動して閉じ、キャンセルでそのまま閉じる。OkOnly のツールは説明だけで、OK で閉じる。
    /// </remarks>
    public partial class ExecuteControl : UserControl
    {
        /// <summary>
        /// _owner is passed to ArrangeProcessWindow to place the started program; _tool is the menu
        /// window minimized while the program runs.
        /// </summary>
        private readonly Window _owner;
        private readonly ToolWindow _tool;
        private readonly ProgramInformation _info = new ProgramInformation();

        /// <summary>
        /// 閉じるイベント（実行した後も発生する）
        /// </summary>
        public event RoutedEventHandler OnCloseButtonPush;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">シェルのウィンドウ（起動したプログラムをこの液晶に配置する）</param>
        /// <param name="tool">ツールメニューのウィンドウ</param>
        /// <param name="id">ツールの登録番号</param>
        /// <param name="iniFilePath">ツールiniのパス</param>
        public ExecuteControl(Window owner, ToolWindow tool, int id, string iniFilePath)
        {
            _owner = owner;
            _tool = tool;

            InitializeComponent();

            // Loaded before any label is filled, since every text and flag below reads _info.
            _info.Load(iniFilePath, id);

            baseRectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_BACK_FILL));
            baseRectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_BACK_STROKE));
            titleLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_TITLE_TEXT));
            Brush contentBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CONTENT_TEXT));
            commentTextBlock.Foreground = contentBrush;
            note1TextBlock.Foreground = contentBrush;
            note2TextBlock.Foreground = contentBrush;
            okButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_FILL));
            okButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_STROKE));
            okButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_EXECUTE_BUTTON_TEXT));
            cancelButtonControl.buttonBody.Background = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_FILL));
            cancelButtonControl.buttonBody.BorderBrush = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_STROKE));
            cancelButtonControl.buttonLabel.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, ColorResource.INI_KEY_CANCEL_BUTTON_TEXT));
            okButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_TOOL, LanguageResource.INI_KEY_OK_BUTTON);
            cancelButtonControl.buttonLabel.Content = App.GetLocalizeString(IniFileResource.INI_SECTION_TOOL, LanguageResource.INI_KEY_CANCEL_BUTTON);
            // On focus and on hover, each button scales by 10% around the point (100, 40).
            okButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            okButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            cancelButtonControl.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);
            cancelButtonControl.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 100, 40);

            titleLabel.Content = _info.strTitle;
            commentTextBlock.Text = _info.strComment;
            note1TextBlock.Text = _info.strNote1;
            note2TextBlock.Text = _info.strNote2;
            toolImage.Source = App.GetBitmapImage(_info.strImage);

            // Left のツールは画像を左に、それ以外は右に置く
            if (_info.bLeft)
            {
                Grid.SetColumn(toolImage, 0);
                Grid.SetColumn(textPanel, 1);
            }

            // OkOnly tools have nothing to run, so only OK remains, and it just closes the
            // control.
            if (_info.bOkOnly)
            {
                cancelButtonControl.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// OK：ツールを起動して閉じる（OkOnly のツールは閉じるだけ）
        /// </summary>
        private void OkButton_Push(object sender, RoutedEventArgs e)
        {
            if (!_info.bOkOnly)
            {
                // Starts the tool with its path, parameter and minimized flag, then App places its
                // window for _owner using the tool's start option.
                Process process = App.StartProcess(_info.strPath, _info.strParam, _info.bExecuteMinimized, false);
                App.ArrangeProcessWindow(_owner, process, false, _info.StartOption);
                // 最前面のツールメニューで起動したプログラムが隠れないよう、最小化する
                if (process != null)
                {
                    // Reached only when StartProcess returned a process; otherwise the menu stays
                    // as it is.
                    _tool.WindowState = WindowState.Minimized;
                    // Wait のツールは、配置して前面に出してから終了を待ち、ツールメニューに戻る
                    if (_info.bWait)
                    {
                        // WaitForExit does not return until the tool exits, so this handler waits
                        // here; only then is the menu maximized again and the control closed.
                        process.WaitForExit();
                        _tool.WindowState = WindowState.Maximized;
                    }
                }
            }

            // Raised after OK in every case, so the host closes the control whether or not a tool
            // was run.
            OnCloseButtonPush(sender, e);
        }

        private void CancelButton_Push(object sender, RoutedEventArgs e)
        {
            OnCloseButtonPush(sender, e);
        }
    }
}
