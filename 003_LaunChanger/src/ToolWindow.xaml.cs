/*
 * Hosts a topmost, maximized tool window over its owner that shows either a paged list of tools or
 * one tool's execute screen, both driven by an ini file whose path is passed in. Before each
 * screen change, an external program named in that ini is run with the ini path as its argument
 * and awaited; a failure sets _isClose, and the window ends at the next check of that flag.
 * Choosing a tool writes its ID to the ini, reruns that program and replaces the page area with an
 * ExecuteControl. Closing that control animates back, then either closes the window or rebuilds
 * the page list. With many pages, paging is driven by completion events from ManyPageControl,
 * which move the old page to pastToolControl and build the next one.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace LaunChanger
{
	/// <summary>
	/// ToolWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class ToolWindow : System.Windows.Window
	{
		//--------------------------------------------------------
		// 定数定義
		//--------------------------------------------------------
		private const int WM_CLOSE = 0x0010;
		private const int WM_SYSKEYDOWN = 0x0104;
		private const Int32 VK_F4 = 0x73;

		private const int WM_SYSCOMMAND = 0x0112;
		/// <summary>
		/// WndProc compares this with wParam after masking off its low four bits, so SC_CLOSE
		/// values that differ only in those bits also match.
		/// </summary>
		private const long SC_CLOSE = 0x0000F060L;

		private const int WM_TABLET_DEFBASE = 0x02C0;
		/// <summary>
		/// Both tablet messages are offsets from the tablet base 0x02C0: flick is 0x02CB and the
		/// system-gesture status query is 0x02CC. WndProc marks both as handled.
		/// </summary>
		private const int WM_TABLET_FLICK = (WM_TABLET_DEFBASE + 11);
		private const int WM_TABLET_QUERYSYSTEMGESTURESTATUS = (WM_TABLET_DEFBASE + 12);

		//--------------------------------------------------------
		// フィールド定義
		//--------------------------------------------------------
		private int _maxPageNumber = 0;				// データ個数から算出したページ数
		/// <summary>
		/// 1-based page that ManyPageControl is built for; when paging, it wraps within 1 to
		/// _maxPageNumber in both directions.
		/// </summary>
		private int _currentPageNumber = 0;			// 現在のページ番号
		/// <summary>
		/// Set to true when the create program fails, or when execute-once is on. Only
		/// ExecuteControl_OnCloseButtonPush sets it back to false. Loaded, the callers of
		/// CreateIniFile and CloseExecuteControl close the window when it is true.
		/// </summary>
		private bool _isClose = false;				// ツールメニューの終了判定フラグ
		private string _iniFilePath = "";			// iniファイルのパス
		/// <summary>
		/// Compared with "EXECUTE" in the constructor; any other value opens the page list.
		/// </summary>
		private string _startingType = "";			// デフォルトでメニュー選択させるか
		/// <summary>
		/// Tool ID read from the ini; it is 0 when the entry does not parse as an int, because
		/// TryParse writes 0 on failure.
		/// </summary>
		private int _currentID = 0;					// 現在のID
		/// <summary>
		/// Length in seconds of both the show and the close storyboards.
		/// </summary>
		private double _iniTime = 1.0;				// アニメーションの時間

		//--------------------------------------------------------
		// コンストラクタ
		//--------------------------------------------------------
		public ToolWindow(System.Windows.Window window, string iniFilePath)
		{
			// ファイルパス
			_iniFilePath = iniFilePath;

			// 画面の初期化を行う
			this.InitializeComponent();

			// 親ウィンドウの設定をする
			this.Owner = window;

			// 色情報設定
			InitializeColor();

			// 文字列設定
			InitializeString();

			// createファイルを実行する。
			CreateIniFile();

			// パスからiniファイルを読み込む。
			LoadIniFile();

			// 起動タイプに合わせた初期化を行う
			if (_startingType.CompareTo("EXECUTE") == 0)
			{
				// Opens straight on the tool whose ID is stored in the ini and skips the page
				// list; Owner is already set above, so ExecuteControl receives it.
				ShowExecuteTool(_currentID);
			}
			else
			{
				ShowSelectTool();
			}

			// イベントハンドラの追加
			this.Loaded += new System.Windows.RoutedEventHandler(ToolWindow_Loaded);
			// The window handle exists by Loaded, so the hook, topmost setting and sizing are done
			// in the handler rather than in this constructor.
			this.StateChanged += new EventHandler(ToolWindow_StateChanged);
		}

		/// <summary>
		/// 色情報の初期化を行う
		/// </summary>
		public void InitializeColor()
		{
			// 背景色設定
			windowBackground.Color = App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON,
														Properties.ColorResource.INI_KEY_BACKGROUND);

			// 外枠の色設定を行う
			headerRectangle.Fill = App.GetHorizontalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_FILL + "1"),
																App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_FILL + "2"),
																App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_FILL + "1"));
			headerRectangle.Stroke = App.GetHorizontalLinearBrush(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_STROKE + "1"),
																  App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_STROKE + "2"),
																  App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON, Properties.ColorResource.INI_KEY_HEADER_STROKE + "1"));
		}

		/// <summary>
		/// 文字列情報の初期化を行う
		/// </summary>
		public void InitializeString()
		{
			// ウィンドウタイトルについて
			this.Title = App.GetLocalizeString(Properties.IniFileResource.INI_SECTION_TOOL,
												Properties.LanguageResource.INI_KEY_WINDOW_TITLE);
		}

		/// <summary>
		/// iniファイルの読み込み処理を行う
		/// </summary>
		public void LoadIniFile()
		{
			// startingタイプを取得する
			_startingType = ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
																					Properties.IniFileResource.INI_SECTION_COMMON,
																					Properties.IniFileResource.INI_KEY_STARTING_TYPE);

			// 現在のID番号を取得する
			int.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
																			   Properties.IniFileResource.INI_SECTION_COMMON,
																			   Properties.IniFileResource.INI_KEY_CURRENT_ID), out _currentID);
		}

		/// <summary>
		/// Createファイルを実行する。
		/// </summary>		
		private void CreateIniFile()
		{
			// Createファイルのパスを取得する。
			string createFilePath = ApplicationCommon.IniFileUtility.GetAbsolutePath(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
																																	Properties.IniFileResource.INI_SECTION_COMMON,
																																	Properties.IniFileResource.INI_KEY_CREATE_INI_FILE));

			// Createファイルを実行する。
			if (System.IO.File.Exists(createFilePath))
			{
				// The create program receives the ini path as its only argument, quoted so that a
				// path with spaces stays one argument.
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(createFilePath);
				startInfo.Arguments = "\"" + _iniFilePath + "\"";

				// Runs synchronously on the UI thread: WaitForExit blocks until the program ends.
				// Any exception, for example a file that cannot be started, is caught below and
				// treated as a failure.
				try
				{
					// Process.Start can return null when no new process is started; nothing is
					// then awaited and _isClose keeps its current value.
					System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo);
					if (process != null)
					{
						// 終了を待つ
						process.WaitForExit();

						// 異常終了したら終了させる
						if (process.ExitCode != 0)
						{
							// A nonzero exit code only sets the flag here. The constructor still
							// builds the screen, and the window is closed once it has loaded; the
							// other callers close it at once.
							_isClose = true;
						}

						process.Dispose();
						process = null;
					}
				}
				catch (Exception)
				{
					// 実行できなかったら終了させる
					_isClose = true;
				}
			}
		}

	#region "イベントハンドラ"
		/// <summary>
		/// ウィンドウステートの変更させる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ToolWindow_StateChanged(object sender, EventArgs e)
		{
			// Mirrors minimize, maximize and restore onto the owner, so the owner follows this
			// window's state.
			if (this.Owner != null)
			{
				// 親ウィンドウのステートを変更させる
				this.Owner.WindowState = this.WindowState;
			}
		}

		/// <summary>
		/// ウィンドウの読み込み完了後の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// iniファイルに終了が入っていたら終了させる
			if (_isClose)
			{
				// A create-program failure from the constructor takes effect here. The return
				// skips everything below, so no hook is added and no topmost state is set.
				this.Close();
				return;
			}

			// ウィンドウの操作を一部無効にする。
			IntPtr windowHandle = new WindowInteropHelper(this).Handle;
			// These calls need the native handle, which WindowInteropHelper returns only once the
			// window's source exists, as it does by Loaded.
			ApplicationCommon.WindowUtility.DisableSystemMenu(windowHandle);

			// 常に最前面に設定する。
			ApplicationCommon.WindowUtility.SetTopMost(windowHandle);

			// ウィンドウメッセージのフックを追加する。
			HwndSource hwndSource = HwndSource.FromHwnd(windowHandle);
			// WndProc receives every message for this window from now on; it is static and uses no
			// instance state.
			hwndSource.AddHook(new HwndSourceHook(WndProc));

			// 親ウィンドウの位置を元に、位置を調整する。
			if (this.Owner != null)
			{
				// The owner's bounds are copied before maximizing, so un-maximizing this window
				// restores it over the owner.
				this.Left = this.Owner.Left;
				this.Top = this.Owner.Top;

				this.Width = this.Owner.Width;
				this.Height = this.Owner.Height;
			}

			// Maximizing raises StateChanged, which maximizes the owner as well.
			this.WindowState = WindowState.Maximized;
		}

		#region "WndProc"
		private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
		{
			// メニューの右上のCloseボタンのＷｉｎｄｏｗシステムの標準動作を無効にします。
			if ((msg == WM_SYSCOMMAND) && ((wParam.ToInt64() & 0xFFF0L) == SC_CLOSE))
			{
				// Marks the close command from the title-bar button and the system menu, including
				// Alt+F4, as handled, so it no longer closes the window; closing is left to the
				// window's own controls and code.
				handled = true;
			}

			if( msg == WM_TABLET_FLICK || msg == WM_TABLET_QUERYSYSTEMGESTURESTATUS )
			{
				// Marks pen flicks and system-gesture status queries as handled, so WPF's default
				// processing of them does not run.
				handled = true;
			}
			// The value is used only for messages marked handled; for those, the window answers 0.
			return IntPtr.Zero;
		}
		#endregion

	#endregion

	#region "Controlの表示・非表示切り替え系処理"
		/// <summary>
		/// Selectツールを表示を行う
		/// </summary>
		public void ShowSelectTool()
		{
			// 表示に設定する
			pastToolControl.Visibility = System.Windows.Visibility.Visible;
			currentToolControl.Visibility = System.Windows.Visibility.Visible;
			executeToolControl.Visibility = System.Windows.Visibility.Collapsed;

			// ページ情報を取得する
			int toolNumber = 0;
			// A missing or unparsable tool count leaves toolNumber at 0, which gives one page.
			int.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
																					Properties.IniFileResource.INI_SECTION_COMMON,
																					Properties.IniFileResource.INI_KEY_TOOL_NUMBER), out toolNumber);

			_maxPageNumber = 0;
			// Up to 11 tools fit one page; from 12 on, each page holds 8. For example, 11 gives 1
			// page, 12 gives 2 (12/8 = 1.5, rounded up) and 17 gives 3.
			if ( toolNumber < 12 )
			{
				_maxPageNumber = 1;
			}
			else
			{
				_maxPageNumber = (int)Math.Ceiling(toolNumber / 8.0);
			}
			
			// Every rebuild of the list starts on page 1, including the return from an executed
			// tool.
			_currentPageNumber = 1;

			// タブ数に合わせてコントロールを作成する
			if ( _maxPageNumber == 1 )
			{
				// 1ページのみの処理
				OnePageControl onePageControl = new OnePageControl(OnePageControl.AnimationType.SHOW_ANIMATION, _iniFilePath);

				// イベントハンドラを追加する
				onePageControl.OnExecuteIconButtonPush += new EventHandler(PageControl_OnExecuteIconButtonPush);
				onePageControl.OnCloseIconButtonPush += new EventHandler(PageControl_OnCloseIconButtonPush);

				// OnePageControlを移動
				this.currentToolControl.Content = onePageControl;
			}
			else
			{
				// 複数ページの場合の処理
				ManyPageControl manyPageControl = new ManyPageControl(ManyPageControl.AnimationType.SHOW_ANIMATION,
																	  _iniFilePath,
																	  _maxPageNumber,
																	  _currentPageNumber );

				// イベントハンドラを追加する
				manyPageControl.OnExecuteIconButtonPush += new EventHandler(PageControl_OnExecuteIconButtonPush);
				manyPageControl.OnCloseIconButtonPush += new EventHandler(PageControl_OnCloseIconButtonPush);
				// The next and prev completion events trigger the page change;
				// OnStoryboardCompleted then drops the page parked in pastToolControl.
				manyPageControl.OnNextStoryboardCompleted += new EventHandler(ManyPageControl_OnNextStoryboardCompleted);
				manyPageControl.OnPrevStoryboardCompleted += new EventHandler(ManyPageControl_OnPrevStoryboardCompleted);
				manyPageControl.OnStoryboardCompleted += new EventHandler(ManyPageControl_OnStoryboardCompleted);
				// currentToolControlに設定を行う
				this.currentToolControl.Content = manyPageControl;
			}
		}


		/// <summary>
		/// Executeツールを表示を行う
		/// </summary>
		public void ShowExecuteTool(int currentID)
		{
			// 表示に設定する
			pastToolControl.Visibility = System.Windows.Visibility.Collapsed;
			currentToolControl.Visibility = System.Windows.Visibility.Collapsed;
			executeToolControl.Visibility = System.Windows.Visibility.Visible;

			// ExecuteToolの作成
			ExecuteControl executeControl = new ExecuteControl(this.Owner, this, currentID, _iniFilePath);

			// 閉じる時のイベントハンドラを作成
			executeControl.OnCloseButtonPush += new RoutedEventHandler(ExecuteControl_OnCloseButtonPush);

			this.executeToolControl.Content = executeControl;

			// アニメーションの設定を行う か否か
			if ( App.IsEnableAnimation() )
			{
				// アニメーションを実行する
				ShowAnimation();
			}
			else
			{
				// 最終系の表示にする
				this.executeToolControl.Opacity = 1;
				// Without animation, the background is set straight to the popup color that the
				// show storyboard would end on.
				this.windowBackground.Color = App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL,
																 Properties.ColorResource.INI_KEY_POPUP_BACKGROUND);
			}
		}

		/// <summary>
		/// Runs when a tool icon is pressed. It stores that tool's ID as the current ID in the ini,
		/// reruns the create program and then switches to the execute screen for that ID.
		/// </summary>
		private void PageControl_OnExecuteIconButtonPush(object sender, EventArgs e)
		{
			// ユーザコントロールによって処理を変更する
			int intID = 0;

			// The cast relies on _maxPageNumber still matching the control type that
			// ShowSelectTool or CreateManyPageControl put into currentToolControl.
			if (_maxPageNumber == 1)
			{
				// 1ページの場合は
				OnePageControl onePageControl = (OnePageControl)currentToolControl.Content;
				intID = onePageControl.ClickID;
			}
			else
			{
				// 複数ページ目
				ManyPageControl manyPageControl = (ManyPageControl)currentToolControl.Content;
				intID = manyPageControl.ClickID;
			}

			// バックアップを作成する
			ApplicationCommon.IniFileUtility.BackupFile(_iniFilePath, true);

			// The ini is backed up first so that a failed write can be rolled back; the execute
			// screen still opens with intID even if the write failed.
			if (!ApplicationCommon.IniFileUtility.WriteStringToIniFile(_iniFilePath,
																	  Properties.IniFileResource.INI_SECTION_COMMON,
																	  Properties.IniFileResource.INI_KEY_CURRENT_ID,
																	  intID.ToString()))
			{
				// iniファイルを元に戻す
				ApplicationCommon.IniFileUtility.RestoreFile(_iniFilePath);
			}

			// Createファイルを実行する。
			CreateIniFile();
			// 異常終了したら終了させる
			if (_isClose)
			{
				// On failure the window closes without showing the execute screen.
				this.Close();
				return;
			}

			// Executeツールを表示する
			ShowExecuteTool(intID);
		}

		/// <summary>
		/// 実行画面から閉じるが押下された時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExecuteControl_OnCloseButtonPush(object sender, RoutedEventArgs e)
		{
			// 1度実行したら終了するかの判定
			bool isExecuteOnce = false;
			// A missing or non-boolean entry leaves isExecuteOnce false, so the window goes back
			// to the page list.
			bool.TryParse(ApplicationCommon.IniFileUtility.GetStringFromIniFile(_iniFilePath,
																					Properties.IniFileResource.INI_SECTION_COMMON,
																					Properties.IniFileResource.INI_KEY_EXECUTE_ONCE),
																					out isExecuteOnce );
			
			// _isClose is assigned on every close, so an earlier value does not carry over;
			// CloseExecuteControl reads it after any animation has finished.
			if (isExecuteOnce)
			{
				// 実行後に終了する
				_isClose = true;
			}
			else
			{
				// 実行後に終了しない
				_isClose = false;
			}

			// アニメーションの設定を行う か否か
			if ( App.IsEnableAnimation() )
			{
				// 閉じるアニメーションを実行する
				CloseAnimation();
			}
			else
			{
				// 表示を終了にする
				this.windowBackground.Color = App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON,
																 Properties.ColorResource.INI_KEY_BACKGROUND);
				// Without animation, the state the close storyboard would end on is set directly
				// before continuing.
				this.executeToolControl.Opacity = 0;
				// 通常後の表示にする
				CloseExecuteControl();
			}
		}


		/// <summary>
		/// ManyPageControlの移動が完了した時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ManyPageControl_OnNextStoryboardCompleted(object sender, EventArgs e)
		{
			// 次のページに表示を行う。
			ShowNextPage();
		}


		#region "ManyPageControl.AnimationType.PREV_ANIMATIONアニメーション時の処理"
		/// <summary>
		/// 現在表示のタブを出す処理を行う
		/// </summary>
		private void HidePageControl(ManyPageControl.AnimationType animationType)
		{
			// A null Content casts to null, which the check below allows for.
			ManyPageControl manyPageControl = (ManyPageControl)currentToolControl.Content;

			// 移動させる処理
			// The page has already slid out when animation is on (its completion led here), so it is
			// only hidden; animating it again would page back.
			if (manyPageControl != null)
			{
				// 現在のオブジェクトを非表示にする
				manyPageControl.Visibility = System.Windows.Visibility.Collapsed;
			}
			
			// 移動完了したオブジェクト
			currentToolControl.Content = null;
			
			// 移動するオブジェクト
			pastToolControl.Content = manyPageControl;
		}

		/// <summary>
		/// 前のページを表示を行う
		/// </summary>
		private void ShowPrevPage()
		{
			// 移動させる処理
			HidePageControl(ManyPageControl.AnimationType.PREV_ANIMATION);

			// Wraps backwards: with 3 pages, page 1 goes to page 3.
			_currentPageNumber--;
			if (_currentPageNumber < 1)
			{
				_currentPageNumber = _maxPageNumber;
			}

			// Both page directions create the new page with NEXT_ANIMATION.
			CreateManyPageControl(ManyPageControl.AnimationType.NEXT_ANIMATION);
		}
		#endregion


		#region "ManyPageControl.AnimationType.NEXT_ANIMATIONアニメーション時の処理"
		/// <summary>
		/// 次ページを表示を行う
		/// </summary>
		private void ShowNextPage()
		{
			// 移動させる処理
			HidePageControl(ManyPageControl.AnimationType.PREV_ANIMATION );

			// Wraps forwards: with 3 pages, page 3 goes to page 1.
			_currentPageNumber++;
			if ( _currentPageNumber > _maxPageNumber )
			{
				_currentPageNumber = 1;
			}

			CreateManyPageControl(ManyPageControl.AnimationType.NEXT_ANIMATION);
		}


		/// <summary>
		/// ManyPageControlを作成する
		/// </summary>
		/// <param name="animationType"></param>
		private void CreateManyPageControl(ManyPageControl.AnimationType animationType)
		{
			// 新規作成
			ManyPageControl manyPageControl = new ManyPageControl(animationType, _iniFilePath, _maxPageNumber, _currentPageNumber );

			// イベントハンドラを追加する
			manyPageControl.OnExecuteIconButtonPush += new EventHandler(PageControl_OnExecuteIconButtonPush);
			manyPageControl.OnCloseIconButtonPush += new EventHandler(PageControl_OnCloseIconButtonPush);
			manyPageControl.OnNextStoryboardCompleted += new EventHandler(ManyPageControl_OnNextStoryboardCompleted);
			manyPageControl.OnPrevStoryboardCompleted += new EventHandler(ManyPageControl_OnPrevStoryboardCompleted);
			manyPageControl.OnStoryboardCompleted += new EventHandler(ManyPageControl_OnStoryboardCompleted);
			// currentToolControlに設定を行う
			currentToolControl.Content = manyPageControl;
		}
		#endregion


		/// <summary>
		/// ManyPageControlの移動終了した時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ManyPageControl_OnStoryboardCompleted(object sender, EventArgs e)
		{
			// 不要なオブジェクトを削除する
			pastToolControl.Content = null;
		}

		/// <summary>
		/// ManyPageControlの移動が前に行く処理で完了した時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ManyPageControl_OnPrevStoryboardCompleted(object sender, EventArgs e)
		{
			// 前のページに表示を行う。
			ShowPrevPage();
		}

		/// <summary>
		/// 閉じる処理が押下された時のイベント処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PageControl_OnCloseIconButtonPush(object sender, EventArgs e)
		{
			// ウィンドウを閉じる
			this.Close();
		}
	#endregion


	#region "アニメーション"
		/// <summary>
		/// 表示系のアニメーションを実施する
		/// </summary>
		private void ShowAnimation()
		{
			// アニメーション系作成
			System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();

			// 背景を色変更を行うアニメーション
			System.Windows.Media.Animation.ColorAnimation bgAnimation = new System.Windows.Media.Animation.ColorAnimation(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON,
																																				Properties.ColorResource.INI_KEY_BACKGROUND),
																															App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL,
																																				Properties.ColorResource.INI_KEY_POPUP_BACKGROUND),
																															new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Target names are resolved in the name scope of toolWindow, where the storyboard is
			// begun, so windowBackground and executeToolControl must be named there.
			System.Windows.Media.Animation.Storyboard.SetTargetName(bgAnimation, "windowBackground");
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(bgAnimation, new PropertyPath(System.Windows.Media.SolidColorBrush.ColorProperty));
			storyboard.Children.Add(bgAnimation);

			// 透明度変更コントロール
			System.Windows.Media.Animation.DoubleAnimation opacityAnimation = new System.Windows.Media.Animation.DoubleAnimation(0.0f, 1.0f, new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Fades the execute area in from fully transparent, over the same time as the color
			// change.
			System.Windows.Media.Animation.Storyboard.SetTargetName(opacityAnimation, "executeToolControl");
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(System.Windows.Controls.ContentControl.OpacityProperty));
			storyboard.Children.Add(opacityAnimation);

			// アニメーションの開始を行う。
			this.toolWindow.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// 閉じる時のアニメーション
		/// </summary>
		private void CloseAnimation()
		{
			// アニメーション系作成
			System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();

			// 背景を色変更を行うアニメーション
			System.Windows.Media.Animation.ColorAnimation bgAnimation = new System.Windows.Media.Animation.ColorAnimation(App.GetNormalColor(Properties.IniFileResource.INI_SECTION_TOOL,
																																Properties.ColorResource.INI_KEY_POPUP_BACKGROUND),
																															App.GetNormalColor(Properties.IniFileResource.INI_SECTION_COMMON,
																																				Properties.ColorResource.INI_KEY_BACKGROUND),
																															new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Reverses ShowAnimation: the popup color goes back to the common background.
			System.Windows.Media.Animation.Storyboard.SetTargetName(bgAnimation, "windowBackground");
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(bgAnimation, new PropertyPath(System.Windows.Media.SolidColorBrush.ColorProperty));
			storyboard.Children.Add(bgAnimation);

			// 透明度変更コントロール
			System.Windows.Media.Animation.DoubleAnimation opacityAnimation = new System.Windows.Media.Animation.DoubleAnimation(1.0f, 0.0f, new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Fades the execute area out to fully transparent.
			System.Windows.Media.Animation.Storyboard.SetTargetName(opacityAnimation, "executeToolControl");
			System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(System.Windows.Controls.ContentControl.OpacityProperty));
			storyboard.Children.Add(opacityAnimation);

			// CloseExecuteControl runs only once the fade has finished, so the content is not
			// removed while it is still visible.
			storyboard.Completed += new EventHandler(storyboard_Completed);

			// アニメーションの開始を行う。
			this.toolWindow.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// ExecutControlの非表示が完了した時の処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void storyboard_Completed(object sender, EventArgs e)
		{
			// 終了系の処理を行う。
			CloseExecuteControl();
		}
		

		/// <summary>
		/// 1PageControlを閉じた時や、実行完了した後に一番最初に戻る処理
		/// </summary>
		public void CloseExecuteControl()
		{
			// 追加したContentを削除する処理
			executeToolControl.Content = null;

			// ツールウィンドウの表示状態を調べる
			if ( _isClose )
			{
				// ツールウィンドして終了する
				this.Close();
				// With execute-once on, the window closes without running the create program
				// again.
				return;
			}

			// Createファイルを実行する。
			CreateIniFile();
			// 異常終了したら終了させる
			if (_isClose)
			{
				// Otherwise the create program runs before each return to the list, so
				// ShowSelectTool reads the ini after that program has run.
				this.Close();
				return;
			}

			// ツール一覧に戻す
			ShowSelectTool();
		}
	#endregion

	}
}
