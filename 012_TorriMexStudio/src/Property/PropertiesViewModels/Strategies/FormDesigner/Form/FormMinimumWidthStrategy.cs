/*
 * Sets the rules for the form's minimum width on the X axis. It is read-only unless the border
 * style is type 2 or the window type is 9, and it is displayed through
 * FormMinimumHeightWidthDisplayConverter.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormMinimumWidthStrategy : FormCoordinateStrategy, IPropertyReadOnly
	{
		public FormMinimumWidthStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.X, pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			// Without a BorderStyle property in the model, minimum width stays editable;
			// defaultReadOnly is ignored.
			if (list.IsPropertyExistsInModel(PropType.BorderStyle) && list.BorderStyle != (com.torrimex.util.BorderType)2 && list.WindowType != (com.torrimex.util.WindowType)9)
				isReadOnly = true;
			return isReadOnly;
		}

		/// <summary>
		/// Overrides the base converter and passes the base axis field, which the constructor set
		/// to X.
		/// </summary>
		public override TypeConverter GetConverter()
		{
			return new FormMinimumHeightWidthDisplayConverter(axis, list);
		}
	}
}
