/*
 * Specializes the file-picking strategy for project files, giving the dialog a project-file filter
 * and an open-file caption from resources.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Component
{
    public class ProjectFileNameStrategy : FileStrategy
    {
        /// <summary>
        /// The caller picks the property type, and only the dialog settings are fixed here, before
        /// any editor is created.
        /// </summary>
        public ProjectFileNameStrategy(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
            //MAGIC:*.MGE(Project Files (*.MGE))|*.MGE.
            extraData = new FileDialogData(Resources.GartaniaProjectFileFilter_s, Properties.Resources.FileOpen_s, true, true);
        }
    }
}
