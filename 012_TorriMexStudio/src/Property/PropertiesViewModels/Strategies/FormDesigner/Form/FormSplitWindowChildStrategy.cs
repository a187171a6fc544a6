/*
 * Locks the split-window property on a non-model form whose task is the main program, provided the
 * model has a SplitWindow property. A null task leaves it editable, and defaultReadOnly is
 * ignored.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormSplitWindowChildStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormSplitWindowChildStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.IsPropertyExistsInModel(PropType.SplitWindow) && viewModel.Task != null && viewModel.Task.IsMainProgram && !viewModel.IsModel)
				isReadOnly = true;
			return isReadOnly;
		}
	}
}
