/*
 * Holds the state of one opened project component: a map of repositories keyed by object type, the
 * open tasks keyed by task id, and an on-demand cache of item details. Each repository is created
 * the first time GetElementManager asks for it, and the typed repository properties all go through
 * that method. Removing an item from the programs repository raises Programs_CollectionChanged,
 * which calls CheckAndRemoveProgram to drop or cache the program and close its open tasks. Close
 * shuts the tasks first, then every manager, and empties the map so later reads recreate
 * repositories.
 */
namespace TorriMex.Studio.Project {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Forms;
	using DataElement;
	using log4net;
	using com.torrimex.util;
	using TorriMex.Studio.Bridge;
	using static TorriMex.Studio.Bridge.StudioDllWrapper;
	using TorriMex.Studio.Property;
	using TorriMex.Studio.Repositories;
	using TorriMex.Studio.Repositories.CRR;
	using TorriMex.Studio.Repositories.Helps;
	using TorriMex.Studio.Repositories.Menus;
	using TorriMex.Studio.Repositories.Models;
	using TorriMex.Studio.Repositories.Programs;
	using TorriMex.Studio.Repositories.Rights;
	using TorriMex.Studio.Repositories.Tables;
	using TorriMex.Studio.Utils;
	using Task = TorriMex.Studio.Program.Task;
	using TaskId = TorriMex.Studio.Program.TaskId;

	/// <summary>
	/// Its IDictionaryElement key is ComponentGlobalIsn, the same value pushed as the control index
	/// when repositories are created.
	/// </summary>
	public class ComponentBase : DataElementBase<COMPONENT_BASE>, IDictionaryElement {

        // Fields
        #region Fields

        internal Dictionary<ObjectKey, ElementManager> elementManagers; //All the element managers that are currently open
        /// <summary>
        /// Filled through AddTask and emptied by RemoveTask, RemoveSubTaskOfProgramFromOpenTasks
        /// and CloseAllOpenTasks.
        /// </summary>
        internal Dictionary<TaskId, Task> OpenTasks; //All the open tasks
        /// <summary>
        /// Keyed by object type plus isn; a miss runs the loader lambda set in the constructor.
        /// </summary>
        private OnDemandCache<ItemObjectKey, object> OnDemandCacheItems;
        /// <summary>
        /// Used only by the parameterless GetControlsModels as its filter.
        /// </summary>
        protected ModelClass[] modelClasses;
        /// <summary>
        /// Filled lazily by MainProgram; CheckAndRemoveProgram refreshes it only when it is already
        /// loaded.
        /// </summary>
        private Program.Program mainProgram;

        #endregion

        // Properties
        #region Properties

        public TaskHeaderFactory TaskHeaderFactory { get; private set; }
        public Program.ProgramFactory ProgramsFactory { get; private set; }

        // Methods
		public ComponentBase() {
			elementManagers = new Dictionary<ObjectKey, ElementManager>();
			OpenTasks = new Dictionary<TaskId, Task>();
			// Item details are loaded by the item's repository the first time they are asked for.
			OnDemandCacheItems = new OnDemandCache<ItemObjectKey, object>(
				(ItemObjectKey key, out object item) => GetElementManager(key.DllObjectType).GetItemDetails(key.Isn, out item));
			// The classes whose models hold forms and controls.
			modelClasses = new[] { ModelClass.GUI_0, ModelClass.GUI_1, ModelClass.TEXT, ModelClass.RICH_CLIENT, ModelClass.WEB_CLIENT,
				ModelClass.GUI_FRAMESET, ModelClass.BROWSER, ModelClass.MERGE_FORM, ModelClass.ROOT_GUI_0 };
			TaskHeaderFactory = new TaskHeaderFactory();
			// The factory gets this component so programs it loads can reach the component's
			// repositories and tasks.
			ProgramsFactory = new Program.ProgramFactory(this);
			TaskPath = new Program.TaskPath();
		}

