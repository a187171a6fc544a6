/*
 * Locks the primary pane's minimum size while splitting is off: SplitWindow equal to
 * SplitWindowType.No makes it read-only, and otherwise, or without that property in the model, it
 * stays editable.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormSplitPrimaryMinSizeStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormSplitPrimaryMinSizeStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.IsPropertyExistsInModel(PropType.SplitWindow))
            {
                if (list.SplitWindow == com.torrimex.util.SplitWindowType.No)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
