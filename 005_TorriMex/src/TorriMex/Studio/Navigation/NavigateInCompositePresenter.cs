/*
 * Step that finds the composite presenter enclosing the preceding target, moves it to the
 * presenter with the stored title, and returns the presenter that is then current. Unlike the
 * tabbed variant, it searches upward from a target that must be a UIElement.
 */
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Navigation {

	internal class NavigateInCompositePresenter : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private string title;

		public NavigateInCompositePresenter(string title) {
			this.title = title;
		}

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigate to presenter \"" + title + "\"");

			CompositePresenterBase compositePresenter = (precedingNavigationTarget as UIElement).GetAncestor<CompositePresenterBase>();
			compositePresenter.MoveToPresenter(title);
			return compositePresenter.CurrentPresenter;
		}
	}
}
