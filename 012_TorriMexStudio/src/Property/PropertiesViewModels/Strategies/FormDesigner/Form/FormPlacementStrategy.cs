/*
 * Locks the placement property when left, top, width and height all carry positive expressions,
 * when the form has a title bar, or when its border style is type 2. Otherwise it is editable
 * whatever the default.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormPlacementStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormPlacementStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.GetPropertyExpression(PropType.Left) > 0 && list.GetPropertyExpression(PropType.Top) > 0 && list.GetPropertyExpression(PropType.Width) > 0 &&
				list.GetPropertyExpression(PropType.Height) > 0)
				isReadOnly = true;
			if (list.TitleBar || list.BorderStyle == (com.torrimex.util.BorderType)2)
				isReadOnly = true;
			return isReadOnly;
		}
	}
}
