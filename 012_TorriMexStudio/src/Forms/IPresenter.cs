/*
 * Presenter exposing its content presenter and its real presenter.
 */
namespace TorriMex.Studio.Forms
{
	public interface IPresenter
	{
		IPresenter PresenterContent { get; }
		IPresenter RealPresenter { get; }
	}
}
