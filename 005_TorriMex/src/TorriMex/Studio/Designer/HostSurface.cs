/*
 * Runs the form designer's design surface. It registers services, relays the events of each form
 * peer to the loader, and turns selection changes and key presses into designer actions. The
 * constructor adds the shell, serialization and option services, and Init adds the menu command
 * service. Initialize fetches the selection and component-change services, hooks their events and
 * subscribes to every form peer in the root container; DisposeHostSurface undoes these steps in a
 * set order. Components are created through the loader, which the code always casts to
 * BasicHostLoader. Selection changes replace internal controls with their owning designer
 * components, update the project's read-only flag and raise NewSelection for the property
 * presenters.
 */
using Component = System.ComponentModel.Component;
using EnvDTE;
using log4net;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Designer.Loader;
using TorriMex.Studio.Designer.Menu;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using com.torrimex;
using com.torrimex.controls;
using com.torrimex.controls.designers;

namespace TorriMex.Studio.Designer
{
    public partial class HostSurface : DesignSurface, INotifyNewSelection, IDesignerSerializationService
    {
        internal const string ClipboardBaseString = "MAGIC_CONTROLS_DATA";
        /// <summary>
        /// Created by Init, not by the constructor, so it is null until Init runs. ContextMenuPoint
        /// handles that case; DisposeHostSurface calls Clean on it, so Init must have run before
        /// disposal.
        /// </summary>
        private DesignerMenuService designerMenuCommandService;
        /// <summary>
        /// Built in the constructor from the designer host. HandleKeyDown opens a transaction on it
        /// before arrow-key moves, and it is the last thing DisposeHostSurface disposes.
        /// </summary>
        private DelayedCommitController delayedCommitController;
        /// <summary>
        /// Snapshot of the filtered selection, taken after each handled selection change.
        /// OnSelectionChanged runs before the snapshot is replaced, so there it still holds the
        /// previous selection.
        /// </summary>
        private IList lastSelectedItems;
        private BasicDesignerLoader _loader;
        /// <summary>
        /// Set in Initialize. Methods that read or set the selection assume Initialize has run;
        /// only HandleSelectAll checks it for null.
        /// </summary>
        private ISelectionService _selectionService;
        /// <summary>
        /// Also set in Initialize; DisposeHostSurface detaches ComponentChanged from it.
        /// </summary>
        private IComponentChangeService componentChangeService;
        /// <summary>
        /// Refreshed with the current designer items each time NewSelection is raised and each time
        /// a component changes.
        /// </summary>
        private ColumnsSelection columnsSelection = new ColumnsSelection();

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal StudioPackageBase Package { get; private set; }
        /// <summary>
        /// The code in this class always casts the loader to BasicHostLoader, so any other loader
        /// makes CurrentEditableForm, ZoomedForm and the item handlers throw InvalidCastException.
        /// </summary>
        public BasicDesignerLoader Loader
        {
            get { return _loader; }
            set { _loader = value; }
        }

        /// <summary>
        /// Resolved from the surface's services on every access rather than cached; Initialize
        /// checks it for null before doing anything else.
        /// </summary>
        internal IDesignerHost DesignerHost
        {
            get { return (IDesignerHost)GetService(typeof(IDesignerHost)); }
        }

        internal DesignerForm CurrentEditableForm
        {
            get { return ((BasicHostLoader)Loader).CurrentEditableForm; }
            // Nothing happens when the same form is assigned again. A different form is stored in
            // the loader, and that form's grid settings are then pushed to the designer through
            // OnGridChanged, so switching forms also switches the grid.
            set
            {
                if (((BasicHostLoader)Loader).CurrentEditableForm != value)
                {
                    ((BasicHostLoader)Loader).CurrentEditableForm = value;
                    // Reads back through the getter, so this is the peer of the form just stored.
                    var designerControlPeer = (DesignerFormPeer)this.CurrentEditableForm.DesignerComponentPeer;
                    var propList = designerControlPeer.PropertyListContainer.PropList;
                    OnGridChanged(designerControlPeer, propList.ShowGrid, designerControlPeer.GridSize);
                }
            }
        }

        internal DesignerForm ZoomedForm { get { return ((BasicHostLoader)Loader).ZoomedForm; } }

        internal Point ContextMenuPoint
        {
            get
            {
                // Before Init there is no menu service, so an empty point is returned.
                if (designerMenuCommandService == null)
                {
                    return default(Point);
                }

                return designerMenuCommandService.ContextMenuPoint;
            }
        }

        public HostSurface()
        {
        }

        /// <summary>
        /// The base constructor sets up the design surface's own services, such as IDesignerHost,
        /// so DesignerHost already resolves when the commit controller is built at the end.
        /// </summary>
        public HostSurface(IServiceProvider parentProvider, StudioPackageBase package)
            : base(parentProvider)
        {
            this.Package = package;

            // The shell service comes from the package, not from the parent provider. It is added
            // to this surface's container so designer code can resolve it here.
            var uiShell = package.GetService(typeof(IVsUIShell)) as IVsUIShell;
            this.AddService(typeof(IVsUIShell), uiShell);

            // The surface itself answers requests for IDesignerSerializationService.
            AddService(typeof(IDesignerSerializationService), this);
            var designerOptionService = new MgDesignerOptionService();
            AddService(typeof(DesignerOptionService), designerOptionService);

            delayedCommitController = new DelayedCommitController(DesignerHost);
        }

