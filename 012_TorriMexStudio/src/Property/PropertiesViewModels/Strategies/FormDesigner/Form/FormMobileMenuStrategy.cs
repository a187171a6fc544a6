/*
 * Edits the form's navigation drawer menu as a repository reference to a menu object, and hides it
 * on forms of the main program.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormMobileMenuStrategy : RepositoryStrategy
    {
        private FormPropertiesViewModel viewModel;
        private MagicPropListBase list;

        public FormMobileMenuStrategy(TorriMex.Studio.DataElement.IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, PropType.NavigationDrawerMenu, MagicObjects.Menu)
        {
            viewModel = pvm;
            this.list = list;
        }

        public override bool IsVisible(bool defaultVisibility)
        {
            if (container.PropertiesViewModel.Task.IsMainProgram)
            {
                return false;
            }

            // Outside the main program, the repository base class still decides visibility from
            // the default.
            return base.IsVisible(defaultVisibility);
        }
    }
}
