/*
 * Factory contract that produces one FilterBase per call.
 */
using TorriMex.Common.ViewModel;
namespace TorriMex.Studio.Forms.Dialog.Filters
{
	public interface IFilterFactory
	{
		FilterBase CreateFilter();
	}
}
