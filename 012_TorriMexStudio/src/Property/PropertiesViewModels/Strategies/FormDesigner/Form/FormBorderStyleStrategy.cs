/*
 * Decides when the form's border style can be edited. After a border style change, it clears the
 * minimum width and height expressions unless the border is type 2.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormBorderStyleStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		public FormBorderStyleStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// The result ignores defaultReadOnly. It is false unless a placement or window-type
			// test below sets it.
			bool isReadOnly = false;
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null)
			{
				// Any single positive placement component is enough to lock the border style. A
				// null placement or one missing from the model leaves it editable.
				if (list.Placement.Y > 0 || list.Placement.X > 0 || list.Placement.DX > 0 || list.Placement.DY > 0)
					isReadOnly = true;
			}
			if (list.IsPropertyExistsInModel(PropType.WindowType) && list.WindowType == (com.torrimex.util.WindowType)9)
				isReadOnly = true;
			return isReadOnly;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// This reads list.BorderStyle rather than newValue. For any border other than type 2,
			// each minimum size whose expression id is positive is reset, and zero ids are left
			// alone.
			if (list.BorderStyle != (com.torrimex.util.BorderType)2)
			{
				if (list.GetPropertyExpression(PropType.MinimumWidth) > 0)
					list.ResetPropertyExpression(PropType.MinimumWidth);
				if (list.GetPropertyExpression(PropType.MinimumHeight) > 0)
					list.ResetPropertyExpression(PropType.MinimumHeight);
			}
		}
	}
}
