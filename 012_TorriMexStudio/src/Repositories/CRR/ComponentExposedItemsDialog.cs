/*
 * Builds a modal dialog with seven tabs that list what a component exposes: models, data sources
 * (files), programs, helps, rights, events and functions. The constructor finds the component
 * header by its ISN and finds the loaded component through the header's GlobalIsn. It then creates
 * one ComponentExposedItemsManager per item type and wraps each in a
 * ComponentExposedItemsPresenter tab. As the IDialogContentProvider, the class only turns commands
 * into results: the single OK button's AcceptCommand ends the dialog with Ok, and CloseCommand
 * ends it with Close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using System.Windows.Controls;

namespace TorriMex.Studio.Repositories.CRR
{
	class ComponentExposedItemsDialog : TabbedPresenter, IDialogContentProvider
	{
		public static readonly RoutedCommand AcceptCommand = new RoutedCommand();

		public ComponentExposedItemsDialog(int compHdrIsn)
		{
			InitializeComponent();
			// Every item counts as a valid selection, because the dialog only displays items and
			// selects nothing.
			IsValidSelectionDelegate = item => true;
			// The button raises AcceptCommand, which ExecuteCommand turns into CommandResult.Ok.
			ButtonsData = new List<DialogButtonData> { new DialogButtonData(int.MaxValue, DockSide.Right, Properties.Resources.Ok_s, AcceptCommand, false, true) };	// Add a button with no callback

			// The header comes from the main component's repository. Each manager below looks it
			// up again by the same ISN, so all tabs read the same header.
			ComponentHeader compHdr = ProjectManager.Instance.MainComponent.ComponentsRepository.GetByIsn(compHdrIsn);
			ComponentBase component;
			// TryGetValue leaves component null when ComponentMap has no entry for the GlobalIsn,
			// and that value is passed unchanged to every manager.
			ProjectManager.Instance.ComponentMap.TryGetValue(compHdr.GlobalIsn, out component);

			// Each manager copies only its own type's range out of the header's exposed items, so
			// the tabs never share elements.
			ComponentExposedItemsManager modelsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Models, compHdrIsn);
			ComponentExposedItemsManager filesManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Files, compHdrIsn);
			ComponentExposedItemsManager programsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Programs, compHdrIsn);
			ComponentExposedItemsManager helpsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Helps, compHdrIsn);
			ComponentExposedItemsManager rightsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Rights, compHdrIsn);
			ComponentExposedItemsManager eventsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Events, compHdrIsn);
			ComponentExposedItemsManager functionsManager = new ComponentExposedItemsManager(component, com.torrimex.util.ComponentItemType.Funcs, compHdrIsn);

			// Tabs appear in the order they are added. The files manager is shown under the
			// DataSource label.
			AddPresenter(Properties.Resources.Models_s, new ComponentExposedItemsPresenter(modelsManager));
			AddPresenter(Properties.Resources.DataSource_s, new ComponentExposedItemsPresenter(filesManager));
			AddPresenter(Properties.Resources.Programs_s, new ComponentExposedItemsPresenter(programsManager));
			AddPresenter(Properties.Resources.Helps_s, new ComponentExposedItemsPresenter(helpsManager));
			AddPresenter(Properties.Resources.Rights_s, new ComponentExposedItemsPresenter(rightsManager));
			AddPresenter(Properties.Resources.Events_s, new ComponentExposedItemsPresenter(eventsManager));
			AddPresenter(Properties.Resources.Functions_s, new ComponentExposedItemsPresenter(functionsManager));

			contentArea.TabStripPlacement = Dock.Top;
		}

		public Predicate<Object> IsValidSelectionDelegate { get; set; }

		/// <summary>
		/// Any command other than Close and Accept is reported as NotHandled, which leaves it to
		/// the dialog window.
		/// </summary>
		public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			if (cmd == CommonCommands.CloseCommand)
				return CommandResult.Close;

			else if (cmd == AcceptCommand)
				return CommandResult.Ok;
			else
				return CommandResult.NotHandled;
		}

		/// <summary>
		/// Every command is reported as executable, including the OK button's AcceptCommand.
		/// </summary>
		public bool CanExecuteCommand(ICommand cmd)
		{
			return true;
		}

		/// <summary>
		/// The dialog hosts this presenter itself as its content.
		/// </summary>
		public Control ContentPresenter { get { return this; } }

		/// <summary>
		/// The preferred size is whatever Width and Height are currently set to. Assigning it
		/// throws NotSupportedException.
		/// </summary>
		public System.Windows.Size PreferredSize
		{
			get { return new System.Windows.Size(this.Width, this.Height); }
			set { throw new NotSupportedException(); }
		}

		public System.Windows.Size PreferredMinimumSize { get; set; }

		public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

		public List<DialogButtonData> ButtonsData { get; set; }

		public virtual string Title { get; set; }

		/// <summary>
		/// Reading Data throws NotSupportedException, so the caller learns only the CommandResult
		/// and gets no result object.
		/// </summary>
		public object Data { get { throw new NotSupportedException(); } }

		public void PrepareToShowDialog() {}
	}
}
