using System.Runtime.CompilerServices;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using Forms = TorriMex.Studio.Forms;
using Converters = TorriMex.Studio.Utils.Converters;


namespace TorriMex.Studio.Program.UserEvents.Event_Parameters
{
    /// <summary>
    /// Edits the parameters of one user event; SelectedItem is the resulting parameter count, not a
    /// chosen element.
    /// </summary>
    class EventParametersDialog : ISelectionDialog
    {
        private DialogWindow dialogWindow;
        private EventParametersPresenter presenter;

        public EventParametersDialog(UserEvent userEvent)
        {
           InitWindow(userEvent);
        }

        private void InitWindow(UserEvent userEvent)
        {
            presenter = new EventParametersPresenter();
            presenter.DataContext = new MultipleElementManagerViewModel(userEvent.EventsParametersManager);

            // Built with no inner provider and wrapped right after.
            IDialogContentProvider contentProvider = new TorriMex.Studio.Forms.OKCancelContentProvider(null)
            {
                ContentPresenter = presenter,
                Title = Properties.Resources.EventParameter_s + Properties.Resources.Colon_with_space_s + userEvent.Description,
                PreferredSize = new Size(900, 500)
            };

            // The wrapper invalidates the event's parameter collection; the task argument of the
            // callback is ignored.
            contentProvider = new EventParameterDialogContentProvider(contentProvider, userEvent.EventsParametersManager.Task, (t) => userEvent.EventsParametersManager.DataElementCollection.Invalidate());

            // Created once in the constructor, so every ShowDialog call reuses this window.
            dialogWindow = new DialogWindow(contentProvider, (System.IntPtr)ProjectManager.VsMainWindow, true);
        }

        bool? ISelectionDialog.ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        object ISelectionDialog.SelectedItem
        {
            //Returns the number of event parameters set.
            get { return ((MultipleElementManagerViewModel)presenter.DataContext).Count; }
        }
    }
}
