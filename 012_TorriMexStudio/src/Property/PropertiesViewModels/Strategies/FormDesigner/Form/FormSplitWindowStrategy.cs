/*
 * Keeps the dependent splitter settings consistent after the split window type changes. Turning
 * splitting off clears the expressions on offset percent and both minimum sizes. Turning it on
 * realigns the primary display with the new direction.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormSplitWindowStrategy : FormStrategyBase, ISetPropertyData
    {
        public FormSplitWindowStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {

            if (list.SplitWindow == com.torrimex.util.SplitWindowType.No)
            {
                // A value above zero means an expression is attached; only those are reset, so
                // properties without an expression are left alone.
                if (list.GetPropertyExpression(PropType.SplitOffsetPercent) > 0)
                {
                    list.ResetPropertyExpression(PropType.SplitOffsetPercent);
                }
                if (list.GetPropertyExpression(PropType.SplitPrimaryMinSize) > 0)
                {
                    list.ResetPropertyExpression(PropType.SplitPrimaryMinSize);
                }
                if (list.GetPropertyExpression(PropType.SplitSecondayMinSize) > 0)
                {
                    list.ResetPropertyExpression(PropType.SplitSecondayMinSize);
                }
            }
            else
            {
                ValidSplitterProperties(list);
            }
        }
    }
}
