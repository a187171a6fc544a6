/*
 * Base view model for form designer controls; it works out which properties, once changed, alter a
 * control's appearance. A fixed table lists the candidates. AffectAppearance keeps a candidate
 * only when the control's model has the property and the property sheet shows it.
 * PropertiesAffectingGUI applies that filter to the whole table, in table order. AffectAppearance
 * is virtual, so subclasses can widen or narrow the set.
 */
using TorriMex.Studio.DataElement;
using System.Collections.Generic;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner
{
	public abstract class ControlBasePropertiesViewModel : PropertiesViewModel
	{
		/// <summary>
		/// Shared by every instance. Both the list builder and AffectAppearance consult it, so a
		/// type added here becomes a candidate everywhere.
		/// </summary>
		static PropType[] propertiesAffectingGUI = { PropType.Width, PropType.Style3d, PropType.Height, PropType.Top, PropType.Left,PropType.Hebrew, PropType.Border, PropType.BorderStyle,
						PropType.Text, PropType.Model, PropType.ColumnTitle, PropType.TitleHeight, PropType.Label, PropType.Data, PropType.Format, PropType.DisplayList,PropType.DefaultButton,
						PropType.CheckboxMainStyle, PropType.HorizontalAlignment, PropType.VerticalAlignment, PropType.TabControlSide, PropType.TabControlTabsWidth,
						PropType.PrgtskNum, PropType.SubformType, PropType.Multiline, PropType.Color, PropType.GradientStyle,PropType.GradientColor, PropType.Font, PropType.Password, PropType.ShowButtons, PropType.ShowLines, PropType.LinesAtRoot,
						PropType.ButtonStyle, PropType.ScrollBar, PropType.ColumnDivider, PropType.LineDivider, PropType.RowHeight, PropType.SetColorBy, PropType.AlternatingBgColor, 
						PropType.ImageFilename, PropType.ExpandedImageidx, PropType.CollapsedImageidx, PropType.ImageListIndexes,
						PropType.ImageStyle, PropType.Wallpaper, PropType.WallpaperStyle, PropType.Minbox, PropType.Maxbox, PropType.RadioButtonAppearance, PropType.ChoiceColumns, 
						PropType.TitleBar, PropType.WindowType, PropType.Name, PropType.FormName, PropType.SystemMenu, PropType.ShowGrid, PropType.GridX, PropType.GridY, PropType.LineWidth, PropType.LineWidthTemp, 
						PropType.LineStyle, PropType.DotnetObject, PropType.ObjectProperties, PropType.TabOrder, PropType.FrameVertical, PropType.TitleColor, PropType.TopBorderMargin, PropType.DividerColor, PropType.HotTrackColor, 
						PropType.BottomPositionInterval, PropType.TitlePadding, PropType.StaticType,PropType.SelectedTabColor, PropType.ShowLastDivider, PropType.ShowEllipisis, 
							PropType.HebrewTemp, PropType.BorderColor, PropType.ShowZoomButton, PropType.ZoomButtonStyle, PropType.ZoomButtonColor, PropType.UseDefaultWidth, 
							PropType.ZoomButtonImageFile, PropType.NumberFrozenColumns, PropType.FrozenColumnsDivColor, PropType.WrapText};

		public List<PropType> PropertiesAffectingGUI
		{
			get
			{
				// A new list is built on each read, in table order, so callers may change it
				// without touching the table.
				List<PropType> props = new List<PropType>();
				foreach (PropType prop in propertiesAffectingGUI)
				{
					if (AffectAppearance(prop))
					{
						props.Add(prop);
					}
				}
				return props;
			}
		}

		//============== Attributes ==================

		protected MagicPropListBase list
		{
			// The as cast yields null if BaseList is not a MagicPropListBase.
			get { return this.BaseList as MagicPropListBase; }
		}

		public ControlBasePropertiesViewModel(IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
			
		}

		public virtual bool AffectAppearance(PropType propType)
		{
			// FrameVertical counts whenever the model has it, skipping the visibility check that
			// applies to every other property.
			if (propType == PropType.FrameVertical && container.PropList.IsPropertyExistsInModel(propType))
			{
				return true;
			}

			// Every other property must be in the table, exist in the model and be visible, tested
			// in that order with short-circuiting.
			return propertiesAffectingGUI.Contains(propType) &&
					container.PropList.IsPropertyExistsInModel(propType) &&
					container.PropertiesViewModel.IsPropertyVisible(propType);
		}
	}
}
