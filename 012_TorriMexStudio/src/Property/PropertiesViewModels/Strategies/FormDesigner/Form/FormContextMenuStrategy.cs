/*
 * Edits a form's context menu as a repository reference to a menu object, and asks PropertyUtils
 * for the label shown for that property in the current view model.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormContextMenuStrategy : RepositoryStrategy, IPropertyName
    {
        public FormContextMenuStrategy(TorriMex.Studio.DataElement.IPropertyListContainer container)
            : base(container, PropType.ContextMenu, MagicObjects.Menu) { }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(container.PropertiesViewModel, PropType.ContextMenu);
        }
    }
}
