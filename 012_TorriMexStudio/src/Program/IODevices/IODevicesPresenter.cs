/*
 * Grid presenter for a task's IO devices. It is bound to composite view models built from the
 * task's IODevices manager and uses task-aware row styles; zooming always passes the task as extra
 * data.
 */
namespace TorriMex.Studio.Program.IODevices
{
    using System.Windows.Controls;

    using Builders;
    using DataElement;
    using TorriMex.Studio.Forms;
    using Project;
    using TorriMex.Studio.Repositories.Programs;

    public class IODevicesPresenter : MultipleElementsManagerPresenterBase
    {
        private Task task;

        public IODevicesPresenter(Task task) : base(new AttributeAwareColumnBuilder())
        {
            MultipleElementManagerViewModelComposite viewModels = TaskCompositeViewModelFactory.Create(
                task,
                x => x.IODevices,
                ViewModelsFilter,
                new TaskMultipleElementManagerViewModelComposite());

            DataContext = viewModels;

            ((DataGrid)BaseDataGrid).RowStyleSelector = new TaskItemRowStyleSelector();
            this.task = task;
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            return task;
        }

        private bool ViewModelsFilter(object obj)
        {
            // Hides only the main program's header row, while other headers and every IO device
            // pass; for example, a TaskHeader with IsMainProgram true gives false || false, so it
            // is filtered out.
            return !(obj is TaskHeader) || !((TaskHeader)obj).IsMainProgram;
        }
    }
}
