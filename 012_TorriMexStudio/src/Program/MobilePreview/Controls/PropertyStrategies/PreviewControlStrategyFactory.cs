/*
 * Chooses, per control, between native-styled and Magic strategies for colour, corner radius,
 * border, table border and edit text rendering. The constructor decides once whether the control
 * counts as native from its colour property and the application colour table, and every Create
 * method then branches on that decision. Subclasses can swap the colour property by overriding
 * ColorValue and IsPropertyExistsInModel, which the constructor already calls.
 */
using System;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls.PreviewEdit;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable;
using TorriMex.Studio.Property;
using com.torrimex.util;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	public class PreviewControlStrategyFactory
	{
		/// <summary>
		/// Stays false when the colour property is absent, so the later Create methods then pick
		/// the non-native variant.
		/// </summary>
		bool isNativeControl;
		protected MagicPropList propList;

		protected virtual long ColorValue {
			get { return propList.Color; }
		}

		protected virtual bool IsPropertyExistsInModel {
			get
			{
				return propList.IsPropertyExistsInModel (PropType.Color);
			}
		}

		public PreviewControlStrategyFactory(MagicPropList propList, bool shouldApplyGradientColor)
		{
			// Assigned first because the virtual properties called next read it.
			this.propList = propList;
			if (IsPropertyExistsInModel)
			{
                // Native when the colour index lies beyond the colour table (for example 60 with
                // 50 items), or when its item is a system background colour, unless the model has
                // a gradient style and shouldApplyGradientColor is set.
                if (ApplicationColorTable.Instance.ColorSelectionManager.Items.Count < (int)ColorValue || (Utils.ColorUtils.GetColorItem (ColorValue).IsSystemBackgroundColor && !(propList.IsPropertyExistsInModel (PropType.GradientStyle) & shouldApplyGradientColor)))
					isNativeControl = true;
			}
		}

		public MobilePreviewBackgroundColorStrategyBase CreateBackgroundColorStrategy (Type controlType, bool supportTransparency, bool supportOpacity)
		{
			MobilePreviewBackgroundColorStrategyBase strategy = null;
			// Returns null when the colour property is absent, so callers must handle a null
			// strategy.
			if (IsPropertyExistsInModel)
			{
				if (isNativeControl)
				{
					strategy = new NativeControlBackgroundColorStrategy (controlType, (int)ColorValue, supportTransparency, supportOpacity);
				}
				else
				{
					strategy = new MagicControlBackgroundColorStrategy ((int)ColorValue, supportTransparency, supportOpacity);
				}
			}

			return strategy;
		}

		public MobilePreviewForegroundColorStrategyBase CreateForegroundColorStrategy (Type controlType)
		{
			MobilePreviewForegroundColorStrategyBase strategy = null;
			if (IsPropertyExistsInModel)
			{
				if (isNativeControl)
				{
					strategy = new NativeControlForegroundColorStrategy (controlType, (int)ColorValue);
				}
				else
				{
					strategy = new MagicControlForegroundColorStrategy ((int)ColorValue);
				}
			}


			return strategy;
		}

		public IMobilePreviewCornerRadiusStrategy CreateCornerRadiusStrategy (IPreviewControl control)
		{
			IMobilePreviewCornerRadiusStrategy strategy = null;
			// Keyed on the corner radius property rather than the colour one, yet still uses the
			// native decision made from colour.
			if (propList.IsPropertyExistsInModel (PropType.CornerRadius))
			{
				if (isNativeControl)
				{
					strategy = new NativeControlCornerRadiusStrategy (control);
				}
				else
				{
					strategy = new MagicControlCornerRadiusStrategy (propList.CornerRadius);
				}
			}

			return strategy;
		}

		public IMobilePreviewBorderStrategy CreateBorderStrategy(IPreviewControl control, ControlData controlData)
		{
			IMobilePreviewBorderStrategy strategy = null;
			// Needs both the border width and the border colour properties, otherwise the result
			// is null.
			if (propList.IsPropertyExistsInModel(PropType.MobileBorderWidth) && propList.IsPropertyExistsInModel(PropType.BorderColor))
			{
				if (isNativeControl)
				{
					strategy = new NativeControlBorderStrategy(control, propList);
				}
				else
				{
					strategy = new MagicControlBorderStrategy(control, controlData, propList);
				}
			}

			return strategy;
		}
		public MobilePreviewTableBorderStrategyBase CreateTableBorderStrategy ()
		{
			MobilePreviewTableBorderStrategyBase strategy = null;
			// Never returns null, unlike the other Create methods.
			if (isNativeControl)
			{
				strategy = new MobilePreviewTableBorderStrategyBase (propList);
			}
			else
			{
				strategy = new MagicTableControlBorderStrategy (propList);
			}

			return strategy;
		}

		public PreviewEditRenderingForegroundStrategyBase CreatePreviewEditRenderingForegroundStrategy (IPreviewControl editControl, string controlText)
		{
			PreviewEditRenderingForegroundStrategyBase strategy = null;
			// The line-drawing edit strategy applies only to native controls while the platform is
			// ANDROID at the time of the call.
			if (isNativeControl && PreviewForm.PreviewForm.Platform == OSType.ANDROID)
			{
				strategy = new PreviewEditRenderForegroundWithLineStrategy (editControl, controlText);
			}
			else
			{
                strategy = new PreviewEditRenderingForegroundStrategyBase(editControl, controlText);
			}

			return strategy;
		}
	}
}
