/*
 * Ties the lines-in-table property to whether a non-model form has a table. Without a table the
 * property is read-only, and SetData forces any positive value back to 0.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.Utils;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	class FormLinesInTableStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		public FormLinesInTableStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			// Model forms are never locked here, whether or not they have a table.
			if (!viewModel.IsModel && viewModel.Form.Table == null)
			{
				isReadOnly = true;
			}
			return isReadOnly;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// If reset is done on the task level (after first LinesInTable was set) - set LinesInTable to 0
			if (list.LinesInTable > 0 && !viewModel.IsModel && viewModel.Form.Table == null)
			{
				// Only positive values are cleared, so a value that is already 0 or negative is
				// left as it is.
				list.LinesInTable = 0;
			}
		}
	}
}
