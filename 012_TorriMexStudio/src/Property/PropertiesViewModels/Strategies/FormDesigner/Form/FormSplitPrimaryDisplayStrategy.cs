/*
 * Locks the primary split display while the form is not split. After the value changes, it calls
 * ValidSplitterProperties so that a primary side that does not fit the split direction is reset to
 * Default.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormSplitPrimaryDisplayStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public FormSplitPrimaryDisplayStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }
        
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

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // For example, choosing Left on a horizontal split is turned back into Default.
            ValidSplitterProperties(list);
        }
    }
}
