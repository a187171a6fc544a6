/*
 * Tabbed forms presenter that switches between designer and list views.
 */
namespace TorriMex.Studio.Forms
{
    using TorriMex.Studio.Program;

    public interface IFormsTabbedPresenter
	{
		PresenterBase CurrentPresenter { get; }
		void MoveToDesignerInit(Task task);
		void MoveToDesigner();
		void MoveToList();
	}
}
