/*
 * Chooses the arguments dialog content. When parameters are shown, the variant with a description
 * pane is used, since only then is there a current parameter to describe.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.Arguments
{
    /// <summary>
    /// Decides which <see cref="PresenterBase"/> to create for the arguments dialog.
    /// </summary>
    class ArgumentsPresenterFactory
    {
        public PresenterBase CreateDialogPresenter(ArgumentsDialogData dialogData)
        {
            if (dialogData.ShowParameters)
            {
                return new ArgumentsAndDescriptionContentPresenter(dialogData);
            }
            else
            {
                return new ArgumentsContentPresenter(dialogData);
            }
        }
    }
}