		/// <summary>
		/// Only the global isn is read from the DLL element; nothing else is kept.
		/// </summary>
		protected override void ConvertFromDllElement(COMPONENT_BASE dllElement) {
			ComponentGlobalIsn = dllElement.ComponentGlobalIsn;
		}

		protected override void ConvertToDllElement(COMPONENT_BASE dllElement) {
			//Not used
		}

		public Program.TaskPath TaskPath { get; set; }

		/// <summary>
		/// The task of the last header in TaskPath. It is null when the path is empty or when that
		/// task is not in OpenTasks.
		/// </summary>
		public Task CurrentTask {
			get {
				Task currentTask = null;
				if(TaskPath.Count > 0) {
					var taskHeader = TaskPath.Last;
					currentTask = GetTaskIfExists(taskHeader.TaskId);
				}

				return currentTask;
			}
		}

		public int ComponentGlobalIsn { get; set; }

		/// <summary>
		/// Returns false here; derived classes can override it.
		/// </summary>
		public virtual bool IsComponent => false;
		#endregion

		#region ElementsRepository

		/// <summary>
		/// The first read creates the models repository; later reads return the same instance from
		/// elementManagers.
		/// </summary>
		internal ModelsRepository ModelsRepository
		{
			get
			{
				return (ModelsRepository) GetElementManager(DllObjectType.Models);
			}
		}

		internal DataRepository DataRepository
		{
			get
			{
				return (DataRepository) GetElementManager(DllObjectType.DataSources);
			}
		}

		public ProgramsRepository ProgramsRepository
		{
			get
			{
				return (ProgramsRepository)GetElementManager(DllObjectType.Programs);
			}
		}

		internal HelpsRepository HelpsRepository {
			get {
				return (HelpsRepository)GetElementManager(DllObjectType.Helps);
			}
		}

		internal RightsRepository RightsRepository {
			get {
				return (RightsRepository) GetElementManager(DllObjectType.Rights);
			}
		}

		internal MenusRepository MenusRepository {
			get {
				return (MenusRepository) GetElementManager(DllObjectType.Menus);
			}
		}

		internal ComponentsRepository ComponentsRepository {
			get {
				return (ComponentsRepository) GetElementManager(DllObjectType.Components);
			}
		}

		/// <summary>
		/// Created through the same switch as the other repositories, but its constructor receives
		/// neither the component nor the exposed flag.
		/// </summary>
		public ApplicationProperties.ApplicationPropertiesInfo ApplicationPropertiesInfo {
			get {
				return (ApplicationProperties.ApplicationPropertiesInfo)GetElementManager(DllObjectType.ApplicationProperties);
			}
		}

		#endregion

		#region Dictionary Functions

		/// <summary>
		/// A new key is built on each call. Lookups still match because ObjectKey compares by
		/// value.
		/// </summary>
		internal ObjectKey GetObjectKey(DllObjectType Key) {
			return new ObjectKey(Key);
		}

		internal ItemObjectKey GetObjectKey(DllObjectType dllObjectType, int isn) {
			return new ItemObjectKey(dllObjectType, isn);
		}

		/// <summary>
		/// The indexer overwrites any manager already registered for the type.
		/// </summary>
		internal void AddElementManager(DllObjectType key, ElementManager value) {
			ObjectKey objectKey = GetObjectKey(key);
			elementManagers[objectKey] = value;
		}

		/// <summary>
		/// Only looks the manager up and never creates one, so it returns null for a type that is
		/// not yet open.
		/// </summary>
		public ElementManager FindElementManager(DllObjectType dllObjectType) {
			ObjectKey objectKey = GetObjectKey(dllObjectType);
			if(elementManagers.ContainsKey(objectKey)) {
				return elementManagers[objectKey];
			}

			return null;
		}

