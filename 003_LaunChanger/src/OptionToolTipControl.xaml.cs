/*
 * Builds a two-column popup, item text beside value text on a filled and outlined rectangle, using
 * either the left or the right set of elements defined in the XAML. The constructor picks one set,
 * colours it from the common ini section and fills it with the given inlines. ShowToolTip then
 * sizes and positions the columns from their measured widths and makes them visible, and
 * HideToolTip hides them again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// OptionToolTipControl.xaml の相互作用ロジック
    /// </summary>
	public partial class OptionToolTipControl : UserControl
	{
        /// <summary>
        /// Chooses which element set is used; SetSize also branches on it, treating any value other
        /// than DISPLAY_RIGHT as the left layout.
        /// </summary>
        private App.ToolTipDisplayType	_displayType = App.ToolTipDisplayType.DISPLAY_RIGHT;
        /// <summary>
        /// These three fields point at one of the two XAML element sets once the constructor has
        /// run, and every other method works only through them.
        /// </summary>
        private Rectangle				_rectangle;
        private TextBlock				_itemBlock;
        private TextBlock				_valueBlock;
        
        //==========================================================================
        //
        //		Constructors
        //
        //==========================================================================

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OptionToolTipControl(Inline[] itemInline, Inline[] valueInline, App.ToolTipDisplayType displayType)
		{
            this._displayType = displayType;
			//初期化
			InitializeComponent();

			//通知状態に応じて、ポップアップさせる部分を決める
			switch (this._displayType)
			{
				case App.ToolTipDisplayType.DISPLAY_LEFT:
					this._rectangle	= optionLeftRectangle;
					this._itemBlock	= optionItemLeftText;
					this._valueBlock= optionValueLeftText;
					break;
				case App.ToolTipDisplayType.DISPLAY_RIGHT:
					this._rectangle	= optionRightRectangle;
					this._itemBlock	= optionItemRightText;
					this._valueBlock= optionValueRightText;
					break;
				// Any other display type falls back to the right-hand elements.
				default:
					this._rectangle	= optionRightRectangle;
					this._itemBlock	= optionItemRightText;
					this._valueBlock= optionValueRightText;
					break;
			}

			//デフォルト色を読み込む
			this.InitializeColor();

			//ポップアップの部分の表示
			if (itemInline != null)
			{
				//ポップアップの文字を表示
				for (int i = 0; i < itemInline.Count(); i++)
				{
					// Both arrays are walked with the item array's count, so valueInline must hold
					// at least as many entries; each pair is appended to the item and value
					// columns in step.
					this._itemBlock.Inlines.Add(itemInline[i]);
					this._valueBlock.Inlines.Add(valueInline[i]);
				}
			}
			else
			{
				//非表示
				this._rectangle.Opacity	= 0;
				// Opacity 0 leaves the elements in layout and still lets ShowToolTip set them
				// Visible, yet nothing can be seen.
				this._itemBlock.Opacity	= 0;
				this._valueBlock.Opacity= 0;
			}
		}

		/// <summary>
		/// ツールチップの色を取得・設定します。
		/// </summary>
        public void InitializeColor()
		{
            //背景
            this._rectangle.Fill = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_FILL));
            //枠線
            this._rectangle.Stroke = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_STROKE));
            //文字
            this._itemBlock.Foreground	=  new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_TEXT));
			this._valueBlock.Foreground = new SolidColorBrush(App.GetNormalColor(IniFileResource.INI_SECTION_COMMON, ColorResource.INI_KEY_TOOLTIP_POP_TEXT));
		}

		/// <summary>
		/// サイズを設定する
		/// </summary>
        private void SetSize()
        {
            //本当のActualWidthを取得するために右の方はここで取得する
            if (this._displayType == App.ToolTipDisplayType.DISPLAY_RIGHT)
            {
                // ActualWidth is only known after layout, which is why this runs when showing
                // rather than in the constructor; the value column starts 20 units past the item
                // column's right edge.
                Canvas.SetLeft(this._valueBlock, Canvas.GetLeft(this._itemBlock) + this._itemBlock.ActualWidth + 20);
            }
            else
            {
                // Here positions are measured from the canvas's right side, so the item column is
                // placed 20 units to the left of the value column.
                Canvas.SetRight(this._itemBlock, Canvas.GetRight(this._valueBlock) + this._valueBlock.ActualWidth + 20);
            }

            //背景サイズ
            this._rectangle.Width = this._itemBlock.ActualWidth + this._valueBlock.ActualWidth + 50;
            // With the 20-unit gap, the +50 width leaves 30 units of padding; e.g. columns 100 and
            // 60 wide give a 210-wide rectangle, and an item column 16 high gives a height of 46.
            this._rectangle.Height = this._itemBlock.ActualHeight + 30;
        }

		/// <summary>
		/// ポップアップを表示
		/// </summary>
		public void ShowToolTip()
		{
            //サイズを設定
            this.SetSize();
            
			// SetSize must run first because the rectangle size comes from the columns' current
			// measured sizes.
			this._rectangle.Visibility = Visibility.Visible;
            this._itemBlock.Visibility = Visibility.Visible;
			this._valueBlock.Visibility= Visibility.Visible;

		}

		/// <summary>
		/// ポップアップ非表示
		/// </summary>
		public void HideToolTip()
		{
			this._rectangle.Visibility = Visibility.Hidden;
			this._itemBlock.Visibility = Visibility.Hidden;
			this._valueBlock.Visibility= Visibility.Hidden;
		}
	}
}
