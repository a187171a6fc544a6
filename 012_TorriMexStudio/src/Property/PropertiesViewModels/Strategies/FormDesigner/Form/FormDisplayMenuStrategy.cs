/*
 * Makes the display-menu property read-only when the form's model has a WindowType that is
 * anything other than Workspace or RCworkspace. Forms whose model lacks WindowType keep it
 * editable.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormDisplayMenuStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormDisplayMenuStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.IsPropertyExistsInModel(PropType.WindowType))
            {
                if (list.WindowType != com.torrimex.util.WindowType.Workspace && list.WindowType != com.torrimex.util.WindowType.RCworkspace)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