		//Opens a list of a certain type in the opened component
		internal ElementManager GetElementManager(DllObjectType dllObjectType, bool createIfNeeded = true) {
			ElementManager result = null;

			//The repository is opened only one time on which it can be modified and validated
			result = FindElementManager(dllObjectType);
			// If createIfNeeded is false, an unopened type returns null. Otherwise the repository
			// is built non-exposed, between PushCtlIndex and PopCtlIndex with this component's
			// global isn, and registered so the next call finds it.
			if(result == null && createIfNeeded) {
				StudioDllWrapper.Instance.PushCtlIndex(this.ComponentGlobalIsn);
				result = CreateRepository(dllObjectType, false);
				StudioDllWrapper.Instance.PopCtlIndex();
				AddElementManager(dllObjectType, result);
			}

			return result;
		}

		//Creates a basic collection of an data type for exposing.
		//The collection is not saved with the component
		internal ElementManager CreateExposedRepository(DllObjectType dllObjectType) {
			return CreateRepository(dllObjectType, true);
		}

		//Creates a collection of an needed type
		private ElementManager CreateRepository(DllObjectType dllObjectType, bool exposedItem) {
			ElementManager result = null;
			switch(dllObjectType) {
				case DllObjectType.Models:
					result = new ModelsRepository(this, exposedItem);
					break;
				case DllObjectType.DataSources:
					result = new DataRepository(this, exposedItem);
					break;

				case(DllObjectType.Programs):
					{
						var programsRepository = new Repositories.Programs.ProgramsRepository(this, exposedItem);
						result = programsRepository;
						// Subscribing here means a program removed from the list closes its open
						// tasks. Exposed program repositories built through
						// CreateExposedRepository subscribe as well.
						programsRepository.Items.CollectionChanged += Programs_CollectionChanged;
						break;
					}
				case DllObjectType.Helps:
					result = new HelpsRepository(this, exposedItem);
					break;
				case DllObjectType.Rights:
					result = new RightsRepository(this, exposedItem);
					break;
				case DllObjectType.Menus:
					result = new MenusRepository(this);
					break;
				case DllObjectType.Components:
					result = new ComponentsRepository(this);
					break;
				case DllObjectType.ApplicationProperties:
					result = new ApplicationProperties.ApplicationPropertiesInfo();
					break;
			}

			return result;
		}

		//Retrieves an object from cache or loads it from the DLL and caches it on-demand
		internal object GetItemDetails(DllObjectType dllObjectType, int isn) {
			object item = null;
			OnDemandCacheItems.GetValue(GetObjectKey(dllObjectType, isn), out item);
			return item;
		}
		#endregion

