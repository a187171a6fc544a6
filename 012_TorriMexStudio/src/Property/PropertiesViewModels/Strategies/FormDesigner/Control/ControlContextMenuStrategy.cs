/*
 * Handles the context menu property as a RepositoryStrategy over PropType.ContextMenu with Menu
 * repository objects. PropertyUtils picks the display name.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	class ControlContextMenuStrategy : RepositoryStrategy, IPropertyName
	{
        public ControlContextMenuStrategy(IPropertyListContainer container) : base(container, PropType.ContextMenu, MagicObjects.Menu)
        {
        }

        /// <summary>
        /// The label comes from GetSpecificPropertyName with the container's view model rather than
        /// from a fixed string.
        /// </summary>
        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(container.PropertiesViewModel, PropType.ContextMenu);
        }
    }
}
