/*
 * Callbacks a text UI editor relies on: initial and current data, a validity check and a
 * right-to-left flag.
 */
using TorriMex.Common.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors.TextUIEditors
{
    public interface ITextUIEditorUser
    {
        object GetInitialData();

        object GetData();

        /// <summary>
        /// Takes a CommandResult and returns one, so an implementation can pass it through or
        /// replace it.
        /// </summary>
        CommandResult CheckIfTextIsValid(CommandResult commandResult);

        bool IsRightToLeft();
    }
}
