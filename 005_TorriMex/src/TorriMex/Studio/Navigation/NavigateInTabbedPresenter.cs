/*
 * Step that switches a composite presenter to the inner presenter with the given title and returns
 * that inner presenter for the next step. The presenter is the target itself or, failing that, one
 * found below it in the visual tree; finding none cancels the step.
 */
using System;
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Navigation {
	public class NavigateInTabbedPresenter : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private string innerPresenterTitle;
		/// <param name="innerPresenterTitle">The presenter in this container presenter</param>
		public NavigateInTabbedPresenter(string innerPresenterTitle) {
			this.innerPresenterTitle = innerPresenterTitle;
		}

		public object Execute(object precedingNavigationTarget) {
			log.Debug("Navigating to presenter " + innerPresenterTitle + " in " + precedingNavigationTarget);
			var formsTabbedPresenter = precedingNavigationTarget as CompositePresenterBase;
			
			if (formsTabbedPresenter == null) {
				formsTabbedPresenter = (precedingNavigationTarget as FrameworkElement).GetVisualChild<CompositePresenterBase>();
				if (formsTabbedPresenter == null) {
					throw new OperationCanceledException("Failed to locate composite presenter in container " + precedingNavigationTarget);
				}
			}

			formsTabbedPresenter.MoveToPresenter(innerPresenterTitle);

			// The result is read back after the move, so it is whichever presenter is current at
			// that point.
			var result = formsTabbedPresenter.CurrentPresenter;
			log.Debug("Currently positioned on presenter " + result);
			return result;
		}
	}
}
