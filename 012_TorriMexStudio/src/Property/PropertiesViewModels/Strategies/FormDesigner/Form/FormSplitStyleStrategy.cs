/*
 * Locks the split style when the model's SplitWindow is SplitWindowType.No. Any other split type,
 * or a model lacking SplitWindow, keeps it editable regardless of the default passed in.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormSplitStyleStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormSplitStyleStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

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
