/*
 * Manages a control's 3D style property. Owner-drawn controls are forced to OWNER_DRAWN and
 * locked, text controls are locked, and Gui0 rich text controls hide the property. The values
 * offered in the grid are a fixed three-item list for Gui0 group controls, and the view model's
 * enum subset for everything else.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Utils;
using ControlStyle = com.torrimex.util.ControlStyle;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlStyle3DStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData, IPropertyDisplay
	{
		#region ctor

		public ControlStyle3DStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
			// This runs in the constructor, so creating the strategy already writes OWNER_DRAWN
			// into the property list.
			if (list.IsPropertyExistsInModel(PropType.OwnerDrawn) && list.OwnerDrawn == true)
			{
				list.Style3d = ControlStyle.OWNER_DRAWN;
			}
		}
		#endregion ctor

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (list.ModelType.IsTextCtrl())
				return true;

			if (list.IsPropertyExistsInModel(PropType.OwnerDrawn) && list.OwnerDrawn == true)
				return true;

			return false;
		}

		#endregion IPropertyReadOnly

		#region IPropertyVisible

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.IsGui0RichTextControl())
				return false;

			return defaultVisibility;
		}

		#endregion IPropertyVisible

		#region ISetPropertyData

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// Any style change on a line resets its width to 1; the new value itself is not read
			// here.
			if (list.ModelType.IsLine())
				list.LineWidth = (char)1;
		}


		#endregion ISetPropertyData

		public TypeConverter GetConverter()
		{
			IList values = null;
			if (list.IsGui0GroupControl())
			{
				values = new List<ControlStyle>();
				values.Add(ControlStyle.THIN);
				values.Add(ControlStyle.RAISED_3D);
				values.Add(ControlStyle.LOWERED_3D);
			}
			else
				values = viewModel.GetEnumSubset(PropType.Style3d);

			return new ControlControlStyleConverter(typeof(ControlStyle), values, list);
		}
	}
}
