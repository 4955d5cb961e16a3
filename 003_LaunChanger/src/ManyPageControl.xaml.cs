/*
 * A WPF user control that shows one launcher page: eight program cubes in slots 0–7 plus four
 * cubes (9–12) that stay in place across pages, each program cube with a name label or tooltip,
 * and a page counter. The constructor builds brushes and icons from ini settings, loads up to
 * eight ProgramInformation records for the current page and pushes them into the cubes through
 * SetData. On Loaded it plays the entry storyboard picked by the AnimationType argument, or simply
 * shows the page when animation is off. Program cube pushes record _clickIndex and, after a hide
 * storyboard, raise OnExecuteIconButtonPush. Cubes 10, 11 and 12 raise the previous, next and
 * close events for the host. The position animations all work as offsets from _defaultX/_defaultY,
 * captured once from the Canvas layout. ClickID turns slot and page into a running number across
 * pages; for example, slot 2 on page 3 gives 3 + 16 = 19.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Documents;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
	/// <summary>
	/// ManyPageControl.xaml の相互作用ロジック
	/// </summary>
	public partial class ManyPageControl : UserControl
	{
		// インデックス
		private int _clickIndex = -1;

		// デフォルトX位置
		double[] _defaultX = new double[12];

		// デフォルトY位置
		double[] _defaultY = new double[12];
		
		// 移動距離X(大)
		double _disX1 = 150;

		// 移動距離X(小)
		double _disX2 = 50;

		// 移動距離Y
		double _disY1 = 100;

		// 初期表示時間
		double _iniTime = 0.5;

		// 初期表示のwait時間
		double _waitTime = 1.0;

		// 左右移動時の移動時間
		double _slideTime = 0.3;

		// 表示・非表示演出時の拡大率
		double _scale = 1.5f;

		// ランチャーの終了フラグ
		private bool _isClose = false;

		#region 変数(色関連)

		// 背景色の色(塗り)
		private Brush _normalFillBrush;

		// 背景色の色(線)
		private Brush _normalStrokeBrush;

		// 優先設定時背景色の色(塗り)
		private Brush _topmostFillBrush;

		// 優先設定時背景色の色(線)
		private Brush _topmostStrokeBrush;

		// ラベル名の色
		private Brush _nameBrush;

		#endregion
		#region 変数(添字)

		/// <summary>
		/// Selects which entry storyboard ShowCubes plays when the control loads. The constructor
		/// also checks it and hides controlBase only for SHOW_ANIMATION. ShowCubes resets it to
		/// SHOW_ANIMATION after use.
		/// </summary>
		private AnimationType _animationType;

		/// <summary>
		/// Total page count. LoadIniFile checks only whether it exceeds 1 to choose the tool range,
		/// and the constructor displays it in maxNumberlabel.
		/// </summary>
		private int _maxPageNumber;

		/// <summary>
		/// Page shown, 1-based. LoadIniFile reads tools 8p-7 to 8p for page p, and ClickID adds
		/// (p-1)*8 to the slot, so page 1 covers tools 1–8.
		/// </summary>
		private int _currentPageNumber;

		#endregion
		#region 変数(ツールチップ)

		// ツールチップのタイプ
		private App.ToolTipType _toolTipType = App.ToolTipType.TYPE_TEXT;

		#endregion
		#region 変数(情報)

		// 初期化に使用するiniファイル
		private string _iniFilePath = "";

		// プログラム情報
		private ProgramInformation[] _programInfo = new ProgramInformation[8];

		#endregion
		#region 変数(入れ物)

		// キューブリスト
		private CubeIconButtonControl[] _cubeList = new CubeIconButtonControl[12];

		// ツールチップボタンリスト
		private ToolTipButtonControl[] _toolTipButtonList = new ToolTipButtonControl[8];

		// ツールチップリスト
		private ContentControl[] _toolTipList = new ContentControl[8];

		// ラベルリスト
		private Label[] _labelList = new Label[8];

		// ツールチップ表示方向のリスト
		private App.ToolTipDisplayType[] _toolTipDisplayType = new App.ToolTipDisplayType[8];

		#endregion

		/// <summary>
		/// Initialization order matters. InitializeComponent creates the named elements.
		/// InitializeColor must run before InitLabelList because the labels take _nameBrush. The
		/// three list builders must run before InitData because SetData indexes their arrays.
		/// LoadIniFile must run before InitData because InitData reads _programInfo.
		/// </summary>
		public ManyPageControl(AnimationType type, string iniFilePath, int maxPageNumber, int currentPageNumber)
		{
			// The arguments are stored before any initialization step because LoadIniFile reads
			// _iniFilePath and both page numbers.
			_animationType = type;
			_iniFilePath = iniFilePath;
			_maxPageNumber = maxPageNumber;
			_currentPageNumber = currentPageNumber;
			// Creates the XAML elements that are referenced by name below (cubeIconControl1–12,
			// labels, tooltip controls and controlBase).
			InitializeComponent();
			// Builds the shared brushes and colours cubes 9–12 and the page-number labels; the
			// program cubes are coloured later by SetColor.
			InitializeColor();
			// Loads the images for cubes 10–12 only; program cube images come from SetImage, and
			// cube 9 is not given an image here.
			InitializeImage();
			// Installs the focus and hover ScaleTransforms on every cube except cube 9.
			InitializeTransform();
			// 初期演出のときだけ表示を隠す
			if (_animationType == AnimationType.SHOW_ANIMATION)
			{
				// Starting at opacity 0 keeps the page from flashing fully drawn during the
				// one-second wait in ShowAnimation. ManyPageControl_Loaded restores opacity 1 when
				// animation is disabled. NEXT and PREV leave controlBase opaque and fade only
				// cubes 1–8.
				this.controlBase.Opacity = 0;
			}
			// Besides filling _cubeList, this records each cube's Canvas.Left/Top, which every
			// position animation uses as its anchor.
			InitCubeList();
			// Fills the tooltip button and tooltip arrays and sets each slot's popup direction.
			InitToolTipList();
			// Fills the label array and applies _nameBrush, so it must run after InitializeColor.
			InitLabelList();

			// INIファイルから設定を取得する
			LoadIniFile();

			// 設定を基にキューブを設定する
			InitData();

			// The counter shows the page numbers passed to the constructor as they are; they are
			// not re-read from the ini file.
			currentNumberlabel.Content = currentPageNumber;
			maxNumberlabel.Content = maxPageNumber;

			// The entry animation is deferred to Loaded so it starts once the control is in the
			// visual tree rather than during construction.
			this.Loaded += ManyPageControl_Loaded;
		}

		/// <summary>
		/// 色の初期化
		/// </summary>
		public void InitializeColor()
		{
			// Each gradient takes two colours looked up in the common section under the base key
			// with "1" and "2" appended; these form the top and bottom of a vertical linear brush.
			// The same pattern builds the stroke and topmost variants below.
			_normalFillBrush = App.GetVerticalLinearBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_NORMAL_ICON_FILL + 1),
					App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_NORMAL_ICON_FILL + 2));
			// Border gradient for cubes in their normal state, using the NORMAL_ICON_STROKE keys
			// with the 1 and 2 suffixes.
			_normalStrokeBrush = App.GetVerticalLinearBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_NORMAL_ICON_STROKE + 1),
					App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_NORMAL_ICON_STROKE + 2));
			// Topmost-state fill gradient, built the same way from the TOPMOST_ICON_FILL keys.
			_topmostFillBrush = App.GetVerticalLinearBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_TOPMOST_ICON_FILL + 1),
					App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_TOPMOST_ICON_FILL + 2));
			// Topmost-state border gradient, from the TOPMOST_ICON_STROKE keys.
			_topmostStrokeBrush = App.GetVerticalLinearBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_TOPMOST_ICON_STROKE + 1),
					App.GetNormalColor(
					IniFileResource.INI_SECTION_COMMON,
					ColorResource.INI_KEY_TOPMOST_ICON_STROKE + 2));
			
			// One solid brush is shared by all eight name labels. It comes from the normal section
			// rather than the common section used for the cube gradients.
			_nameBrush = new SolidColorBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_NORMAL,
					ColorResource.INI_KEY_NAME_TEXT));

			// Cubes 9–12 are coloured here because InitData and SetData only visit slots 0–7.
			// Without these lines the cubes would keep their XAML brushes.
			this.cubeIconControl9.buttonBody.Background = _normalFillBrush;
			this.cubeIconControl9.buttonBody.BorderBrush = _normalStrokeBrush;
			this.cubeIconControl10.buttonBody.Background = _normalFillBrush;
			this.cubeIconControl10.buttonBody.BorderBrush = _normalStrokeBrush;
			this.cubeIconControl11.buttonBody.Background = _normalFillBrush;
			this.cubeIconControl11.buttonBody.BorderBrush = _normalStrokeBrush;
			this.cubeIconControl12.buttonBody.Background = _normalFillBrush;
			this.cubeIconControl12.buttonBody.BorderBrush = _normalStrokeBrush;

			// A single brush from the tool section is shared by the current-page, slash and
			// maximum-page labels, so all three change colour together.
			Brush brush = new SolidColorBrush(
				App.GetNormalColor(
					IniFileResource.INI_SECTION_TOOL,
					ColorResource.INI_KEY_PAGE_NUMBER_TEXT));
			this.currentNumberlabel.Foreground = brush;
			this.maxNumberlabel.Foreground = brush;
			this.slashLabel.Foreground = brush;
		}

		/// <summary>
		/// 画像の初期化
		/// </summary>
		public void InitializeImage()
		{
			// Icon paths are read from the option ini (App.OptionIniPath), not the page's
			// _iniFilePath, and are resolved to absolute paths before loading. Cube 10 handles the
			// previous-page action.
			this.cubeIconControl10.buttonImage.Source = App.GetBitmapImage(
				IniFileUtility.GetAbsolutePath(
					IniFileUtility.GetStringFromIniFile(
						App.OptionIniPath,
						IniFileResource.INI_SECTION_ICON,
						IniFileResource.INI_KEY_LEFT_BUTTON)));
			// Icon for cube 11, which triggers the next-page slide in CubeIconButton11_Push.
			this.cubeIconControl11.buttonImage.Source = App.GetBitmapImage(
				IniFileUtility.GetAbsolutePath(
					IniFileUtility.GetStringFromIniFile(
						App.OptionIniPath,
						IniFileResource.INI_SECTION_ICON,
						IniFileResource.INI_KEY_RIGHT_BUTTON)));
			// Icon for cube 12, which triggers ExitAnimation and the close event.
			this.cubeIconControl12.buttonImage.Source = App.GetBitmapImage(
				IniFileUtility.GetAbsolutePath(
					IniFileUtility.GetStringFromIniFile(
						App.OptionIniPath,
						IniFileResource.INI_SECTION_ICON,
						IniFileResource.INI_KEY_RETURN_BUTTON)));
		}

		/// <summary>
		/// トランスフォームの初期化
		/// </summary>
		public void InitializeTransform()
		{
			// Each cube gets its own ScaleTransform under the resource key keyboardFocusTransform.
			// It scales by 1.1 about the point (70, 70), so a focused cube grows by 10% around
			// that point instead of its top-left corner. Cube 9 is not given one.
			this.cubeIconControl1.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl2.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl3.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl4.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl5.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl6.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl7.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl8.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl10.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl11.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl12.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			// Same 1.1 scale about (70, 70), stored under the mouseOverTransform key; again, each
			// cube gets its own instance and cube 9 is skipped.
			this.cubeIconControl1.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl2.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl3.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl4.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl5.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl6.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl7.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl8.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl10.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl11.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
			this.cubeIconControl12.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 70, 70);
		}

		#region 初期化

		/// <summary>
		/// iniファイルを読み込んで、ファイルデータを解析する
		/// </summary>
		private void LoadIniFile()
		{
			// Any exception ends the rest of this block silently; in that case _toolTipType keeps
			// its TYPE_TEXT default.
			try
			{
				// Defaults for the single-page case. The range starts at tool 1, and the bound of
				// 11 is then clamped by the tool count. Because the loop below fills only eight
				// slots, at most tools 1–8 are read.
				int endNumber = 11;
				int startNumber = 1;
				if (_maxPageNumber > 1)
				{
					// With several pages, page p covers tools 8p-7 to 8p. For example, page 3
					// gives endNumber 24 and startNumber 17.
					endNumber = _currentPageNumber * 8;
					startNumber = endNumber - 7;
				}

				// If the tool count key is missing or not an integer, TryParse leaves 0. endNumber
				// then clamps to 0, so no slot loads and all eight cubes come out empty.
				int toolNumber = 0;
				// The tool count is read from the common section of this page's ini file.
				int.TryParse(IniFileUtility.GetStringFromIniFile(_iniFilePath,
					IniFileResource.INI_SECTION_COMMON,
					IniFileResource.INI_KEY_TOOL_NUMBER),
					out toolNumber);
				// ツール数を超えて取得しようとした場合
				// ツール数のところで止める
				if (endNumber > toolNumber)
				{
					// This keeps the last page from reading past the final tool. For example, 20
					// tools on page 3 clamp the range 17–24 down to 17–20, so slots 4–7 stay
					// empty.
					endNumber = toolNumber;
				}
				// j is the 1-based tool number in the ini file and i is the cube slot 0–7; they
				// advance together, so slot i holds tool startNumber + i.
				int j = startNumber;
				// The loop runs exactly eight times, one pass per program slot.
				for (int i = 0; i < 8; i++)
				{
					// Every slot gets a fresh object even when no tool is loaded into it, so later
					// code can call IsInfoSetting on all eight without a null check.
					_programInfo[i] = new ProgramInformation();
					// 末端ページで全部取得できない場合があるから
					if (j <= endNumber)
					{
						// Only tool numbers inside the clamped range are loaded. Slots past the
						// end keep their unloaded ProgramInformation and later render as empty
						// cubes.
						_programInfo[i].Load(_iniFilePath, j);
					}
					// j advances even when nothing was loaded, which keeps the slot-to-tool
					// mapping aligned.
					j++;
				}

				// The tooltip style is read once per page. SetToolTip, ShowControls, ShowToolTip
				// and HideToolTip all branch on this value, so it must not change after SetData
				// has built the tooltips.
				_toolTipType = App.GetToolTipType(
					IniFileUtility.GetStringFromIniFile(_iniFilePath,
						IniFileResource.INI_SECTION_COMMON,
						IniFileResource.INI_KEY_TOOLTIP_TYPE));				
			}
			catch (Exception)
			{
				// 今のところ何もしない
			}
		}

		/// <summary>
		/// 初期表示専用の初期化
		/// </summary>
		private void InitData()
		{
			// Every slot, filled or empty, goes through SetData. This way an empty cube also gets
			// a cleared image, default colours and an empty tooltip or label.
			for (int i = 0; i < 8; i++)
			{
				// Slots whose information is not set are passed through ClearInformation before
				// their data is applied.
				if (!_programInfo[i].IsInfoSetting())
				{
					// After this call the slot's record is still passed to SetData below, which
					// checks IsInfoSetting again for image and colour.
					_programInfo[i].ClearInformation();
				}
				// データをキューブに設定する
				SetData(i);
			}
		}

		/// <summary>
		/// データをキューブに設定する
		/// </summary>
		/// <param name="index">設定するインデックス</param>
		private void SetData(int index)
		{
			// Image, tooltip and colour are applied in that order. If SetToolTip throws, SetColor
			// is skipped for that slot and the cube keeps the brushes it already had. SetImage
			// catches its own failures.
			try
			{
				// 画像
				SetImage(_cubeList[index], _programInfo[index]);
				// ツールチップ
				SetToolTip(index, _programInfo[index]);
				// 色
				SetColor(_cubeList[index], _programInfo[index]);
			}
			catch (Exception)
			{
				// 今のところ何もしない
			}
		}
		/// <summary>
		/// 取得した情報を基に、アイコンの画像を設定する
		/// </summary>
		private void SetImage(CubeIconButtonControl cubeIcon, ProgramInformation info)
		{
			// 情報が設定されていないなら設定せず終了
			if (!info.IsInfoSetting())
			{
				// An empty slot shows no image at all, rather than a default icon.
				cubeIcon.buttonImage.Source = null;
				// Tooltip and colour are handled separately by SetData, so returning here affects
				// only the image.
				return;
			}
			// Failures while loading or extracting an icon are swallowed before the assignment
			// below. The cube then keeps its previous image source.
			try
			{
				// Stays null unless one of the branches assigns an image.
				ImageSource imgSource = null;
				// Order of preference: an explicit strIcon path is used first. Without one, tool
				// entries use the shared tool icon from the option ini, and other entries use the
				// icon associated with strPath.
				if (info.strIcon == null || info.strIcon == "")
				{
					// Tool entries use a single shared icon configured in the option ini's icon
					// section, resolved to an absolute path.
					if (info.bTool)
					{
						// Same option-ini lookup used by InitializeImage for the cube 10–12 icons.
						imgSource = App.GetBitmapImage(IniFileUtility.GetAbsolutePath(
							IniFileUtility.GetStringFromIniFile(
								App.OptionIniPath,
								IniFileResource.INI_SECTION_ICON,
								IniFileResource.INI_KEY_TOOL_BUTTON)));
					}
					else if (info.strIcon == null || info.strIcon == "")
					{
						// 関連付けられたアイコンを取得する
						System.Drawing.Icon iconTemp =
							System.Drawing.Icon.ExtractAssociatedIcon(info.strPath);
						// Converts the GDI icon handle into a WPF BitmapSource. Int32Rect.Empty
						// takes the whole icon and FromEmptyOptions keeps its native size.
						imgSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
							iconTemp.Handle,
							Int32Rect.Empty,
							BitmapSizeOptions.FromEmptyOptions());
						// The System.Drawing icon is disposed once the BitmapSource has been
						// created from its handle.
						iconTemp.Dispose();
						// Clears the local reference after disposal.
						iconTemp = null;
					}
				}
				else
				{
					// An explicit icon path is passed as written, without the GetAbsolutePath step
					// used for option-ini icons.
					imgSource = App.GetBitmapImage(info.strIcon);
				}
				// Assigned only after the image is fully built, so a failure above leaves the
				// previous image in place.
				cubeIcon.buttonImage.Source = imgSource;
			}
			catch (Exception)
			{
				// 今のところ何もしない
			}
		}
		/// <summary>
		/// ツールチップ
		/// </summary>
		/// <param name="toolTipIndex">ツールチップリスト番号</param>
		/// <param name="info">プログラム情報</param>
		private void SetToolTip(int toolTipIndex, ProgramInformation info)
		{
			// ツールチップのタイプで処理を変える
			switch (_toolTipType)
			{
				// TYPE_NAME shows the program name in the slot's label instead of a popup tooltip.
				case App.ToolTipType.TYPE_NAME:
					CreateTextLabel(toolTipIndex, info);
					break;
				// TYPE_TEXT builds a multi-line TextToolTipControl from strTips.
				case App.ToolTipType.TYPE_TEXT:
					CreateTextToolTip(toolTipIndex, info);
					break;
				// TYPE_OPTION builds a two-column OptionToolTipControl, splitting each tip line at
				// '|'.
				case App.ToolTipType.TYPE_OPTION:
					CreateOptionToolTip(toolTipIndex, info);
					break;
				// Unrecognised types fall back to the name label. This matches ShowControls, which
				// treats every type other than TEXT and OPTION as label mode.
				default:
					CreateTextLabel(toolTipIndex, info);
					break;
			}
		}

		/// <summary>
		/// 2色の情報を基に、アイコンの背景色を設定する
		/// </summary>
		private void SetColor(CubeIconButtonControl cubeIcon,
			ProgramInformation info)
		{
			// Normal brushes are applied first, so a cube that previously showed a coloured
			// program drops that colour before the checks below.
			cubeIcon.buttonBody.Background = _normalFillBrush;
			cubeIcon.buttonBody.BorderBrush = _normalStrokeBrush;

			// Empty slots stop here with the normal look.
			if (!info.IsInfoSetting())
			{
				return;
			}

			// strColor is a key prefix in the tool section. For a prefix C, keys C1 and C2 give
			// the top and bottom of the fill gradient.
			if (info.strColor != "")
			{
				// Fill gradient built from the tool section keys strColor+"1" and strColor+"2".
				cubeIcon.buttonBody.Background =
					App.GetVerticalLinearBrush(
					App.GetNormalColor(
						IniFileResource.INI_SECTION_TOOL,
						info.strColor + 1),
					App.GetNormalColor(
						IniFileResource.INI_SECTION_TOOL,
						info.strColor + 2));
				// The border is a solid brush of the first colour (C1) rather than a gradient,
				// unlike the default stroke brush.
				cubeIcon.buttonBody.BorderBrush =
					new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_TOOL, info.strColor + 1));
			}
		}

		/// <summary>
		/// ツールチップのタイプが名称の場合のツールチップを生成する
		/// </summary>
		/// <param name="toolTipIndex">ツールチップリスト番号</param>
		/// <param name="info">プログラム情報</param>
		private void CreateTextLabel(int toolTipIndex, ProgramInformation info)
		{
			// Only the label is touched; the tooltip controls keep whatever visibility and content
			// they already have.
			_labelList[toolTipIndex].Visibility = Visibility.Visible;
			// The label content is the program's strName.
			_labelList[toolTipIndex].Content = info.strName;
		}

		/// <summary>
		/// ツールチップのタイプが文章の場合のツールチップを生成
		/// </summary>
		/// <param name="toolTipIndex">ツールチップリスト番号</param>
		/// <param name="info">プログラム情報</param>
		private void CreateTextToolTip(int toolTipIndex, ProgramInformation info)
		{
			// The container is made visible even when there are no tips; its content may be set to
			// null just below.
			_toolTipList[toolTipIndex].Visibility = Visibility.Visible;

			// tipsの情報が何もない場合は設定せず終了
			if (info.strTips == null || info.strTips.Count == 0)
			{
				// With no tips, the popup content is cleared and the tooltip button is not made
				// visible here.
				_toolTipList[toolTipIndex].Content = null;
				return;
			}

			// The tooltip button is shown only for slots that actually have tip lines.
			_toolTipButtonList[toolTipIndex].Visibility = Visibility.Visible;

			// 行の数文文字列とラインブレイクの配列を用意
			// 最後の行は改行しないので行の数を２つかけてそこから１を引いている
			Inline[] linesSummary = new Inline[info.strTips.Count * 2 - 1];
			// 各行を代入してラインブレイクを挿入する
			for (int i = 0; i < info.strTips.Count; i++)
			{
				// Runs go at even positions and LineBreaks at odd ones. For three tips, the array
				// of 3*2-1 = 5 entries holds Run, Break, Run, Break, Run, with Runs at 0, 2 and 4.
				// Each entry is converted with ToString.
				linesSummary[i * 2] = new Run(info.strTips[i].ToString());
				// 最後以外にラインブレイク
				if (i + 1 != info.strTips.Count)
				{
					// No break follows the last line, which is why the array is one entry shorter
					// than twice the count.
					linesSummary[i * 2 + 1] = new LineBreak();
				}
			}
			// The popup direction comes from the per-slot table filled in InitToolTipList.
			_toolTipList[toolTipIndex].Content = new TextToolTipControl(
				linesSummary, _toolTipDisplayType[toolTipIndex]);
		}

		/// <summary>
		/// ツールチップのタイプがオプションの時に使うツールチップを生成
		/// </summary>
		/// <param name="toolTipIndex">ツールチップリスト番号</param>
		/// <param name="info">プログラム情報</param>
		private void CreateOptionToolTip(int toolTipIndex, ProgramInformation info)
		{
			// Same visibility and empty-tips handling as CreateTextToolTip.
			_toolTipList[toolTipIndex].Visibility = Visibility.Visible;

			// tipsの情報が何もない場合は設定せず終了
			if (info.strTips == null || info.strTips.Count == 0)
			{
				// No tips means no content; the tooltip button stays in whatever state it had.
				_toolTipList[toolTipIndex].Content = null;
				// Nothing further is built for a slot without tips.
				return;
			}

			// The button is shown only when there is at least one tip line.
			_toolTipButtonList[toolTipIndex].Visibility = Visibility.Visible;

			// 行の数文文字列とラインブレイクの配列を用意
			// 最後の行は改行しないので行の数を２つかけてそこから１を引いている
			Inline[] linesScript = new Inline[info.strTips.Count * 2 - 1];
			// The two arrays have the same layout, with text at even indices and breaks at odd
			// ones, so row i of the left column lines up with row i of the right column.
			Inline[] linesSummary = new Inline[info.strTips.Count * 2 - 1];
			// 各行を代入してラインブレイクを挿入する
			for (int i = 0; i < info.strTips.Count; i++)
			{
				// |があるなら前と後に分ける
				// コロンを挿入
				int index2 = info.strTips[i].ToString().IndexOf('|');
				// IndexOf finds only the first '|'. For "-v|verbose|x", the left column gets "-v"
				// and the right gets "：verbose|x", so later '|' characters stay in the summary.
				if (index2 == -1)
				{
					// A line without '|' goes entirely into the left column, and the right column
					// shows just the full-width colon for that row.
					linesScript[i * 2] = new Run(info.strTips[i].ToString());
					// Right column for a line without '|': the full-width colon on its own.
					linesSummary[i * 2] = new Run("：");
				}
				else
				{
					// Text before the first '|' forms the left column.
					linesScript[i * 2] =
						new Run(info.strTips[i].ToString().Substring(0, index2));
					// Text after the '|' forms the right column, prefixed with a full-width colon.
					// A line ending in '|' gives just the colon.
					linesSummary[i * 2] =
						new Run("：" + info.strTips[i].ToString().Substring(index2 + 1));
				}
				// 最後以外にラインブレイク
				if (i + 1 != info.strTips.Count)
				{
					// Both columns get a break at the same index so their rows stay aligned.
					linesScript[i * 2 + 1] = new LineBreak();
					linesSummary[i * 2 + 1] = new LineBreak();
				}
			}
			// Both inline arrays and the slot's popup direction go to OptionToolTipControl.
			_toolTipList[toolTipIndex].Content = new OptionToolTipControl(
				linesScript, linesSummary, _toolTipDisplayType[toolTipIndex]);
		}
		#endregion

		/// <summary>
		/// Runs once the control is loaded and decides between the animated entry and the plain
		/// display.
		/// </summary>
		void ManyPageControl_Loaded(object sender, RoutedEventArgs e)
		{
			// 演出が有効なら演出を再生し、無効ならそのまま表示する
			if (App.IsEnableAnimation())
			{
				// ShowCubes plays the entry storyboard chosen by _animationType.
				ShowCubes(sender, e);
			}
			else
			{
				// The constructor may have set opacity to 0 for SHOW_ANIMATION, so it is restored
				// here. Labels and tooltips keep the visibility that SetData gave them.
				controlBase.Opacity = 1;
			}
		}

		/// <summary>
		/// 初期表示演出
		/// </summary>
		public void ShowCubes(object sender, EventArgs e)
		{
			// Each case first hides labels, tooltips and the page counter; animation_Completed
			// shows them again when the storyboard ends. HIDE_ANIMATION and ALL_ANIMATION play
			// nothing here.
			switch (_animationType)
			{
				// Page entry: a delayed fade and zoom-in of the whole page, with the cubes
				// gathering into their layout positions.
				case AnimationType.SHOW_ANIMATION:
					HideControls();
					// ShowAnimation waits one second before the fade begins.
					ShowAnimation();
					break;
				// Incoming page after "next": cubes 1–8 slide from 2000 to the right of their
				// layout position back to it while fading from 0 to 1.
				case AnimationType.NEXT_ANIMATION:
					HideControls();
					// With start 2000 (not 0), NextAnimation raises OnStoryboardCompleted when it
					// ends.
					NextAnimation(2000, 0, 0.0f, 1.0f);
					break;
				// Incoming page after "previous": cubes 1–8 slide in from 2000 to the left while
				// fading in.
				case AnimationType.PREV_ANIMATION:
					HideControls();
					// Mirror of the next case: start -2000, end 0, opacity from 0 to 1.
					PrevAnimation(-2000, 0, 0.0f, 1.0f);
					break;
			}
			// 次回の呼び出しで意図せず演出が再生されないよう、初期値に戻しておく
			_animationType = AnimationType.SHOW_ANIMATION;
		}

		/// <summary>
		/// キューブリストの初期化
		/// </summary>
		private void InitCubeList()
		{
			// _cubeList[i] holds cubeIconControl(i+1). Slots 0–7 line up with _programInfo and the
			// tooltip and label arrays, while slots 8–11 hold cubes 9–12.
			_cubeList[0] = cubeIconControl1;
			_cubeList[1] = cubeIconControl2;
			_cubeList[2] = cubeIconControl3;
			_cubeList[3] = cubeIconControl4;
			_cubeList[4] = cubeIconControl5;
			_cubeList[5] = cubeIconControl6;
			_cubeList[6] = cubeIconControl7;
			_cubeList[7] = cubeIconControl8;
			// 下記は固定
			_cubeList[8] = cubeIconControl9;
			_cubeList[9] = cubeIconControl10;
			_cubeList[10] = cubeIconControl11;
			_cubeList[11] = cubeIconControl12;

			// 初期位置の記録
			for (int i = 0; i < 12; i++)
			{
				// Positions are captured once here and used as the anchor for later position
				// animations. If a cube has no Canvas.Left/Top set in XAML, GetLeft/GetTop return
				// NaN.
				_defaultX[i] = Canvas.GetLeft(this._cubeList[i]);
				// The Y anchors are used by the Hide, Show and Exit storyboards.
				_defaultY[i] = Canvas.GetTop(this._cubeList[i]);
			}
		}

		/// <summary>
		/// The arrays filled here are indexed by the same slot 0–7 as _cubeList and _programInfo.
		/// </summary>
		private void InitToolTipList()
		{
			// Tooltip button N goes to index N-1; the ToolTipButtonN focus handlers pass that same
			// index.
			_toolTipButtonList[0] = this.toolTipButtonControl1;
			_toolTipButtonList[1] = this.toolTipButtonControl2;
			_toolTipButtonList[2] = this.toolTipButtonControl3;
			_toolTipButtonList[3] = this.toolTipButtonControl4;
			_toolTipButtonList[4] = this.toolTipButtonControl5;
			_toolTipButtonList[5] = this.toolTipButtonControl6;
			_toolTipButtonList[6] = this.toolTipButtonControl7;
			_toolTipButtonList[7] = this.toolTipButtonControl8;
			// The tooltip containers whose Content is replaced by CreateTextToolTip or
			// CreateOptionToolTip.
			_toolTipList[0] = this.toolTipControl1;
			_toolTipList[1] = this.toolTipControl2;
			_toolTipList[2] = this.toolTipControl3;
			_toolTipList[3] = this.toolTipControl4;
			_toolTipList[4] = this.toolTipControl5;
			_toolTipList[5] = this.toolTipControl6;
			_toolTipList[6] = this.toolTipControl7;
			_toolTipList[7] = this.toolTipControl8;
			// Popup directions follow a fixed pattern: slots 0, 1, 4 and 5 open to the right, and
			// slots 2, 3, 6 and 7 open to the left.
			_toolTipDisplayType[0] = App.ToolTipDisplayType.DISPLAY_RIGHT;
			_toolTipDisplayType[1] = App.ToolTipDisplayType.DISPLAY_RIGHT;
			_toolTipDisplayType[2] = App.ToolTipDisplayType.DISPLAY_LEFT;
			_toolTipDisplayType[3] = App.ToolTipDisplayType.DISPLAY_LEFT;
			_toolTipDisplayType[4] = App.ToolTipDisplayType.DISPLAY_RIGHT;
			_toolTipDisplayType[5] = App.ToolTipDisplayType.DISPLAY_RIGHT;
			_toolTipDisplayType[6] = App.ToolTipDisplayType.DISPLAY_LEFT;
			_toolTipDisplayType[7] = App.ToolTipDisplayType.DISPLAY_LEFT;
		}

		/// <summary>
		/// Fills the eight name labels used in TYPE_NAME mode.
		/// </summary>
		private void InitLabelList()
		{
			// Label N goes to index N-1, the same slot as cubeIconControlN.
			_labelList[0] = nameLabel1;
			_labelList[1] = nameLabel2;
			_labelList[2] = nameLabel3;
			_labelList[3] = nameLabel4;
			_labelList[4] = nameLabel5;
			_labelList[5] = nameLabel6;
			_labelList[6] = nameLabel7;
			_labelList[7] = nameLabel8;

			for (int i = 0; i < 8; i++)
			{
				// _nameBrush must already exist, which is why the constructor calls
				// InitializeColor first.
				_labelList[i].Foreground = _nameBrush;
			}
		}

		/// <summary>
		/// Each of the eight program-cube handlers records its slot in _clickIndex before the
		/// shared push logic runs. HideCubes, ExecuteProgram and ClickID all read that value.
		/// </summary>
		private void CubeIconButton1_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex = 0;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton2_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex =  1;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton3_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 2;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton4_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 3;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton5_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 4;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton6_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 5;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton7_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 6;
			CubeIconButtonPush(sender, e);
		}

		private void CubeIconButton8_Push(object sender, RoutedEventArgs e)
		{
			_clickIndex  = 7;
			CubeIconButtonPush(sender, e);
		}

		/// <summary>
		/// Raised either directly (animation off) or when the exit storyboard's final Y animation
		/// completes.
		/// </summary>
		public event EventHandler OnCloseIconButtonPush;

		/// <summary>
		/// Cube 10, previous page. With animation, the current cubes slide 2000 to the right while
		/// fading out, and OnPrevStoryboardCompleted fires at the end. Without animation the event
		/// fires immediately.
		/// </summary>
		private void CubeIconButton10_Push(object sender, RoutedEventArgs e)
		{
			if (App.IsEnableAnimation())
			{
				HideCubes(AnimationType.PREV_ANIMATION);
			}
			else
			{
				// The event is raised with this handler's sender and args.
				OnPrevStoryboardCompleted(sender, e);
			}
		}

		/// <summary>
		/// Cube 11, next page: the cubes slide 2000 to the left and fade out, then
		/// OnNextStoryboardCompleted fires.
		/// </summary>
		private void CubeIconButton11_Push(object sender, RoutedEventArgs e)
		{
			if (App.IsEnableAnimation())
			{
				HideCubes(AnimationType.NEXT_ANIMATION);
			}
			else
			{
				// Without animation, the next-page event fires immediately.
				OnNextStoryboardCompleted(sender, e);
			}
		}

		/// <summary>
		/// Cube 12: plays ExitAnimation, then raises the close event, or raises it at once when
		/// animation is off.
		/// </summary>
		private void CubeIconButton12_Push(object sender, RoutedEventArgs e)
		{
			if (App.IsEnableAnimation())
			{
				// Hides labels, tooltips and the page counter before the exit motion starts.
				HideControls();
				ExitAnimation();
			}
			else
			{
				OnCloseIconButtonPush(sender, e);
			}
		}

		/// <summary>
		/// Shared by the eight program cubes. Pushing an empty slot does nothing in either mode:
		/// HideCubes skips the animation for it, and ExecuteProgram returns early.
		/// </summary>
		private void CubeIconButtonPush(object sender, RoutedEventArgs e)
		{
			if (App.IsEnableAnimation())
			{
				// The hide storyboard calls ExecuteProgram on completion, so the launch event is
				// delayed until the fade finishes.
				HideCubes(AnimationType.HIDE_ANIMATION);
			}
			else
			{
				// Without animation the launch check happens immediately.
				ExecuteProgram(sender, e);
			}
		}

		/// <summary>
		/// Values passed to the constructor, ShowCubes and HideCubes. ShowCubes has no case for
		/// HIDE_ANIMATION or ALL_ANIMATION, and HideCubes has none for SHOW_ANIMATION or
		/// ALL_ANIMATION.
		/// </summary>
		public enum AnimationType
		{
			SHOW_ANIMATION,
			HIDE_ANIMATION,
			NEXT_ANIMATION,
			PREV_ANIMATION,
			ALL_ANIMATION,
		}

		/// <summary>
		/// Restores only the family of per-slot controls that SetToolTip used: tooltip containers
		/// for TEXT and OPTION, labels otherwise. The page counter is restored in both cases.
		/// </summary>
		private void ShowControls()
		{
			// ツールチップのタイプで処理を変える
			switch (_toolTipType)
			{
				case App.ToolTipType.TYPE_TEXT:
				case App.ToolTipType.TYPE_OPTION:
					for (int i = 0; i < 8; i++)
					{
						_toolTipList[i].Visibility = Visibility.Visible;
					}
					break;
				default:
					for (int i = 0; i < 8; i++)
					{
						_labelList[i].Visibility = Visibility.Visible;
					}
					break;
			}
			// The three page-counter labels are restored together.
			currentNumberlabel.Visibility = Visibility.Visible;
			slashLabel.Visibility = Visibility.Visible;
			maxNumberlabel.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Hides both labels and tooltip containers whatever the tooltip type, together with the
		/// page counter, so nothing overlaps the moving cubes.
		/// </summary>
		private void HideControls()
		{
			for (int i = 0; i < 8; i++)
			{
				_toolTipList[i].Visibility = Visibility.Hidden;
				_labelList[i].Visibility = Visibility.Hidden;
			}
			currentNumberlabel.Visibility = Visibility.Hidden;
			slashLabel.Visibility = Visibility.Hidden;
			maxNumberlabel.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Called by the push handlers; the parameter defaults to the launch hide.
		/// </summary>
		public void HideCubes(AnimationType type = AnimationType.HIDE_ANIMATION)
		{
			switch (type)
			{
				case AnimationType.HIDE_ANIMATION:
					// The hide-and-launch sequence runs only for a slot with program information.
					if (_programInfo[_clickIndex].IsInfoSetting())
					{
						HideControls();
						HideAnimation();
					}
					break;
				case AnimationType.NEXT_ANIMATION:
					HideControls();
					// Outgoing "next": cubes 1–8 move from their layout position to 2000 to the
					// left and fade to 0. Start 0 makes NextAnimation raise
					// OnNextStoryboardCompleted.
					NextAnimation(0, -2000, 1.0f, 0.0f);
					break;
				case AnimationType.PREV_ANIMATION:
					HideControls();
					// Outgoing "previous": the mirror case, moving to 2000 to the right.
					PrevAnimation(0, 2000, 1.0f, 0.0f);
					break;
			}
		}

		/// <summary>
		/// Over _iniTime (0.5 s), controlBase fades from 1 to 0 and grows to 1.5 times its size.
		/// The cubes fan out: X offsets are -150, -50, +50 and +150 by column, cubes 1–4 rise by
		/// 100, and cubes 9–12 drop by 100. For example, cube 4 at X 300 ends at 450. WPF
		/// animations hold their end value after finishing by default, so the page stays faded out.
		/// </summary>
		private void HideAnimation()
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(1, 0,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "controlBase");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			// ScaleX and ScaleY share the same start and end, so the zoom is uniform.
			// controlBaseScale has to be a named element in the XAML for the storyboard to resolve
			// it.
			DoubleAnimation animation2 =
				new DoubleAnimation(1, _scale,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation2, "controlBaseScale");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
			storyboard.Children.Add(animation2);

			DoubleAnimation animation3 =
				new DoubleAnimation(1, _scale,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation3, "controlBaseScale");
			Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
			storyboard.Children.Add(animation3);

			// 各キューブの移動アニメーション
			DoubleAnimation animation_cube1_X =
				new DoubleAnimation(_defaultX[0], _defaultX[0] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// "(Canvas.Left)" is the attached-property path syntax; the cube's Canvas position is
			// animated, not its RenderTransform.
			Storyboard.SetTargetName(animation_cube1_X, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube1_X);
			
			// Cubes 2, 6 and 10 move only 50 left, while cubes 1, 5 and 9 move 150, so the columns
			// spread apart.
			DoubleAnimation animation_cube2_X =
				new DoubleAnimation(_defaultX[1], _defaultX[1] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube2_X, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube2_X);

			// Cubes 3, 7 and 11 move 50 right.
			DoubleAnimation animation_cube3_X =
				new DoubleAnimation(_defaultX[2], _defaultX[2] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube3_X, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube3_X);

			// Cubes 4, 8 and 12 move 150 right.
			DoubleAnimation animation_cube4_X =
				new DoubleAnimation(_defaultX[3], _defaultX[3] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube4_X, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube4_X);

			DoubleAnimation animation_cube5_X =
				new DoubleAnimation(_defaultX[4], _defaultX[4] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube5_X, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation_cube5_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube5_X);

			DoubleAnimation animation_cube6_X =
				new DoubleAnimation(_defaultX[5], _defaultX[5] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube6_X, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation_cube6_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube6_X);

			DoubleAnimation animation_cube7_X =
				new DoubleAnimation(_defaultX[6], _defaultX[6] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube7_X, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation_cube7_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube7_X);

			DoubleAnimation animation_cube8_X =
				new DoubleAnimation(_defaultX[7], _defaultX[7] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube8_X, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation_cube8_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube8_X);

			DoubleAnimation animation_cube9_X =
				new DoubleAnimation(_defaultX[8], _defaultX[8] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube9_X, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube9_X);

			DoubleAnimation animation_cube10_X =
				new DoubleAnimation(_defaultX[9], _defaultX[9] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube10_X, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube10_X);

			DoubleAnimation animation_cube11_X =
				new DoubleAnimation(_defaultX[10], _defaultX[10] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube11_X, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube11_X);

			DoubleAnimation animation_cube12_X =
				new DoubleAnimation(_defaultX[11], _defaultX[11] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube12_X, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube12_X);

			// Only cubes 1–4 and 9–12 get a Y animation; cubes 5–8 move horizontally only.
			DoubleAnimation animation_cube1_Y =
				new DoubleAnimation(_defaultY[0], _defaultY[0] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube1_Y, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube1_Y);

			DoubleAnimation animation_cube2_Y =
				new DoubleAnimation(_defaultY[1], _defaultY[1] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube2_Y, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube2_Y);

			DoubleAnimation animation_cube3_Y =
				new DoubleAnimation(_defaultY[2], _defaultY[2] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube3_Y, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube3_Y);

			DoubleAnimation animation_cube4_Y =
				new DoubleAnimation(_defaultY[3], _defaultY[3] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube4_Y, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube4_Y);

			// Cubes 9–12 move downward by _disY1 (100), opposite to cubes 1–4.
			DoubleAnimation animation_cube9_Y =
				new DoubleAnimation(_defaultY[8], _defaultY[8] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube9_Y, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube9_Y);

			DoubleAnimation animation_cube10_Y =
				new DoubleAnimation(_defaultY[9], _defaultY[9] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube10_Y, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube10_Y);

			DoubleAnimation animation_cube11_Y =
				new DoubleAnimation(_defaultY[10], _defaultY[10] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube11_Y, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube11_Y);

			DoubleAnimation animation_cube12_Y =
				new DoubleAnimation(_defaultY[11], _defaultY[11] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube12_Y, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube12_Y);

			// (1)アニメーションが完了したときのハンドラを登録
			// (2)ストーリーボードを実行
			if (_isClose)
			{
				// Clears the flag and wires the exit handler to the last Y animation instead of
				// launching.
				_isClose = false;
				animation_cube12_Y.Completed += ExitApplication;
			}
			else
			{
				// ExecuteProgram runs on completion, using the _clickIndex recorded by the push
				// handler.
				storyboard.Completed += ExecuteProgram;
			}
			// Handlers run in subscription order, so the launch check runs before ShowControls
			// brings labels and tooltips back.
			storyboard.Completed += animation_Completed;
			// Target names are resolved by string, so renaming an element in XAML breaks the
			// storyboard at run time rather than at compile time.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// Fades controlBase between sOpacity and eOpacity and moves controlBaseTranslate.X from
		/// start to end over _slideTime (0.3 s). Unlike Next/PrevAnimation, it moves the whole
		/// page, including cubes 9–12.
		/// </summary>
		private void SlideAnimation(double start, double end, double sOpacity, double eOpacity)
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "controlBase");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			// This animates the translate transform rather than Canvas positions, so _defaultX is
			// not involved.
			DoubleAnimation animation2 =
				new DoubleAnimation(start, end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation2, "controlBaseTranslate");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("X"));
			storyboard.Children.Add(animation2);

			// (1)アニメーションが完了したときのハンドラを登録
			// (2)ストーリーボードを実行
			if (start == 0f)
			{
				// OnStoryboardCompleted is raised only when start is 0.
				storyboard.Completed += _storyboard_Completed;
			}
			// Labels, tooltips and the page counter are restored after every slide.
			storyboard.Completed += animation_Completed;
			// Starts the slide storyboard on controlBase.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// Raised when an incoming next or previous slide finishes (start not 0 in
		/// Next/PrevAnimation), and by SlideAnimation when its start is 0.
		/// </summary>
		public event EventHandler OnStoryboardCompleted;

		/// <summary>
		/// Forwards the storyboard's completion to OnStoryboardCompleted.
		/// </summary>
		private void _storyboard_Completed(object sender, EventArgs e)
		{
			// The storyboard clock's sender and args are passed on.
			OnStoryboardCompleted(sender, e);
		}

		/// <summary>
		/// Raised only for a program slot with information. ClickID then gives the tool's running
		/// number across pages.
		/// </summary>
		public event EventHandler OnExecuteIconButtonPush;

		/// <summary>
		/// Reached either from the hide storyboard's completion or directly from CubeIconButtonPush
		/// when animation is off.
		/// </summary>
		protected void ExecuteProgram(object sender, EventArgs e)
		{
			// 設定されているかどうかを調べる
			if (!_programInfo[_clickIndex].IsInfoSetting())
			{
				// Empty slots do not raise the event.
				return;
			}

			// The event is raised with the caller's sender and args.
			OnExecuteIconButtonPush(sender, e);
		}

		/// <summary>
		/// Shared completion handler that makes labels, tooltips and the page counter visible again
		/// after a storyboard.
		/// </summary>
		private void animation_Completed(object sender, EventArgs e)
		{
			ShowControls();
		}

		/// <summary>
		/// Reverse of HideAnimation. After _waitTime (1.0 s), over 0.5 s, controlBase fades from 0
		/// to 1 and shrinks from 1.5 to 1, while each cube moves from its fanned-out offset back to
		/// its layout position. For example, cube 4 at X 300 starts at 450, so the whole entry
		/// takes 1.5 s.
		/// </summary>
		private void ShowAnimation()
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(0, 1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Every child gets the same BeginTime, so they all start together after the wait.
			// Until then the property keeps its base value, which is the opacity 0 set in the
			// constructor.
			animation.BeginTime = TimeSpan.FromSeconds(_waitTime);
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "controlBase");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			// The page starts enlarged at 1.5 and settles to 1 while fading in.
			DoubleAnimation animation2 =
				new DoubleAnimation(_scale, 1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// Same one-second delay as the fade.
			animation2.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation2, "controlBaseScale");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
			storyboard.Children.Add(animation2);

			DoubleAnimation animation3 =
				new DoubleAnimation(_scale, 1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation3.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation3, "controlBaseScale");
			Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
			storyboard.Children.Add(animation3);

			// 各キューブの移動アニメーション
			DoubleAnimation animation_cube1_X =
				new DoubleAnimation(_defaultX[0] + _disX1 * (-1), _defaultX[0],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// The same one-second delay is applied to every cube animation.
			animation_cube1_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube1_X, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube1_X);

			DoubleAnimation animation_cube2_X =
				new DoubleAnimation(_defaultX[1] + _disX2 * (-1), _defaultX[1],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube2_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube2_X, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube2_X);

			DoubleAnimation animation_cube3_X =
				new DoubleAnimation(_defaultX[2] + _disX2, _defaultX[2],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube3_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube3_X, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube3_X);

			DoubleAnimation animation_cube4_X =
				new DoubleAnimation(_defaultX[3] + _disX1, _defaultX[3],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube4_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube4_X, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube4_X);

			DoubleAnimation animation_cube5_X =
				new DoubleAnimation(_defaultX[4] + _disX1 * (-1), _defaultX[4],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube5_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube5_X, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation_cube5_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube5_X);

			DoubleAnimation animation_cube6_X =
				new DoubleAnimation(_defaultX[5] + _disX2 * (-1), _defaultX[5],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube6_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube6_X, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation_cube6_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube6_X);

			DoubleAnimation animation_cube7_X =
				new DoubleAnimation(_defaultX[6] + _disX2, _defaultX[6],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube7_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube7_X, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation_cube7_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube7_X);

			DoubleAnimation animation_cube8_X =
				new DoubleAnimation(_defaultX[7] + _disX1, _defaultX[7],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube8_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube8_X, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation_cube8_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube8_X);

			DoubleAnimation animation_cube9_X =
				new DoubleAnimation(_defaultX[8] + _disX1 * (-1), _defaultX[8],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube9_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube9_X, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube9_X);

			DoubleAnimation animation_cube10_X =
				new DoubleAnimation(_defaultX[9] + _disX2 * (-1), _defaultX[9],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube10_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube10_X, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube10_X);

			DoubleAnimation animation_cube11_X =
				new DoubleAnimation(_defaultX[10] + _disX2, _defaultX[10],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube11_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube11_X, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube11_X);

			DoubleAnimation animation_cube12_X =
				new DoubleAnimation(_defaultX[11] + _disX1, _defaultX[11],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube12_X.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube12_X, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube12_X);

			// Cubes 1–4 start 100 above their layout position and move down into place.
			DoubleAnimation animation_cube1_Y =
				new DoubleAnimation(_defaultY[0] + _disY1 * (-1), _defaultY[0],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube1_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube1_Y, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube1_Y);

			DoubleAnimation animation_cube2_Y =
				new DoubleAnimation(_defaultY[1] + _disY1 * (-1), _defaultY[1],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube2_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube2_Y, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube2_Y);

			DoubleAnimation animation_cube3_Y =
				new DoubleAnimation(_defaultY[2] + _disY1 * (-1), _defaultY[2],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube3_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube3_Y, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube3_Y);

			DoubleAnimation animation_cube4_Y =
				new DoubleAnimation(_defaultY[3] + _disY1 * (-1), _defaultY[3],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube4_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube4_Y, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube4_Y);

			// Cubes 9–12 start 100 below and move up into place.
			DoubleAnimation animation_cube9_Y =
				new DoubleAnimation(_defaultY[8] + _disY1, _defaultY[8],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube9_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube9_Y, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube9_Y);

			DoubleAnimation animation_cube10_Y =
				new DoubleAnimation(_defaultY[9] + _disY1, _defaultY[9],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube10_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube10_Y, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube10_Y);

			DoubleAnimation animation_cube11_Y =
				new DoubleAnimation(_defaultY[10] + _disY1, _defaultY[10],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube11_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube11_Y, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube11_Y);

			DoubleAnimation animation_cube12_Y =
				new DoubleAnimation(_defaultY[11] + _disY1, _defaultY[11],
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			animation_cube12_Y.BeginTime = TimeSpan.FromSeconds(_waitTime);
			Storyboard.SetTargetName(animation_cube12_Y, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube12_Y);

			// 表示が完了したらShowControlを呼ぶように変更
			storyboard.Completed += animation_Completed;
			// ShowControls runs when the whole storyboard completes.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// Same fade, zoom and fan-out as HideAnimation. Completion is tied to cube 12's Y
		/// animation, which leads to ExitApplication and the close event, and ShowControls is not
		/// called afterwards.
		/// </summary>
		private void ExitAnimation()
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(1, 0,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "controlBase");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			// Uniform zoom from 1 to _scale, as in HideAnimation.
			DoubleAnimation animation2 =
				new DoubleAnimation(1, _scale,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation2, "controlBaseScale");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("ScaleX"));
			storyboard.Children.Add(animation2);

			DoubleAnimation animation3 =
				new DoubleAnimation(1, _scale,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation3, "controlBaseScale");
			Storyboard.SetTargetProperty(animation3, new PropertyPath("ScaleY"));
			storyboard.Children.Add(animation3);

			// 各キューブの移動アニメーション
			DoubleAnimation animation_cube1_X =
				new DoubleAnimation(_defaultX[0], _defaultX[0] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube1_X, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube1_X);

			DoubleAnimation animation_cube2_X =
				new DoubleAnimation(_defaultX[1], _defaultX[1] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube2_X, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube2_X);

			DoubleAnimation animation_cube3_X =
				new DoubleAnimation(_defaultX[2], _defaultX[2] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube3_X, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube3_X);

			DoubleAnimation animation_cube4_X =
				new DoubleAnimation(_defaultX[3], _defaultX[3] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube4_X, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube4_X);

			DoubleAnimation animation_cube5_X =
				new DoubleAnimation(_defaultX[4], _defaultX[4] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube5_X, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation_cube5_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube5_X);

			DoubleAnimation animation_cube6_X =
				new DoubleAnimation(_defaultX[5], _defaultX[5] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube6_X, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation_cube6_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube6_X);

			DoubleAnimation animation_cube7_X =
				new DoubleAnimation(_defaultX[6], _defaultX[6] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube7_X, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation_cube7_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube7_X);

			DoubleAnimation animation_cube8_X =
				new DoubleAnimation(_defaultX[7], _defaultX[7] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube8_X, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation_cube8_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube8_X);

			DoubleAnimation animation_cube9_X =
				new DoubleAnimation(_defaultX[8], _defaultX[8] + _disX1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube9_X, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube9_X);

			DoubleAnimation animation_cube10_X =
				new DoubleAnimation(_defaultX[9], _defaultX[9] + _disX2 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube10_X, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube10_X);

			DoubleAnimation animation_cube11_X =
				new DoubleAnimation(_defaultX[10], _defaultX[10] + _disX2,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube11_X, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube11_X);

			DoubleAnimation animation_cube12_X =
				new DoubleAnimation(_defaultX[11], _defaultX[11] + _disX1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube12_X, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube12_X);

			// Same vertical split as HideAnimation: cubes 1–4 rise by 100 and cubes 9–12 drop by
			// 100.
			DoubleAnimation animation_cube1_Y =
				new DoubleAnimation(_defaultY[0], _defaultY[0] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube1_Y, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube1_Y);

			DoubleAnimation animation_cube2_Y =
				new DoubleAnimation(_defaultY[1], _defaultY[1] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube2_Y, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube2_Y);

			DoubleAnimation animation_cube3_Y =
				new DoubleAnimation(_defaultY[2], _defaultY[2] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube3_Y, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube3_Y);

			DoubleAnimation animation_cube4_Y =
				new DoubleAnimation(_defaultY[3], _defaultY[3] + _disY1 * (-1),
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube4_Y, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube4_Y);

			DoubleAnimation animation_cube9_Y =
				new DoubleAnimation(_defaultY[8], _defaultY[8] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube9_Y, "cubeIconControl9");
			Storyboard.SetTargetProperty(animation_cube9_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube9_Y);

			DoubleAnimation animation_cube10_Y =
				new DoubleAnimation(_defaultY[9], _defaultY[9] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube10_Y, "cubeIconControl10");
			Storyboard.SetTargetProperty(animation_cube10_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube10_Y);

			DoubleAnimation animation_cube11_Y =
				new DoubleAnimation(_defaultY[10], _defaultY[10] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube11_Y, "cubeIconControl11");
			Storyboard.SetTargetProperty(animation_cube11_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube11_Y);

			DoubleAnimation animation_cube12_Y =
				new DoubleAnimation(_defaultY[11], _defaultY[11] + _disY1,
				  new Duration(TimeSpan.FromSeconds(_iniTime)));
			Storyboard.SetTargetName(animation_cube12_Y, "cubeIconControl12");
			Storyboard.SetTargetProperty(animation_cube12_Y, new PropertyPath("(Canvas.Top)"));
			storyboard.Children.Add(animation_cube12_Y);

			// (1)アニメーションが完了したときのハンドラを登録
			// (2)ストーリーボードを実行
			animation_cube12_Y.Completed += ExitApplication;
			// Every child shares the same duration and begin time, so cube 12's Y animation ends
			// together with the rest and the close event fires at the end of the motion.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// Bridges the exit animation's completion to OnCloseIconButtonPush.
		/// </summary>
		private void ExitApplication(object sender, EventArgs e)
		{
			// The sender and args of the completed animation are forwarded.
			OnCloseIconButtonPush(sender, e);
		}

		/// <summary>
		/// Raised after the outgoing "next" slide, or at once when animation is off.
		/// </summary>
		public event EventHandler OnNextStoryboardCompleted;

		/// <summary>
		/// Forwards the outgoing next slide's completion to OnNextStoryboardCompleted.
		/// </summary>
		private void _next_storyboard_Completed(object sender, EventArgs e)
		{
			// Raised with the storyboard's sender and args.
			OnNextStoryboardCompleted(sender, e);
		}

		/// <summary>
		/// Only cubes 1–8 fade and move; cubes 9–12 and controlBase are untouched. Each cube goes
		/// from its default X + start to its default X + end over 0.3 s. Outgoing calls pass (0,
		/// -2000), incoming calls pass (2000, 0).
		/// </summary>
		private void NextAnimation(double start, double end, double sOpacity, double eOpacity)
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "cubeIconControl1");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			// Each program cube fades individually between sOpacity and eOpacity.
			DoubleAnimation animation2 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation2, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation2);

			DoubleAnimation animation3 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation3, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation3, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation3);

			DoubleAnimation animation4 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation4, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation4, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation4);
			
			DoubleAnimation animation5 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation5, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation5, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation5);

			DoubleAnimation animation6 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation6, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation6, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation6);

			DoubleAnimation animation7 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation7, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation7, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation7);

			DoubleAnimation animation8 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation8, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation8, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation8);

			// 各キューブの移動アニメーション
			DoubleAnimation animation_cube1_X =
				new DoubleAnimation(_defaultX[0] + start, _defaultX[0] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube1_X, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube1_X);

			DoubleAnimation animation_cube2_X =
				new DoubleAnimation(_defaultX[1] + start, _defaultX[1] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube2_X, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube2_X);

			DoubleAnimation animation_cube3_X =
				new DoubleAnimation(_defaultX[2] + start, _defaultX[2] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube3_X, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube3_X);

			DoubleAnimation animation_cube4_X =
				new DoubleAnimation(_defaultX[3] + start, _defaultX[3] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube4_X, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube4_X);

			DoubleAnimation animation_cube5_X =
				new DoubleAnimation(_defaultX[4] + start, _defaultX[4] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube5_X, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation_cube5_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube5_X);

			DoubleAnimation animation_cube6_X =
				new DoubleAnimation(_defaultX[5] + start, _defaultX[5] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube6_X, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation_cube6_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube6_X);

			DoubleAnimation animation_cube7_X =
				new DoubleAnimation(_defaultX[6] + start, _defaultX[6] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube7_X, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation_cube7_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube7_X);

			DoubleAnimation animation_cube8_X =
				new DoubleAnimation(_defaultX[7] + start, _defaultX[7] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube8_X, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation_cube8_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube8_X);

			// (1)アニメーションが完了したときのハンドラを登録
			// (2)ストーリーボードを実行
			if (start == 0f)
			{
				// start == 0 marks the outgoing page, and the host is notified through
				// OnNextStoryboardCompleted.
				storyboard.Completed += _next_storyboard_Completed;
			}
			else
			{
				// Any other start marks an incoming page, which raises OnStoryboardCompleted.
				storyboard.Completed += _storyboard_Completed;
			}
			// Labels and the page counter reappear after either direction.
			storyboard.Completed += animation_Completed;
			// Started on controlBase, as in the other storyboards.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// Raised after the outgoing "previous" slide, or at once when animation is off.
		/// </summary>
		public event EventHandler OnPrevStoryboardCompleted;

		/// <summary>
		/// Forwards the outgoing previous slide's completion to OnPrevStoryboardCompleted.
		/// </summary>
		private void _prev_storyboard_Completed(object sender, EventArgs e)
		{
			// Raised with the storyboard's sender and args.
			OnPrevStoryboardCompleted(sender, e);
		}

		/// <summary>
		/// Same structure as NextAnimation; only the completion event differs. The callers pass
		/// mirrored offsets: (0, 2000) when leaving and (-2000, 0) when arriving.
		/// </summary>
		private void PrevAnimation(double start, double end, double sOpacity, double eOpacity)
		{
			// たいへんめんどくさいですが、こように
			// (1)Storyboardののインスタンス生成
			Storyboard storyboard = new Storyboard();
			// (2)DoubleAnimationのインスタンス生成と
			//    プロパティの設定
			DoubleAnimation animation =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			// (3)DoubleAnimationのTargetName属性で対象となる
			//    Objectの指定
			Storyboard.SetTargetName(animation, "cubeIconControl1");
			// (4)DoubleAnimationのTargetProperty属性で対象となる
			//    プロパティの指定
			Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
			// (5)StoryboardにDoubleAnimationを追加
			storyboard.Children.Add(animation);

			DoubleAnimation animation2 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation2, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation2, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation2);

			DoubleAnimation animation3 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation3, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation3, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation3);

			DoubleAnimation animation4 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation4, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation4, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation4);

			DoubleAnimation animation5 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation5, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation5, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation5);

			DoubleAnimation animation6 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation6, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation6, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation6);

			DoubleAnimation animation7 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation7, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation7, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation7);

			DoubleAnimation animation8 =
				new DoubleAnimation(sOpacity, eOpacity,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation8, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation8, new PropertyPath("Opacity"));
			storyboard.Children.Add(animation8);

			// 各キューブの移動アニメーション
			DoubleAnimation animation_cube1_X =
				new DoubleAnimation(_defaultX[0] + start, _defaultX[0] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube1_X, "cubeIconControl1");
			Storyboard.SetTargetProperty(animation_cube1_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube1_X);

			DoubleAnimation animation_cube2_X =
				new DoubleAnimation(_defaultX[1] + start, _defaultX[1] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube2_X, "cubeIconControl2");
			Storyboard.SetTargetProperty(animation_cube2_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube2_X);

			DoubleAnimation animation_cube3_X =
				new DoubleAnimation(_defaultX[2] + start, _defaultX[2] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube3_X, "cubeIconControl3");
			Storyboard.SetTargetProperty(animation_cube3_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube3_X);

			DoubleAnimation animation_cube4_X =
				new DoubleAnimation(_defaultX[3] + start, _defaultX[3] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube4_X, "cubeIconControl4");
			Storyboard.SetTargetProperty(animation_cube4_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube4_X);

			DoubleAnimation animation_cube5_X =
				new DoubleAnimation(_defaultX[4] + start, _defaultX[4] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube5_X, "cubeIconControl5");
			Storyboard.SetTargetProperty(animation_cube5_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube5_X);

			DoubleAnimation animation_cube6_X =
				new DoubleAnimation(_defaultX[5] + start, _defaultX[5] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube6_X, "cubeIconControl6");
			Storyboard.SetTargetProperty(animation_cube6_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube6_X);

			DoubleAnimation animation_cube7_X =
				new DoubleAnimation(_defaultX[6] + start, _defaultX[6] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube7_X, "cubeIconControl7");
			Storyboard.SetTargetProperty(animation_cube7_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube7_X);

			DoubleAnimation animation_cube8_X =
				new DoubleAnimation(_defaultX[7] + start, _defaultX[7] + end,
				  new Duration(TimeSpan.FromSeconds(_slideTime)));
			Storyboard.SetTargetName(animation_cube8_X, "cubeIconControl8");
			Storyboard.SetTargetProperty(animation_cube8_X, new PropertyPath("(Canvas.Left)"));
			storyboard.Children.Add(animation_cube8_X);

			// (1)アニメーションが完了したときのハンドラを登録
			// (2)ストーリーボードを実行
			if (start == 0f)
			{
				// Outgoing previous-page slide.
				storyboard.Completed += _prev_storyboard_Completed;
			}
			else
			{
				// Incoming page slide.
				storyboard.Completed += _storyboard_Completed;
			}
			// Restores labels and the page counter after either direction.
			storyboard.Completed += animation_Completed;
			// Started on controlBase, as in the other storyboards.
			controlBase.BeginStoryboard(storyboard);
		}

		/// <summary>
		/// ツールチップボタンにフォーカスがあたったときにツールチップを表示する
		/// </summary>
		/// <param name="index">ツールチップのインデックス</param>
		private void ShowToolTip(int index)
		{
			// ツールチップのタイプで処理を変える
			switch (_toolTipType)
			{
				// The cast matches the control type that SetToolTip built for this tooltip type,
				// so it relies on _toolTipType staying unchanged after SetData. TYPE_NAME falls
				// through and does nothing.
				case App.ToolTipType.TYPE_OPTION:
					((OptionToolTipControl)_toolTipList[index].Content).ShowToolTip();
					break;
				// Text mode: shows the multi-line TextToolTipControl.
				case App.ToolTipType.TYPE_TEXT:
					((TextToolTipControl)_toolTipList[index].Content).ShowToolTip();
					break;
			}
		}
		/// <summary>
		/// ツールチップボタンにフォーカスが外れたときにツールチップを閉じる
		/// </summary>
		/// <param name="index">ツールチップのインデックス</param>
		private void HideToolTip(int index)
		{
			// ツールチップのタイプで処理を変える
			switch (_toolTipType)
			{
				// Mirror of ShowToolTip: closes the popup of the control type built for this mode.
				case App.ToolTipType.TYPE_OPTION:
					((OptionToolTipControl)_toolTipList[index].Content).HideToolTip();
					break;
				// Text mode: closes the TextToolTipControl popup.
				case App.ToolTipType.TYPE_TEXT:
					((TextToolTipControl)_toolTipList[index].Content).HideToolTip();
					break;
			}
		}

		/// <summary>
		/// Tooltip button N passes slot N-1. Gaining keyboard focus opens its popup and losing
		/// focus closes it.
		/// </summary>
		private void ToolTipButton1_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(0);
		}

		/// <summary>
		/// Closes the first slot's popup when its button loses focus.
		/// </summary>
		private void ToolTipButton1_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(0);
		}

		/// <summary>
		/// The same pairing continues for slots 1 to 7.
		/// </summary>
		private void ToolTipButton2_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(1);
		}

		private void ToolTipButton2_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(1);
		}
		private void ToolTipButton3_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(2);
		}

		private void ToolTipButton3_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(2);
		}

		private void ToolTipButton4_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(3);
		}

		private void ToolTipButton4_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(3);
		}
		private void ToolTipButton5_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(4);
		}

		private void ToolTipButton5_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(4);
		}

		private void ToolTipButton6_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(5);
		}

		private void ToolTipButton6_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(5);
		}
		private void ToolTipButton7_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(6);
		}

		private void ToolTipButton7_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(6);
		}

		private void ToolTipButton8_KeyboardFocused(object sender, RoutedEventArgs e)
		{
			ShowToolTip(7);
		}

		private void ToolTipButton8_KeyboardUnfocused(object sender, RoutedEventArgs e)
		{
			HideToolTip(7);
		}

		/// <summary>
		/// クリックされたキューブの、全ページを通した通し番号(1始まり)を取得する
		/// </summary>
		public int ClickID { get { return ((_clickIndex + 1) + (_currentPageNumber - 1) * 8); } }
	}
}
