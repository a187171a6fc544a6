using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Dialog content that shows the elements of one manager in an edit table, with the Create and
    /// Delete buttons of the items editing dialog.
    /// </summary>
    internal class MultipleElementDialogPresenter : ItemsEditingDialogContentProvider
    {
        /// <summary>
        /// A read-only dialog only shows the elements; a project opened read-only stays read-only
        /// either way.
        /// </summary>
        public MultipleElementDialogPresenter(MultipleElementManager multipleElementManager, bool isReadOnly)
        {
            IsInReadOnlyMode = IsInReadOnlyMode || isReadOnly;
            DataContext = new MultipleElementManagerViewModel(multipleElementManager);
        }
    }
}
