/*
 * Base class for the preview's logical controls. It turns a control's property list into
 * placement, colors, corner radius, border, alignment and text, then paints the background
 * followed by the foreground. The constructor takes its bounds from the Placement property.
 * Initialize then replaces them with design bounds, builds the property strategies through a
 * factory and, when given a designer control, fetches the translated text. Painting reads the
 * values those strategies produce, so the strategies must be created before the first paint. The
 * rich-client kind of the control decides whether rounded corners, gradients and transparency
 * apply.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.support;
using com.torrimex.util;
using Controls.com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    public class PreviewLogicalControl : global::Controls.com.torrimex.PlacementDrivenLogicalControl, IPreviewControl
    {
        protected ControlData controlData;
        protected MagicPropList propList;
        protected MobilePreviewBackgroundColorStrategyBase backgroundColorStrategy;
        protected MobilePreviewForegroundColorStrategyBase foregroundColorStrategy;
        protected IMobilePreviewCornerRadiusStrategy cornerRadiusStrategy;
        protected IMobilePreviewBorderStrategy borderStrategy;
        protected PreviewControlStrategyFactory controlStrategyFactory;
		/// <summary>
		/// Shared by all instances. It is used only when GetFontItem finds no font item.
		/// </summary>
		protected static Font defaultFont = new Font("Microsoft Sans Serif", 8);

		protected Color backGroundColor;

        protected Color foreGroundColor;

        /// <summary>
        /// The corner radius and the border fields keep their default values (zero or empty) until
        /// CreatePropertiesStrategies fills them.
        /// </summary>
        private ulong cornerRadius;
        private Color borderColor;
        private ulong borderWidth;
        private bool shouldDrawBorder;
        private Type controlTypeForColorStrategy;
        /// <summary>
        /// Holds the translated text set by SetPreviewControlProperties. PaintForeground draws this
        /// value, not ControlText.
        /// </summary>
        protected string text { get; set; }
        protected bool Multiline { get; set; }
        protected bool WordWrap { get; set; }
        protected bool RightToLeft { get; set; }
        protected ContentAlignment Alignment { get; set; }
        protected GradientStyle GradientStyle { get; set; }
        protected long GradientColor { get; set; }
        protected int FontOrientation { get; set; }

        global::Controls.com.torrimex.PlacementData IPreviewControl.PlacementData
        {
            get { return PlacementData; }
            set { PlacementData = value; }
        }
        global::Controls.com.torrimex.ICoordinator IPreviewControl.Coordinator
        {
            get { return Coordinator; }
            set { Coordinator = value; }
        }

        public virtual bool SupportOpacity => true;
		public virtual Type ControlTypeForColorStrategy => controlTypeForColorStrategy;
		/// <summary>
		/// A border counts only when the strategy asks for one and its width is not zero.
		/// </summary>
		private bool ShouldDrawBorder => shouldDrawBorder && borderWidth != 0;
		protected Color BorderColor => borderColor;
		public ulong BorderWidth => borderWidth;

        public ulong CornerRadius
        {
            get
            {
                // Only control kinds painted as rounded rectangles report the stored radius. Every
                // other kind reports 0, whatever the strategy gave.
                if (ShouldPaintRoundedRectangle())
                    return cornerRadius;
                return 0;
            }
        }

        protected virtual string ControlText
        {
            get
            {
                // Returns an empty string, never null, when Text is not in the model or has no
                // value.
                if (propList.IsPropertyExistsInModel(PropType.Text) && propList.Text != null)
                    return propList.Text;
                return string.Empty;
            }
        }

        protected virtual ControlStyle Style => propList.Style3d;

        internal virtual Color BackGroundColor => backGroundColor;

        internal virtual Color ForeGroundColor => foreGroundColor;

        protected virtual Font Font
        {
            get
            {
				// The default font is reached only when the font table is empty. Otherwise
				// GetFontItem returns at least the first item.
				if (GetFontItem() != null)
					return GetFontItem().ToFont();
				return defaultFont;
			}
        }

        /// <summary>
        /// When controlData is null, propList stays null and the placement gets an empty rectangle.
        /// </summary>
        public PreviewLogicalControl(ControlData controlData)
        {
            this.controlData = controlData;

            if (controlData != null)
            {
                propList = controlData.PropList;
            }

            // Starts as NONE. Subclasses such as the label overwrite it after this constructor
            // returns.
            GradientStyle = GradientStyle.NONE;
            if (controlData != null && propList.IsPropertyExistsInModel(PropType.GradientColor))
                GradientColor = propList.GradientColor;

            Rectangle bounds = Rectangle.Empty;
            if (controlData != null && propList.IsPropertyExistsInModel(PropType.Placement) && propList.Placement != null)
            {
				// Placement X, Y, DX and DY become left, top, width and height.
				bounds = new Rectangle(propList.Placement.X, propList.Placement.Y, propList.Placement.DX, propList.Placement.DY);
			}
			PlacementData = new global::Controls.com.torrimex.PlacementData(bounds);
			// Records the runtime subclass type, so color strategies are chosen per subclass
			// unless ControlTypeForColorStrategy is overridden.
			controlTypeForColorStrategy = GetType();
		}

        protected FontItem GetFontItem()
        {
			// The font index is one-based. With three items, index 3 selects Items[2]. Index 0, a
			// negative index, or an index above the count falls back to Items[0], or to null when
			// the table is empty.
			long fontIndex = propList.Font;
			FontItem fontItem = ApplicationFontTable.Instance.FontSelectionManager.Items.Count > 0 ? (FontItem) ApplicationFontTable.Instance.FontSelectionManager.Items[0] : null;
			if (fontIndex > 0 && fontIndex <= ApplicationFontTable.Instance.FontSelectionManager.Items.Count)
				fontItem = (FontItem) ApplicationFontTable.Instance.FontSelectionManager.Items[(int) fontIndex - 1];
			return fontItem;
		}

		/// <summary>
		/// The starting alignment is TopLeft when the platform supports vertical alignment and
		/// MiddleLeft otherwise. The model's vertical alignment is merged in only when it is
		/// supported. The horizontal alignment is merged in whenever the model has one.
		/// </summary>
		public virtual void SetAlignment(bool platformSupportsVerticalAlignment)
        {
            if (platformSupportsVerticalAlignment)
                Alignment = ContentAlignment.TopLeft;
            else
                Alignment = ContentAlignment.MiddleLeft;

			if (platformSupportsVerticalAlignment && propList.IsPropertyExistsInModel(PropType.VerticalAlignment))
				Alignment = ControlUtils.GetContentAligmentForSetVerAligment(Alignment, propList.VerticalAlignment);
			if (propList.IsPropertyExistsInModel(PropType.HorizontalAlignment))
				Alignment = ControlUtils.GetContentAligmentForSetHorAligment(Alignment, propList.HorizontalAlignment);
		}

        /// <summary>
        /// Uses the control's own colors and passes keepColor as true, so a gradient can apply.
        /// </summary>
        public void DoPaint(Graphics graphics)
		{
			DoPaint(graphics, BackGroundColor, ForeGroundColor, true);
		}

        public virtual void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
        {
            Rectangle rect = getRectangle();
            // Nothing is painted when the control is hidden or the rectangle has a negative width
            // or height. A zero size still passes.
            if (Visible && IsValidRectangle(rect))
            {
                PaintBackground(graphics, rect, backgroundColor, foregroundColor, keepColor);
                PaintForeground(graphics, rect, foregroundColor);
            }
        }

        internal virtual void PaintBackground(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, bool keepColor)
        {
            if (ShouldPaintRoundedRectangle())
            {
                if (ShouldDrawBorder)
                {
                    // Shrinks the rectangle by half the border width on every side. For example, a
                    // border width of 4 gives Inflate(-2, -2), which makes the width and height 4
                    // pixels smaller. The fill and the border are then drawn on this smaller
                    // rectangle.
                    int inflate = 0 - (int) borderWidth / 2;
                    rect.Inflate(inflate, inflate); 
				}
                
                // A gradient is used only when all three hold: the control kind supports
                // gradients, the style is one of the four gradient styles, and keepColor is true.
                // Otherwise a plain rounded fill is drawn in bgColor.
                if (SupportsGradient() && ShouldApplyGradientColor() && keepColor)
                {
                    ControlRenderer.PaintBackGroundGradient(graphics, rect, bgColor, fgColor, Style, false, ColorUtils.GetGradientColor(GradientColor), GradientStyle, true, CornerRadius);
                }
                else
                {
                    ControlRenderer.PaintRoundedRectangleBackGround(graphics, rect, bgColor, CornerRadius);
				}

                if (ShouldDrawBorder)
				{
					ControlRenderer.DrawRoundedRectangle(graphics, rect, BorderColor, BorderWidth, CornerRadius);
				}
			}
			else
			{
				// Square path: it uses the same gradient test, and no border is drawn here.
				if (SupportsGradient() && ShouldApplyGradientColor() && keepColor)
				{
					ControlRenderer.FillRectAccordingToGradientStyle(graphics, rect, bgColor, fgColor, Style, false, ColorUtils.GetGradientColor(GradientColor), GradientStyle, BorderType.PL_BORDER_FLAT);
				}
				else
				{
					ControlRenderer.PaintBackGround(graphics, rect, bgColor);
				}
			}
		}

        /// <summary>
        /// Only these four styles count as gradients. NONE and any other value lead to a plain
        /// fill.
        /// </summary>
        protected bool ShouldApplyGradientColor()
        {
            return GradientStyle == GradientStyle.HORIZONTAL || GradientStyle == GradientStyle.VERTICAL ||
                   GradientStyle == GradientStyle.HORIZONTAL_REFLECTION || GradientStyle == GradientStyle.FROM_BOTTOM_RIGHT;
        }

        /// <summary>
        /// The text stays empty until SetPreviewControlProperties has run, so before that only the
        /// background is painted.
        /// </summary>
        internal virtual void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
        {
            if (!string.IsNullOrEmpty(text))
                PrintText(graphics, rect, fgColor, text);
        }

        internal virtual void PrintText(Graphics graphics, Rectangle rect, Color fgColor, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // A font description is built from the Font property on every call, so a change to
                // the font table shows up on the next paint.
                FontDescription fontDescritpion = new FontDescription(Font);
                ControlRenderer.PrintText(graphics, rect, fgColor, fontDescritpion, text, Multiline, Alignment,  true, WordWrap, true, false, RightToLeft, false, FontOrientation, true, false);
			}
		}

        public virtual void Initialize(Control designerControl, global::Controls.com.torrimex.ICoordinator coordinator)
        {
            Coordinator = coordinator;

			var form = controlData.ParentForm;
			Visible = true;

			// The design bounds replace the position and size that the constructor took from
			// Placement.
			var bounds = CoordinateUtils.GetDesignBounds(form, controlData);
			X = bounds.X;
			Y = bounds.Y;
			Width = bounds.Width;
			Height = bounds.Height;

            // The strategies must exist before SetPreviewControlProperties, because subclasses
            // such as the edit control use the factory inside it.
            CreatePropertiesStrategies();

            // Without a designer control, the text is never fetched and the base foreground stays
            // empty.
            if (designerControl != null)
                SetPreviewControlProperties(designerControl);
		}

        protected void CreatePropertiesStrategies()
        {
            // The factory receives the property list and whether the current gradient style is a
            // gradient.
            controlStrategyFactory = CreateControlStrategyFactory();

            backgroundColorStrategy =
                controlStrategyFactory.CreateBackgroundColorStrategy(ControlTypeForColorStrategy,
                    SupportsTransparency(), SupportOpacity);
            foregroundColorStrategy =
                controlStrategyFactory.CreateForegroundColorStrategy(ControlTypeForColorStrategy);
            cornerRadiusStrategy = controlStrategyFactory.CreateCornerRadiusStrategy(this);
            borderStrategy = controlStrategyFactory.CreateBorderStrategy(this, controlData);

            // Any strategy may be null, and then the matching field keeps its default value.
            if (backgroundColorStrategy != null)
                backGroundColor = backgroundColorStrategy.BackgroundColor;
            if (foregroundColorStrategy != null)
                foreGroundColor = foregroundColorStrategy.ForegroundColor;
            if (cornerRadiusStrategy != null)
                cornerRadius = cornerRadiusStrategy.CornerRadius;

            if (borderStrategy != null)
                shouldDrawBorder = borderStrategy.ShouldDrawBorder;

            // The border color and width are read only when a border is requested. Otherwise they
            // keep their current values, and ShouldDrawBorder stays false.
            if(shouldDrawBorder)
            {
                borderColor = borderStrategy.BorderColor;
                borderWidth = borderStrategy.MobileBorderWidth;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can return a different factory.
        /// </summary>
        protected virtual PreviewControlStrategyFactory CreateControlStrategyFactory()
        {
            return new PreviewControlStrategyFactory(propList, ShouldApplyGradientColor());
        }

        /// <summary>
        /// Buttons qualify only when their style is not the text-button style. Labels, edits,
        /// subforms, groups and combo boxes always qualify.
        /// </summary>
        public bool ShouldPaintRoundedRectangle()
        {
			if (propList.IsRichClientButton() && propList.ButtonStyle != CtrlButtonTypeGui.CTR_BUTTON_TYPE_GUI_TEXT ||
			    propList.IsRichClientLabel() ||
			    propList.IsRichClientEdit() ||
			    propList.IsRichClientSubform() ||
			    propList.IsRichClientGroup() ||
			    propList.IsRichClientComboBox())
				return true;

			return false;
		}

		/// <summary>
		/// A label supports gradients only when the previewed platform is web.
		/// </summary>
		private bool SupportsGradient()
		{
            if(
                propList.IsRichClientButton() ||
                propList.IsRichClientGroup() || 
                (propList.IsRichClientLabel() && PreviewForm.PreviewForm.Platform == OSType.CLIENT_OS_WEB) ||
                propList.IsRichClientTab() ||
                propList.IsRichClientForm())
                return true;
			return false;
		}

		/// <summary>
		/// Tab controls are the only kind that report no transparency support.
		/// </summary>
		public bool SupportsTransparency()
		{
			bool transparencySupport = true;
			if (propList.IsRichClientTab())
			{
				transparencySupport = false;
			}

			return transparencySupport;
		}

        internal bool IsPushButtonControl()
        {
            return propList.IsRichClientButton();
        }

        internal bool IsComboControl()
        {
            return propList.IsRichClientComboBox();
        }

        /// <summary>
        /// Only a negative width or height is rejected, so an empty rectangle still counts as
        /// valid.
        /// </summary>
        protected bool IsValidRectangle(Rectangle rect)
        {
            bool isValid = true;

            if (rect.Width < 0 || rect.Height < 0)
            {
                isValid = false;
            }
            return isValid; 
        }

        /// <summary>
        /// Keeps the size but moves the origin to 0,0.
        /// </summary>
        protected Rectangle GetClientRectangle(Rectangle rect)
        {
            return new Rectangle(0, 0, rect.Width, rect.Height);
        }

        /// <summary>
        /// Translates ControlText into the current language and stores it in the text property that
        /// PaintForeground uses.
        /// </summary>
        public virtual void SetPreviewControlProperties(System.Windows.Forms.Control control)
		{
			text = StudioEnvironment.TranslateStringWithLanguage(ControlText);
        }

        /// <summary>
        /// Converts the position from parent-container coordinates to form coordinates. The size
        /// does not change.
        /// </summary>
        public virtual void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer)
		{
			var newLocation = CoordinateUtils.ConvertToFormBasedCoordinate(new Point(X, Y), parentContainer);
			X = newLocation.X;
			Y = newLocation.Y;
        }

        /// <summary>
        /// Returns the control's current rectangle, the same one DoPaint uses.
        /// </summary>
        public Rectangle GetBounds()
        {
            return getRectangle();
        }
    }
}
