/*
 * A tooltip that shows a sequence of inline text runs in one of two rectangle and text pairs
 * defined in the XAML, one on the left and one on the right. The constructor picks the pair from
 * the display type, colours it from the common INI section, then adds the inlines to the chosen
 * text block. ShowToolTip sizes the rectangle from the text's measured size before making both
 * elements visible. HideToolTip collapses them.
 */
using LaunChanger.Properties;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Linq;

namespace LaunChanger
{
    public partial class TextToolTipControl : UserControl
    {
        /// <summary>
        /// The pair chosen at construction. Every later method works on these two fields only, and
        /// the other pair is left untouched.
        /// </summary>
        private Rectangle _rectangle = null;

        private TextBlock _textBlock = null;

        public TextToolTipControl(Inline[] textInline,App.ToolTipDisplayType displayType)
        {
            InitializeComponent();
            switch (displayType)
            {
                case App.ToolTipDisplayType.DISPLAY_LEFT:
                    this._rectangle = infoLeftRectangle;
                    this._textBlock = infoLeftText;
                    break;
                case App.ToolTipDisplayType.DISPLAY_RIGHT:
                    this._rectangle = infoRightRectangle;
                    this._textBlock = infoRightText;
                    break;
                // Any value other than DISPLAY_LEFT falls back to the right-hand pair.
                default:
                    this._rectangle = infoRightRectangle;
                    this._textBlock = infoRightText;
                    break;
            }
            // Must come after the pair is chosen, because InitializeColor dereferences both
            // fields.
            InitializeColor();
            if (textInline != null)
            {
                for (int n = 0; n < textInline.Count(); n++)
                {
                    _textBlock.Inlines.Add(textInline[n]);
                }
            }
            else
            {
                // With no text, the pair is made fully transparent, so a later ShowToolTip still
                // shows nothing.
                _rectangle.Opacity = 0;
                _textBlock.Opacity = 0;
            }
        }

        /// <summary>
        /// Re-reads the fill, stroke and text colours from the INI file each time it is called.
        /// </summary>
        public void InitializeColor()
        {
            _rectangle.Fill = new SolidColorBrush(App.GetNormalColor(
                IniFileResource.INI_SECTION_COMMON,
                ColorResource.INI_KEY_TOOLTIP_POP_FILL));
            _rectangle.Stroke = new SolidColorBrush(App.GetNormalColor(
                IniFileResource.INI_SECTION_COMMON,
                ColorResource.INI_KEY_TOOLTIP_POP_STROKE));
            _textBlock.Foreground = new SolidColorBrush(App.GetNormalColor(
                IniFileResource.INI_SECTION_COMMON,
                ColorResource.INI_KEY_TOOLTIP_POP_TEXT));
        }

        private void SetSize()
        {
            // Adds 30 to each measured dimension of the text. For example, text 120×20 gives a
            // rectangle of 150×50. ActualWidth and ActualHeight stay 0 until layout has run.
            this._rectangle.Width = this._textBlock.ActualWidth + 30;
            this._rectangle.Height = this._textBlock.ActualHeight + 30;
        }

        public void ShowToolTip()
        {
            SetSize();
            this._rectangle.Visibility = System.Windows.Visibility.Visible;
            this._textBlock.Visibility = System.Windows.Visibility.Visible;
        }

        public void HideToolTip()
        {
            this._rectangle.Visibility = System.Windows.Visibility.Collapsed;
            this._textBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
