/*
 * Specializes the file-picking strategy so the property's file dialog uses a cabinet-file filter
 * and an open-file caption, both taken from string resources.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Component
{
    public class CabinetFileNameStrategy : FileStrategy
    {
        /// <summary>
        /// The dialog data is set in the constructor, so it is ready before the inherited GetEditor
        /// copies it into each new editor.
        /// </summary>
        public CabinetFileNameStrategy(IPropertyListContainer container, PropType propType)
            : base(container, propType) {  
            //MAGIC:*.MCL(Cabinet Files (*.MCL)).
            extraData = new FileDialogData(Properties.Resources.GartaniaCabinetFiles_s, Properties.Resources.FileOpen_s, true, true);
        }
    }
}
