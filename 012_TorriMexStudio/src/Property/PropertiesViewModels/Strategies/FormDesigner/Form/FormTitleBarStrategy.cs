/*
 * Keeps the title bar consistent with its related flags, and locks it once any placement component
 * is positive. Turning the title bar off clears the system menu and both boxes. Turning it on sets
 * the system menu and, for window types other than 5 through 9, both boxes.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormTitleBarStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		public FormTitleBarStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null)
			{
				if (list.Placement.Y > 0 || list.Placement.X > 0 || list.Placement.DY > 0 || list.Placement.DX > 0)
					isReadOnly = true;
			}
			return isReadOnly;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// Non-model forms of the main program, and web-client tasks, keep their flags
			// untouched.
			if ((!viewModel.IsModel && viewModel.Task.IsMainProgram) || viewModel.Task.IsTaskWebClient)
				return;
			if (!list.TitleBar)
			{
				list.SystemMenu = false;
				if (list.Minbox)
					list.Minbox = false;
				if (list.Maxbox)
					list.Maxbox = false;
			}
			else
			{
				list.SystemMenu = true;
				// Window types 5 through 9 get the system menu but keep their current minimize and
				// maximize settings.
				switch (list.WindowType)
				{
					case (com.torrimex.util.WindowType)5: break;
					case (com.torrimex.util.WindowType)6: break;
					case (com.torrimex.util.WindowType)7: break;
					case (com.torrimex.util.WindowType)8: break;
					case (com.torrimex.util.WindowType)9: break;
					default:
						if (!list.Minbox)
							list.Minbox = true;
						if (!list.Maxbox)
							list.Maxbox = true;
						break;
				}
			}
		}
	}
}
