/*
 * Lets the system menu be edited only when the form has a title bar. When the system menu ends up
 * off, it also clears the minimize and maximize boxes.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormSystemMenuStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		public FormSystemMenuStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// With a title bar, the caller's default decides; without one, the system menu is
			// locked.
			if (list.TitleBar)
				return defaultReadOnly;
			else
				return true;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			if (!list.SystemMenu)
			{
				if (list.Minbox)
					list.Minbox = false;
				if (list.Maxbox)
					list.Maxbox = false;
			}
		}
	}
}
