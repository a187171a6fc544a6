#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Color;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.InternalEvents;
using TorriMex.Studio.Program.InternalEvents.Filters;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program.IODevices.PickList;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.MobilePreview;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Program.UserEvents.Event_Parameters;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Repositories.Tables.DB.PickLists;
using TorriMex.Studio.Utils;
using Localization = TorriMex.Studio.Utils.Localization;
using SeldaNex;
using com.torrimex.util;
#endregion
/// <summary>
/// This component exposes the following features:
/// Access the project data.
/// Creating default values for various objects.
/// </summary>
namespace TorriMex.Studio.Project
{
    #region ProjectManager

    /// <summary>
    /// This component exposes the following features:
    /// Access the project data.
    /// Creating default values for various objects.
    /// </summary>
    public sealed class ProjectManager : CrossAppDomainSingleton<ProjectManager>, INotifyPropertyChanged
    {
        #region Variables

        static private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Singleton

        /// <summary>
        /// Cached instance. It is filled on the first read of Instance, either from the shared
        /// cross-domain instance or from a new local one.
        /// </summary>
        static ProjectManager instance = null;

        #endregion Singleton

        /// <summary>
        /// Reference to the main window that represent the Silverlight Studio
        /// </summary>
        public static int VsMainWindow = 0;

        /// <summary>
        /// the dispatcher of the Studio's thread
        /// </summary>
        public static Dispatcher StudioDispatcher { get; set; }
        #region Don't move this code region into the instance part here.

        /// <summary>
        /// Data of the main component
        /// </summary>
        public MainComponent MainComponent { get; set; }

        /// <summary>
        /// Keep track on the additional FM files a project uses.
        /// </summary>
        public FMInfoManager FMInfoManager { get; set; }

        public ExecutionManager ExecutionManager { get; set; }

        public InternalFunctions.InternalFunctionsManager FunctionsManager { get; set; }

        #endregion

        /// <summary>
        /// Is LanServer running on this project.
        /// </summary>
        public static bool LM_lan_is_running { get; set; }
        public static bool LM_IsSingleUserEdition { get; set; }
		
		/// <summary>
		/// This is a configuration parameter from the client to the LM.
		/// Currently there is no need for the LM to hold it, so static implementation holds.
		/// When future and realization will demand, this can be changed.
		/// </summary>
		public static bool LM_AllowRichClient { get { return true; } }

        /// <summary>
        /// Lock object used only to build storageTypeTable lazily.
        /// </summary>
        object storageTypeTableLock = new object();
        StorageTypeTable storageTypeTable;
        public StorageTypeTable StorageTypeTable
        {
            get {

                // Double-checked creation. The outer check skips the lock once the table exists.
                // The inner check stops two threads that both passed the outer check from each
                // building a table.
                if (storageTypeTable == null)
                {
                    lock (storageTypeTableLock)
                    {
                        if (storageTypeTable == null)
                        {
                            storageTypeTable = new StorageTypeTable();
                        }
                    }
                }

                return storageTypeTable;
            }
        }

        /// <summary>
        /// Holds the ModelsDataManager class definition that contains all the model's data
        /// </summary>
        public ModelsDataManager ModelsDataManager { get; set; }

		/// <summary>
		/// The window of Studio in the system
		/// </summary>
		public static Window SystemWindowMainWindow => HwndSource.FromHwnd((IntPtr)VsMainWindow).RootVisual as Window;

		public static SeldaNex.SeldaNex SeldaNex { get; set; }

        #region Element Reference Translator

        static ElementReferenceTranslator elementReferenceTranslator;

        /// <summary>
        /// The <c>ElementReferenceTranslator</c> instance.        
        /// </summary>
        static public ElementReferenceTranslator ElementReferenceTranslator
        {
            get
            {
                // Created on first use without a lock. Unlike StorageTypeTable, two threads
                // reading this for the first time at once may each build a translator.
                if (elementReferenceTranslator == null)
                {
                    elementReferenceTranslator = new ElementReferenceTranslator();
                }

                return elementReferenceTranslator;
            }
        }

        #endregion

        #region ReadOnly

        /// <summary>
        /// Backs up the project readonly status.
        /// </summary>
        bool isReadOnly;

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                // PropertyChanged is raised only on an actual change, so setting the same value
                // again does not notify bindings.
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Is the selected grid in the zoom read-only.
        /// </summary>
        public bool IsSelectedItemsReadOnly { get; set; }

        #endregion

        /// <summary>
        /// while we zoom to a props or events sync element - it is true.
        /// </summary>
        public bool ZoomedFromParentTaskForm { get; set; }


