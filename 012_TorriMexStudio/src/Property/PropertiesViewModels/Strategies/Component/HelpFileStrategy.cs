/*
 * Specializes the file-picking strategy for help files, giving the dialog a help-file filter and
 * an open-file caption.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Component
{
    public class HelpFileStrategy : FileStrategy
    {
        /// <summary>
        /// No property type is passed in, because this strategy is always bound to
        /// PropType.HelpFile.
        /// </summary>
        public HelpFileStrategy(IPropertyListContainer container)
            : base(container, PropType.HelpFile)
        {
            //MAGIC:*.CHM;*.HLP(Help Files (*.CHM, *.HLP)).
            extraData = new FileDialogData(Properties.Resources.HelpFilesFilter_s, Properties.Resources.FileOpen_s, true, true);
        }
    }
}
