/*
 * Edits the form's pulldown menu as a repository reference to a menu object, registered with the
 * container under PropType.ContextMenu. The menu is locked unless the form is a Workspace or
 * RCworkspace window.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormPulldownMenuStrategy : RepositoryStrategy, IPropertyReadOnly
    {
        private FormPropertiesViewModel viewModel;
        private MagicPropListBase list;

        public FormPulldownMenuStrategy(TorriMex.Studio.DataElement.IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, PropType.ContextMenu, MagicObjects.Menu)
        {
            viewModel = pvm;
            this.list = list;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            // A model without a WindowType property leaves the menu editable, as does either
            // workspace window type.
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