        /// <summary>
        /// Use this member only for Studio Mobile preview
        /// </summary>
        private bool isMobileDesignMode = false;

        public bool IsMobileDesignMode
        {
            get { return isMobileDesignMode; }
            set
            {
                // The dll wrapper is told only when the mode actually flips. Repeated sets with
                // the same value make no call.
                if (isMobileDesignMode != value)
                {
                    isMobileDesignMode = value;
                    StudioDllWrapper.Instance.UpdateMobileDesignMode(isMobileDesignMode, true);
                }
            }
        }

        #endregion Variables

        #region Properties

        /// <summary>
        /// Creates a new instance (if needed) and returns it.
        /// </summary>
        public static ProjectManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // The instance registered in "DefaultDomain" is preferred, so every app domain
                    // works on the same project data. A local instance is created only when no
                    // shared one is found.
                    instance = CrossAppDomainSingleton<ProjectManager>.GetSharedInstance("DefaultDomain");

                    if (instance == null)
                    {
                        instance = new ProjectManager();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// represent the ancestors forms in various dll wrappers.
        /// </summary>
        public AncestorFormInformation AncestorFormInformation { get; private set; }

		#endregion


		#region Methods

		#region ProjectManager Constructor

		/// <summary>
		///     Creates a new ProjectManager instance.
		/// </summary>
		public ProjectManager()
        {
            // ExecutionManager is handed this instance while it is still being built. It is
            // created after MainComponent, FMInfoManager and the registered ModelsDataManager are
            // already assigned.
            MainComponent = new MainComponent();
            FMInfoManager = new FMInfoManager();

			#region Register Various Types Mapping

			// Mapping data element type to data element view type for parts of the studio code.

			ModelsDataManager = new ModelsDataManager();
			ModelsDataRegistrator dataRegistrator = new ModelsDataRegistrator(ModelsDataManager);

            dataRegistrator.RegisterModels();
            dataRegistrator.RegisterDesignerControlsData();
            
            ExecutionManager = new ExecutionManager(this);
            FunctionsManager = new InternalFunctions.InternalFunctionsManager();

            // The shared libraries read the Studio's strings and images through these.
            MgResourceManager.ResourceManager = TorriMex.Studio.Properties.Resources.ResourceManager;
            com.torrimex.support.ImageUtils.ImageLoader = new TorriMex.Studio.Utils.ImageLoader();

			#endregion
		}

        /// <summary>
        /// Clean up the project info from studio memory.
        /// </summary>
        static public void Close()
		{
		    // This checks the field, not Instance, so closing when nothing was ever created does
		    // not build a new ProjectManager just to close it.
		    if (instance != null)
		    {
		        Instance.FMInfoManager.Close();
		    }
		}

        public TaskPath TaskPath
        {
            get
            {
                return MainComponent.TaskPath;
            }
            set
            {
                MainComponent.TaskPath = value;
            }
        }

        #endregion

        [Obsolete]
        public Task CurrentTask
        {
            get { return MainComponent.CurrentTask; }
        }

        public bool IsCurrentTask(Task task)
        {
            // This compares by reference against the singleton's current task, not against this
            // instance's.
            return task == Instance.CurrentTask;
        }


        /// <summary>
        /// Holds all (sub-project) components (a <c>DataElementDictionary</c> of <c>Component</c> instances)
        /// </summary>
        public DataElementDictionary<ComponentBase> ComponentMap { get; private set; }

        /// <summary>
        /// Create a reference for elements that are related to components.
        /// </summary>
        /// <returns>The reference.</returns>
        public DataElementReference CreateComponentReference()
        {
            return new DataElementReference(ProjectManager.Instance.MainComponent.ComponentsRepository.DataElementCollection);
        }


        #region Task Open Session

        HashSet<Task> openTaskItems = new HashSet<Task>();

        /// <summary>
        /// Holds a path (hierarchy) of all opened tasks at the current time. The hierarchy is based
        /// on task usages (not call/called).
        /// </summary>
        public HashSet<Task> OpenTaskItems
        {
            get
            {
                return openTaskItems;
            }

            private set
            {
                // A null assignment is ignored, so OpenTaskItems is never null.
                if (value != null) 
                {
                    openTaskItems = value;
                }
            }
        }

        #endregion
        public void InitComponentMap()
        {
            // must be initialized prior to call to Task construction.
            // This situation is due to the usage of TaskFactory inside each 
            // program component.
            ComponentMap = new DataElementDictionary<ComponentBase>((handle, data) => new Component(), log);

            // The map is filled on demand by the factory above, which always creates a Component
            // whatever handle and data it gets.
            ComponentMap.Open(ComponentMap.Handle, 0, DllObjectType.ComponentMap);
            ComponentMap.InitData();
        }
        
        /// <summary>
        /// Clears the component map structure.
        /// </summary>
        public void ClearComponentMap()
        {
            // This requires InitComponentMap to have run first. Otherwise ComponentMap is null and
            // this throws.
            ComponentMap.Close();
        }

        public IntPtr OpenProjectPhase1(string edpPath)
        {
            // Ancestor form information is reset before the dll opens the project, so nothing from
            // a previous project carries over.
            AncestorFormInformation = new AncestorFormInformation();
            return StudioDllWrapper.Instance.OpenProjectPhase1(edpPath);
        }

        public IntPtr OpenProjectPhase2(string edpPath, IntPtr messageInfo)
        {
            // The dll's returned message info replaces the one passed in. The component map is
            // built only after phase 2 has loaded the components.
            messageInfo = StudioDllWrapper.Instance.OpenProjectPhase2(edpPath, messageInfo);
            this.InitComponentMap();
            return messageInfo;
        }

        /// <summary>
        /// Teardown order: ancestor forms, then the component map, then the dll project. A fresh
        /// MainComponent is assigned last, so later reads never see the closed project's data.
        /// </summary>
        public void CloseProject()
        {
            if (AncestorFormInformation != null)
            {
                AncestorFormInformation.Cleanup();
            }
            AncestorFormInformation = null;

            ClearComponentMap();
            StudioDllWrapper.Instance.CloseProject();
			
            MainComponent = new MainComponent();
        }

        public TaskHeader GetPrgByIdx(int idx)
        {
            // DisplayIndex is the position shown to the user. The hard cast throws if the
            // referenced element is not a TaskHeader.
            return (TaskHeader) new ComponentElementReference(MagicObjects.Program) { DisplayIndex = idx }.ReferencedElement;
        }

        /// <summary>
        /// Control models of the main component, followed by those of every loaded
        /// task-as-component component. Other component types and unloaded ones are skipped.
        /// </summary>
        public List<Model> GetModelsForControls()
        {
            List<Model> allControlModels = MainComponent.GetControlsModels();

            for (int i = 0; i < Instance.MainComponent.ComponentsRepository.Items.Count; i++)
            {
                var comp = Instance.MainComponent.ComponentsRepository.Items[i] as ComponentHeader;
                if (comp == null || comp.Type != CompTypes.CmpTaskAsComp || comp.IsLoaded == false)
                    continue;

                // Every loaded task-as-component header must have an entry in ComponentMap. A
                // missing entry gives a null component and throws on the next line.
                var component = this.GetComponent(comp.GlobalIsn) as Component;
                var componentModels = component.GetControlsModels();
                allControlModels.AddRange(componentModels);
            }

            return allControlModels;
        }

        public List<Model> GetModelsForControlType(ModelType controlModelType)
        {
            List<Model> allControlModels = new List<Model>();
            // The control type is mapped to its form model type and then to a class. Models of
            // that class are then narrowed to the exact control type.
            ModelClass modelClass = ModelTypesEnumConversion.ModelTypeToModelClass(Instance.ModelsDataManager.GetFormModelType(controlModelType));
            List<Model> controlModels = GetModelsForControls(modelClass);
            foreach (var model in controlModels)
            {
                if (model.PropList.ModelType == controlModelType)
                {
                    // A .NET control model is kept only when its object type still resolves to a
                    // .NET control type.
                    if(model.PropList.ModelType.IsCtrlDOTNet() && !DotNetControlWrapper.IsDotNetTypeControl(model.PropList.GetDotNetObjectType()))
                        continue;
                    allControlModels.Add(model);
                }
            }
            return allControlModels;
        }

        /// <summary>
        /// Same gathering as GetModelsForControls(), restricted to one model class.
        /// </summary>
        public List<Model> GetModelsForControls(ModelClass modelClass)
        {
            List<Model> allControlModels = MainComponent.GetControlsModels(modelClass);

            for (int i = 0; i < Instance.MainComponent.ComponentsRepository.Items.Count; i++)
            {
                var comp = Instance.MainComponent.ComponentsRepository.Items[i] as ComponentHeader;
                if (comp == null || comp.Type != CompTypes.CmpTaskAsComp || comp.IsLoaded == false)
                    continue;

                var component = this.GetComponent(comp.GlobalIsn) as Component;
                var componentModels = component.GetControlsModels(modelClass);
                allControlModels.AddRange(componentModels);
            }
            return allControlModels;
        }

        /// <summary>
        /// Kinds not listed here map to None.
        /// </summary>
        public static DllObjectType MagicObjectstoDllObjectType(MagicObjects magicObjects)
        {
            DllObjectType dllObjectType = DllObjectType.None;
            switch (magicObjects)
            {
                // Event, Field and Key map to UserEvent, FLD and KEY, but the reverse mapping
                // below has no case for these three. For example, Field maps to FLD, and FLD maps
                // back to None.
                case MagicObjects.Model: dllObjectType = DllObjectType.Models; break;
                case MagicObjects.File: dllObjectType = DllObjectType.DataSources; break;
                case MagicObjects.Program: dllObjectType = DllObjectType.Programs; break;
                case MagicObjects.Help: dllObjectType = DllObjectType.Helps; break;
                case MagicObjects.Right: dllObjectType = DllObjectType.Rights; break;
                case MagicObjects.Event: dllObjectType = DllObjectType.UserEvent; break;
                case MagicObjects.Menu: dllObjectType = DllObjectType.Menus; break;
                case MagicObjects.Field: dllObjectType = DllObjectType.FLD; break;
                case MagicObjects.Key: dllObjectType = DllObjectType.KEY; break;
                case MagicObjects.Component: dllObjectType = DllObjectType.Components; break;
                case MagicObjects.None: break;
            }
            return dllObjectType;
        }

		/// <summary>
		/// Convert dll object type to magic object type.
		/// </summary>
		/// <param name="dllObjectType">dll object type</param>
		/// <returns>magic object</returns>
		public static MagicObjects DllObjectTypetoMagicObjects(DllObjectType dllObjectType) 
		{
			switch (dllObjectType)
			{
				case DllObjectType.Models: return MagicObjects.Model;
				case DllObjectType.DataSources: return MagicObjects.File;
				case DllObjectType.Programs: return MagicObjects.Program;
				case DllObjectType.Helps: return MagicObjects.Help;
				case DllObjectType.Rights: return MagicObjects.Right;
				case DllObjectType.Menus: return MagicObjects.Menu;
				case DllObjectType.Components: return MagicObjects.Component;
				default: return MagicObjects.None;
			}
		}

        public static ZoomType GetZoomTypeByDllObjectType(DllObjectType dllObjectType)
        {
            // Expression and UserEvent get read-only selection dialogs. Any unlisted type gives
            // Undefined.
            switch (dllObjectType)
            {
                case DllObjectType.Models: return ZoomType.SelectModels;
                case DllObjectType.DataSources: return ZoomType.SelectDataSource;
                case DllObjectType.Programs: return ZoomType.SelectProgram;
                case DllObjectType.Helps: return ZoomType.SelectHelp;
                case DllObjectType.Rights: return ZoomType.SelectRight;
                case DllObjectType.Menus: return ZoomType.SelectMenu;
                case DllObjectType.Components: return ZoomType.SelectComponent;
                case DllObjectType.Expression: return ZoomType.SelectExpressionReadOnly;
                case DllObjectType.UserEvent: return ZoomType.SelectUserEventReadOnly;
                case DllObjectType.IODevice: return ZoomType.SelectIoDevice; 
                case DllObjectType.IOForm: return ZoomType.SelectIoForm;
                case DllObjectType.DisplayForm: return ZoomType.SelectDisplayForm;
            }
            return ZoomType.Undefined;
        }

		/// <summary>
		/// Reload all task's data and refresh their task view.
		/// </summary>
		public void ReloadTaskDataAndRefreshTaskView()
		{
			// reload Open tasks from dll
			foreach (Task task in Instance.OpenTaskItems)
			{
				// ReloadDocData must not add to or remove from OpenTaskItems while this loop runs,
				// or the HashSet enumeration throws.
				task.ReloadDocData(false);
			}
		}

        #region IOL Create File Name

        /// <summary>
        /// Builds a file name (for some of the magic objects).
        /// </summary>
        /// <param name="MagicObject">The magic object type.</param>
        /// <param name="PrgIsn">The program ISN (relevant for Object.Program only).</param>
        /// <returns>The constructed file name.</returns>
        public string BuildFileName(MagicObjects MagicObject, int PrgIsn)
        {
            // Empty unless the object is a program with a nonzero ISN. For ISN 12 the result is
            // the localized prefix, then "12", then the localized extension.
            string fileName = "";
            if (MagicObject == MagicObjects.Program && PrgIsn != 0)
            {
                //prg_%_IsnNum + ".fm"

                fileName = Localization.GetStringByKey("Prg__s") + PrgIsn.ToString() + Localization.GetStringByKey("ExtFile_s");
            }
            return fileName;
        }

        #endregion

        /// <summary>
        /// Gets the component that matches the given global isn (unique identifier for the component).
        /// </summary>
        /// <param name="componentGlobalIsn">The component's global isn.</param>
        /// <returns>The component instance.</returns>
        public ComponentBase GetComponent(int componentGlobalIsn)
        {
            ComponentBase componentBase = null;

            // A positive ISN is looked up in the component map and gives null when absent. Zero
            // means the main component. A negative ISN gives null.
            if (componentGlobalIsn > 0)
            {
                Instance.ComponentMap.TryGetValue(componentGlobalIsn, out componentBase);
            }
            else if (componentGlobalIsn == 0)
            {
                componentBase = Instance.MainComponent;
            }

            return componentBase;
        }

        public Task GetTaskIfExists(TaskId taskId)
        {
            // An unknown component ISN gives a null component here, and the call throws.
            return Instance.GetComponent(taskId.ComponentGlobalIsn).GetTaskIfExists(taskId);
        }

        public void EnsureLastChangeIsUpdated()
        {
            // Pushes a value that is typed into the focused control but not yet committed into its
            // bound source, so it is not lost before data is read or saved.
            DependencyObject dependencyObject = Keyboard.FocusedElement as DependencyObject;

            if (dependencyObject != null)
                UIUtils.UpdateBoundSource(dependencyObject);
        }

        /// <summary>
        /// Retrieves an assembly based on the given assembly id.
        /// </summary>
        /// <param name="assemblyId">The assembly's ID (when containing AD).</param>
        /// <returns>The matching assembly or null.</returns>
        public static Assembly GetAssembly(ulong assemblyId)
        {
            // The id is narrowed to int, so it must fit in that range.
            var assemblyName = Instance.MainComponent.ComponentsRepository.GetDotnetDllAssemblyName((int)assemblyId);
            // This matches on the simple assembly name, case-sensitively. The first loaded
            // assembly with that name wins, and null is returned when none is loaded.
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => String.Equals(a.GetName().Name, assemblyName));
        }


