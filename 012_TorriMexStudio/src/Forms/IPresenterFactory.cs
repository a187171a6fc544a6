/*
 * Factory contract that creates an IPresenter per call.
 */
using TorriMex.Studio.Program;
namespace TorriMex.Studio.Forms
{
	public interface IPresenterFactory
	{
		IPresenter CreatePresenter();
	}
}
