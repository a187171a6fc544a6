/*
 * Runs a form designer session: it builds a design host for a list of forms, tracks which form is
 * being edited, and handles editor and studio commands such as alignment, spacing, z-order, tab
 * order, linking, deletion, help and web generation. The constructor calls Initialize, which
 * creates the host and subscribes to selection, transaction, drop and preview events; Dispose and
 * UnregisterEventHandlers undo those subscriptions. Menu commands pass through
 * CanExecuteExternalCommand or CanExec for enablement and then through ExecuteExternalCommand or
 * HandleCommand for execution. Most edits run inside a designer transaction. The transaction
 * handlers refresh the edited forms and the mobile preview only when the outermost transaction
 * closes.
 */
using ShowOrderHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms.Design;
using System.Collections;
using Studio.VSIntegration.Designer.ToolboxItems;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Drawing.Design;
using System.Windows.Controls.Primitives;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using TorriMex.Common;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio.Project;
using System.Linq.Expressions;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using com.torrimex.util;
using com.torrimex.controls.designers;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Common.Utils;
using System.Windows;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication;

namespace TorriMex.Studio.Designer
{
	public class FormDesigner : IFormDesigner, IDisposable, INotifyNewSelection, ICommandHandler
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Isn of the first form in the list given to the constructor. It is captured once and does
		/// not follow later changes to the forms list.
		/// </summary>
		protected readonly int formIsn;
		/// <summary>
		/// Task owning the first form, captured at construction alongside formIsn.
		/// </summary>
		protected readonly Task task;
		internal UndoRedoEngine UndoRedoEngine;
		private HostSurfaceManager hostSurfaceManager;
		protected HostControl hostControl;
		private DragDropBehavior dragDropBehavior;
		/// <summary>
		/// Model class of the first form. IsToolboxItemSupported accepts a toolbox item only when
		/// the item's model type maps to this same class. ResetFormData recomputes it.
		/// </summary>
		private ModelClass formClass;
		/// <summary>
		/// Set while a transaction whose description is in HostSurface.TransactionsToIgnore is
		/// open. It suppresses the refresh when the outermost transaction closes, and is then reset
		/// on that same close.
		/// </summary>
		protected bool noRefreshTransaction = false;
		/// <summary>
		/// Set when a transaction described as creating components from the toolbox opens. It skips
		/// RefreshFormDesigner, but not the preview refresh, and is always cleared when the
		/// outermost transaction closes.
		/// </summary>
		protected bool shouldSkipRefreshCollection = false;
		/// <summary>
		/// Active TabOrder or ZOrder overlay, or null when neither is shown. ExecuteTabOrder and
		/// ExecuteZOrder use a non-null value to mean "toggle off".
		/// </summary>
		private ShowOrderBase order;
		private bool TabOrderIsActive = false;
		private bool ZOrderIsActive = false;
		/// <summary>
		/// Link session started by ExecuteLink. It is kept until its Exit event fires, and
		/// linkIsActive blocks a second session in the meantime.
		/// </summary>
		private LinkParent linkParent;
		private bool linkIsActive = false;
		private IndicateParent indicateParent;
		public HostControl HostControl { get { return hostControl; } }
		public IDesignerHost DesignerHost { get { return hostControl.DesignerHost; } }
		public List<DesignerForm> FormsList
		{
			get
			{
				return ((IDesignerContainer)HostControl.DesignerHost.RootComponent).FormsList;
			}
		}
		public bool IsUnSelectingAllControls { get; set; }
		/// <summary>
		/// Description of the most recently opened transaction. TransactionClosing reads it to
		/// choose between a full property refresh and a plain refresh.
		/// </summary>
		private string transactionDescription = "";
		/// <summary>
		/// Objects returned by each form's GetDeferInitDataObject. They are filled when a
		/// transaction opens with the list empty, and disposed and cleared when the outermost
		/// transaction closes, so nested transactions share a single set.
		/// </summary>
		private List<IDisposable> deferFormDataInitData = new List<IDisposable>();

		/// <summary>
		/// formsList must be non-empty and its first entry must be a FormData, because both the Isn
		/// and the Task are read from element 0 before the host is built.
		/// </summary>
		public FormDesigner(HostSurfaceManager hostSurfaceManager, List<IDesignerComponentData> formsList, IMenuCommandService menuCommandService)
		{
			this.hostSurfaceManager = hostSurfaceManager;
			this.formIsn = ((FormData)formsList[0]).Isn;
			this.task = ((FormData)formsList[0]).Task;
			Initialize(formsList, menuCommandService);
		}

		public object HostedControl { get { return ((IDesignerContainer)HostControl.DesignerHost.RootComponent).CurrentEditableForm; } }

		public virtual void InitializeEvents(object eventOwner)
		{
		}

