/*
 * Locks the toolbar option for every window type except Workspace and RCworkspace. A model without
 * a WindowType property leaves the option editable, whatever default the grid passes.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormDisplayToolbarStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormDisplayToolbarStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.IsPropertyExistsInModel(PropType.WindowType))
            {
                if (list.WindowType != WindowType.Workspace && list.WindowType != WindowType.RCworkspace)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
