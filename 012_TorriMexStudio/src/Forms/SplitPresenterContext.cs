/*
 * Holds the split pane and grid that host one presenter.
 */
using System.Windows.Controls;
using TorriMex.Studio.Forms.SplitPanel;

namespace TorriMex.Studio.Forms
{
	public class SplitPresenterContext
	{
		public SplitPane Pane;
		public Grid SplitterGrid;
	}
}
