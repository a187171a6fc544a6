/*
 * Manages the row highlight color. The current color comes from RowHighlightColor, and a Fixed
 * RowHighlightStyle both locks the property and clears any expression bound to it.
 */
using TorriMex.Studio.DataElement;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlRowHighlightColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public override long SelectedColorIndex { get { return list.RowHighlightColor; } }

        public ControlRowHighlightColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.RowHighlightColor)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // The existence check on RowHighlightStyle comes first, so models that lack that
            // property never lock the color.
            if (list.IsPropertyExistsInModel(PropType.RowHighlightStyle) 
                && list.RowHighlightStyle == com.torrimex.util.RowHighlightType.Fixed)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // On each set with a Fixed style, the color's expression is reset. This happens only
            // when GetPropertyExpression reports a value above zero, so an unbound property is
            // left as it is.
            if (list.IsPropertyExistsInModel(PropType.RowHighlightStyle) && 
                list.RowHighlightStyle == com.torrimex.util.RowHighlightType.Fixed && 
                list.GetPropertyExpression(PropType.RowHighlightColor) > 0)
                list.ResetPropertyExpression(PropType.RowHighlightColor);
        }
    }
}
