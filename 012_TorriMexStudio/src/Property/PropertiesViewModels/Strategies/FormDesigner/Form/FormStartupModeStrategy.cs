/*
 * Locks the startup mode for every window type except Workspace and RCworkspace. Models without a
 * WindowType property keep it editable, and the default parameter is not consulted.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormStartupModeStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormStartupModeStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defualtReadOnly)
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
