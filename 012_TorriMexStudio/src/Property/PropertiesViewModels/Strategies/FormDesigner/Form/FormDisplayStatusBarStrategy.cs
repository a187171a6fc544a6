/*
 * Locks the status bar option unless the form is a Workspace or RCworkspace window. If the model
 * has no WindowType property the option stays editable, and the read-only default passed in is not
 * used.
 */
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormDisplayStatusBarStrategy : FormStrategyBase, IPropertyReadOnly
    {
        public FormDisplayStatusBarStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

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
