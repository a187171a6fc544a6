/*
 * Binds a form's data model (FormData) to the WinForms Form that is edited in the designer, and
 * keeps the two in step. The constructor maps form property types to setters that push model
 * values onto the Form: border and title styles, caption, wallpaper, grid and control box buttons.
 * RegisterEventHandlers and the PropertyListContainer setter subscribe to the model's refresh,
 * reload, close and offset callbacks, and matching unregister methods detach the same handlers.
 * When the model reports changed children, redraw is suspended and the additions, moves and
 * deletions are announced through this peer's own events between the Before and After refresh
 * events. The remaining members translate between client-area pixels, scroll positions and the
 * outer Form bounds.
 */
namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;

	using com.torrimex.controls;
	using com.torrimex.support;
	using com.torrimex.util;
	using com.torrimex.win32;

	using TorriMex.Studio.DataElement;
	using TorriMex.Studio.Environment;
	using TorriMex.Studio.Forms;
	using TorriMex.Studio.Program.Forms;
	using TorriMex.Studio.Property;
	using TorriMex.Studio.Property.ComplexValues;
	using TorriMex.Studio.Property.PropertiesPresenters;
    using System.Resources;
    using System.Reflection;
    using TorriMex.Studio.Properties;
    using TorriMex.Studio.Utils;
    using System.Linq;
    using TorriMex.Common.Controls;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Design.Behavior;
	public class DesignerFormPeer : DesignerContainerPeer
    {
        /// <summary>
        /// Name of the property descriptor whose value changes are forwarded as ZOrderChanged.
        /// RegisterFormDataEventHandler hooks it only when the presenter exposes a descriptor with
        /// this name.
        /// </summary>
        private const string windowSort = "WindowSort";

		/// <summary>
		/// Win32 message that turns window redrawing off (false) and back on (true). The refresh
		/// paths wrap batch changes in this pair and then call Refresh, so the form is repainted
		/// once at the end.
		/// </summary>
		private const int WM_SETREDRAW = 0x000B;

		/// <summary>
		/// Reset to zero at the start of every collection refresh.
		/// </summary>
		protected Size controlsBoundingRectangleSize;

		// work data
		private string ImageFileName { get; set; }
		/// <summary>
		/// Cached wallpaper image. It is reloaded only when the wallpaper file name changes, and
		/// RefreshImage scales it into BackgroundImage.
		/// </summary>
		private Image Image { get; set; }
		/// <summary>
		/// Starts as Stretch in the constructor and stays that way until a WallpaperStyle value is
		/// applied.
		/// </summary>
		private CtrlImageStyle ImageStyle { get; set; }

		/// <summary>
		/// Grid cell size in pixels. The GridX and GridY setters each replace one dimension and
		/// keep the other.
		/// </summary>
		public Size GridSize { get; set; }

		/// <summary>
		/// Raised after the base right-to-left setter has run, with the property list container as
		/// the sender.
		/// </summary>
		public event EventHandler RTLChanged;

		/// <summary>
		/// Casts the designer control to Form, so this peer works only with Form-based designer
		/// controls.
		/// </summary>
		protected Form FormControl { get { return (Form)designerControl; } }

        public override FormData ParentForm { get { return (FormData)PropertyListContainer; } }

		/// <summary>
		/// When this form is nested directly inside another DesignerForm, the immediate parent is
		/// that outer form's data. Otherwise the base lookup decides.
		/// </summary>
		public override FormData ImmediateParentForm
		{
			get
			{
				DesignerForm designerForm = Control.Parent as DesignerForm;
				if (designerForm != null)
					return designerForm.DesignerComponentPeer.ParentForm;
				return base.ImmediateParentForm;
			}
		}

		public override PropType NameProperty { get { return PropType.FormName; } }

		/// <summary>
		/// True only when the parent is a DesignerContainerControl whose AncestorForm is this
		/// control. It is false for a parent of any other type and for no parent at all.
		/// </summary>
		public bool IsAncestorForm
		{
			get
			{
				DesignerContainerControl container = Control.Parent as DesignerContainerControl;
				bool isFormAncestor = false;

				if (container != null && Control.Equals(container.AncestorForm))
				{
					isFormAncestor = true;
				}
				return isFormAncestor;
			}
		}

		public bool IsReadOnly
		{
			get { return ParentForm.IsProgramReadOnly; }
		}

			/// <summary>
			/// The model is checked for WindowType before the value is read, so a model without
			/// that property counts as not a child window.
			/// </summary>
			private bool IsChildWindow
			{
				get
				{
					return ParentForm.PropList.IsPropertyExistsInModel(PropType.WindowType) && ParentForm.PropList.WindowType == WindowType.Child;
				}
		}

		/// <summary>
		/// A child window placed directly inside another designer form may be transparent. In every
		/// other case the base rule applies.
		/// </summary>
		protected override bool SupportsTransparency
		{
			get
			{
				return (IsChildWindow && Control.Parent is DesignerForm) || base.SupportsTransparency;
			}
		}

		/// <summary>
		/// The base peer may already have registered BorderStyle and Model setters. Those are
		/// removed first so that the form's own setters replace them. The remaining keys are added
		/// directly, which relies on the base not having registered them.
		/// </summary>
		public DesignerFormPeer(IDesignerComponent control)
			: base(control)
		{
			ImageStyle = CtrlImageStyle.Stretch;

			propertySetterMethods.Add(PropType.DefaultButton, SetDefaultButtonProperty);

			if (propertySetterMethods.ContainsKey(PropType.BorderStyle))
				propertySetterMethods.Remove(PropType.BorderStyle);
			propertySetterMethods.Add(PropType.BorderStyle, SetBorderStyleProperty);

			if (propertySetterMethods.ContainsKey(PropType.Model))
				propertySetterMethods.Remove(PropType.Model);
			propertySetterMethods.Add(PropType.Model, SetModelProperty);

			propertySetterMethods.Add(PropType.Wallpaper, SetWallpaperProperty);
			propertySetterMethods.Add(PropType.WallpaperStyle, SetWallpaperStyleProperty);
			propertySetterMethods.Add(PropType.Minbox, SetMinimizeBoxProperty);
			propertySetterMethods.Add(PropType.Maxbox, SetMaximizeBoxProperty);
			propertySetterMethods.Add(PropType.TitleBar, SetTitleBarProperty);
			propertySetterMethods.Add(PropType.WindowType, SetWindowTypeProperty);
			propertySetterMethods.Add(PropType.SystemMenu, SetSystemMenuProperty);
			propertySetterMethods.Add(PropType.FormName, SetFormNameProperty);
			propertySetterMethods.Add(PropType.ShowGrid, SetShowGridProperty);
			propertySetterMethods.Add(PropType.GridX, SetGridXProperty);
			propertySetterMethods.Add(PropType.GridY, SetGridYProperty);
		}

		public event BeforeCollectionRefreshedDelgate BeforeCollectionRefreshed;
		public event AfterCollectionRefreshedDelgate AfterCollectionRefreshed;

		public delegate void BeforeCollectionRefreshedDelgate(object sender, EventArgs args);
		public delegate void AfterCollectionRefreshedDelgate(object sender, EventArgs args);
		public delegate void RefreshPreviewPaneDelegate(object sender, EventArgs args);

		/// <summary>
		/// Raised right after redraw is turned off and before any child control changes, in both
		/// the collection-refresh path and the reload path.
		/// </summary>
		public void OnBeforeCollectionRefreshed()
		{
			if (BeforeCollectionRefreshed != null)
				BeforeCollectionRefreshed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raised after children and properties have been refreshed but before redraw is turned
		/// back on.
		/// </summary>
		public void OnAfterCollectionRefreshed()
		{
			if (AfterCollectionRefreshed != null)
				AfterCollectionRefreshed(this, EventArgs.Empty);
		}

		public event RefreshPreviewPaneDelegate RefreshPreviewPane;

		/// <summary>
		/// Raises RefreshPreviewPane with empty event args, and only if there are subscribers.
		/// </summary>
		public void OnRefreshPreviewPane()
		{
			if (RefreshPreviewPane != null)
				RefreshPreviewPane(this, EventArgs.Empty);
		}



		/// <summary>
		/// Hooks the form model's notifications. Each subscription has a matching removal in
		/// UnRegisterEventHandlers. GetSelectedComponentsData is a single delegate that is assigned
		/// rather than added, so the most recently registered peer is the one that answers it.
		/// </summary>
		public override void RegisterEventHandlers()
		{
			base.RegisterEventHandlers();

			if (PropertyListContainer != null)
			{
				FormData formData = (FormData)PropertyListContainer;
				formData.CollectionRefreshed += formData_CollectionRefreshed;
				formData.Reloaded += formData_Reloaded;
				formData.GetDesignerControlType += formData_GetDesignerControlType;
				formData.Closed += formData_Closed;
				formData.GetSelectedComponentsData = GetSelectedComponentsData;
				// Must listen to checkout status changes so the possibly locked form gets unlocked
				formData.Task.Program.PropertyChanged += Program_PropertyChanged;

				// Selection requests from the model are handled only when the control is an
				// IODesignerForm or a DesignerForm.
				if (FormControl is IODesignerForm || FormControl is DesignerForm)
				{
					formData.SelectDesignerComponent += Data_SelectDesignerComponent;
				}
			}
			// Shown is hooked even when no model is attached, so the read-only lock can be applied
			// once the form appears.
			FormControl.Shown += FormControl_Shown;
		}

        /// <summary>
        /// Re-applies the form's properties through RefreshProperties, wrapped in the Before and
        /// After events. Redraw is suspended throughout so the form repaints once.
        /// </summary>
        private void formData_Reloaded(object sender, EventArgs e)
        {
            NativeWindowCommon.SendMessage(FormControl.Handle, WM_SETREDRAW, false, 0);

            OnBeforeCollectionRefreshed();

            RefreshProperties();

            OnAfterCollectionRefreshed();

            NativeWindowCommon.SendMessage(FormControl.Handle, WM_SETREDRAW, true, 0);

            FormControl.Refresh();
        }

        /// <summary>
        /// Mirrors RegisterEventHandlers. Setting GetSelectedComponentsData to null removes this
        /// peer as the model's selection source.
        /// </summary>
        public override void UnRegisterEventHandlers()
		{
			base.UnRegisterEventHandlers();
			if (PropertyListContainer != null)
			{
				FormData formData = (FormData)PropertyListContainer;
				formData.CollectionRefreshed -= formData_CollectionRefreshed;
                formData.Reloaded -= formData_Reloaded;
                formData.GetDesignerControlType -= formData_GetDesignerControlType;
				formData.Closed -= formData_Closed;
				formData.Task.Program.PropertyChanged -= Program_PropertyChanged;
				formData.GetSelectedComponentsData = null;

				if (FormControl is IODesignerForm || FormControl is DesignerForm)
				{
					formData.SelectDesignerComponent -= Data_SelectDesignerComponent;
				}
			}
			FormControl.Shown -= FormControl_Shown;

		}

		/// <summary>
		/// After the base disposal handling, the offset callbacks and the WindowSort value-change
		/// handler are detached as well. They are attached separately, by the PropertyListContainer
		/// setter, and the base method does not remove them.
		/// </summary>
		protected override void DesignerComponentPeer_Disposed(object sender, EventArgs e)
		{
			base.DesignerComponentPeer_Disposed(sender, e);
			// Unregister control's events
			UnRegisterFormDataEventHandlers();
		}

		/// <summary>
		/// Pair with RegisterSizeChangedEvent. The border, title bar and window type setters also
		/// detach and reattach the same handler internally while they change the frame.
		/// </summary>
		public void UnRegisterSizeChangedEvent()
		{
			Control.SizeChanged -= Control_SizeChanged;
		}

		public void RegisterSizeChangedEvent()
		{
			Control.SizeChanged += Control_SizeChanged;
		}

		/// <summary>
		/// Called every time PropertyListContainer is set. The setter detaches these handlers from
		/// the previous container first, so they are not attached twice.
		/// </summary>
		private void RegisterFormDataEventHandler()
		{
			FormData formData = (FormData)PropertyListContainer;
			formData.GetClientAreaOffset += formData_GetClientAreaOffset;
			formData.GetFormOffset += formData_GetFormOffset;
			// AddValueChanged on the WindowSort descriptor routes its value changes to
			// ZOrderChangeHandler, and the descriptor itself is passed as the component argument.
			PropertyDescriptorCollection propertiesCollection = ((PropertiesPresenter)PropertyListContainer.Properties).GetProperties();
			if (propertiesCollection[windowSort] != null)
				propertiesCollection[windowSort].AddValueChanged(propertiesCollection[windowSort], ZOrderChangeHandler);
		}

		private void UnRegisterFormDataEventHandlers()
		{
			FormData formData = (FormData)PropertyListContainer;
			formData.GetClientAreaOffset -= formData_GetClientAreaOffset;
			formData.GetFormOffset -= formData_GetFormOffset;
			PropertyDescriptorCollection propertiesCollection = ((PropertiesPresenter)PropertyListContainer.Properties).GetProperties();
			if (propertiesCollection[windowSort] != null)
				propertiesCollection[windowSort].RemoveValueChanged(propertiesCollection[windowSort], ZOrderChangeHandler);
		}

		#region Dragging

		/// <summary>
		///  If the component being dragged is a control on a form and the parent of the dragged component is the form, the component will not be allowed itsef to be dragged under the form client area.
		/// </summary>
		/// <param name="child">the component being dragged</param>
		/// <param name="newLocation">the new location of the component being dragged</param>
		/// <returns></returns>
		public override Point ComputeLocationAfterDragging(IDesignerComponent child, Point newLocation)
		{
			DesignerControlPeer designerControlPeer = child.DesignerComponentPeer as DesignerControlPeer;
			if (designerControlPeer != null)
			{
				// Only control peers are clamped; any other child gets the requested location back
				// unchanged. Example: if ParentForm.GetOffset(Axis.X) returns 30, the lower bound
				// for X is -30, so a drop at X = -50 becomes -30 and a drop at X = 10 is kept.
				int formScrollOffsetX = 0;
				int formScrollOffsetY = 0;
				// Children whose parent is not a Form keep a lower bound of zero on both axes.
				if (designerControlPeer.GetParent() is Form)
				{
					formScrollOffsetX = -ParentForm.GetOffset(Axis.X);
					formScrollOffsetY = -ParentForm.GetOffset(Axis.Y);
				}
				if (newLocation.X < formScrollOffsetX)
					newLocation.X = formScrollOffsetX;
				if (newLocation.Y < formScrollOffsetY)
					newLocation.Y = formScrollOffsetY;
			}
			return newLocation;
		}
		#endregion
		public override IPropertyListContainer PropertyListContainer
		{
			get
			{
				return base.PropertyListContainer;
			}
			set
			{
				// The getter still returns the old container at this point, so handlers are
				// detached from the old model. The new one is then attached and its properties
				// applied.
				if (PropertyListContainer != null)
				{
					UnRegisterFormDataEventHandlers();
				}
				base.PropertyListContainer = value;
				RegisterFormDataEventHandler();
				RefreshProperties();
			}
		}

		/// <summary>
		/// Re-binds to the current form data, and the setter re-applies the properties. Children
		/// are then rebuilt with layout and redraw suspended. ResumeLayout runs before redraw is
		/// re-enabled, and a single Refresh repaints the result.
		/// </summary>
		public override void RefreshControl()
		{
			IDesignerComponentData formData = GetDesignerComponentData();
			if (formData != null)
				PropertyListContainer = formData;

			Control.SuspendLayout();

			NativeWindowCommon.SendMessage(Control.Handle, WM_SETREDRAW, false, 0);

			RefreshChildren();

			Control.ResumeLayout();

			NativeWindowCommon.SendMessage(Control.Handle, WM_SETREDRAW, true, 0);

			Control.Refresh();
		}

		/// <summary>
		/// Answers the model's client-area offset query. An isn of -1 means the form itself; any
		/// other value selects the child with that Isn. An Isn that matches no child yields 0.
		/// </summary>
		private int formData_GetClientAreaOffset(Axis axis, int isn)
		{
			DesignerComponentPeer designerComponentPeer;
			if (isn == -1)
			{
				designerComponentPeer = this;
			}
			else
			{
				IDesignerComponent designerComponent = FindChildControl(controlData => controlData.Isn == isn) as IDesignerComponent;
				if (designerComponent == null)
					return 0;
				designerComponentPeer = designerComponent.DesignerComponentPeer;
			}

			return designerComponentPeer.GetClientAreaOffsetInPixels(axis);
		}

		/// <summary>
		/// Returns the parent's scroll distance as a positive number, because AutoScrollPosition
		/// reports negative coordinates when scrolled. Example: (-20, -35) gives 20 for X and 35
		/// for Y. The parent is cast to ScrollableControl.
		/// </summary>
		private int formData_GetFormOffset(Axis axis)
		{
			Point pt = ((ScrollableControl)FormControl.Parent).AutoScrollPosition;
			return axis == Axis.X ? -pt.X : -pt.Y;
		}

		/// <summary>
		/// Returns a default ControlInfo when no child has the Isn. Otherwise it fills in the
		/// button style and the shape flag, plus the requested type name for wrapped .NET controls.
		/// </summary>
		private FormData.ControlInfo formData_GetDesignerControlType(int isn)
		{
			FormData.ControlInfo controlInfo = new FormData.ControlInfo();
			IDesignerComponent designerComponent = FindChildControl(controlData => controlData.Isn == isn) as IDesignerComponent;
			if (designerComponent != null)
			{
				controlInfo.ButtonStyle = designerComponent.DesignerComponentPeer.GetControlStyle();
				controlInfo.IsShapeControl = designerComponent.DesignerComponentPeer.IsShapeControl();
				if (designerComponent is DotNetControlWrapper)
				{
					controlInfo.DotNetControlTypeName = ((DotNetControlWrapper)designerComponent).RequestedControlType;
				}
			}
			return controlInfo;
		}

		// needs to be virtual to enable Refresh From Database option to work.
		protected virtual void formData_CollectionRefreshed(object sender, CollectionRefreshedArgs e)
		{
			// The components to delete are resolved by Isn and their handlers detached before any
			// controls are created or moved. The actual deletion is announced last, after creation
			// and moves.
			NativeWindowCommon.SendMessage(FormControl.Handle, WM_SETREDRAW, false, 0);

			OnBeforeCollectionRefreshed();

			controlsBoundingRectangleSize.Height = 0;
			controlsBoundingRectangleSize.Width = 0;

			// An entry is null when no child matches a deleted Isn; later steps skip null entries.
			List<Component> itemsToBeDeleted = PrepareDeletedComponentsList(e);
			UnregisterEventsForDeletedItems(itemsToBeDeleted);

			// this is fix for migration of controls from one form to another control.
			// in the migration operation, we first create the controls on the new form and later delete the controls from the old form.

			CreateControlsOnCollectionRefreshed(e);

			MoveControlsOnCollectionRefreshed(e);

			DeleteControlsOnCollectionRefreshed(itemsToBeDeleted);

			// Properties are re-applied only when the refresh args ask for it, but children are
			// refreshed every time.
			if (e.shouldRefreshProperties)
				RefreshProperties();
			RefreshChildren();

			OnAfterCollectionRefreshed();
			// Select form radio buttons
			foreach (KeyValuePair<int, int> item in e.addedControls)
			{
				// Each newly added radio panel starts with its first option selected. Added
				// controls of other types fail the cast and are skipped.
				DesignerRadioPanel designerControl = FindChildControl(controlData => controlData.Isn == item.Key) as DesignerRadioPanel;
				if (designerControl != null)
				{
					designerControl.SelectedIndex = 0;
				}
			}
			// The wallpaper is rebuilt after the children change, because RefreshImage sizes it to
			// the current DisplayRectangle.
			RefreshImage();
			NativeWindowCommon.SendMessage(FormControl.Handle, WM_SETREDRAW, true, 0);
			//Force to redraw
			FormControl.Refresh();
		}

		/// <summary>
		/// Detaches event handlers, events and property events from each deleted child's peer. Null
		/// entries and components without a peer are skipped. The foreach casts every item to
		/// IDesignerComponent.
		/// </summary>
		private void UnregisterEventsForDeletedItems(List<Component> itemsToBeDeleted)
		{
			foreach (IDesignerComponent controlComponent in itemsToBeDeleted)
			{
				if (controlComponent != null && controlComponent.DesignerComponentPeer != null)
				{
					controlComponent.DesignerComponentPeer.UnRegisterEventHandlers();
					controlComponent.DesignerComponentPeer.UnregisterEvents();
					controlComponent.DesignerComponentPeer.UnregisterPropertyEvents();
				}
			}
		}

		/// <summary>
		/// Tears down in a fixed order. First all handlers are removed. Then this control is
		/// removed from the root container's form list, and any CurrentEditableForm or AncestorForm
		/// reference to it is cleared. Finally the selection is reset, FormClosed is raised and the
		/// control is disposed.
		/// </summary>
		private void formData_Closed(object sender, EventArgs e)
		{
			// We need to unregister everything before calling RootDesigner.RemoveDesignerForm(this) because after this call the peer's Parent property is probably null
			UnRegisterEventHandlers();
			UnregisterEvents();
			UnregisterPropertyEvents();
			UnRegisterFormDataEventHandlers();

			// Without a designer host the container cleanup is skipped, but the selection reset,
			// FormClosed and disposal still run.
			IDesignerHost designerHost = Control.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;

			if (designerHost != null)
			{
				IDesignerContainer rootContainer = (IDesignerContainer)designerHost.RootComponent;
				rootContainer.FormsList.Remove((DesignerForm)Control);
				if (rootContainer.CurrentEditableForm != null && rootContainer.CurrentEditableForm.Equals(Control))
				{
					rootContainer.CurrentEditableForm = null;
				}

				DesignerContainerControl ancestorFormsContainer = rootContainer as DesignerContainerControl;
				if (ancestorFormsContainer != null && ancestorFormsContainer.AncestorForm != null && ancestorFormsContainer.AncestorForm.Equals(Control))
				{
					ancestorFormsContainer.AncestorForm = null;
				}
			}

			ISelectionService selectionService = (ISelectionService)Component.Site.GetService(typeof(ISelectionService));
			selectionService.SetSelectedComponents(null);

			OnFormClosed();
			DisposeControl();
		}

		/// <summary>
		/// Raised with this peer after all cleanup, just before the control is disposed.
		/// </summary>
		public event FormClosedDelegate FormClosed;

		public delegate void FormClosedDelegate(DesignerFormPeer form);

		private void OnFormClosed()
		{
			if (FormClosed != null)
				FormClosed(this);
		}

		/// <summary>
		/// When this control is the ancestor form, nested designer forms are moved to this
		/// control's parent first; disposing a WinForms control also disposes its child controls.
		/// ToList takes a copy because reparenting removes each form from Controls during the loop.
		/// </summary>
		protected virtual void DisposeControl()
		{
			if (IsAncestorForm)
			{
				foreach (Control c in Control.Controls.Cast<Control>().ToList())
				{
					DesignerForm f = c as DesignerForm;

					if (f != null)
						f.Parent = Control.Parent;
				}
			}

			Control.Dispose();
		}

		/// <summary>
		/// The lock is applied only when the program is read-only; an editable form needs no change
		/// when it is shown.
		/// </summary>
		protected virtual void FormControl_Shown(object sender, EventArgs e)
		{
			// Required for edit permissions code to work
			if (IsReadOnly)
			{
				SetLocked(IsReadOnly);
			}
		}

		/// <summary>
		/// Nested designer forms are locked along with everything else only when the program is
		/// read-only. Any other child can always be locked.
		/// </summary>
		protected override bool CanLockChild(IDesignerComponent child)
		{
			return ParentForm.IsProgramReadOnly || !(child is DesignerForm);
		}

		/// <summary>
		/// Re-evaluates the lock whenever the program reports an IsReadOnly change, so this path
		/// unlocks as well as locks.
		/// </summary>
		private void Program_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			string propName = e.PropertyName;

			// Since the IsProgramReadyOnly property listens to the Program. Checkout change, it gets notified
			if (propName == "IsReadOnly")
			{
				SetLocked(IsReadOnly);
			}
		}

		/// <summary>
		/// Applies the mobile default size only when the model allows it and the user answers Yes.
		/// It then refreshes the control so the new size is shown.
		/// </summary>
		public void CheckAndSetMobileDefaultSize()
		{
			if (ParentForm.CanSetMobileDefaultSize()
				&& MgMessageBox.ConfirmationBox(Resources.MobileDefaultsConfirmationMessage_s, Resources.MobileDefaultsConfirmationCaption_s) == System.Windows.MessageBoxResult.Yes)
			{
				ParentForm.SetMobileDefaultSize();
				RefreshControl();
			}
		}

		#region DesignerContainerPeer Implementation

		/// <summary>
		/// Nested Form controls are left out, so only ordinary controls count as children.
		/// GetChildComponents applies the same filter.
		/// </summary>
		public override List<Control> Children
		{
			get
			{
				List<Control> rv = new List<Control>();

				foreach (Control c in Control.Controls)
					if (!(c is Form))
						rv.Add(c);

				return rv;
			}
		}

		protected override List<IComponent> GetChildComponents()
		{
			List<IComponent> rv = new List<IComponent>();

			foreach (IComponent component in Control.Controls)
				if (!(component is Form))
					rv.Add(component);

			return rv;
		}

        /// <summary>
        /// True locks the form and false unlocks it; the callers here pass IsReadOnly.
        /// </summary>
        protected virtual void SetLocked(bool value)
        {
            if (value)
                Lock();
            else
                Unlock();
        }

		#endregion

		/// <summary>
		/// Builds two parallel lists. Index i holds an added control's data and its container
		/// parent's data, or null when ContainerParentIsn is 0. Only the keys of addedControls are
		/// used. Example: key 17 with ContainerParentIsn 5 adds control 17 and control 5 at the
		/// same index.
		/// </summary>
		protected void CreateControlsOnCollectionRefreshed(CollectionRefreshedArgs e)
		{
			//create the controls in their new place
			if (e.addedControls.Count > 0)
			{
				List<IDesignerComponentData> controlDatas = new List<IDesignerComponentData>();
				List<IDesignerComponentData> controlParentDatas = new List<IDesignerComponentData>();

				foreach (KeyValuePair<int, int> controlData in e.addedControls)
				{
					int controlIsn = controlData.Key;
					ControlData ctrlData = (ControlData)ParentForm.ControlsDataMEM.DataElementCollection.ByIsn(controlIsn);
					ControlData ctrlParentData = ctrlData.ContainerParentIsn != 0 ? (ControlData)ParentForm.ControlsDataMEM.GetByIsn(ctrlData.ContainerParentIsn) : null;
					controlDatas.Add(ctrlData);
					controlParentDatas.Add(ctrlParentData);
				}

				OnItemsAdded(controlDatas, controlParentDatas, e.shouldSelectAddedControls);
			}
		}

		/// <summary>
		/// Uses the same parallel-list layout as creation, here for controls whose container
		/// changed. The parent data is read from the model, so it reflects the new container.
		/// </summary>
		protected void MoveControlsOnCollectionRefreshed(CollectionRefreshedArgs e)
		{
			//now move the controls
			if (e.parentChangedControls.Count > 0)
			{
				List<IDesignerComponentData> controlDatas = new List<IDesignerComponentData>();
				List<IDesignerComponentData> controlParentDatas = new List<IDesignerComponentData>();

				foreach (KeyValuePair<int, int> controlData in e.parentChangedControls)
				{
					int controlIsn = controlData.Key;
					ControlData ctrlData = (ControlData)ParentForm.ControlsDataMEM.DataElementCollection.ByIsn(controlIsn);
					ControlData ctrlParentData = ctrlData.ContainerParentIsn != 0 ? (ControlData)ParentForm.ControlsDataMEM.GetByIsn(ctrlData.ContainerParentIsn) : null;
					controlDatas.Add(ctrlData);
					controlParentDatas.Add(ctrlParentData);
				}
				OnItemsParentChanged(controlDatas, controlParentDatas);
			}
		}

		/// <summary>
		/// Produces one entry per deleted Isn, in the same order, with null for any Isn that has no
		/// matching child.
		/// </summary>
		protected List<Component> PrepareDeletedComponentsList(CollectionRefreshedArgs e)
		{
			List<Component> ItemsDeletedList = new List<Component>();
			if (e.deletedControls.Count > 0)
			{
				foreach (int deletedControlIsn in e.deletedControls)
				{
					Component controlComponent = (Component)FindChildControl(x => x.Isn == deletedControlIsn);
					ItemsDeletedList.Add(controlComponent);
				}
			}
			return ItemsDeletedList;
		}

		/// <summary>
		/// ItemsDeleted is not raised when the list is empty.
		/// </summary>
		protected void DeleteControlsOnCollectionRefreshed(List<Component> componentList)
		{
			if (componentList.Count > 0)
			{
				OnItemsDeleted(componentList);
			}
		}

		/// <summary>
		/// Re-announces the current grid visibility and size, but only for models that define
		/// ShowGrid.
		/// </summary>
		internal void RefreshGrid()
		{
			if (PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.ShowGrid))
				OnGridChanged(PropertyListContainer.PropList.ShowGrid, GridSize);
		}
		public delegate void ItemsDeletedDelegate(List<Component> controls);
		public event ItemsDeletedDelegate ItemsDeleted;
		private void OnItemsDeleted(List<Component> controls)
		{
			if (ItemsDeleted != null)
				ItemsDeleted(controls);
		}

		public delegate void ItemsAddedDelegate(List<IDesignerComponentData> designerComponentsdata, List<IDesignerComponentData> designerComponentsParent, DesignerFormPeer designerFormPeer, bool shouldSelectAddedControls);
		public event ItemsAddedDelegate ItemsAdded;
		private void OnItemsAdded(List<IDesignerComponentData> controlData, List<IDesignerComponentData> designerComponentsParent, bool shouldSelectAddedControls)
		{
			if (ItemsAdded != null)
				ItemsAdded(controlData, designerComponentsParent, this, shouldSelectAddedControls);
		}

		public delegate void ItemsParentChangedDelegate(List<IDesignerComponentData> designerComponentsData, List<IDesignerComponentData> designerComponentsParent, DesignerFormPeer designerFormPeer);
		public event ItemsParentChangedDelegate ItemsParentChanged;
		private void OnItemsParentChanged(List<IDesignerComponentData> controlData, List<IDesignerComponentData> designerComponentsParent)
		{
			if (ItemsParentChanged != null)
				ItemsParentChanged(controlData, designerComponentsParent, this);
		}

		public delegate void GridChangedDelegate(object sender, bool showGrid, Size gridSize);
		public event GridChangedDelegate GridChanged;
		private void OnGridChanged(bool showGrid, Size gridSize)
		{
			if (GridChanged != null)
				GridChanged(this, showGrid, gridSize);
		}

		#region Property Section
		/// <summary>
		/// Reads a property through its descriptor and unwraps the ComplexValue. The cast to long
		/// needs the wrapped Value to be a boxed long.
		/// </summary>
		private static long GetControlPropValue(ControlData control, PropType propType)
		{
			return (long)(((((PropertiesPresenter)control.Properties).GetPropertyDescriptorByType(propType).GetValue(control)) as ComplexValue).Value);
		}

		/// <summary>
		/// For the form peer, the component data is the form model itself.
		/// </summary>
		public override IDesignerComponentData GetDesignerComponentData()
		{
			return ParentForm;
		}

		/// <summary>
		/// A non-empty name is resolved to a child control. If that control is not found or is not
		/// an IButtonControl, AcceptButton becomes null, the same as for an empty name.
		/// </summary>
		private void SetDefaultButtonProperty(object value)
		{
			if (!String.IsNullOrEmpty((string)value))
			{
				Control control = GetChildControlByName((string)value);
				FormControl.AcceptButton = control as IButtonControl;
			}
			else
			{
				FormControl.AcceptButton = null;
			}
		}

		/// <summary>
		/// The size handler is detached while the frame style changes, because a new
		/// FormBorderStyle can resize the form. After it is reattached, Width and Height are
		/// re-applied from the model. The title is also set again because its text depends on the
		/// border style.
		/// </summary>
		protected virtual void SetBorderStyleProperty(object value)
		{
			FormControl.SizeChanged -= Control_SizeChanged;

			// The resulting FormBorderStyle depends on the window type and the title bar as well
			// as the border type.
			FormControl.FormBorderStyle = ((BorderType)value).BorderTypeToFormBorderStyle(PropertyListContainer.PropList.WindowType, PropertyListContainer.PropList.TitleBar);

			// Set title text
			SetFormNameProperty(PropertyListContainer.PropList.FormName);

			((DesignerForm)FormControl).UpdateFormStyles();

			// force refresh of selection rectangle
			var behaviorService = (BehaviorService)Component.Site.GetService(typeof(BehaviorService));
			// Brings the designer's selection adornments in line with the new frame.
			behaviorService.SyncSelection();

			FormControl.SizeChanged += Control_SizeChanged;

			ApplyProperty(PropType.Width);
			ApplyProperty(PropType.Height);
		}

		/// <summary>
		/// The file is loaded again only when the name differs from the cached one. The background
		/// image is refreshed in either case.
		/// </summary>
		private void SetWallpaperProperty(object value)
		{
			var wallpaper = value as string;

			if (!wallpaper.Equals(ImageFileName))
			{
				ImageFileName = wallpaper;
				Image = ImageLoader.LoadImage(ImageFileName, false);
			}

			RefreshImage();
		}

		private void SetWallpaperStyleProperty(object value)
		{
			ImageStyle = (CtrlImageStyle)value;
			RefreshImage();
		}

		/// <summary>
		/// Builds the background from the cached Image, scaled by ImageStyle to the current display
		/// size.
		/// </summary>
		public void RefreshImage()
		{
			FormControl.BackgroundImage = ImageUtils.GetImageByStyle(Image, ImageStyle, FormControl.DisplayRectangle.Size);
		}

		private void SetMinimizeBoxProperty(object value)
		{
			FormControl.MinimizeBox = (bool)value;
		}

		private void SetMaximizeBoxProperty(object value)
		{
			FormControl.MaximizeBox = (bool)value;
		}

		/// <summary>
		/// The control box is shown only when both the title bar and the system menu are on, and a
		/// model without SystemMenu counts as off. The title is set after ControlBox is turned on,
		/// or before it is turned off. Example: TitleBar true with no SystemMenu gives ControlBox
		/// false.
		/// </summary>
		protected virtual void SetTitleBarProperty(object value)
		{
			FormControl.SizeChanged -= Control_SizeChanged;

			bool sysMenu = PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.SystemMenu) ? PropertyListContainer.PropList.SystemMenu : false;
			bool bControl = (bool)value && sysMenu;

			if (bControl)
			{
				FormControl.ControlBox = bControl;
				SetFormNameProperty(PropertyListContainer.PropList.FormName);
			}
			else
			{
				SetFormNameProperty(PropertyListContainer.PropList.FormName);
				FormControl.ControlBox = bControl;
			}

			// Web client forms keep their border style. For other forms the style is recomputed
			// and the min and max boxes are re-applied against the new frame.
			if(!PropertyListContainer.PropList.IsWebClientForm())
			{
				FormControl.FormBorderStyle = PropertyListContainer.PropList.BorderStyle.BorderTypeToFormBorderStyle(PropertyListContainer.PropList.WindowType, PropertyListContainer.PropList.TitleBar);
				ApplyProperty(PropType.Maxbox);
				ApplyProperty(PropType.Minbox);
			}

			((DesignerForm)FormControl).UpdateFormStyles();

			FormControl.SizeChanged += Control_SizeChanged;

			// force refresh of selection rectangle
			var behaviorService = (BehaviorService)Component.Site.GetService(typeof(BehaviorService));
			behaviorService.SyncSelection();

			ApplyProperty(PropType.Width);
			ApplyProperty(PropType.Height);
		}

		/// <summary>
		/// Switching to a child window also re-applies Left, Top and Color. Width and Height are
		/// re-applied for every window type once the size handler is back.
		/// </summary>
		protected virtual void SetWindowTypeProperty(object value)
		{
			FormControl.SizeChanged -= Control_SizeChanged;

			if (!PropertyListContainer.PropList.IsWebClientForm())
			{
				FormControl.FormBorderStyle = PropertyListContainer.PropList.BorderStyle.BorderTypeToFormBorderStyle(PropertyListContainer.PropList.WindowType, PropertyListContainer.PropList.TitleBar);
				ApplyProperty(PropType.Maxbox);
				ApplyProperty(PropType.Minbox);
			}

			if ((WindowType)value == WindowType.Child)
			{
				ApplyProperty(PropType.Left);
				ApplyProperty(PropType.Top);
                ApplyProperty(PropType.Color);
            }

            ((DesignerForm)FormControl).UpdateFormStyles();

			// force refresh of selection rectangle
			var behaviorService = (BehaviorService)Component.Site.GetService(typeof(BehaviorService));
			behaviorService.SyncSelection();

			FormControl.SizeChanged += Control_SizeChanged;

			ApplyProperty(PropType.Width);
			ApplyProperty(PropType.Height);
		}

		/// <summary>
		/// The control box appears only when there is a title bar; the min and max boxes are
		/// re-applied afterwards.
		/// </summary>
		private void SetSystemMenuProperty(object value)
		{
			FormControl.ControlBox = PropertyListContainer.PropList.TitleBar && (bool)value;
			ApplyProperty(PropType.Maxbox);
			ApplyProperty(PropType.Minbox);
		}

		/// <summary>
		/// When the title bar is on, an empty title becomes a single space. When it is off and the
		/// form has a border, a non-empty title is cleared. Models without TitleBar keep the title
		/// unchanged. The result is translated before it is shown.
		/// </summary>
		private void SetFormNameProperty(object value)
		{
			string title = (string)value;

			if (PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.TitleBar))
			{
				if (PropertyListContainer.PropList.TitleBar && String.IsNullOrEmpty(title))
					title = " ";
				else if (!PropertyListContainer.PropList.TitleBar && FormControl.FormBorderStyle != System.Windows.Forms.FormBorderStyle.None && !String.IsNullOrEmpty(title))
					title = String.Empty;
			}

			string caption = StudioEnvironment.TranslateStringWithLanguage(title);
			FormControl.SetText(caption);
		}

		/// <summary>
		/// Keeps the current GridSize; only the visibility flag changes.
		/// </summary>
		private void SetShowGridProperty(object value)
		{
			OnGridChanged((bool)value, GridSize);
		}

		/// <summary>
		/// Converts the model's X grid step from form units to pixels and keeps the current height.
		/// GridChanged carries the current ShowGrid value.
		/// </summary>
		private void SetGridXProperty(object value)
		{
			int pixels = (int)FormDesignerUtils.WinUomToPix(ParentForm, (long)value, Axis.X, FormUom);
			GridSize = new Size(pixels, GridSize.Height);
			OnGridChanged(PropertyListContainer.PropList.ShowGrid, GridSize);
		}

		/// <summary>
		/// Converts the Y grid step and keeps the current width; otherwise it works like the X
		/// setter.
		/// </summary>
		private void SetGridYProperty(object value)
		{
			int pixels = (int)FormDesignerUtils.WinUomToPix(ParentForm, (long)value, Axis.Y, FormUom);
			GridSize = new Size(GridSize.Width, pixels);
			OnGridChanged(PropertyListContainer.PropList.ShowGrid, GridSize);
		}

		protected override void SetRightToLeftProperty(object value)
		{
			base.SetRightToLeftProperty(value);

			// This notifies the parent designer form that the right to left property has changed, so it can set the corresponding
			// properties on the preview form and equivalent web controls.
			if (RTLChanged != null)
				RTLChanged(PropertyListContainer, new EventArgs());
		}

		/// <summary>
		/// Model height and width values are converted to pixels through the property-specific unit
		/// transform.
		/// </summary>
		protected override int calcHeight(long propertyValue)
		{
			return TransformUomToPix(PropType.Height, propertyValue);
		}

		protected override int calcWidth(long propertyValue)
		{
			return TransformUomToPix(PropType.Width, propertyValue);
		}
		#endregion

		#region controls bounding rectangle calculation functions

		/// <summary>
		/// Treats the requested width as a client width. The frame allowance is the outer width
		/// minus the Win32 client width, reduced by one vertical scrollbar width when that
		/// scrollbar is visible. Example: outer 300 and client 284 with no scrollbar give an
		/// allowance of 16, so a request of 500 sets Width to 516.
		/// </summary>
		protected override void SetControlWidth(int widthInPixels)
		{
			NativeWindowCommon.RECT rc;
			NativeWindowCommon.GetClientRect(FormControl.Handle, out rc);

			Size desiredSize = FormControl.Bounds.Size;
			Size clientSize = new Size(rc.right - rc.left, rc.bottom - rc.top);

			int diff = desiredSize.Width - clientSize.Width;

			// If the Form control has an active scroll bar, then the ClientSize property excludes the whole width of the scroll bar (it seems to be subtracted twice from the calculation),
			// however the Form's FormBorderStyle "thinks" the area excluding the scroll-bar width is the full client size, therefore we are subtracting only one scrollbar width.
			if (FormControl.VerticalScroll.Visible)
				diff -= SystemInformation.VerticalScrollBarWidth;

			desiredSize.Width = widthInPixels + diff;

			FormControl.Width = desiredSize.Width;

			// Remembers the outer width that was actually applied.
			prevWidth = FormControl.Width;
		}

		/// <summary>
		/// Works like SetControlWidth, using the horizontal scrollbar. Example: outer 400 and
		/// client 350 with a visible 17-pixel scrollbar give an allowance of 33, so a request of
		/// 600 sets Height to 633.
		/// </summary>
		protected override void SetControlHeight(int heightInPixels)
		{
			NativeWindowCommon.RECT rc;
			NativeWindowCommon.GetClientRect(FormControl.Handle, out rc);

			Size desiredSize = FormControl.Bounds.Size;
			Size clientSize = new Size(rc.right - rc.left, rc.bottom - rc.top);

			int diff = desiredSize.Height - clientSize.Height;

			// If the Form control has an active scroll bar, then the ClientSize property excludes the whole height of the scroll bar (it seems to be subtracted twice from the calculation),
			// however the Form's FormBorderStyle "thinks" the area excluding the scroll-bar height is the full client size, therefore we are subtracting only one scrollbar height.
			if (FormControl.HorizontalScroll.Visible)
				diff -= SystemInformation.HorizontalScrollBarHeight;

			desiredSize.Height = heightInPixels + diff;

			FormControl.Height = desiredSize.Height;
		}

		/// <summary>
		/// Reports the client width plus the vertical scrollbar width when that scrollbar is
		/// visible, so a scrollbar does not shrink the reported width.
		/// </summary>
		protected override int GetControlWidth()
		{
			NativeWindowCommon.RECT rc;
			NativeWindowCommon.GetClientRect(FormControl.Handle, out rc);

			int controlWidth = (rc.right - rc.left);

			// If the Form control has an active scroll bar, then the ClientSize property excludes the whole width of the scroll bar (it seems to be subtracted twice from the calculation),
			// however the Form's FormBorderStyle "thinks" the area excluding the scroll-bar width is the full client size, therefore we are subtracting only one scrollbar width.
			if (FormControl.VerticalScroll.Visible)
				controlWidth += SystemInformation.VerticalScrollBarWidth;

			return controlWidth;
		}

		/// <summary>
		/// Reports the client height plus the horizontal scrollbar height when that scrollbar is
		/// visible.
		/// </summary>
		protected override int GetControlHeight()
		{
			NativeWindowCommon.RECT rc;
			NativeWindowCommon.GetClientRect(FormControl.Handle, out rc);

			int controlHeight = (rc.bottom - rc.top);

			// If the Form control has an active scroll bar, then the ClientSize property excludes the whole height of the scroll bar (it seems to be subtracted twice from the calculation),
			// however the Form's FormBorderStyle "thinks" the area excluding the scroll-bar height is the full client size, therefore we are subtracting only one scrollbar height.
			if (FormControl.HorizontalScroll.Visible)
				controlHeight += SystemInformation.HorizontalScrollBarHeight;

			return controlHeight;
		}
		#endregion

		/// <summary>
		/// The form itself always reports z-order index 0.
		/// </summary>
		protected override int GetZOrderIndex()
		{
			return 0;
		}
		/// <summary>
		/// Extending the visibility of get last child to un-register property events for deleted components under this form's children.
		/// </summary>
		/// <returns></returns>
		internal override Control GetLastChild()
		{
			return Control;
		}

		/// <summary>
		/// Gets the offset of the Designer Form Client area from its control edges.
		/// </summary>
		/// <param name="axis">The axis for the value requested</param>
		/// <returns>The offset from the control edge</returns>
		internal override int GetClientAreaOffsetInPixels(Axis axis)
		{
			// The client-area offset is the positive scroll distance returned by
			// GetScrollPosition.
			Point offset = GetScrollPosition();
			return axis == Axis.X ? offset.X : offset.Y;
		}

		/// <summary>
		/// Negates AutoScrollPosition, so a form scrolled down by 40 pixels reports (0, 40).
		/// </summary>
		public override Point GetScrollPosition()
		{
			Point pt = FormControl.AutoScrollPosition;
			return new Point(-pt.X, -pt.Y);
		}

		/// <summary>
		/// Passes the Isns to the control collection's undo store.
		/// </summary>
		public void SaveUndoData(List<int> controlsIsn)
		{
			ParentForm.ControlsDataMEM.SaveUndoData(controlsIsn);
		}

		/// <summary>
		/// After undo or redo, the control info and cached properties are rebuilt from the model
		/// before the properties are re-applied. Returns the Isns that the collection reports as
		/// affected.
		/// </summary>
		public virtual List<int> DoUndoRedo(UndoRedoAction actionType)
		{
			List<int> undoRedoAffectedComponents = ParentForm.ControlsDataMEM.DoUndoRedo(actionType);

			ParentForm.InitControlsInfo(true);
			ParentForm.ClearProperties(true);
			RefreshProperties();
			return undoRedoAffectedComponents;
		}

		public void SetIsDirty(bool isDirty)
		{
			ParentForm.ControlsDataMEM.IsDirty = isDirty;
		}

		/// <summary>
		/// Walks the model's control list order, not the screen order. Moving forward past the last
		/// item, or backward from the first, returns the form itself. A component that is not in
		/// the list (index -1) moves backward to the last control and forward to the first.
		/// </summary>
		public IComponent FindNextComponent(Component currentSelected, bool forward)
		{
			var controlData = ((IDesignerComponent)currentSelected).DesignerComponentPeer.ControlData;

			int index = ParentForm.ControlsDataMEM.Items.IndexOf(controlData);

			ControlData nextControl = null;

			if (forward)
			{
				if (index < ParentForm.ControlsDataMEM.Items.Count - 1)
					nextControl = (ControlData)ParentForm.ControlsDataMEM.Items[index + 1];
			}
			else
			{
				if (index > 0)
					nextControl = (ControlData)ParentForm.ControlsDataMEM.Items[index - 1];
				else if (index == -1)
					nextControl = (ControlData)ParentForm.ControlsDataMEM.Items.Last();
			}

			return nextControl == null ? FormControl : FindChildControl(x => x.Isn == nextControl.Isn);
		}

		/// <summary>
		/// Maps the designer selection to model data. A designer form maps to its form model, other
		/// designer components map to their control data, and components of any other type are
		/// skipped.
		/// </summary>
		private List<IDesignerComponentData> GetSelectedComponentsData()
		{
			List<IDesignerComponentData> components = new List<IDesignerComponentData>();

			var selectionService = (ISelectionService)Component.Site.GetService(typeof(ISelectionService));

			foreach (var component in selectionService.GetSelectedComponents())
			{
				if (component is IDesignerComponent)
				{
					// If the selected component is the form designer form itself, we return the main control
					if (component is DesignerForm)
						components.Add(((IDesignerComponent)component).DesignerComponentPeer.ParentForm);
					else
						components.Add(((IDesignerComponent)component).DesignerComponentPeer.ControlData);
				}
			}

			return components;
		}

		public event EventHandler ZOrderChanged;

		/// <summary>
		/// Forwards WindowSort value changes with the original sender and event args.
		/// </summary>
		private void ZOrderChangeHandler(object sender, EventArgs e)
		{
			if (ZOrderChanged != null)
				ZOrderChanged(sender, e);
		}
	}
}
