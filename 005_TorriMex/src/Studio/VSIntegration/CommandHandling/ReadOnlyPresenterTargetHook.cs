using System;
using TorriMex.Common.Forms;
using System.Windows.Threading;
using TorriMex.Studio.Forms;
using System.Windows;
using TorriMex.Common.Utils;
using System.Windows.Controls;

namespace Studio.VSIntegration.CommandHandling
{	
	/// <summary>
	/// The role of this hook is to treat PresenterBase instances that are hosted by a DialogWindow. It will not treat PresenterBases that are
	/// directly hosted within a ResourceDictionary, but rather reacts when a PresenterBase is loaded by the DialogWindow at runtime.
	/// </summary>
	public class ReadOnlyPresenterTargetHook : HookBase
	{
		protected override IDisposable AttachToTarget(object hookTarget)
		{
			// Will handle DialogWindows
			DialogWindow dialog = hookTarget as DialogWindow;

			if (dialog != null)
			{
				// Only dialogs whose content is a PresenterBase are hooked; others are left alone.
				if (dialog.ContentProvider.ContentPresenter is PresenterBase)
				{
					// We will wait for the DialogWindow to load before grabbing the PresenterBase that it is hosting, because it is not until then that the DialogWindow has loaded the presenter.
					dialog.Loaded += new RoutedEventHandler(DialogWindow_Loaded);
				}
			}

			// We have no disposal actions to execute on demand:
			return new DisposalActionCaller(new Action(() => { }));
		}

		private void DialogWindow_Loaded(object sender, RoutedEventArgs args)
		{
			// The presenter can paint itself immediately, and hence also apply its read only mode. We will request this operation to be delayed until the screen is rendered.
			DialogWindow dialog = sender as DialogWindow;
			// Unsubscribing makes read-only mode apply once per load, even if the dialog loads
			// again.
			dialog.Loaded -= new RoutedEventHandler(DialogWindow_Loaded);
			Control content = dialog.ContentProvider.ContentPresenter;			
			((PresenterBase)content).Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
			{
				((PresenterBase)content).ApplyReadOnlyMode();
			}));
		}		
	}
}
