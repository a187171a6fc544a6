/*
 * Decides when the maximize box can be edited. Window types 5 through 8 lock it, as does a missing
 * title bar or system menu. Window type 9 also locks it when the model has a WindowType property.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormMaxboxStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormMaxboxStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			// Window types 5 through 8 lock the box outright, and the title-bar and system-menu
			// test applies only to other window types.
			if ((list.WindowType == (com.torrimex.util.WindowType)6) || (list.WindowType == (com.torrimex.util.WindowType)7) ||
				(list.WindowType == (com.torrimex.util.WindowType)5) || (list.WindowType == (com.torrimex.util.WindowType)8))
				isReadOnly = true;
			else if (!list.TitleBar || !list.SystemMenu)
				isReadOnly = true;
			// Only window type 9 satisfies this test, since 9 already differs from 2 and 11.
			if (list.IsPropertyExistsInModel(PropType.WindowType) && list.WindowType != (com.torrimex.util.WindowType)2 && list.WindowType != (com.torrimex.util.WindowType)11 && list.WindowType == (com.torrimex.util.WindowType)9)
				isReadOnly = true;
			return isReadOnly;
		}
	}
}