		/// <summary>
		/// Only Remove is handled, and only the first removed item is read, as a TaskHeader.
		/// Passing false, false keeps the main program (isn 1) in the factory and refreshes it
		/// instead.
		/// </summary>
		private void Programs_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs changeArgs) {
			switch(changeArgs.Action) {
				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
					{
						TaskHeader task = (TaskHeader)changeArgs.OldItems[0];
						CheckAndRemoveProgram(task.Isn, false, false);
					}
					break;
			}
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Dictionary.Add throws if a task with the same id is already open.
		/// </summary>
		internal void AddTask(TaskId key, Task value) {
			OpenTasks.Add(key, value);
		}

		internal void ClearVariableColumnOperationProperties() {
			foreach(Task task in OpenTasks.Values) {
				task.DataView.ClearVariableColumnOperationProperties();
				task.Logic.ClearVariableColumnOperationProperties();
			}
		}

		public void InvalidateExprssionsCollections() {
			foreach(Task task in OpenTasks.Values) {
				task.ExpressionsCollection.Invalidate();
			}
		}

		/// <summary>
		/// The task is closed, then disposed, then taken out of the map. An unknown key does
		/// nothing.
		/// </summary>
		public void RemoveTask(TaskId key) {
			if(OpenTasks.ContainsKey(key)) {
				OpenTasks[key].Close();
				OpenTasks[key].Dispose();

				OpenTasks.Remove(key);
			}
		}

        /// <summary>
        /// Program isn 1 is treated as the main program. Example: isn 7 with invalid data is
        /// removed from the factory and all its open tasks, root included, are closed. Isn 1 with
        /// false, false stays in the factory; its non-program tasks are closed and mainProgram is
        /// refreshed from the DLL.
        /// </summary>
        public void CheckAndRemoveProgram(int prgIsn, bool isDataValid, bool removeIfMainProgram)
        {
            bool isMainProgram = (prgIsn == 1);
            var removedFromCache = prgIsn;

            // With valid data the program is moved to the cache, and the value MoveToCache returns
            // decides whether its tasks are closed.
            if (isDataValid)
            {
                //Move the task to cache
                removedFromCache = ProgramsFactory.loadedPrograms.MoveToCache(prgIsn);
            }
            else
            {
                if (!isMainProgram || removeIfMainProgram)
                {
                    //If the program is not in the file, remove it from cache
                    ProgramsFactory.RemoveProgram(prgIsn);
                }
            }

            // When MoveToCache returns 0, the program's open tasks stay open. On the invalid-data
            // path the value is still prgIsn, so tasks are closed for any nonzero isn.
            if (removedFromCache != 0)
            {
                //Remove the opened tasks of this program
                RemoveSubTaskOfProgramFromOpenTasks(prgIsn, true);
            }

            //If a program was deleted, refresh
            if (!removeIfMainProgram && isMainProgram && !isDataValid && mainProgram != null)
                mainProgram.RefreshMainProgramFromDll();
        }

		//Remove the tasks of the program from opened tasks and refresh ptask var bindings
		public void RemoveSubTaskOfProgramFromOpenTasks(int prgIsn, bool includeRootTask) {
			bool isMainProgram = (prgIsn == 1);

			// Keys are collected first because RemoveTask removes entries from OpenTasks, and
			// changing a dictionary while enumerating it throws.
			List<TaskId> keysToBeRemoved = new List<TaskId>();

			//Find all tasks from selected program
			foreach(var taskPair in OpenTasks) {
				var task = taskPair.Value;
				if(task.Program.RootTaskId.programIsn == prgIsn) {
					//If we try to remove the main program, do not remove the dfinfo program isn = 1
					if(isMainProgram && task.TaskHeader.IsProgram) continue;

					// When includeRootTask is false, tasks whose header IsProgram are kept.
					if(includeRootTask || (!includeRootTask && !task.TaskHeader.IsProgram)) {
						keysToBeRemoved.Add(taskPair.Key);
					}
				}
			}

			//Remove tasks from list and close them
			foreach(TaskId key in keysToBeRemoved) {
				RemoveTask(key);
			}
		}

		public Task GetTaskIfExists(TaskId key) {
			if(OpenTasks.ContainsKey(key)) {
				return OpenTasks[key];
			}
			return null;
		}

		//Close all element managers in the Component
		public void Close() {
			//Close open tasks and programs
			CloseAllOpenTasks();

			//Close open element managers
			foreach (ElementManager item in elementManagers.Values)
				if (item != null) item.Close();
			// After clearing, any repository property or GetElementManager call creates a fresh
			// manager.
			elementManagers.Clear();
		}

		/// <summary>
		/// Unlike RemoveTask, this only calls Close on each task and does not dispose it before
		/// clearing the map.
		/// </summary>
		public void CloseAllOpenTasks() {
			foreach(Task task in OpenTasks.Values) {
				task.Close();
			}

			OpenTasks.Clear();
		}

		/// <summary>
		/// Every loaded program except the main one is gathered into a list first. The removal
		/// calls then run after the loop over loadedPrograms has ended.
		/// </summary>
		private void CloseAllOpendPrograms() {
			//Remove cached tasks
			List<Program.Program> programsToRemove = new List<Program.Program>();
			foreach(var pairKeyValue in ProgramsFactory.loadedPrograms) {
				var prg = pairKeyValue.Value;
				if(prg.IsMainProgram) continue;

				programsToRemove.Add(prg);
			}

			//Remove the relevant programs and the programs their sub tasks from cache
			foreach(var prg in programsToRemove) {
				CheckAndRemoveProgram(prg.Isn, false, false);
			}
		}

		/// <summary>
		/// Reading each repository's Items creates any repository not yet opened. The values read
		/// are discarded.
		/// </summary>
		public void EnsureDataIsValid() {
			var items = ModelsRepository.Items;
			items = DataRepository.Items;
			items = ProgramsRepository.Items;
			items = HelpsRepository.Items;
			items = RightsRepository.Items;
			items = MenusRepository.Items;
			items = ComponentsRepository.Items;
		}

		/// <summary>
		/// Drops cached non-main programs, then data source definitions, then opened components.
		/// </summary>
		public void ClearAllDataFromMemory() {
			CloseAllOpendPrograms();
			ClearAllOpenedDbh();
			ClearAllOpenedComponents();
		}

		private void ClearAllOpenedDbh() {
			DataRepository.ClearDataSourceDefinitions();
		}

		private void ClearAllOpenedComponents() {
			ComponentsRepository.ClearAllOpenedComponents();
		}

		public Program.Program MainProgram {
			get {
				if(mainProgram == null) {
					bool isNew = false;
					// Program isn 1 is the main program. When the factory had to create it, its
					// root task is unloaded right away. A null result leaves the field null, so
					// the next read tries again.
					mainProgram = ProgramsFactory.GetProgram(1, ref isNew);
					if(isNew)
						mainProgram.RootTask.UnLoad();
				}
				return mainProgram;
			}
		}

		public void CheckAndInitMainProgram() {
			if (MainProgram == null)
				throw new Exception("Unable to load main program");
		}

		/// <summary>
		/// Returns true for exactly seven kinds: Model, File, Program, Help, Right, Menu and
		/// Component. Every other value returns false.
		/// </summary>
		public bool MagicObjectsIsRepository(MagicObjects MagicObjects) {
			bool isRepository = false;

			switch(MagicObjects) {
				case MagicObjects.Model:
				case MagicObjects.File:
				case MagicObjects.Program:
				case MagicObjects.Help:
				case MagicObjects.Right:
				case MagicObjects.Menu:
				case MagicObjects.Component:
					isRepository = true;
					break;
			}

			return isRepository;
		}

        /// <summary>
        /// Returns null for objects that have no repository, or when createIfNeeded is false and
        /// the repository is not open. Otherwise ProjectManager maps the object to its DLL type.
        /// </summary>
        public RepositoryBase GetRepositoryByMagicObject(MagicObjects MagicObjects, bool createIfNeeded = true)
        {
            RepositoryBase repository = null;

            if (MagicObjectsIsRepository(MagicObjects))
            {
                DllObjectType dllObjectType = ProjectManager.MagicObjectstoDllObjectType(MagicObjects);
                repository = (RepositoryBase)GetElementManager(dllObjectType, createIfNeeded);
            }

            return repository;
        }

        /// <summary>
        /// Keeps the models whose class is one of the form and control classes in modelClasses,
        /// logging each match.
        /// </summary>
        public virtual List<Model> GetControlsModels()
        {
            List<Model> items = new List<Model>();
            foreach (Model model in this.ModelsRepository.DataElementCollection.Items)
            {
                if (modelClasses.Contains(model.Class))
                {
                    log.DebugFormat("Got model: Isn {0}, public name {1}", model.Isn, model.PublicName);
                    items.Add(model);
                }
            }
            return items;
        }

        /// <summary>
        /// Matches one exact class, with no use of modelClasses.
        /// </summary>
        public virtual List<Model> GetControlsModels(ModelClass modelClass)
        {
            return this.ModelsRepository.DataElementCollection.Items.Where(item => ((Model)item).Class == modelClass).Select(item => (Model)item).ToList();
        }

        #region IDictionaryElement implementation
        public int Key => ComponentGlobalIsn;
        #endregion
    }
}