        #region Delegates

        public delegate TaskFactory CreateTaskFactoryDelegate(Program.Program program);

        static public CreateTaskFactoryDelegate CreateTaskFactory { get; set; }

        public delegate void CreateNewSubTaskDelegate(Task task, int afterTaskIndex);
        static public CreateNewSubTaskDelegate CreateNewSubTask { get; set; }

        public delegate void GoToBreakInvokeDelegate(Task task, int handel, int taskLineIsn, int breakIsn);
        static public GoToBreakInvokeDelegate GoToBreakInvoke { get; set; }

        /// <summary>
        /// The below function creates a clean new break point.
        /// </summary>
        /// <param name="logic">Decides which logic IBrkInternal to delete</param>
        public delegate object CreateBreakInvokeDelegate(Logic logic, BrkLevel brkLevel, BrkType brkType, String text, bool isZoom, ReferencedKey reference, int formIsn, int controlIsn);
        static public CreateBreakInvokeDelegate CreateBreakInvoke { get; set; }
        static public CreateBreakInvokeDelegate CreateVariableChangeInvoke { get; set; }

        public delegate void UpdateExpressionMappingCommandsInvokeDelegate(bool set);
        static public UpdateExpressionMappingCommandsInvokeDelegate UpdateExpressionMappingCommandsInvoke { get; set; }
        #endregion

        /// <summary>
        /// Holds an indication whether or not this Project Manager instance is created
        /// for the sole use of expression editing.
        /// </summary>
        public bool IsForExpressionEditorOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Initiates the ProperyChanged event.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        public void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Ensure that task and component data are valid. (considering operations that directly affect the dll).
        /// </summary>
        /// <param name="taskPath">The task path containing tasks to refresh.</param>
        public void EnsureDataIsValid(TaskPath taskPath)
        {
            // The component map is rebuilt only when its data was invalidated. The main component
            // and then the tasks on the path are checked after it.
            if (!Instance.ComponentMap.IsDataValid)
            {
                Instance.ComponentMap.InitData();
            }
            
            Instance.MainComponent.EnsureDataIsValid();

            // Refresh task path
            if (taskPath != null)
            {
                foreach (TaskHeader taskHeader in taskPath)
                {
                    Task task = this.GetTaskIfExists(taskHeader.TaskId);
                    // Only tasks already loaded are refreshed. Tasks on the path that were never
                    // opened are not created here.
                    if (task != null)
                        task.EnsureTaskFormsDataAreValids();
                }
            }
        }

        #endregion
    }

    #endregion
}
