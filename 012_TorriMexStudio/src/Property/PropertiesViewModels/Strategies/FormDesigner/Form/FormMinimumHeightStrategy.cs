/*
 * Sets the rules for the form's minimum height on the Y axis. It is read-only unless the border
 * style is type 2 or the window type is 9, and it is displayed through
 * FormMinimumHeightWidthDisplayConverter.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormMinimumHeightStrategy : FormCoordinateStrategy, IPropertyReadOnly
	{
		public FormMinimumHeightStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.Y, pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			// Without a BorderStyle property in the model, minimum height stays editable;
			// defaultReadOnly is ignored.
			if (list.IsPropertyExistsInModel(PropType.BorderStyle) && list.BorderStyle != (com.torrimex.util.BorderType)2 && list.WindowType != (com.torrimex.util.WindowType)9)
				isReadOnly = true;
			return isReadOnly;
		}

		/// <summary>
		/// Overrides the base converter and passes the base axis field, which the constructor set
		/// to Y.
		/// </summary>
		public override TypeConverter GetConverter()
		{
			return new FormMinimumHeightWidthDisplayConverter(axis, list);
		}
	}
}
