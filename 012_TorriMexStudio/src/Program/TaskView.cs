/*
 * Pairs a tab title with the factory that creates the presenter shown for that task view.
 */
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program
{
	public class TaskView
	{
		public object Title { get; private set; }
		public IPresenterFactory CompositePresenterFactory { get; private set; }

		public TaskView(string title, IPresenterFactory compositePresenterFactory)
		{
			Title = title;
			CompositePresenterFactory = compositePresenterFactory;
		}
	}
}
