/*
 * Holds the state behind the menus screen: a view model over the component's menus repository. It
 * listens for current-row changes through the weak event manager, so the view model does not keep
 * this object alive. On each change it loads the selected menu's details, then raises
 * CurrentMenuChanged for the screen to follow.
 */
using log4net;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.MenuEntires;

namespace TorriMex.Studio.Repositories.Menus
{
	public class MenusEditorView : ObservableObject, IWeakEventListener
	{
		public MenusEditorView(ComponentBase component)
		{
			MenuHeadersViewModel = new RepositoryViewModelFactory(component.MenusRepository).CreateViewModel();
			// Registers through CurrentChangedEventManager, so ReceiveWeakEvent gets each
			// CurrentChanged event without the view model holding a strong reference here.
			CurrentChangedEventManager.AddListener(MenuHeadersViewModel, this);
		}

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Acts only on CurrentChanged from its own view model. It still returns true for
			// anything else.
			if (managerType == typeof(CurrentChangedEventManager) && sender == MenuHeadersViewModel)
			{
				MenusView_CurrentChanged(sender, e);
			}

			return true;
		}

		/// <summary>
		/// Logs at Finer level, which shows when the view has been collected once the screen is
		/// closed.
		/// </summary>
		~MenusEditorView()
		{
			log.LogMessage(log4net.Core.Level.Finer, "Menus editor view has been garbage collected.");
		}


		private void MenusView_CurrentChanged(object sender, EventArgs e)
		{
			if (MenuHeadersViewModel.CurrentItem != null)
			{
				object obj;
				// The details object is discarded. The call is made so MenusRepository creates and
				// attaches MenuDetails on the first visit to a menu.
				MenuHeadersViewModel.MultipleElementManager.GetItemDetails(MenuHeadersViewModel.CurrentTableElement.Isn, out obj);
			}
			// Raised even when no menu is current, so listeners can clear what they show.
			OnCurrentMenuChanged();
		}

		/// <summary>
		/// A public delegate field, not an event, so any holder can replace or invoke it directly.
		/// </summary>
		public EventHandler CurrentMenuChanged;

		public MultipleElementManagerViewModel MenuHeadersViewModel { get; set; }

		public void OnCurrentMenuChanged()
		{
			if (CurrentMenuChanged != null)
				CurrentMenuChanged(this, new EventArgs());
		}

		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}

}