        /// <summary>
        /// Wraps the shell's menu command service in a DesignerMenuService bound to this surface
        /// and registers it, so the designer's menu commands and context menu go through the
        /// wrapper.
        /// </summary>
        internal void Init(IMenuCommandService menuCommandService)
        {
            this.designerMenuCommandService = new DesignerMenuService(menuCommandService, this);
            this.AddService(typeof(IMenuCommandService), designerMenuCommandService);
        }

        /// <summary>
        /// The order of steps matters. Handlers on the component-change service and the form peers
        /// are detached while DesignerHost and its root component can still be reached, and the
        /// host is captured before Dispose so it can be removed from the toolbox service
        /// afterwards.
        /// </summary>
        public void DisposeHostSurface()
        {
            lastSelectedItems = null;
            _loader.Dispose();
            RemoveService(typeof(IMenuCommandService));
            RemoveService(typeof(IVsWindowFrame));

            componentChangeService.ComponentChanged -= componentChangeService_ComponentChanged;
            // Needs DesignerHost.RootComponent, so it must run before Dispose below.
            UnregisterCurrentEditableFormEventHandlers();

            // Captured now because the toolbox entry below is keyed by this host object.
            var designerHost = DesignerHost;

            Dispose();

            designerMenuCommandService.Clean();

            try
            {
                // Uses reflection to read the non-public _designerCreators hashtable on the
                // toolbox service's base type and removes this host's entry. Any failure, such as
                // a missing field or a different field type, is only logged at debug level.
                IToolboxService toolboxService = (IToolboxService)Package.GetService(typeof(IToolboxService));
                var baseType = toolboxService.GetType().BaseType;
                var designerCreatorsField = baseType.GetField("_designerCreators", BindingFlags.Instance | BindingFlags.NonPublic);
                var designerCreators = (Hashtable)designerCreatorsField.GetValue(toolboxService);
                designerCreators.Remove(designerHost);
            }
            catch
            {
                log.Debug("exception when trying to clear the designer host on the toolbox service");
            }
            delayedCommitController.Dispose();
        }