		/// <summary>
		/// Order matters here: the host must exist before FormsList, ZoomedForm or DesignerHost are
		/// read, since each of these goes through hostControl. The new surface is made the
		/// manager's active surface. The zoomed form's peer has its size-changed handler removed
		/// when a drop begins and restored when the drop ends. The transaction and preview events
		/// are detached again in UnregisterEventHandlers.
		/// </summary>
		protected void Initialize(List<IDesignerComponentData> formsList, IMenuCommandService menuCommandService)
		{
			hostControl = hostSurfaceManager.GetNewHost(formsList, menuCommandService);
			hostSurfaceManager.ActiveDesignSurface = (DesignSurface)hostControl.HostSurface;
			formClass = ModelTypesEnumConversion.ModelTypeToModelClass(FormsList[0].DesignerComponentPeer.ParentForm.PropList.ModelType);
			hostControl.HostSurface.NewSelection += HostSurface_NewSelection;
			UndoRedoEngine = new UndoRedoEngine(this);
			var zoomedForm = HostControl.HostSurface.ZoomedForm;
			var designer = DesignerHost.GetDesigner(zoomedForm) as FormDocumentDesigner;
			designer.FormBeginDropEvent += ((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)zoomedForm.DesignerComponentPeer).UnRegisterSizeChangedEvent;
			designer.FormEndDropEvent += ((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)zoomedForm.DesignerComponentPeer).RegisterSizeChangedEvent;
			DesignerHost.TransactionOpening += DesignerHost_TransactionOpening;
			DesignerHost.TransactionClosing += DesignerHost_TransactionClosing;
			((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)HostControl.HostSurface.ZoomedForm.DesignerComponentPeer).RefreshPreviewPane += FormDesigner_RefreshPreviewPane;

			// In the full task editor, the zoomed form is given the mobile default size during
			// setup.
			if (StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)HostControl.HostSurface.ZoomedForm.DesignerComponentPeer).CheckAndSetMobileDefaultSize();
			}
		}

		/// <summary>
		/// Defers the check to the current dispatcher at Render priority, so it runs only after
		/// pending higher-priority work. If the zoomed form asks for the layout dialog, the form is
		/// selected in the property grid and the schema UI editor is opened on it.
		/// </summary>
		public void Init()
		{
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, (Action)(() =>
			{
				if (((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)HostControl.HostSurface.ZoomedForm.DesignerComponentPeer).ParentForm.ShouldOpenLayoutDialog())
				{
					HostControl.HostSurface.Package.PropertyGridHelper.PropertyGrid.SelectedObject = HostControl.HostSurface.ZoomedForm;
					HostControl.HostSurface.Package.PropertyGridHelper.OpenUIEditor(PropType.SCHEMA);
				}
			}));
		}

		/// <summary>
		/// Runs for every opening, including nested ones. The deferred-init objects are collected
		/// only when the list is empty, that is, on the first opening since the last outermost
		/// close.
		/// </summary>
		private void DesignerHost_TransactionOpening(object sender, EventArgs e)
		{
			transactionDescription = DesignerHost.TransactionDescription;
			if (deferFormDataInitData.Count == 0)
			{
				foreach (var formData in this.FormsList.Select(x => x.DesignerComponentPeer.ParentForm))
				{
					deferFormDataInitData.Add(formData.GetDeferInitDataObject());
				}
			}
			if (HostSurface.TransactionsToIgnore.Contains(((IDesignerHost)sender).TransactionDescription))
			{
				noRefreshTransaction = true;
			}

			// Substring match, so any description containing this text disables the collection
			// refresh for the rest of the outermost transaction.
			if (((IDesignerHost)sender).TransactionDescription.Contains("Creating components in tool"))
			{
				shouldSkipRefreshCollection = true;
			}

			// During a resize of a frame-set form, the split container's peer events are
			// unregistered so that they do not fire while the resize is in progress.
			if (HostControl.HostSurface.CurrentEditableForm is DesignerFormFrameSet && ((IDesignerHost)sender).TransactionDescription.Contains("Resize"))
			{
				if (((DesignerFormFrameSet)HostControl.HostSurface.CurrentEditableForm).SplitContainer != null)
				{
					((DesignerFormFrameSet)HostControl.HostSurface.CurrentEditableForm).SplitContainer.DesignerComponentPeer.UnregisterEvents();
				}
			}

			// During a resize on an IO form, each selected table panel's control data is put into
			// deferred property-change mode. TransactionClosing disposes that deferred data on the
			// outermost close.
			if (HostControl.HostSurface.CurrentEditableForm is IODesignerForm && transactionDescription.Contains("Resize"))
			{
				foreach (var control in SelectedComponents.OfType<DesignerTableControlPanel>())
				{
					control.DesignerComponentPeer.ParentForm.ControlsDataMEM.DeferChangeItemProperty(control.DesignerComponentPeer.ControlData);
				}
			}
		}

		/// <summary>
		/// Only the outermost close (LastTransaction) does any work. The deferred data is disposed
		/// first, and then the designer is refreshed only if the transaction committed and was not
		/// marked as ignored. An ignored or cancelled transaction takes the else branch, which
		/// clears noRefreshTransaction.
		/// </summary>
		private void DesignerHost_TransactionClosing(object sender, DesignerTransactionCloseEventArgs e)
		{
			if (e.LastTransaction)
			{
				this.deferFormDataInitData.ForEach(x => x.Dispose());
				this.deferFormDataInitData.Clear();
				if (HostControl.HostSurface.CurrentEditableForm is IODesignerForm && transactionDescription.Contains("Resize"))
				{
					foreach (var control in SelectedComponents.OfType<DesignerTableControlPanel>())
					{
						control.DesignerComponentPeer.ParentForm.ControlsDataMEM.DisposeDeferChangeItemPropertyData();
					}
				}
				if (e.TransactionCommitted && !noRefreshTransaction)
				{
					if (!shouldSkipRefreshCollection)
					{
						// This exact description requests a refresh that also reloads properties
						// (RefreshFormDesigner(true)); every other committed description refreshes
						// without them.
						if (transactionDescription == "Update refreshable property")
						{
							this.RefreshFormDesigner(true);
						}
						else
						{
							this.RefreshFormDesigner(false);
						}
					}
					HostControl.HostSurface.Package.MobilePreviewPane.Refresh(false);
				}
				else
				{
					noRefreshTransaction = false;
				}
				shouldSkipRefreshCollection = false;
			}
		}

		/// <summary>
		/// Refreshes the collections of the zoomed form and, if present, its ancestor, using the
		/// list built by GetCurrentlyEditingForms. Overrides can change the refresh.
		/// </summary>
		protected virtual void RefreshFormDesigner(bool refreshProperties)
		{
			foreach (var formPeer in this.GetCurrentlyEditingForms(String.Empty))
			{
				formPeer.ParentForm.RefreshCollection(refreshProperties, true);
			}
		}

		/// <summary>
		/// Preview refreshes requested by the form peer are dropped while a transaction is open.
		/// The outermost TransactionClosing refreshes the preview once instead.
		/// </summary>
		private void FormDesigner_RefreshPreviewPane(object sender, EventArgs args)
		{
			if (!DesignerHost.InTransaction)
			{
				HostControl.HostSurface.Package.MobilePreviewPane.Refresh(false);
			}
		}

		/// <summary>
		/// When a real selection arrives, the form that owns the first selected component becomes
		/// the current editable form, and the studio's dummy window is updated with that form's
		/// task window handle and Isn. This step is skipped while IsUnSelectingAllControls is set.
		/// The event is forwarded to NewSelection subscribers in either case.
		/// </summary>
		protected virtual void HostSurface_NewSelection(object sender, NewSelectionEventArgs eventArgs)
		{
			if (!IsUnSelectingAllControls)
			{
				if (eventArgs.NewSelection.Count > 0 && eventArgs.NewSelection[0] is IDesignerComponent)
				{
					var form = ((IDesignerComponent)eventArgs.NewSelection[0]).DesignerComponentPeer.GetParentForm();
					this.HostControl.HostSurface.CurrentEditableForm = form;
					StudioDllWrapper.Instance.UpdateHybridStudioDummyWindow(form.DesignerComponentPeer.ParentForm.Task.DisplayForms.Handle, form.DesignerComponentPeer.ParentForm.Isn);
				}
			}
			if (NewSelection != null)
			{
				NewSelection(this, eventArgs);
			}
		}
		private void test_ComponentChanging(object sender, ComponentChangingEventArgs e)
		{
			Console.WriteLine();
		}

		/// <summary>
		/// The argument must be an OLE IDataObject. It is deserialized through the global toolbox
		/// service, and the item is accepted only if it is a FormDesignerToolboxItem with a
		/// non-zero model type whose model class matches formClass.
		/// </summary>
		public bool IsToolboxItemSupported(object toolboxItem)
		{
			Microsoft.VisualStudio.OLE.Interop.IDataObject dataObject = (Microsoft.VisualStudio.OLE.Interop.IDataObject)toolboxItem;
			var item = ((IToolboxService)Package.GetGlobalService(typeof(IToolboxService))).DeserializeToolboxItem(dataObject) as FormDesignerToolboxItem;
			return item != null && item.ModelType != 0 && ModelTypesEnumConversion.ModelTypeToModelClass(item.ModelType) == formClass;
		}

		private void tbi_ComponentsCreated(object sender, ToolboxComponentsCreatedEventArgs e)
		{
			Console.WriteLine();
		}

		private void tbi_ComponentsCreating(object sender, ToolboxComponentsCreatingEventArgs e)
		{
			Console.WriteLine();
		}
		/// <summary>
		/// Event detachment and the undo engine come first because both reach the host surface. The
		/// surface itself is disposed last.
		/// </summary>
		public virtual void Dispose()
		{
			UnregisterEventHandlers();
			hostControl.HostSurface.NewSelection -= HostSurface_NewSelection;
			this.UndoRedoEngine.Dispose();
			hostControl.HostSurface.DisposeHostSurface();
		}

		/// <summary>
		/// Detaches the handlers Initialize attached to the designer host and to the zoomed form's
		/// peer. Each step is guarded, so it can run when the host or the zoomed form is already
		/// gone.
		/// </summary>
		public void UnregisterEventHandlers()
		{
			if (DesignerHost != null)
			{
				DesignerHost.TransactionOpening -= DesignerHost_TransactionOpening;
				DesignerHost.TransactionClosing -= DesignerHost_TransactionClosing;
				var rootComponent = ((IDesignerContainer)DesignerHost.RootComponent).ZoomedForm;
				if (rootComponent != null)
				{
					((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)rootComponent.DesignerComponentPeer).RefreshPreviewPane -= FormDesigner_RefreshPreviewPane;
				}
			}
		}

		#region INotifyNewSelection

		public event TorriMex.Studio.Forms.NewSelectionEventHandler NewSelection;
		#endregion INotifyNewSelection

		#region IDesignerController

		public void InitializeSelection()
		{
			HostControl.HostSurface.InitSelection();
		}

		/// <summary>
		/// Reads and writes go straight to the host surface; no selection is cached here.
		/// </summary>
		public System.Collections.IList SelectedComponents
		{
			get
			{
				return hostControl.HostSurface.GetSelectedItems();
			}
			set
			{
				hostControl.HostSurface.SetSelectedComponents(value);
			}
		}

		#endregion IDesignerController

		#region External menu command handling

		/// <summary>
		/// A read-only selection disables every command except TabOrder, so tab order can still be
		/// viewed. While the z-order overlay is active, every command is disabled. Frame-set forms
		/// use their own, smaller set of rules. Any other command falls back to the Enabled state
		/// of the command registered in the surface's menu command service.
		/// </summary>
		public virtual bool CanExecuteExternalCommand(CommandID commandID)
		{
			if (ProjectManager.Instance.IsSelectedItemsReadOnly && commandID.ID != (int)VSConstants.VSStd97CmdID.TabOrder)
			{
				return false;
			}
			if (ZOrderIsActive)
				return false;

			if (HostedControl is DesignerFormFrameSet)
			{
				return CanExecuteExternalCommandForFrameSetForm(commandID);
			}

			switch (commandID.ID)
			{
				case (int)VSConstants.VSStd97CmdID.BringToFront:
					return this.CanExecuteChangeZOrderCommand();
				case (int)VSConstants.VSStd97CmdID.SendToBack:
					return this.CanExecuteChangeZOrderCommand();
				case (int)VSConstants.VSStd97CmdID.TabOrder:
					// Tab order needs at least one control on the current editable form.
					return this.HasControls();
				case (int)VSConstants.VSStd97CmdID.Undo:
					return UndoRedoEngine.UndoableActionsCount > 0;
				case (int)VSConstants.VSStd97CmdID.Redo:
					return UndoRedoEngine.RedoableActionsCount > 0;
				case (int)VSConstants.VSStd97CmdID.AlignBottom:
				case (int)VSConstants.VSStd97CmdID.AlignHorizontalCenters:
				case (int)VSConstants.VSStd97CmdID.AlignLeft:
				case (int)VSConstants.VSStd97CmdID.AlignRight:
				case (int)VSConstants.VSStd97CmdID.AlignTop:
				case (int)VSConstants.VSStd97CmdID.AlignVerticalCenters:
					return this.CanExecuteAlignCommand();
				default:
					return ((IMenuCommandService)hostControl.HostSurface.GetService(typeof(IMenuCommandService))).FindCommand(commandID).Enabled;
			}
		}
		/// <summary>
		/// Frame-set forms support only these commands; all others are disabled. Centering needs
		/// exactly one selected item, and that item must be a DesignerForm.
		/// </summary>
		private bool CanExecuteExternalCommandForFrameSetForm(CommandID commandID)
		{
			switch (commandID.ID)
			{
				case (int)VSConstants.VSStd97CmdID.CenterHorizontally:
				case (int)VSConstants.VSStd97CmdID.CenterVertically:
					return (SelectedComponents.Count == 1) ? SelectedComponents[0] is DesignerForm : false;
				case (int)VSConstants.VSStd97CmdID.Undo:
					return UndoRedoEngine.UndoableActionsCount > 0;
				case (int)VSConstants.VSStd97CmdID.SelectAll:
				case (int)VSConstants.VSStd97CmdID.TabOrder:
					return ((IMenuCommandService)hostControl.HostSurface.GetService(typeof(IMenuCommandService))).FindCommand(commandID).Enabled;
				case (int)VSConstants.VSStd97CmdID.Redo:
					return UndoRedoEngine.RedoableActionsCount > 0;
				default:
					return false;
			}
		}

		/// <summary>
		/// Commands without a case here are passed to the surface's menu command service through
		/// GlobalInvoke.
		/// </summary>
		public void ExecuteExternalCommand(CommandID commandID)
		{
			IMenuCommandService service = (IMenuCommandService)hostControl.HostSurface.GetService(typeof(IMenuCommandService));

			switch (commandID.ID)
			{
				case (int)VSConstants.VSStd97CmdID.TabOrder:
					ExecuteTabOrder();
					break;
				case (int)VSConstants.VSStd97CmdID.BringToFront:
					this.ExecuteBringToFront();
					break;
				case (int)VSConstants.VSStd97CmdID.SendToBack:
					this.ExecuteSendToBack();
					break;
				case (int)VSConstants.VSStd97CmdID.Undo:
					UndoRedoEngine.OnUndoRedo(UndoRedoAction.Undo);
					return;
				case (int)VSConstants.VSStd97CmdID.Redo:
					UndoRedoEngine.OnUndoRedo(UndoRedoAction.Redo);
					break;
				case (int)VSConstants.VSStd97CmdID.SelectAll:
					HostControl.HostSurface.HandleSelectAll();
					break;
				case (int)VSConstants.VSStd97CmdID.AlignBottom:
				case (int)VSConstants.VSStd97CmdID.AlignHorizontalCenters:
				case (int)VSConstants.VSStd97CmdID.AlignLeft:
				case (int)VSConstants.VSStd97CmdID.AlignRight:
				case (int)VSConstants.VSStd97CmdID.AlignTop:
				case (int)VSConstants.VSStd97CmdID.AlignVerticalCenters:
					this.ExecuteAlign((VSConstants.VSStd97CmdID)commandID.ID);
					break;
				case (int)VSConstants.VSStd97CmdID.VertSpaceMakeEqual:
					this.ExecuteMakeVerticalSpaceEqual();
					break;
				case (int)VSConstants.VSStd97CmdID.HorizSpaceMakeEqual:
					this.ExecuteMakeHorizontalSpaceEqual();
					break;
				default:
					service.GlobalInvoke(commandID);
					break;
			}

		}

		/// <summary>
		/// Only TabOrder reports a status: true while the tab-order overlay is shown, which lets
		/// the shell show the command as checked.
		/// </summary>
		public object GetExternalCommandStatus(CommandID commandID)
		{
			if (commandID.ID == (int)VSConstants.VSStd97CmdID.TabOrder)
			{
				return this.TabOrderIsActive;
			}
			else
			{
				return false;
			}
		}

		public virtual bool IsExternalCommandVisible(CommandID commandID)
		{
			return true;
		}

		/// <summary>
		/// show=true initializes the overlay in order, listens for its exit, and replaces the
		/// selection with the hosted form. show=false detaches the handler, disposes the overlay
		/// and clears order, so the next toggle creates a fresh one. The removal works because
		/// delegates with the same target and method compare equal.
		/// </summary>
		private void ExecuteShowOrder(bool show)
		{
			if (show)
			{
				order.Init();
				order.ExitShowOrder += new ExitBehavior(order_ExitShowOrder);
				ISelectionService selectionService = (ISelectionService)this.HostControl.DesignerHost.GetService(typeof(ISelectionService));
				selectionService.SetSelectedComponents(new object[] { this.HostedControl }, SelectionTypes.Replace);

			}
			else
			{
				order.ExitShowOrder -= new ExitBehavior(order_ExitShowOrder);
				order.Dispose();
				order = null;
			}
		}
		/// <summary>
		/// Replacing the selection with an empty array deselects every component.
		/// </summary>
		public void UnSelectAll()
		{
			ISelectionService selectionService = (ISelectionService)this.HostControl.DesignerHost.GetService(typeof(ISelectionService));
			selectionService.SetSelectedComponents(new object[] { }, SelectionTypes.Replace);
		}
		/// <summary>
		/// Called when the user leaves the overlay. It clears both active flags and asks the shell
		/// to re-query command states, so TabOrder and the other commands become enabled again.
		/// </summary>
		private void order_ExitShowOrder(object sender, EventArgs e)
		{
			this.ExecuteShowOrder(false);
			this.TabOrderIsActive = this.ZOrderIsActive = false;
			IVsUIShell service = (IVsUIShell)hostControl.HostSurface.GetService(typeof(IVsUIShell));
			service.UpdateCommandUI(0);
		}

		/// <summary>
		/// Toggles the overlay. With no overlay, a TabOrder is created and shown. Otherwise the
		/// flag is cleared and whatever overlay is in order is hidden and disposed.
		/// </summary>
		private void ExecuteTabOrder()
		{
			if (order == null)
			{
				order = new TabOrder(this.HostControl.DesignerHost);
				this.TabOrderIsActive = true;
			}
			else
			{
				this.TabOrderIsActive = false;
			}
			this.ExecuteShowOrder(this.TabOrderIsActive);
		}

		/// <summary>
		/// Same toggle as ExecuteTabOrder, but it creates a ZOrder overlay and drives
		/// ZOrderIsActive.
		/// </summary>
		private void ExecuteZOrder()
		{
			if (order == null)
			{
				order = new ZOrder(this.HostControl.DesignerHost);
				this.ZOrderIsActive = true;
			}
			else
			{
				this.ZOrderIsActive = false;
			}
			this.ExecuteShowOrder(this.ZOrderIsActive);
		}

		/// <summary>
		/// Starts a link session on the current selection. linkIsActive stays true until
		/// ExitLinkParent runs, and CanExecuteLink is false during that time.
		/// </summary>
		private void ExecuteLink()
		{
			this.linkIsActive = true;
			this.linkParent = new LinkParent(this.DesignerHost, this.SelectedComponents);
			this.linkParent.Exit += new ExitBehavior(this.ExitLinkParent);
		}

		/// <summary>
		/// Inside one transaction, each edited form detaches only those linked controls whose
		/// ParentForm is that form, passing their Isns. Columns and unlinked controls are not
		/// included because GetLinkedControls filters them out.
		/// </summary>
		private void ExecuteUnLink()
		{
			using (DesignerTransaction t = DesignerHost.CreateTransaction("Unlinking control"))
			{
				List<ControlData> linkedControls = this.GetLinkedControls();

				foreach (var formPeer in this.GetCurrentlyEditingForms(t.Description))
				{
					formPeer.ParentForm.DetachControls(linkedControls.Where(x => x.ParentForm == formPeer.ParentForm).Select(y => y.Isn).ToList());
				}
				t.Commit();
			}
		}

		/// <summary>
		/// Ends the link session and refreshes the shell's command states, so Link can be enabled
		/// again.
		/// </summary>
		private void ExitLinkParent(object sender, EventArgs e)
		{
			this.linkIsActive = false;
			this.linkParent = null;
			IVsUIShell service = (IVsUIShell)hostControl.HostSurface.GetService(typeof(IVsUIShell));
			service.UpdateCommandUI(0);
		}

		/// <summary>
		/// Uses the first selected component. CanExecuteIndicateParent requires exactly one
		/// selected component and that it be a linked control.
		/// </summary>
		private void ExecuteIndicateParent()
		{
			this.indicateParent = new IndicateParent(this.DesignerHost, (IDesignerComponent)SelectedComponents[0]);
			this.indicateParent.Exit += new ExitBehavior(this.ExitIndicateParent);

		}

		private void ExitIndicateParent(object sender, EventArgs e)
		{
			this.indicateParent = null;
			IVsUIShell service = (IVsUIShell)hostControl.HostSurface.GetService(typeof(IVsUIShell));
			service.UpdateCommandUI(0);
		}

		/// <summary>
		/// Applies the mobile default size to the zoomed form and, when the root is a container
		/// with an ancestor form, to that ancestor as well.
		/// </summary>
		private void ExecuteMobileDesignMode()
		{
			((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)((IDesignerContainer)DesignerHost.RootComponent).ZoomedForm.DesignerComponentPeer).CheckAndSetMobileDefaultSize();
			var designerContainer = DesignerHost.RootComponent as DesignerContainerControl;
			if (designerContainer != null)
			{
				var wnd = designerContainer.AncestorForm;

				if (wnd != null)
				{
					((TorriMex.Studio.FormDesignerControls.DesignerControlsPeers.DesignerFormPeer)wnd.DesignerComponentPeer).CheckAndSetMobileDefaultSize();
				}
			}
		}

		/// <summary>
		/// Index 0 is the back of the z-order.
		/// </summary>
		private void ExecuteSendToBack()
		{
			ExecuteChangeZOrderCommand(0);
		}

		/// <summary>
		/// The last index of the parent form's control list is the front. For example, with 5
		/// controls the target index is 4.
		/// </summary>
		private void ExecuteBringToFront()
		{
			ExecuteChangeZOrderCommand(((MultipleElementManager)((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData.ParentForm.ControlsDataMEM).Items.Count - 1);
		}

		/// <summary>
		/// When the document outline pane is active, help for that pane is shown. Otherwise help is
		/// shown for the first selected control, or at form level with Isn 0 when that component
		/// has no control data.
		/// </summary>
		private void ExecuteHelp()
		{
			if (this.hostControl.HostSurface.Package.IsDocumentOutlinePaneActive)
			{
				StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId.DocumentOutlinePane, true, 0);
			}
			else
			{
				var selectedControlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
				if (selectedControlData != null)
				{
					selectedControlData.ParentForm.OpenHelpWindow(selectedControlData.Isn);
				}
				else
				{
					FormsList.First().DesignerComponentPeer.ParentForm.OpenHelpWindow(0);
				}
			}
		}

		/// <summary>
		/// Moves the control one place forward in its form's control list. Nothing happens when it
		/// is already last: at idx 4 with 5 items, 5 &lt; 5 fails.
		/// </summary>
		private void ExecuteMoveForward()
		{
			ControlData control = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
			int idx = control.ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(control);
			if (idx + 1 < control.ParentForm.ControlsDataMEM.Items.Count)
				ExecuteChangeZOrderCommand(idx + 1);
		}

		/// <summary>
		/// Moves the control one place backward. Nothing happens when it is already at index 0.
		/// </summary>
		private void ExecuteMoveBackward()
		{
			ControlData control = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
			int idx = control.ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf(control);
			if (idx > 0)
				ExecuteChangeZOrderCommand(idx - 1);
		}

		/// <summary>
		/// Works on the first selected component and wraps the move in a "Change Z order"
		/// transaction, so it is undoable and refreshes the forms when committed.
		/// </summary>
		private void ExecuteChangeZOrderCommand(int newIndex)
		{
			using (DesignerTransaction t = hostControl.HostSurface.DesignerHost.CreateTransaction("Change Z order"))
			{
				ControlData control = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
				control.ParentForm.ChangeControlZOrder(control, newIndex);
				t.Commit();
			}
		}
		/// <summary>
		/// Needs at least two selected components that have control data. Alignment is refused if
		/// any selected control's ContainerParent is also selected, for example a panel selected
		/// together with a control inside it, because moving one would also move the other.
		/// </summary>
		private bool CanExecuteAlignCommand()
		{
			var controlDataList = SelectedComponents.OfType<IDesignerComponent>().Where(component => component.DesignerComponentPeer.ControlData != null).Select(component => component.DesignerComponentPeer.ControlData).ToList();

			if (controlDataList.Count < 2)
			{
				return false;
			}
			foreach (var controlData in controlDataList)
			{
				if (controlDataList.Contains(controlData.ContainerParent))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// All alignment variants run in one "Align" transaction. The first item in the selection
		/// order is the reference, and only the items after it are moved.
		/// </summary>
		private void ExecuteAlign(VSConstants.VSStd97CmdID command)
		{
			using (DesignerTransaction t = hostControl.HostSurface.DesignerHost.CreateTransaction("Align"))
			{
				var controlDataList = SelectedComponents.OfType<IDesignerComponent>().Where(component => component.DesignerComponentPeer.ControlData != null).Select(component=>component.DesignerComponentPeer.ControlData).ToList();

				switch (command)
				{
					case VSConstants.VSStd97CmdID.AlignBottom:
						ExecuteAlignBottom(controlDataList);
						break;
					case VSConstants.VSStd97CmdID.AlignRight:
						ExecuteAlignRight(controlDataList);
						break;
					case VSConstants.VSStd97CmdID.AlignTop:
						ExecuteAlignTop(controlDataList);
						break;
					case VSConstants.VSStd97CmdID.AlignLeft:
						ExecuteAlignLeft(controlDataList);
						break;
					case VSConstants.VSStd97CmdID.AlignHorizontalCenters:
						ExecuteAlignHorizontalCenters(controlDataList);
						break;
					case VSConstants.VSStd97CmdID.AlignVerticalCenters:
						ExecuteAlignVerticalCenters(controlDataList);
						break;
				}
				t.Commit();
			}
		}

		/// <summary>
		/// Matches bottoms to the reference's bottom (Top + Height). Example: a reference at Top
		/// 100, Height 30 gives 130, so a control of Height 20 gets Top 110. A line with a negative
		/// Height (-15) gets Top 130 directly.
		/// </summary>
		private void ExecuteAlignBottom(List<ControlData> controlDataList)
		{
			long maxBottom = controlDataList[0].PropList.Top + controlDataList[0].PropList.Height;
			for (int i = 1; i < controlDataList.Count; i++)
			{
				// The property is set inside an EventsSuppresser scope. The form's reorder flag
				// and control info are updated afterwards, outside that scope.
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					if (controlDataList[i].PropList.ModelType.IsLine() && controlDataList[i].PropList.Height < 0)
					{
						controlDataList[i].PropList.Top = maxBottom;
					}
					else
					{
						controlDataList[i].PropList.Top = maxBottom - controlDataList[i].PropList.Height;
					}
				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Matches right edges. Example: a reference at Left 10, Width 50 gives a right edge of 60,
		/// so a control of Width 20 gets Left 40.
		/// </summary>
		private void ExecuteAlignRight(List<ControlData> controlDataList)
		{
			long maximumRight = controlDataList[0].PropList.Left + controlDataList[0].PropList.Width;
			for (int i = 1; i < controlDataList.Count; i++)
			{
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					controlDataList[i].PropList.Left = maximumRight - controlDataList[i].PropList.Width;
				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Copies the reference's Top. A line with a negative Height is offset by its absolute
		/// height: with a reference Top of 50 and a line Height of -15, the line gets Top 65.
		/// </summary>
		private void ExecuteAlignTop(List<ControlData> controlDataList)
		{
			for (int i = 1; i < controlDataList.Count; i++)
			{
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					if (controlDataList[i].PropList.ModelType.IsLine() && controlDataList[i].PropList.Height < 0)
					{
						controlDataList[i].PropList.Top = controlDataList[0].PropList.Top + Math.Abs(controlDataList[i].PropList.Height);
					}
					else
					{
						controlDataList[i].PropList.Top = controlDataList[0].PropList.Top;
					}

				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Copies the reference's Left to every other selected control.
		/// </summary>
		private void ExecuteAlignLeft(List<ControlData> controlDataList)
		{
			for (int i = 1; i < controlDataList.Count; i++)
			{
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					controlDataList[i].PropList.Left = controlDataList[0].PropList.Left;
				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Centers along the reference's vertical center line, using integer arithmetic. Example:
		/// Left 10, Width 40 gives (20+40)/2 = 30, so a control of Width 20 gets Left 30 - 10 = 20.
		/// </summary>
		private void ExecuteAlignVerticalCenters(List<ControlData> controlDataList)
		{
			long verticalCenter = (controlDataList[0].PropList.Left * 2 + controlDataList[0].PropList.Width) / 2;
			for (int i = 1; i < controlDataList.Count; i++)
			{
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					controlDataList[i].PropList.Left = verticalCenter - controlDataList[i].PropList.Width / 2;
				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Centers along the reference's horizontal center line in the same way. Example: Top 100,
		/// Height 30 gives (200+30)/2 = 115, so a control of Height 10 gets Top 110.
		/// </summary>
		private void ExecuteAlignHorizontalCenters(List<ControlData> controlDataList)
		{
			long horizontalCenter = (controlDataList[0].PropList.Top * 2 + controlDataList[0].PropList.Height) / 2;
			for (int i = 1; i < controlDataList.Count; i++)
			{
				using (new EventsSuppresser(controlDataList[i].PropList))
				{
					controlDataList[i].PropList.Top = horizontalCenter - controlDataList[i].PropList.Height / 2;
				}
				controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
				controlDataList[i].ParentForm.InitControlsInfo(true);
			}
		}

		/// <summary>
		/// Sorts the controls by Top and adds up the gaps between consecutive controls. It then
		/// redistributes the sum evenly, keeping the topmost control in place. Example: tops 0, 30
		/// and 80 with height 10 give gaps 20 + 40 = 60 and a space of 30, so the new tops are 0,
		/// 40 and 80. Integer division drops any remainder.
		/// </summary>
		private void ExecuteMakeVerticalSpaceEqual()
		{
			using (DesignerTransaction t = hostControl.HostSurface.DesignerHost.CreateTransaction("MakeVerticalSpaceEqual"))
			{
				var controlDataList = SelectedComponents.OfType<IDesignerComponent>().Where(component => component.DesignerComponentPeer.ControlData != null).Select(component => component.DesignerComponentPeer.ControlData).ToList();
				controlDataList.Sort((x, y) => x.PropList.Top.CompareTo(y.PropList.Top));
				int totalSpace = 0;
				for (int i = 0; i < controlDataList.Count - 1; i++)
				{
					totalSpace += (int)(controlDataList[i + 1].PropList.Top - controlDataList[i].PropList.Top - controlDataList[i].PropList.Height);
				}
				// Overlapping controls can make the sum negative. Returning here disposes the
				// transaction without Commit, so no change is kept.
				if (totalSpace < 0)
				{
					return;
				}
				int space = totalSpace / (controlDataList.Count - 1);
				for (int i = 1; i < controlDataList.Count; i++)
				{
					using (new EventsSuppresser(controlDataList[i].PropList))
					{
						controlDataList[i].PropList.Top = controlDataList[i - 1].PropList.Top + controlDataList[i - 1].PropList.Height + space;
					}
					controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
					controlDataList[i].ParentForm.InitControlsInfo(true);
				}
				t.Commit();
			}
		}

		/// <summary>
		/// The horizontal version of ExecuteMakeVerticalSpaceEqual. It sorts by Left, adds up the
		/// gaps between each right edge and the next left edge, and lays the controls out from the
		/// leftmost one with equal spacing.
		/// </summary>
		private void ExecuteMakeHorizontalSpaceEqual()
		{
			using (DesignerTransaction t = hostControl.HostSurface.DesignerHost.CreateTransaction("MakeHorizontalSpaceEqual"))
			{
				var controlDataList = SelectedComponents.OfType<IDesignerComponent>().Where(component => component.DesignerComponentPeer.ControlData != null).Select(component => component.DesignerComponentPeer.ControlData).ToList();
				controlDataList.Sort((x, y) => x.PropList.Left.CompareTo(y.PropList.Left));
				int totalSpace = 0;
				for (int i = 0; i < controlDataList.Count - 1; i++)
				{
					totalSpace += (int)(controlDataList[i + 1].PropList.Left - controlDataList[i].PropList.Left - controlDataList[i].PropList.Width);
				}
				if (totalSpace < 0)
				{
					return;
				}
				int space = totalSpace / (controlDataList.Count - 1);
				for (int i = 1; i < controlDataList.Count; i++)
				{
					using (new EventsSuppresser(controlDataList[i].PropList))
					{
						controlDataList[i].PropList.Left = controlDataList[i - 1].PropList.Left + controlDataList[i - 1].PropList.Width + space;
					}
					controlDataList[i].ParentForm.ControlsDataMEM.SetReorderRequired(true);
					controlDataList[i].ParentForm.InitControlsInfo(true);
				}
				t.Commit();
			}
		}

		/// <summary>
		/// Z-order changes require the current form not to use automatic z-order and exactly one
		/// selected WinForms control that is neither a form nor a frame set. The form must also
		/// hold more than one control, since a single control has nowhere to move.
		/// </summary>
		private bool CanExecuteChangeZOrderCommand()
		{
			var form = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm;
			return !form.IsAutomaticZOrder
				&& SelectedComponents.Count == 1
				&& SelectedComponents[0] is IDesignerComponent
				&& SelectedComponents[0] is System.Windows.Forms.Control
				&& !(SelectedComponents[0] is System.Windows.Forms.Form)
				&& !(SelectedComponents[0] is DesignerFormFrameSet)
				&& this.GetAllControlsCountOnCurrentEditableForm() > 1;
		}

		#endregion External menu command handling

		#region design drag and drag

		/// <summary>
		/// Pushes a new DragDropBehavior onto the host's behavior service. RemoveDragDropBehavior
		/// pops this same instance, so the two must be called as a pair.
		/// </summary>
		private void InsertDragDropBehavior()
		{
			IDesignerHost host = this.HostControl.DesignerHost;
			dragDropBehavior = new DragDropBehavior(host);
			(host.GetService(typeof(BehaviorService)) as BehaviorService).PushBehavior(dragDropBehavior);
		}

		private void RemoveDragDropBehavior()
		{
			(this.HostControl.DesignerHost.GetService(typeof(BehaviorService)) as BehaviorService).PopBehavior(dragDropBehavior);
		}

		#endregion design drag and drag
		
		/// <summary>
		/// Studio commands that map to a Visual Studio standard command are forwarded to
		/// ExecuteExternalCommand and never reach the switch. Unmapped commands without a case are
		/// ignored.
		/// </summary>
		public void HandleCommand(CommandType command)
		{
			if (EditorPaneBase.StudioCommandToVSConstant.ContainsKey(command.ID))
			{
				ExecuteExternalCommand(new CommandID(VSConstants.GUID_VSStandardCommandSet97, (int)EditorPaneBase.StudioCommandToVSConstant[command.ID]));
				return;
			}
			switch (command.ID)
			{
				case StudioCommand.ShowHelp:
					ExecuteHelp();
					break;
				case StudioCommand.ZOrder:
					ExecuteZOrder();
					break;
				case StudioCommand.FitControlsSize:
					ExecuteFitControlsSize();
					break;
				case StudioCommand.MoveForward:
					this.ExecuteMoveForward();
					break;
				case StudioCommand.MoveBackward:
					this.ExecuteMoveBackward();
					break;
				case StudioCommand.Link:
					this.ExecuteLink();
					break;
				case StudioCommand.UnLink:
					this.ExecuteUnLink();
					break;
				case StudioCommand.IndicateParent:
					this.ExecuteIndicateParent();
					break;
				case StudioCommand.MobileDesignMode:
					this.ExecuteMobileDesignMode();
					break;
				case StudioCommand.GotoObjectCommand:
					this.ExecuteGotoObjectCommand();
					break;
				case StudioCommand.ReturnFromObjectCommand:
					this.ExecuteReturnFromObjectCommand();
					break;
				case StudioCommand.FitToFormCommand:
					this.ExecuteFitToFormCommand();
					break;
				case StudioCommand.Delete:
					ExecuteDeleteCommand();
					break;
				case StudioCommand.GenerateHTMLAll:
				case StudioCommand.GenerateFormComponent:
					ExecuteGenerateHTML(false);
					break;
				case StudioCommand.GenerateHTMLMetaData:
				case StudioCommand.GenerateControlsAccessor:
					ExecuteGenerateHTML(true);
					break;
				case StudioCommand.OpenInVisualCode:
					this.OnOpenInVisualCode();
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Opens the current editable form's data in the external editor. If that fails, the
		/// returned error text is shown in a message box.
		/// </summary>
		private void OnOpenInVisualCode()
		{
			string error;
			if (!OpenInVisualCode.Open(((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm, out error))
			{
				MgMessageBox.Show(error, Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Only one generation may run at a time, guarded by
		/// RunAngularProcess.GenerationInProgress. If the metadata directory cannot be created, the
		/// flag is cleared and the method returns. After that, the finally block clears the flag
		/// whatever happens. The directory is emptied, the program is saved and the JSON metadata
		/// is built. The config file, project check and generator run follow only if the build
		/// succeeds.
		/// </summary>
		private void ExecuteGenerateHTML(bool generateControlsAccessorOnly)
		{
			WebGenerationFormValidation validateForm = new WebGenerationFormValidation((int)ValidateForms.GENERATION_OPERATION.METADATA_AND_PROGRAMLIST);

			if (RunAngularProcess.GenerationInProgress)
			{
				MgMessageBox.ErrorBox(Properties.Resources.CanNotStartANewGenerate_s);
				return;
			}
			RunAngularProcess.Init(validateForm);

			if (!WriteJsonToFile.EnsureDirectoryExists(validateForm.GetMetaDataDirectory()))
			{
				RunAngularProcess.GenerationInProgress = false;
				return;
			}
			try
			{
				WriteJsonToFile.EmptyDirectory(validateForm.GetMetaDataDirectory());

				if (RunAngularProcess.ConfirmOutputPathCreation())
				{
					FormData currentForm = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm;
					currentForm.Task.Program.Save();
					ProgramsJsonGenerator programsJsonGenerator = new ProgramsJsonGenerator(null, validateForm);
					if (programsJsonGenerator.Build(currentForm))
					{
						var generationData = new GenerationData(programsJsonGenerator.Modules);
						PrepareAngularConfigFile.BuildProcessConfigFile(null, generationData, generateControlsAccessorOnly, validateForm);
						var ensureProjectExistsResult = RunAngularProcess.EnsureProjectExists(validateForm.GetMetaDataDirectory());
						bool projectNeedsToBeCreated = ensureProjectExistsResult.Item1;
						bool projectNeedsToBeUpdated = ensureProjectExistsResult.Item2;
						RunAngularProcess.RunComponentGenerator();
						RunAngularProcess.WriteGenerationLogFile(null);
						// CompleteGeneration runs here only when the project needs neither
						// creation nor update.
						if (!projectNeedsToBeCreated && !projectNeedsToBeUpdated) // Check if there are no prerequisite processes to run before starting the component generator
						{
							RunAngularProcess.CompleteGeneration();
						}
					}
				}
			}
			catch (Exception e)
			{
				MgMessageBox.Show(e.Message, Properties.Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			finally
			{
				RunAngularProcess.GenerationInProgress = false;
			}
		}

		/// <summary>
		/// Decides enablement for studio commands. Unknown commands are enabled. The generation and
		/// open-in-editor commands need the current form to be a web client form.
		/// </summary>
		public bool CanExec(CommandType command, IUIContext context)
		{
			switch (command.ID)
			{
				case StudioCommand.ShowHelp:
					return true;
				case StudioCommand.ZOrder:
					// Z-order cannot start while tab order is active, on an empty form, or on a
					// frame-set form.
					return !TabOrderIsActive && HasControls() && !(HostedControl is DesignerFormFrameSet);
				case StudioCommand.FitControlsSize:
					return this.GetFitSizeControls().Count() > 0;
				case StudioCommand.MoveForward:
				case StudioCommand.MoveBackward:
					var form = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm;
					return CanExecuteChangeZOrderCommand();
				case StudioCommand.Link:
					return this.CanExecuteLink();
				case StudioCommand.UnLink:
					return this.CanExeucteUnLink();
				case StudioCommand.IndicateParent:
					return this.CanExecuteIndicateParent();
				case StudioCommand.MobileDesignMode:
					return true;
				case StudioCommand.GotoObjectCommand:
					return this.CanExecuteGotoObjectCommand();
				case StudioCommand.ReturnFromObjectCommand:
					return this.CanExecuteReturnFromObjectCommand();
				case StudioCommand.FitToFormCommand:
					return this.CanExecuteFitToForm();
				case StudioCommand.GenerateHTMLAll:
				case StudioCommand.GenerateHTMLMetaData:
				case StudioCommand.GenerateFormComponent:
				case StudioCommand.GenerateControlsAccessor:
					return ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm.IsWebClient;
				case StudioCommand.OpenInVisualCode:
					return ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm.IsWebClient;
				default:
					return true;
			}
		}

		/// <summary>
		/// Available only outside frame-set forms, when no indicate session is running, with
		/// exactly one selected component, and when that component is linked (ParentIsn &gt; 0).
		/// </summary>
		private bool CanExecuteIndicateParent()
		{
			if (((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm is DesignerFormFrameSet)
				return false;
			return (this.indicateParent == null && this.SelectedComponents.Count == 1 && IsLinkedControl((IDesignerComponent)this.SelectedComponents[0]));
		}

		/// <summary>
		/// Linking needs no active link session, a selection that excludes the editable form and
		/// contains no columns, and between one selected component and one fewer than all controls
		/// on the form.
		/// </summary>
		protected virtual bool CanExecuteLink()
		{
			if (((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm is DesignerFormFrameSet)
				return false;
			return !this.linkIsActive && CanLinkSelectedComponents(this.SelectedComponents) && this.SelectedComponents.Count > 0 && this.SelectedComponents.Count < this.GetAllControlsCountOnCurrentEditableForm();
		}

		protected virtual bool CanExeucteUnLink()
		{
			return HasLinkedControls() && !(HostedControl is DesignerFormFrameSet);
		}

		/// <summary>
		/// Fails if the current editable form itself is selected or if any selected component's
		/// control data is a column. Every item is cast to IDesignerComponent here.
		/// </summary>
		private bool CanLinkSelectedComponents(System.Collections.IList selectedComponents)
		{
			DesignerForm zoomedForm = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm;
			if (selectedComponents.Contains(zoomedForm))
				return false;

			foreach (IDesignerComponent component in selectedComponents)
			{
				if (component.DesignerComponentPeer.ControlData.IsColumn)
					return false;
			}

			return true;
		}

		private bool HasLinkedControls()
		{
			return GetLinkedControls().Count > 0;
		}

		/// <summary>
		/// A control counts as linked when it has control data with a positive ParentIsn.
		/// </summary>
		private bool IsLinkedControl(IDesignerComponent selectedComponent)
		{
			return selectedComponent.DesignerComponentPeer.ControlData != null && selectedComponent.DesignerComponentPeer.ControlData.ParentIsn > 0;
		}

		/// <summary>
		/// Selected components with control data that are linked (ParentIsn &gt; 0) and are not
		/// columns. Both UnLink enablement and the unlink itself use this list.
		/// </summary>
		private List<ControlData> GetLinkedControls()
		{
			return this.SelectedComponents.OfType<IDesignerComponent>()
				.Where(component => (component.DesignerComponentPeer.ControlData != null && component.DesignerComponentPeer.ControlData.ParentIsn > 0 && !component.DesignerComponentPeer.ControlData.IsColumn)).Select(component => component.DesignerComponentPeer.ControlData).ToList();
		}

		/// <summary>
		/// True only when no tab or z-order overlay exists and at least one selected component has
		/// control data.
		/// </summary>
		private bool CanChangeZOrder()
		{
			IEnumerable<ControlData> controlDataEnumerable =
				this.SelectedComponents.OfType<IDesignerComponent>()
				.Where(component => component.DesignerComponentPeer.ControlData != null)
				.Select(component => component.DesignerComponentPeer.ControlData);

			return (this.order == null && controlDataEnumerable.Count() > 0);
		}
		
		/// <summary>
		/// GotoObject and ReturnFromObject depend on the selection. FitToForm is visible only when
		/// exactly one control is selected and its form allows fit-to-form for it. All other
		/// commands are visible.
		/// </summary>
		public bool IsCommandVisible(CommandType command)
		{
			bool isVisible = true;
			if ((command.ID == StudioCommand.GotoObjectCommand) || (command.ID == StudioCommand.ReturnFromObjectCommand))
			{
				isVisible = IsGoToReturnObjectCommandsVisible();
			}
			else if ((command.ID == StudioCommand.FitToFormCommand))
			{
				return (SelectedComponents.Count == 1 && ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData.ParentForm.IsFitToFormAllowed(((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData));
			}
			return isVisible;
		}

		/// <summary>
		/// Visible only for a single selected component whose peer allows designer actions and
		/// whose form permits the goto and return commands for that control.
		/// </summary>
		private bool IsGoToReturnObjectCommandsVisible()
		{
			bool isVisible = false;
			if (SelectedComponents.Count == 1)
			{
				var control = (IDesignerComponent)SelectedComponents[0];
				ControlData controlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
				if (control.DesignerComponentPeer.AllowDesignerActions() && controlData.ParentForm.AllowedGotoReturnObjectCommands(controlData))
				{
					isVisible = true;
				}
			}
			return isVisible;
		}

		/// <summary>
		/// The task id is marshaled to unmanaged memory and passed to the native call. The memory
		/// is freed with FreeCoTaskMem only after the call and the window close have run. Nothing
		/// happens when the selected component has no control data.
		/// </summary>
		private void ExecuteGotoObjectCommand()
		{
			hostControl.HostSurface.Package.IgnoreMenuMode();
			ControlData controlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
			if (controlData != null)
			{
				var taskIdPtr = controlData.Task.TaskHeader.MarshalTaskId();
				StudioDllWrapper.Instance.ExecuteGotoObjectCommand(taskIdPtr, controlData.ParentForm.Isn, controlData.Isn);
				MainWindowHelper.CloseMainWindow();
				System.Runtime.InteropServices.Marshal.FreeCoTaskMem(taskIdPtr);
			}
		}

		/// <summary>
		/// Enabled only when the command is visible and the control is a subform with a positive
		/// program or task reference that is not global (ComponentGlobalIsn 0). Its subform type
		/// must be COMMUNICATION or CALL_WITH_TRANSACTION, and the native side must allow the
		/// command. A COMMUNICATION subform also needs a reference whose DisplayIndex is not 0.
		/// </summary>
		private bool CanExecuteGotoObjectCommand()
		{
			bool isEnabled = false;

			if (IsGoToReturnObjectCommandsVisible())
			{
				var controlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
				// Check if Type is Subform (Program/form)
				if (controlData != null && controlData.PropList.IsPropertyExistsInModel(PropType.PROGRAM_OR_FORM))
				{
					if ((controlData.PropList.PrgtskNum != null) && (controlData.PropList.PrgtskNum.Isn > 0))
					{
						// Check Subform Type, and if the subform is global
						if (controlData.PropList.PrgtskNum.ComponentGlobalIsn == 0 && controlData.PropList.IsPropertyExistsInModel(PropType.SubformType))
						{
							if ((controlData.PropList.SubformType == SubformType.COMMUNICATION) || (controlData.PropList.SubformType == SubformType.CALL_WITH_TRANSACTION))
							{
								if (StudioDllWrapper.Instance.IsGotoObjectCommandEnable())
								{
									isEnabled = true;
								}

								if (isEnabled && (controlData.PropList.SubformType == SubformType.COMMUNICATION))
								{
									if (new ComponentElementReference(controlData.PropList.PrgtskNum).DisplayIndex == 0)
									{
										isEnabled = false;
									}
								}
							}
						}
					}
				}
			}

			return isEnabled;
		}
	   
		/// <summary>
		/// Here the main window is closed before the native return call runs, the reverse of the
		/// order in ExecuteGotoObjectCommand.
		/// </summary>
		private void ExecuteReturnFromObjectCommand()
		{
			hostControl.HostSurface.Package.IgnoreMenuMode();
			MainWindowHelper.CloseMainWindow();
			StudioDllWrapper.Instance.ExecuteReturnFromObjectCommand();
		}

		private bool CanExecuteReturnFromObjectCommand()
		{
			return StudioDllWrapper.Instance.IsReturnFromObjectCommandEnable();
		}

		/// <summary>
		/// True when the first selected control refers to a program or form whose DisplayIndex is
		/// positive.
		/// </summary>
		private bool CanExecuteFitToForm()
		{    			
			var controlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
			if (controlData.PropList.PrgtskNum != null && new ComponentElementReference(controlData.PropList.PrgtskNum).DisplayIndex > 0)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Fit-to-form is carried out by the current form's peer, which is cast to the frame-set
		/// peer type, and runs on the first selected control's Isn inside one transaction.
		/// </summary>
		private void ExecuteFitToFormCommand()
		{
			using (DesignerTransaction t = hostControl.HostSurface.DesignerHost.CreateTransaction("Execute Fit to Form"))
			{
				var currentForm = ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm;
				var controlData = ((IDesignerComponent)SelectedComponents[0]).DesignerComponentPeer.ControlData;
				((DesignerFormFremeSetPeer)currentForm.DesignerComponentPeer).ExecuteFitToFormCommand(controlData.Isn);

				t.Commit();
			}
		}

		/// <summary>
		/// Each edited form deletes the Isns of the selected controls that belong to it. After the
		/// commit, the first form in the list (the zoomed form) is selected.
		/// </summary>
		private void ExecuteDeleteCommand()
		{
			using (DesignerTransaction t = DesignerHost.CreateTransaction("Deleting controls"))
			{
				var forms = GetCurrentlyEditingForms(t.Description).Select(x => x.ParentForm).ToList();

				foreach (var formData in forms)
				{
					var controlsToDelete = SelectedComponents.OfType<IDesignerComponent>()
						.Where(component => component.DesignerComponentPeer.ControlData != null && component.DesignerComponentPeer.ParentForm == formData)
						.Select(component => component.DesignerComponentPeer.ControlData.Isn);

					formData.DeleteControls(controlsToDelete.ToList());
				}

				t.Commit();
				forms.First().SelectForm();
			}
		}
		
		/// <summary>
		/// Fits the size of the fit-capable selected controls on each edited form, passing
		/// returnToInitialSize as true. This transaction is committed explicitly, not disposed
		/// through a using block.
		/// </summary>
		private void ExecuteFitControlsSize()
		{
			DesignerTransaction transaction = hostControl.HostSurface.DesignerHost.CreateTransaction("Change Z order");
			bool returnToInitialSize = true;
			var fitSizecontrolsData = GetFitSizeControls();
			foreach (var form in GetCurrentlyEditingForms(transaction.Description).Select(x => x.ParentForm).ToList())
			{
				form.ControlsDataMEM.FitControlsSize(fitSizecontrolsData.Where(x => x.ParentForm == form), returnToInitialSize);
			}

			transaction.Commit();
		}

		/// <summary>
		/// The query is lazy: each enumeration reads SelectedComponents again and yields only
		/// controls whose CanFitSize is true.
		/// </summary>
		private IEnumerable<ControlData> GetFitSizeControls()
		{
			IEnumerable<ControlData> controlDataEnumerable =
				SelectedComponents.OfType<IDesignerComponent>()
				.Where(component => component.DesignerComponentPeer.ControlData != null && component.DesignerComponentPeer.ControlData.CanFitSize)
				.Select(component => component.DesignerComponentPeer.ControlData);
			return controlDataEnumerable;
		}
		private bool HasControls()
		{
			return ((IDesignerContainer)DesignerHost.RootComponent).CurrentEditableForm.Controls.Count > 0;
		}

		/// <summary>
		/// Sets the selection on the host surface directly, bypassing the selection service calls
		/// used elsewhere in this class.
		/// </summary>
		public void SelectComponentsQuietly(IList newSelection)
		{
			hostControl.HostSurface.SetSelectedComponents(newSelection);
		}

		/// <summary>
		/// Re-derives formClass from the first form's model type, so later toolbox checks follow a
		/// changed form. Nothing changes when the list is empty.
		/// </summary>
		public void ResetFormData()
		{
			if (FormsList.Count > 0)
				formClass = ModelTypesEnumConversion.ModelTypeToModelClass(FormsList[0].DesignerComponentPeer.ParentForm.PropList.ModelType);
		}

		public void ResetUndoRedoCounters()
		{
			UndoRedoEngine.ResetUndoRedoCounters();
		}

		/// <summary>
		/// Returns the zoomed form's peer first, then the ancestor form's peer when the root is a
		/// container that has one. Callers such as delete rely on the zoomed form being first. The
		/// description is not used here, but overrides receive it.
		/// </summary>
		public virtual List<DesignerFormPeer> GetCurrentlyEditingForms(string description)
		{
			var containerControl = DesignerHost.RootComponent as DesignerContainerControl;
			List<DesignerFormPeer> forms = new List<DesignerFormPeer>();

			forms.Add(((IDesignerContainer)DesignerHost.RootComponent).ZoomedForm.DesignerComponentPeer as DesignerFormPeer);
			if (containerControl != null && containerControl.AncestorForm != null)
			{
				forms.Add(containerControl.AncestorForm.DesignerComponentPeer as DesignerFormPeer);
			}
			return forms;
		}

		/// <summary>
		/// Counts the components in the editable form's container whose control data belongs to
		/// that same form, compared by form Isn. The form itself and components without control
		/// data are not counted.
		/// </summary>
		public int GetAllControlsCountOnCurrentEditableForm()
		{
			DesignerForm editableForm = ((IDesignerContainer)this.DesignerHost.RootComponent).CurrentEditableForm;
			return editableForm.Container.Components.OfType<IDesignerComponent>().Where(component => component.DesignerComponentPeer.ControlData != null && component.DesignerComponentPeer.ControlData.ParentForm.Isn == editableForm.DesignerComponentPeer.ParentForm.Isn).Count();
		}

	}
}
