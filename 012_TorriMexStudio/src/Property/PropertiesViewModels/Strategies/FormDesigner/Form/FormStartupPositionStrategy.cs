/*
 * Decides when a form's startup position is locked, by looking at the window type in the model.
 */
using com.torrimex.util;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormStartupPositionStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormStartupPositionStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.IsPropertyExistsInModel(PropType.WindowType))
            {
                // MDIChildDisplay is neither workspace type, so the test comes down to WindowType
                // being MDIChildDisplay. Every other type, or a model without WindowType, stays
                // editable.
                if (list.WindowType != WindowType.Workspace && list.WindowType != WindowType.RCworkspace && list.WindowType == WindowType.MDIChildDisplay)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