        internal void Initialize()
        {
            log.Debug("Initializing the host surface.");

            // Without a host there is nothing to set up, and the form handlers below are not
            // registered either.
            if (DesignerHost == null)
            {
                log.Debug("The designer host service is null.");
                return;
            }

            {
                try
                {
                    // The type of the zoomed form, taken from the loader, decides how the view is
                    // prepared.
                    var type = ZoomedForm.GetType();
                    log.DebugFormat("Host type is {0}", type);

                    // type could be either a form or a container
                    if (typeof(System.Windows.Forms.Form).IsAssignableFrom(type) || type == typeof(DesignerContainerControl))
                    {
                        // The value is discarded; the line only reads View, so the base surface
                        // obtains its view from the root designer.
                        _ = this.View;
                    }
                    else if (type == typeof(System.Windows.Forms.UserControl))
                    {
                        ((Control)this.View).BackColor = Color.White;
                    }
                    else if (type == typeof(Component))
                    {
                        ((Control)this.View).BackColor = Color.FloralWhite;
                    }
                    else
                    {
                        // The exception below is caught by the handler at the end of this block
                        // and only traced. Setup of the services stops there, but the form
                        // handlers are still registered afterwards.
                        log.ErrorFormat("Undefined host type: {0}", type);
                        throw new Exception("Undefined Host Type: " + type.ToString());
                    }

                    _selectionService = (ISelectionService)ServiceContainer.GetService(typeof(ISelectionService));

                    componentChangeService = (IComponentChangeService)ServiceContainer.GetService(typeof(IComponentChangeService));
                    // Hooked before the selection handler, so column selection follows component
                    // edits from the start.
                    componentChangeService.ComponentChanged += componentChangeService_ComponentChanged;

                    _selectionService.SelectionChanged += selectionService_SelectionChanged;

                    // select the form in the newly created designer host
                    // We must do it otherwise it will look as if this form dosen't exist in the new designer host.
                    if (DesignerHost.RootComponent is DesignerContainerControl)
                    {
                        // The container's ZoomedForm, not the container itself, is selected, and
                        // it replaces any current selection.
                        var designerSelectionService = DesignerHost.GetService(typeof(ISelectionService)) as ISelectionService;
                        if (designerSelectionService != null)
                        {
                            ArrayList selectedComponents = new ArrayList();
                            selectedComponents.Add(((DesignerContainerControl)DesignerHost.RootComponent).ZoomedForm);
                            designerSelectionService.SetSelectedComponents(selectedComponents, SelectionTypes.Replace);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception.ToString());
                }
            }

            // Detaching first means a repeated Initialize leaves each form peer with one copy of
            // each handler, not two.
            UnregisterCurrentEditableFormEventHandlers();
            RegisterCurrentEditableFormEventHandlers();
        }

        /// <summary>
        /// Five peer events are wired; UnRegisterFormPeerEvents below must detach the same five
        /// handlers to keep the two methods in step.
        /// </summary>
        private void RegisterFormPeerEvents(DesignerFormPeer formDesignerControlPeer)
        {
            formDesignerControlPeer.ItemsDeleted += FormDesigner_ItemDeleted;
            formDesignerControlPeer.ItemsAdded += FormDesignerControlPeer_ItemsAdded;
            formDesignerControlPeer.ItemsParentChanged += formDesignerControlPeer_ItemsParentChanged;
            formDesignerControlPeer.GridChanged += FormDesigner_GridChanged;
            formDesignerControlPeer.FormClosed += FormDesignerControlPeer_FormClosed;
        }

        private void UnRegisterFormPeerEvents(DesignerFormPeer formDesignerControlPeer)
        {
            formDesignerControlPeer.ItemsDeleted -= FormDesigner_ItemDeleted;
            formDesignerControlPeer.ItemsAdded -= FormDesignerControlPeer_ItemsAdded;
            formDesignerControlPeer.ItemsParentChanged -= formDesignerControlPeer_ItemsParentChanged;
            formDesignerControlPeer.GridChanged -= FormDesigner_GridChanged;
            formDesignerControlPeer.FormClosed -= FormDesignerControlPeer_FormClosed;
        }

        /// <summary>
        /// A closing form's peer detaches all five handlers, including this one, so the surface
        /// stops reacting to that form.
        /// </summary>
        private void FormDesignerControlPeer_FormClosed(DesignerFormPeer form)
        {
            UnRegisterFormPeerEvents(form);
        }

        /// <summary>
        /// The root is cast to IDesignerContainer, which throws for any other root, so this needs a
        /// loaded container root.
        /// </summary>
        public void RegisterCurrentEditableFormEventHandlers()
        {
            //  attach to the containter's form event ItemsDeleted
            var designerContainer = (IDesignerContainer)DesignerHost.RootComponent;
            foreach (DesignerForm form in designerContainer.FormsList)
            {
                var designerFormPeer = (DesignerFormPeer)form.DesignerComponentPeer;
                log.DebugFormat("Retrieved designer form peer: {0}", designerFormPeer);
                RegisterFormPeerEvents(designerFormPeer);
            }

            // Only a DesignerEnhancedSplitContainer root raises FormsAdded. Forms it adds later
            // get their peer handlers in HostSurface_FormsAdded, not here.
            if (DesignerHost.RootComponent is DesignerEnhancedSplitContainer)
            {
                ((DesignerEnhancedSplitContainer)DesignerHost.RootComponent).FormsAdded += HostSurface_FormsAdded;
            }
        }

        public void UnregisterCurrentEditableFormEventHandlers()
        {
            var designerContainer = (IDesignerContainer)DesignerHost.RootComponent;
            foreach (DesignerForm form in designerContainer.FormsList)
            {
                DesignerFormPeer designerFormPeer = (DesignerFormPeer)form.DesignerComponentPeer;
                UnRegisterFormPeerEvents(designerFormPeer);
            }

            if (DesignerHost.RootComponent is DesignerEnhancedSplitContainer)
            {
                ((DesignerEnhancedSplitContainer)DesignerHost.RootComponent).FormsAdded -= HostSurface_FormsAdded;
            }
        }

        /// <summary>
        /// The two lists are parallel: entry i is created by the loader at position indexes[i],
        /// appended to the root's FormsList, and subscribed like the forms present at Initialize.
        /// </summary>
        void HostSurface_FormsAdded(List<IDesignerComponentData> designerComponentsdata, List<int> indexes)
        {
            //  iterate all new forms to create + place in index + add to list of forms, so we use component peers to add form at index
            for (int index = 0; index < designerComponentsdata.Count; index++)
            {
                var controlData = designerComponentsdata[index];
                // No parent is passed, along with the fixed flags true and false and the target
                // index.
                var newForm = (Component)((BasicHostLoader)Loader).CreateObjects(controlData, null, true, false, indexes[index]);
                // Only a form the loader actually returned is marked initialized and redrawn.
                if (newForm != null)
                {
                    ((IDesignerComponent)newForm).DesignerComponentPeer.SetInitialized();
                    ((IDesignerComponent)newForm).DesignerComponentPeer.RefreshControl();
                }

                ((DesignerContainerControl)DesignerHost.RootComponent).FormsList.Add((DesignerForm)newForm);

                //  attach to the new form's event ItemsDeleted
                RegisterFormPeerEvents(((DesignerForm)newForm).DesignerComponentPeer as DesignerFormPeer);
            }
        }

        /// <summary>
        /// The lists are parallel: item i moves under parent i, or under the form itself when
        /// parent i is null. Both item and parent are looked up in the form peer's tree by matching
        /// Isn.
        /// </summary>
        private void formDesignerControlPeer_ItemsParentChanged(List<IDesignerComponentData> designerComponentsData, List<IDesignerComponentData> designerComponentsParent, DesignerFormPeer designerFormPeer)
        {
            IComponent designerComponentNewParent = null;
            for (int index = 0; index < designerComponentsData.Count; index++)
            {
                var component = ((DesignerContainerPeer)designerFormPeer).FindChildControl(x => x.Isn == ((ControlData)designerComponentsData[index]).Isn);

                if (designerComponentsParent[index] != null)
                {
                    designerComponentNewParent = ((DesignerContainerPeer)designerFormPeer).FindChildControl(x => x.Isn == ((ControlData)designerComponentsParent[index]).Isn);
                }
                else
                {
                    // A null parent stands for the form. The form is found in the root container's
                    // FormsList as the entry whose peer raised the event.
                    designerComponentNewParent = ((IDesignerContainer)DesignerHost.RootComponent).FormsList.Find(x => x.DesignerComponentPeer == designerFormPeer);
                }

                ((DesignerContainerPeer)((IDesignerComponent)designerComponentNewParent).DesignerComponentPeer).AddChild((Component)component);
            }
        }

        /// <summary>
        /// Items are created in list order, each under a parent resolved as in the reparent
        /// handler. Only the objects the loader returns are marked initialized and collected for
        /// selection.
        /// </summary>
        private void FormDesignerControlPeer_ItemsAdded(List<IDesignerComponentData> designerComponentsData, List<IDesignerComponentData> designerComponentsParent, DesignerFormPeer designerFormPeer, bool shouldSelectAddedControls)
        {
            // iterate all new created objects. For each create the actual form and add it the given form
            List<Component> createdControls = new List<Component>();
            IComponent parentComponent = null;
            for (int index = 0; index < designerComponentsData.Count; index++)
            {
                if (designerComponentsParent[index] != null)
                {
                    parentComponent = ((DesignerContainerPeer)designerFormPeer).FindChildControl(x => x.Isn == ((ControlData)designerComponentsParent[index]).Isn);
                }
                else
                {
                    parentComponent = ((IDesignerContainer)DesignerHost.RootComponent).FormsList.Find(x => x.DesignerComponentPeer == designerFormPeer);
                }

                IDesignerComponentData controlData = designerComponentsData[index];
                // Index 0 and different flags are passed than in the form case above; a null
                // result is skipped.
                var newControl = (Component)((BasicHostLoader)Loader).CreateObjects(controlData, parentComponent, false, false, 0);
                if (newControl != null)
                {
                    createdControls.Add(newControl);
                    ((IDesignerComponent)newControl).DesignerComponentPeer.SetInitialized();
                }
            }

            // after control crated select all control that were created (shoft select)
            if (shouldSelectAddedControls && createdControls.Count > 0)
            {
                // Replaces the current selection. The Count check above means this call never
                // takes its empty-list branch.
                SetSelectedComponents(createdControls.ToArray());
            }
        }

        /// <summary>
        /// Each deleted component's peer disposes it with the designer host. If the editable form
        /// is a frame set whose peer is then left with no children, its split container is disposed
        /// too. An empty list does nothing.
        /// </summary>
        private void FormDesigner_ItemDeleted(System.Collections.Generic.List<Component> components)
        {
            if (components.Count > 0)
            {
                foreach (Component component in components)
                {
                    ((IDesignerComponent)component).DesignerComponentPeer.Dispose(DesignerHost);
                }
                if (CurrentEditableForm is DesignerFormFrameSet)
                {
                    if (((DesignerFormFremeSetPeer)CurrentEditableForm.DesignerComponentPeer).Children.Count == 0
                        && ((DesignerFormFrameSet)CurrentEditableForm).SplitContainer != null)
                    {
                        // dispose the splitContainer
                        ((DesignerFormFrameSet)CurrentEditableForm).SplitContainer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The sender is cast with as, so a sender that is not a peer reaches OnGridChanged as null
        /// and only the form-designer step there is skipped.
        /// </summary>
        private void FormDesigner_GridChanged(object sender, bool showGrid, Size gridSize)
        {
            this.OnGridChanged(sender as DesignerComponentPeer, showGrid, gridSize);
        }

        /// <summary>
        /// Grid on means snap to grid; grid off means snap lines. The flag is applied to the
        /// designer tree, the behavior service, the root container, the form's designer and the
        /// option service, then the root is redrawn. An exception at any step ends the update with
        /// the earlier steps left in place.
        /// </summary>
        private void OnGridChanged(DesignerComponentPeer componentPeer, bool showGrid, Size gridSize)
        {
            try
            {
                // set the scrap grid on the container control
                IComponent rootComponent = this.DesignerHost.RootComponent;
                ParentControlDesigner designer = this.DesignerHost.GetDesigner(rootComponent) as ParentControlDesigner;
                // Sets the non-public checkSnapLineSetting field to true on the root's designer
                // and on every nested ParentControlDesigner.
                SetCheckSnapSetting(DesignerHost, designer, true);

                BehaviorService behaviorService = (BehaviorService)GetService(typeof(BehaviorService));
                Type t = typeof(BehaviorService);
                BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;
                ((System.Reflection.FieldInfo)(t.GetMember("useSnapLines", bindingFlags)[0])).SetValue(behaviorService, !showGrid);

                // setting gridSize on AncestorForm VisibleClientSize
                var designerContainerControl = rootComponent as DesignerContainerControl;
                if (designerContainerControl != null)
                {
                    designerContainerControl.GridSize = gridSize;
                }

                // Set gridSize on formitem designer
                var designerFormPeer = componentPeer as DesignerFormPeer;
                if (designerFormPeer != null)
                {
                    var formItemDesigner = DesignerHost.GetDesigner(designerFormPeer.Component) as FormDocumentDesigner;
                    if (formItemDesigner != null)
                    {
                        formItemDesigner.SetGridSize(gridSize);
                    }
                }

                IDesignerOptionService designerOptionService = (IDesignerOptionService)GetService(typeof(DesignerOptionService));
                // Example: showGrid true with a size of 8 by 8 stores GridSize 8 by 8, ShowGrid
                // and SnapToGrid true, and UseSnapLines false. With showGrid false the last three
                // values flip.
                designerOptionService.SetOptionValue("WindowsFormsDesigner\\General", "GridSize", gridSize);
                designerOptionService.SetOptionValue("WindowsFormsDesigner\\General", "ShowGrid", showGrid);
                designerOptionService.SetOptionValue("WindowsFormsDesigner\\General", "SnapToGrid", showGrid);
                designerOptionService.SetOptionValue("WindowsFormsDesigner\\General", "UseSnapLines", !showGrid);

                ((Control)rootComponent).Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raises NewSelection for the current selection without waiting for the selection to
        /// change.
        /// </summary>
        public void InitSelection()
        {
            OnSelectionChanged();
        }

        /// <summary>
        /// The property grid helper is told first, then internal controls are replaced in the
        /// selection. A replacement sets a new selection, which raises this handler again before
        /// this call goes on.
        /// </summary>
        private void selectionService_SelectionChanged(object sender, EventArgs e)
        {
            Package.PropertyGridHelper.OnSelectionChanged();
            this.ReplaceSelectedComponents();
            var primarySelection = this._selectionService.PrimarySelection;

            // The flag ends up false only when the primary selection is a tab page of a dragging
            // MgTabControl or a dragging DesignerTableControl. In that case the read-only update,
            // NewSelection and the snapshot are all skipped.
            bool isDragging = true;
            if ((primarySelection is TabPage && ((TabPage)primarySelection).Parent is MgTabControl && ((MgTabControl)((TabPage)primarySelection).Parent).IsDragging)
                || (primarySelection is DesignerTableControl && ((TableControl)(DesignerTableControl)primarySelection).IsDragging))
            {
                isDragging = false;
            }

            // Cleared on every change and set again only when the update below runs, so a skipped
            // drag update leaves it false.
            ProjectManager.Instance.IsSelectedItemsReadOnly = false;
            if (isDragging)
            {
                UpdateAreSelectedItemsReadOnly();
                this.OnSelectionChanged();
                // Taken after OnSelectionChanged, so that call still saw the previous selection
                // here.
                lastSelectedItems = this.GetSelectedItems();
            }
        }

        private void UpdateAreSelectedItemsReadOnly()
        {
            ProjectManager.Instance.IsSelectedItemsReadOnly =
                IsAnyComponentReadonly(_selectionService.GetSelectedComponents());
        }

        /// <summary>
        /// Stops at the first selected designer component on a read-only form. Other selected
        /// objects are ignored, and an empty selection gives false.
        /// </summary>
        private bool IsAnyComponentReadonly(ICollection selectedComponents)
        {
            var anyComponentReadOnly = false;
            var designerComponents = selectedComponents.OfType<IDesignerComponent>();
            foreach (var component in designerComponents)
            {
                if (IsComponentReadOnly(component))
                {
                    anyComponentReadOnly = true;
                    break;
                }
            }

            return anyComponentReadOnly;
        }

        /// <summary>
        /// Keeps only the selected objects that are both IDesignerComponent and Component, in the
        /// selection service's order; the list may be empty.
        /// </summary>
        public IList GetSelectedItems()
        {
            ArrayList items = new ArrayList();
            foreach (var selectedComponent in this._selectionService.GetSelectedComponents())
            {
                if (selectedComponent is IDesignerComponent && selectedComponent is Component)
                {
                    items.Add(selectedComponent);
                }
            }

            return items;
        }

        /// <summary>
        /// Does nothing while NewSelection has no subscribers. Otherwise it refreshes column
        /// selection and raises NewSelection with the filtered items. It also refreshes designer
        /// actions for a newly selected read-only choice control, and redraws the parent form of a
        /// read-only choice control that was first in the previous selection.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            if (this.NewSelection != null)
            {
                this.columnsSelection.RefreshSelection(GetSelectedItems());
                this.NewSelection(this, new NewSelectionEventArgs(PresenterBase.NewSelectionEvent, GetSelectedItems()));

                var designerComponent = _selectionService.PrimarySelection as IDesignerComponent;
                if (IsReadonlyChoiceControl(designerComponent))
                {
                    DesignerActionUIService designerActionUIService = (DesignerActionUIService)GetService(typeof(DesignerActionUIService));
                    if (designerActionUIService != null)
                    {
                        designerActionUIService.Refresh((IComponent)designerComponent);
                    }
                }

                if (this.lastSelectedItems != null && this.lastSelectedItems.Count > 0)
                {
                    var lastDesignerComponent = this.lastSelectedItems[0] as IDesignerComponent;
                    if (IsReadonlyChoiceControl(lastDesignerComponent))
                    {
                        lastDesignerComponent.DesignerComponentPeer.GetParentForm().Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-null MgListBox, MgComboBox, MgFlexiHeightComboBox or MgRadioPanel
        /// whose parent form is read-only.
        /// </summary>
        private bool IsReadonlyChoiceControl(IDesignerComponent component)
        {
            var isReadonlyChoiceControl = false;
            if (component != null)
            {
                if (component is MgListBox ||
                    component is MgComboBox ||
                    component is MgFlexiHeightComboBox ||
                    component is MgRadioPanel)
                {
                    isReadonlyChoiceControl = IsComponentReadOnly(component);
                }
            }

            return isReadonlyChoiceControl;
        }

        /// <summary>
        /// A component with no parent form counts as editable.
        /// </summary>
        private bool IsComponentReadOnly(IDesignerComponent component)
        {
            var form = component.DesignerComponentPeer.GetParentForm();
            return form != null && ((DesignerFormPeer)form.DesignerComponentPeer).IsReadOnly;
        }

        /// <summary>
        /// A component that stands for no form data, such as the table control inside a table
        /// panel or a control inside a tab page, is replaced in the selection by the nearest
        /// designer component that holds it, so the properties shown are those of the form item.
        /// Components held by no designer component (the root container) stay selected, and so does
        /// a table or tab page while it is dragged. Nothing is set when nothing is replaced, so the
        /// selection change raised by the replacement ends here.
        /// </summary>
        private void ReplaceSelectedComponents()
        {
            var replacedComponents = new List<object>();
            bool isReplaced = false;
            foreach (object component in _selectionService.GetSelectedComponents())
            {
                object selectedComponent = component;
                // Designer components are kept as they are, and so is a table or tab page that is
                // being dragged.
                if (!(component is IDesignerComponent) && !IsDraggedTableOrTabPage(component))
                {
                    var owningComponent = GetOwningDesignerComponent(component as Control);
                    if (owningComponent != null)
                    {
                        selectedComponent = owningComponent;
                        isReplaced = true;
                    }
                }

                // Duplicates are dropped while selection order is kept. Example: two plain
                // controls inside the same designer panel become a single entry for that panel.
                if (!replacedComponents.Contains(selectedComponent))
                {
                    replacedComponents.Add(selectedComponent);
                }
            }

            if (isReplaced)
            {
                SetSelectedComponents(replacedComponents);
            }
        }

        /// <summary>
        /// Applies the drag test to any selected object. It checks TableControl here, where the
        /// selection handler checks DesignerTableControl.
        /// </summary>
        private static bool IsDraggedTableOrTabPage(object component)
        {
            var tabPage = component as TabPage;
            return (tabPage != null && tabPage.Parent is MgTabControl && ((MgTabControl)tabPage.Parent).IsDragging)
                || (component is TableControl && ((TableControl)component).IsDragging);
        }

        /// <summary>
        /// Walks up Parent links, starting above the control itself. It returns null for a null
        /// control, which includes any non-Control object passed in through the as cast, and for a
        /// control with no designer-component ancestor.
        /// </summary>
        private static Control GetOwningDesignerComponent(Control control)
        {
            Control parent = control != null ? control.Parent : null;
            while (parent != null && !(parent is IDesignerComponent))
            {
                parent = parent.Parent;
            }

            return parent;
        }

        public void AddService(Type type, object serviceInstance)
        {
            this.ServiceContainer.AddService(type, serviceInstance);
        }

        /// <summary>
        /// Used by DisposeHostSurface for the menu command and window frame services.
        /// </summary>
        private void RemoveService(Type type)
        {
            this.ServiceContainer.RemoveService(type);
        }

        /// <summary>Selects the components in the host.</summary>
        /// <param name="components">A System.Collections.ICollection containing the components to select</param>
        public void SetSelectedComponents(ICollection components)
        {
            // An empty collection selects the current editable form instead, so this method never
            // leaves the selection empty.
            if (components.Count > 0)
            {
                this._selectionService.SetSelectedComponents(components, SelectionTypes.Replace);
            }
            else
            {
                // if no controls are selected select CurrentEditableForm
                _selectionService.SetSelectedComponents(new IComponent[] { CurrentEditableForm }, SelectionTypes.Replace);
            }
        }

        /// <summary>
        /// Each entry is unboxed to int, so every element must be an int. Components are matched by
        /// Isn in the current editable form's tree only.
        /// </summary>
        public void SetSelectedComponents(ArrayList componentsIsns)
        {
            List<object> selectedComponents = new List<object>();
            var rootComponent = DesignerHost.RootComponent;
            foreach (int isn in componentsIsns)
            {
                selectedComponents.Add(((DesignerFormPeer)CurrentEditableForm.DesignerComponentPeer).FindChildControl(x => x.Isn == isn));
            }

            SetSelectedComponents(selectedComponents);
        }

        public event NewSelectionEventHandler NewSelection;
        public ICollection Deserialize(object serializationData)
        {
            return null;
        }

        public object Serialize(ICollection objects)
        {
            var objectsEnumerator = objects.GetEnumerator();
            objectsEnumerator.MoveNext();
            objectsEnumerator.MoveNext();
            return objectsEnumerator.Current;
        }

        public static List<string> TransactionsToIgnore = new List<string>() { "No Description Available" };

        public void HandleKeyDown(PreviewKeyDownEventArgs e)
        {
            // Stays zero for keys other than the four arrows, which skips the move block below.
            PropType propType = (PropType)0;
            bool isPositive = false;

            IList selectedItems = this.GetSelectedItems();
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    // Return with no modifier works only on a single text-editable item. It opens
                    // text-line editing on that item's peer, then puts focus back on the item.
                    if (e.Modifiers == Keys.None && this.IsTextEditableItemSelected(selectedItems))
                    {
                        IDesignerHost designerHost = (IDesignerHost)this.GetService(typeof(IDesignerHost));

                        var selectedItem = (IDesignerComponent)selectedItems[0];
                        selectedItem.DesignerComponentPeer.OnEditTextLines(designerHost);
                        ReturnFocusToSelectedControl(selectedItem);
                    }

                    // The Return key always ends here, whether or not anything was edited.
                    return;

                case Keys.Left:
                    // Shift with an arrow resizes instead of moving. Example: Shift+Right gives
                    // Width with isPositive true, so each item grows by one width unit.
                    propType = e.Shift ? PropType.Width : PropType.Left;
                    break;
                case Keys.Right:
                    propType = e.Shift ? PropType.Width : PropType.Left;
                    isPositive = true;
                    break;
                case Keys.Up:
                    propType = e.Shift ? PropType.Height : PropType.Top;
                    break;
                case Keys.Down:
                    propType = e.Shift ? PropType.Height : PropType.Top;
                    isPositive = true;
                    break;
                case Keys.Tab:
                    // Tab leaves propType at zero, so after stepping through the components no
                    // move follows.
                    this.SelectNextComponent(!e.Shift);
                    break;
            }
            if (propType != 0)
            {
                // Set when any selected item rejects its new value; then no item moves at all, so
                // a group moves together or not at all.
                bool isAllowedToMove = false;
                // One unit size, taken from the editable form for this property, applies to every
                // selected item.
                var unitSize = this.CurrentEditableForm.DesignerComponentPeer.GetUnitSize(propType);
                var selectedItemsPeers = selectedItems.OfType<IDesignerComponent>().ToList().Select(x => x.DesignerComponentPeer);
                foreach (var selectedPeer in selectedItemsPeers)
                {
                    // Example: Left 120 with a unit of 8 and the Left arrow gives 112. The peer
                    // checks that value before anything moves.
                    var currentPropertyValue = (long)((DesignPropertyDescriptor)selectedPeer.PropertiesPresenter.GetPropertyDescriptorByType(propType)).GetPropertyValue(selectedPeer.Component);
                    var newValue = isPositive ? currentPropertyValue + unitSize : currentPropertyValue - unitSize;
                    if (!selectedPeer.IsNewValueValid(propType, currentPropertyValue, newValue))
                    {
                        isAllowedToMove = true;
                    }
                }

                if (!isAllowedToMove)
                {
                    // The delayed commit controller gets its transaction before any item moves.
                    this.delayedCommitController.SetTransaction();
                    foreach (var selectedItem in selectedItems)
                    {
                        ((IDesignerComponent)selectedItem).DesignerComponentPeer.MoveByOne(propType, isPositive);
                    }

                    // Invalidating the behavior service redraws the adorners, so selection glyphs
                    // follow the moved controls.
                    var behaviorService = this.DesignerHost.GetService(typeof(BehaviorService)) as BehaviorService;
                    if (behaviorService != null)
                    {
                        behaviorService.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// For a TableColumn, focus goes to its TableControl; other controls take focus directly,
        /// and any other item is left alone.
        /// </summary>
        private static void ReturnFocusToSelectedControl(IDesignerComponent selectedItem)
        {
            if (selectedItem is TableColumn)
            {
                ((TableColumn)selectedItem).TableControl.Focus();
            }
            else if (selectedItem is Control)
            {
                ((Control)selectedItem).Focus();
            }
        }

        /// <summary>
        /// True only when exactly one item is selected and DesignerControlUtils treats it as
        /// text-editable.
        /// </summary>
        public bool IsTextEditableItemSelected(IList selectedItems)
        {
            if (selectedItems.Count != 1)
            {
                return false;
            }

            IDesignerComponent selectedItem = selectedItems[0] as IDesignerComponent;
            return selectedItem != null && DesignerControlUtils.IsTextEditableControl(selectedItem);
        }

        /// <summary>
        /// Starts from the first selected object, taken as a Component with an as cast. The
        /// editable form's peer picks the next component in the given direction, and that component
        /// replaces the selection.
        /// </summary>
        private void SelectNextComponent(bool forward)
        {
            var selectedComponents = this._selectionService.GetSelectedComponents();
            var enumerator = selectedComponents.GetEnumerator();
            enumerator.MoveNext();
            Component currentSelected = enumerator.Current as Component;

            // Uses the root container's CurrentEditableForm rather than the CurrentEditableForm
            // property.
            var parentForm = ((IDesignerContainer)this.DesignerHost.RootComponent).CurrentEditableForm.DesignerComponentPeer;
            IComponent nextComponentToSelect = ((DesignerFormPeer)parentForm).FindNextComponent(currentSelected, forward);
            this._selectionService.SetSelectedComponents(new IComponent[] { nextComponentToSelect }, SelectionTypes.Replace);
        }

        /// <summary>
        /// Forward, the table itself leads to column 0 and a column leads to the next column. Past
        /// the last column, or from any other control, the table's tab order is followed, skipping
        /// controls that are not designer components. Example: with three columns, column 1 leads
        /// to column 2, and column 2 falls back to the tab order.
        /// </summary>
        private Component GetTableNextControl(DesignerTableControl tableControl, Component currentSelected, bool forward)
        {
            Component nextControl = null;
            if (forward)
            {
                if (currentSelected == tableControl)
                {
                    if (tableControl.Columns.Count > 0)
                    {
                        nextControl = tableControl.Columns[0];
                    }
                }
                else if (currentSelected is DesignerTableColumn)
                {
                    int index = tableControl.Columns.IndexOf(currentSelected as TableColumn);
                    if (index < tableControl.Columns.Count - 1)
                    {
                        nextControl = tableControl.Columns[index + 1];
                    }
                }

                if (nextControl == null)
                {
                    nextControl = tableControl.GetNextControl(currentSelected as Control, forward);
                }

                while (nextControl != null && !(nextControl is IDesignerComponent))
                {
                    nextControl = tableControl.GetNextControl((Control)nextControl, forward);
                }
            }
            else
            {
                // current control is null or an internal control so there is no owing tab index so we use default focuse method to find next control
                if (currentSelected == null || currentSelected is Control)
                {
                    // nextControl starts as null, which is not an IDesignerComponent, so the loop
                    // runs at least once. It walks backward through the table's tab order until it
                    // reaches a designer component or runs out.
                    while (!(nextControl is IDesignerComponent))
                    {
                        nextControl = tableControl.GetNextControl((Control)currentSelected, false);
                        if (nextControl != null)
                        {
                            currentSelected = nextControl;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // If the backward walk finds nothing, the last column is used when the table
                    // has columns.
                    if (nextControl == null && tableControl.Columns.Count > 0)
                    {
                        nextControl = tableControl.Columns[tableControl.Columns.Count - 1];
                    }
                }
                else
                {
                    // get the next control backwards
                    int index = tableControl.Columns.IndexOf(currentSelected as TableColumn);
                    // A column goes back to the previous column, and column 0 goes back to the
                    // table itself. Example: column 2 leads to column 1, and column 0 leads to the
                    // table.
                    if (index > 0)
                    {
                        nextControl = tableControl.Columns[index - 1];
                    }
                    else
                    {
                        nextControl = tableControl;
                    }
                }
            }

            return nextControl;
        }

        private void ScrollIntoView(Form form, Component component)
        {
            Control componentAsControl = null;
            // A Control scrolls itself into view, and a DesignerTableColumn scrolls its table into
            // view.
            if (component is Control)
            {
                componentAsControl = (Control)component;
            }
            else if (component is DesignerTableColumn)
            {
                componentAsControl = ((DesignerTableColumn)component).TableControl;
            }

            form.ScrollControlIntoView(componentAsControl);
        }

        private void componentChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // Any component change can alter the columns, so the column selection is rebuilt from
            // the current items.
            this.columnsSelection.RefreshSelection(GetSelectedItems());
        }

        protected override void OnViewActivate(EventArgs e)
        {
            // After the base activation, the shell window frame registered under IVsWindowFrame,
            // if one is present, is shown.
            base.OnViewActivate(e);

            var windowFrame = (IVsWindowFrame)GetService(typeof(IVsWindowFrame));
            if (windowFrame != null)
            {
                windowFrame.Show();
            }
        }

        internal string FormTypeIdentifier()
        {
            // Takes the text of the model type of the editable form's parent form and removes
            // every occurrence of "Form". Example: "EditForm" becomes "Edit".
            return this.CurrentEditableForm.DesignerComponentPeer.ParentForm.PropertiesViewModel.Container.PropList.ModelType.ToString()
                .Replace("Form", null);
        }

        /// <summary>
        /// Works together with the overload below. It sets the non-public checkSnapLineSetting
        /// field on this designer, then visits the children of the designer's control.
        /// </summary>
        private static void SetCheckSnapSetting(IDesignerHost designerHost, ParentControlDesigner designer, bool value)
        {
            var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;
            (typeof(ParentControlDesigner).GetMember("checkSnapLineSetting", bindingFlags)[0] as FieldInfo).SetValue(designer, value);
            SetCheckSnapSetting(designerHost, designer.Control, value);
        }

        /// <summary>
        /// A child that has a ParentControlDesigner is handled through that designer, which
        /// recurses into its own children. Other children are searched only if they hold controls,
        /// so designers nested under plain containers are still reached.
        /// </summary>
        private static void SetCheckSnapSetting(IDesignerHost designerHost, Control rootControl, bool value)
        {
            ParentControlDesigner designer = null;
            foreach (Control control in rootControl.Controls)
            {
                designer = designerHost.GetDesigner(control) as ParentControlDesigner;
                if (designer != null)
                {
                    SetCheckSnapSetting(designerHost, designer, value);
                }
                else if (control.Controls.Count > 0)
                {
                    SetCheckSnapSetting(designerHost, control, value);
                }
            }
        }

        public void HandleSelectAll()
        {
            // The previous cursor is restored in the finally block even if selection fails.
            var oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Here we use Container instead of the SelectionService because the SelectionService includes also the selection of the form instead of the container.
                // First we determinate selection of all components from the selectionService and then just un-selected them from the Container.
                if (this._selectionService != null)
                {
                    var idh = (IDesignerHost)GetService(typeof(IDesignerHost));
                    if (idh != null)
                    {
                        var cc = idh.Container.Components;
                        List<IComponent> qualifiedComponentForSelection = new List<IComponent>();
                        if (cc != null && cc.Count > 0)
                        {
                            var container = idh.RootComponent as DesignerContainerControl;
                            var isForm = container?.AncestorForm != null;

                            var rootComponent = idh.RootComponent;
                            foreach (IComponent c in cc)
                            {
                                // The flag marks a component to leave out. Only a designer
                                // component that is not the root, not a DesignerForm, and on the
                                // editable form's parent form keeps it false and is added.
                                var isComponentQualified = false;
                                if (rootComponent != c)
                                {
                                    var designerComponent = c as IDesignerComponent;
                                    if (designerComponent == null || c is DesignerForm)
                                    {
                                        isComponentQualified = true;
                                    }

                                    if (designerComponent != null &&
                                            designerComponent.DesignerComponentPeer.ParentForm
                                            != this.CurrentEditableForm.DesignerComponentPeer.ParentForm)
                                    {
                                        isComponentQualified = true;
                                    }

                                    if (!isComponentQualified)
                                        qualifiedComponentForSelection.Add(c);
                                }
                            }
                        }

                        // The gathered components replace the whole current selection.
                        this._selectionService.SetSelectedComponents(qualifiedComponentForSelection.ToArray(), SelectionTypes.Replace);
                    }
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }
    }
}
