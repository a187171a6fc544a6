/*
 * Decides when a control's alternating background color can be edited in the form designer, and
 * reads the selected color from the list's AlternatingBgColor. The same three-part condition
 * drives both members: the model defines the property, the model is a table, and the table's
 * SetColorBy is not Background.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlAlternatingBgColorStrategy : ControlColorStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public override long SelectedColorIndex { get { return list.AlternatingBgColor; } }

        public ControlAlternatingBgColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.AlternatingBgColor)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // All three parts must hold to lock the property. A non-table control, or a table
            // colored by background, stays editable, and defaultReadOnly is ignored.
            if (list.IsPropertyExistsInModel(PropType.AlternatingBgColor) && EnumsExtention.IsTable(list.ModelType) &&
                list.SetColorBy != com.torrimex.util.TableColorBy.Background)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // On each set, under the same condition that locks the property, any expression bound
            // to it is reset. This happens only when GetPropertyExpression returns a value above
            // zero.
            if (list.IsPropertyExistsInModel(PropType.AlternatingBgColor) && EnumsExtention.IsTable(list.ModelType) &&
                list.SetColorBy != com.torrimex.util.TableColorBy.Background && list.GetPropertyExpression(PropType.AlternatingBgColor) > 0)
                list.ResetPropertyExpression(PropType.AlternatingBgColor);
        }
    }
}
