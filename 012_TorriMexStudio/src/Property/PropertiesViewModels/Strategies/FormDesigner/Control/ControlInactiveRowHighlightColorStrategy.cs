/*
 * Color strategy for the inactive-row highlight. Its selected index comes from
 * InactiveRowHighlightColor. It is locked while the row highlight style is invert. When a value is
 * set in that state, any expression still attached to the property is dropped, so a locked
 * property keeps no expression.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using com.torrimex.util;
using TorriMex.Studio.Forms;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlInactiveRowHighlightColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public override long SelectedColorIndex
        {
            get
            {
                return list.InactiveRowHighlightColor;
            }
        }

        public ControlInactiveRowHighlightColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.InactiveRowHighlightColor) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadonly = false;
            // The existence check runs first, so RowHighlightStyle is read only on models that
            // have it. Without it the result is false, whatever default is passed in.
            if (list.IsPropertyExistsInModel(PropType.RowHighlightStyle) && list.RowHighlightStyle == RowHighlightType.ROWHIGHLIGHT_INVERT)
            {
                isReadonly = true;
            }
            return isReadonly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Only expression numbers above zero count as attached. Zero or less leaves nothing to
            // reset.
            if (list.IsPropertyExistsInModel(PropType.RowHighlightStyle) && list.RowHighlightStyle == RowHighlightType.ROWHIGHLIGHT_INVERT && list.GetPropertyExpression(PropType.InactiveRowHighlightColor) > 0)
            {
                list.ResetPropertyExpression(PropType.InactiveRowHighlightColor);
            }
        }
    }
}
