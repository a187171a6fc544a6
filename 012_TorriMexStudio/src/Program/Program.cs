/*
 * Wraps one program of a component: it holds the root Task and a DataElementTree of TaskHeader
 * nodes for the program's subtask hierarchy, both filled from the native layer through
 * StudioDllWrapper. Calls into that wrapper are bracketed by PushCtlIndex and PopCtlIndex with the
 * component's global Isn. Tree edits such as create, delete and paste go through TaskHeadersTree
 * and then mark the program modified both locally and in the native layer. Task objects are kept
 * in the component's OpenTasks and are fetched, or created by TaskFactory, on demand. The class
 * also answers IPersistDocData save, reload and dirty calls, and relays property changes from the
 * root task and from the project-wide IsReadOnly flag.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Interop;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Program
{
    public class Program : IPersistDocData, INotifyPropertyChanged
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ComponentBase component;
        /// <summary>
        /// Null until InitTaskHeaderTree builds it, and null again after CloseTaskHeadersTree; it
        /// is opened on the programs repository handle for this program's Isn.
        /// </summary>
        public DataElementTree<TaskHeader> TaskHeadersTree { get; set; }
        /// <summary>
        /// Set true in the constructor; when false, SyncProgramAndSubTasksDataWithDll rebuilds the
        /// tree even if the caller did not ask for it.
        /// </summary>
        public bool IsTaskHeadersTreeDataValid { get; set; }

        private Task rootTask = null;
        public TaskFactory TaskFactory { get; set; }
        /// <summary>
        /// Starts true; Invalidate is the only member here that clears it.
        /// </summary>
        public bool IsDataValid { get; set; }
        public TaskHeaderFactory TaskHeaderFactory => component.TaskHeaderFactory;

        public Task CurrentTask => component.CurrentTask;
        public event SelectionDelegate SelectionChanged;
        /// <summary>
        /// While true, writes to IsDirty are dropped and RefreshTaskPane raises no selection
        /// change; ReloadDocData sets it for the length of a reload.
        /// </summary>
        public bool IsClosing { get; set; }
        public TaskId RootTaskId { get; set; }
        public Task RootTask {
            get => rootTask;
            // The PropertyChanged subscription moves from the old root to the new one, so only the
            // current root is relayed. A non-null new root also has its header written into
            // ProgramsRepository under its Isn and raises RootTask. Setting null only unsubscribes
            // and raises nothing.
            private set {
                if (rootTask != null)
                    rootTask.PropertyChanged -= rootTask_PropertyChanged;

                rootTask = value;
                if (rootTask != null)
                {
                    rootTask.PropertyChanged += rootTask_PropertyChanged;
                    component.ProgramsRepository.Replace(rootTask.Isn, rootTask.TaskHeader);
                    OnPropertyChanged("RootTask");
                }
            }
        }
        /// <summary>
        /// Follows RootTaskId, so it changes when SetNodeAsRootTask or ReloadDocData assign a new
        /// root id.
        /// </summary>
        public int Isn => RootTaskId.programIsn;
        /// <summary>
        /// Writing this field directly skips the initializing and closing guard in the IsDirty
        /// setter.
        /// </summary>
        public bool isDirty = false;
        public bool IsDirty
        {
            // True when either the local flag or IsFormDesignerDirty is set, so setting IsDirty
            // false does not clear a dirty form designer; RemoveDirty clears both.
            get
            {
                return isDirty || IsFormDesignerDirty;
            }
            set
            {
                // Writes made while the root task is initializing or while the program is closing
                // are dropped, so loading does not leave the program dirty.
                if(!RootTask.IsInitializing && !IsClosing)
                    isDirty = value;
            }
        }
        public bool IsFormDesignerDirty { get; set; }

        bool isReadOnly;
        public bool IsReadOnly
        {
            get
            {
                // The local flag is ORed with the project-wide flag, so this can read true even
                // after it is set false here.
                return isReadOnly || ProjectManager.Instance.IsReadOnly;
            }

            set
            {
                // Raises IsReadOnly only when the local flag changes; project-wide changes reach
                // listeners through ProjectManager_PropertyChanged.
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        public Program(ComponentBase component, TaskId taskId, TaskPath path)
        {
            // RootTaskId is set first because SetTaskIdAsRootTask and the tree setup below read
            // it.
            RootTaskId = taskId;
            this.TaskFactory = ProjectManager.CreateTaskFactory(this);

            this.component = component;
            this.IsDataValid = true;
            IsTaskHeadersTreeDataValid = true;

            // Everything up to the matching PopCtlIndex runs with this component's global Isn
            // pushed on the native wrapper.
            StudioDllWrapper.Instance.PushCtlIndex(component.ComponentGlobalIsn);

            // The tree is initialized with freeFromTskInfoPtr false before the root task is
            // loaded, and with true after it; the second call reuses the tree already opened here.
            InitTaskHeaderTree(false);

            SetTaskIdAsRootTask(RootTaskId, path);

            InitTaskHeaderTree(true);

            RootTask.PropertyChanged += rootTask_PropertyChanged; ;
            // Close removes this handler.
            ProjectManager.Instance.PropertyChanged += ProjectManager_PropertyChanged;

            StudioDllWrapper.Instance.PopCtlIndex();
        }

        private void ProjectManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsReadOnly is re-raised, because the project-wide flag is part of this
            // program's IsReadOnly getter.
            if (e.PropertyName.Equals("IsReadOnly"))
                OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Reloads native-specific data for all open tasks, rebuilds the header tree from scratch
        /// and then reinitializes only the root task; SyncProgramAndSubTasksDataWithDll also clears
        /// invalid-data flags and reinitializes cached subtasks.
        /// </summary>
        public void RefreshMainProgramFromDll()
        {
            RefreshAllTasksSpecificDataFromDll();
            RefreshAllTaskHeaderTree();
            rootTask.InitData();
        }

        private void RefreshAllTaskHeaderTree()
        {
            // Closing first nulls TaskHeadersTree, so the next call creates and opens a new tree
            // rather than refilling the old one.
            CloseTaskHeadersTree();
            InitTaskHeaderTree(true);
        }

        private void rootTask_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Re-evaluated on each enumeration: the component's open tasks whose programIsn equals
        /// this program's Isn, which includes the root task when it is open.
        /// </summary>
        IEnumerable<TaskId> cachedSubtasks => component.OpenTasks.Keys.Where(taskId => taskId.programIsn == this.Isn);

        public bool IsMainProgram => RootTask.IsMainProgram;

        public void Close()
        {
            // The root task's handlers are removed before the tree and the root task are closed;
            // the ProjectManager subscription made in the constructor is dropped last.
            RootTask.UnregisterEventHandlers();

            if (TaskHeadersTree != null)
                CloseTaskHeadersTree();

            RootTask.Close();
            ProjectManager.Instance.PropertyChanged -= ProjectManager_PropertyChanged;
        }

        /// <summary>
        /// Both this method and UnLoadProgramFromTASKINFOPTRAndCatch act on the root task's native
        /// handle inside a push and pop of the component's global Isn.
        /// </summary>
        public void LoadProgramToTASKINFOPTRAndCache()
        {
            StudioDllWrapper.Instance.PushCtlIndex(component.ComponentGlobalIsn);
            StudioDllWrapper.Instance.LoadProgramToTASKINFOPTRAndCache(RootTask.Handle);
            StudioDllWrapper.Instance.PopCtlIndex();
        }

        public void UnLoadProgramFromTASKINFOPTRAndCatch()
        {
            StudioDllWrapper.Instance.PushCtlIndex(component.ComponentGlobalIsn);
            StudioDllWrapper.Instance.UnLoadProgramFromTASKINFOPTR(RootTask.Handle);
            StudioDllWrapper.Instance.PopCtlIndex();
        }


        public void InitTaskHeaderTree(bool freeFromTskInfoPtr)
        {
            StudioDllWrapper.Instance.PushCtlIndex(component.ComponentGlobalIsn);
            // The tree is created and opened only once, so repeated calls just run InitData again
            // on the same tree.
            if (TaskHeadersTree == null)
            {
                TaskHeadersTree = new DataElementTree<TaskHeader>(log, TaskHeaderFactory);
                TaskHeadersTree.Open(component.ProgramsRepository.Handle, RootTaskId.programIsn, DllObjectType.TaskTree);
            }

            // The first flag is true when the component's global Isn is zero or negative; the
            // delegate lets the tree marshal each header's task id for the native call.
            TaskHeadersTree.InitData(component.ComponentGlobalIsn <= 0,
                freeFromTskInfoPtr,
                GetExtraDataTaskHeaderDelegate);

            StudioDllWrapper.Instance.PopCtlIndex();
        }

        public IntPtr GetExtraDataTaskHeaderDelegate(object data)
        {
            // Expects a TaskHeader and returns the native pointer produced by its MarshalTaskId.
            return (data as TaskHeader).MarshalTaskId();
        }


        public bool LoadDirectSubTaskOfTheCurrentTask(int index)
        {
            // Passes the index with the second flag false and returns the tree's result unchanged.
            return TaskHeadersTree.LoadDirectSubTaskOfTheCurrentTask(index, false);
        }


        public void UnLoadDirectSubTaskOfTheCurrentTask(TaskHeader extraData)
        {
            // The header is turned into its marshaled task id pointer before being passed to the
            // tree.
            TaskHeadersTree.UnLoadDirectSubTaskOfTheCurrentTask(false, true, GetExtraDataTaskHeaderDelegate(extraData));
        }

        private void CloseTaskHeadersTree()
        {
            if (TaskHeadersTree != null)
            {
                TaskHeadersTree.Close();
                TaskHeadersTree = null;
            }
        }

        protected void OnSelectionChanged(IList newSelection, bool forceRefresh)
        {
            // The execution manager is pointed at this program before listeners are notified.
            ProjectManager.Instance.ExecutionManager.ProgramToRun = this.Isn;
            SelectionChanged?.Invoke(newSelection, forceRefresh);
        }

        public void MoveToTask(TaskPath newPath)
        {
            MoveToTask(newPath, false);
        }

        public void MoveToTask(TaskPath newPath, bool forceMove)
        {
            bool newPathIsNull = newPath == null;
            // Without forceMove, a path equal to the project's current TaskPath is ignored.
            if (!forceMove && !newPathIsNull && newPath.Equals(ProjectManager.Instance.TaskPath))
                return;

            // A null path still reaches RootTask.MoveToTask, but the task pane is only refreshed
            // for a non-null path.
            RootTask.MoveToTask(newPath);
            Task task = null;
            if (!newPathIsNull)
            {
                // The last path element names the task to select; an empty path, or a task that is
                // not open, leaves task null and refreshes the pane with an empty selection.
                if (newPath.Count > 0)
                    task = component.GetTaskIfExists(newPath[newPath.Count - 1].TaskId);

                RefreshTaskPane(task);
            }
        }

        public void RefreshTaskPane(Task task)
        {
            // The selection holds zero or one task.
            List<Task> selection = new List<Task>();

            if (task != null)
                selection.Add(task);

            if (!IsClosing)
            {
                OnSelectionChanged(selection, true);
                if (task != null)
                    task.RefreshTaskPane();
            }
        }

        public void ReopenAndRefreshTaskPane(Task task)
        {
            // The root is always refreshed first; the given task is refreshed again only when it
            // is not the root, so the root is not refreshed twice.
            this.RefreshTaskPane(RootTask);
            if (task != RootTask)
                this.RefreshTaskPane(task);
        }

        public void OpenTasksInPath(TaskPath path)
        {
            // Prefix(i) for i from 1 to Count opens each ancestor before its descendant; a path of
            // three elements opens prefixes of length 1, 2 and 3.
            for (int i = 1; i <= path.Count; i++)
                OpenTask(path.Prefix(i));
        }

        public void OpenTask(TaskPath path)
        {
            TaskId taskId = path.Last.TaskId;
            Task task = component.GetTaskIfExists(taskId);
            // Only tasks not already open are created, and TaskFactory.OpenTask creates them
            // without loading.
            if (task == null)
                TaskFactory.OpenTask(taskId, path);
        }

        public void CleanSubtaskCache()
        {
            // Every open task of this program is removed from the component, the root task
            // included when it is open.
            foreach (TaskId taskId in this.cachedSubtasks)
                component.RemoveTask(taskId);
        }

        internal int GetSubtaskDisplayIndex(Task task)
        {
            // The root task reports the program's position among programs; any other task reports
            // its node's position under its parent.
            if (task == RootTask)
                return ProgramIndex;

            return TaskHeadersTree.Find(task.Path).DisplayIndexInParent;
        }

        public int ProgramIndex
        {
            get
            {
                // Display index of this program's Isn in the component's programs repository.
                return component.ProgramsRepository.DataElementCollection.Isn2DisplayIdx(Isn);
            }
        }

        public static Program OpenAndLoadProgram(int prgIsn)
        {
            // Uses component global Isn 0.
            return OpenAndLoadProgram(0, prgIsn);
        }

        public static Program OpenAndLoadProgram(int componentGlobalIsn, int prgIsn)
        {
            bool createdProgram = false;
            return OpenAndLoadProgram(componentGlobalIsn, prgIsn, ref createdProgram);
        }

        public static Program OpenAndLoadProgram(int componentGlobalIsn, int prgIsn, ref bool createdProgram)
        {
            Program prg = null;
            ComponentBase component = ProjectManager.Instance.GetComponent(componentGlobalIsn);
            // A program whose display index in the repository is zero or less yields null, and
            // nothing is created.
            if (component.ProgramsRepository.Isn2DisplayIdx(prgIsn) <= 0)
                return prg;

            component.CheckAndInitMainProgram();

            createdProgram = false;
            prg = component.ProgramsFactory.GetProgram(prgIsn, ref createdProgram);

            // A newly created Program already loaded its root task in its constructor, so Load
            // runs only for one taken from the factory's cache.
            if (!createdProgram && prg != null)
                prg.RootTask.Load();

            return prg;
        }

        public void ReloadDocData(bool isClosing)
        {
            // Kept true for the whole reload so IsDirty writes made during it are dropped, then
            // reset at the end.
            IsClosing = isClosing;

            RootTask.ReloadDocData(isClosing);

            // When the reloaded root's id no longer matches its header's id, the tree is refilled
            // and the root is re-fetched, re-keyed to the header's id and set up again on its own
            // path.
            if (!RootTask.TaskId.Equals(RootTask.TaskHeader.TaskId))
            {
                InitTaskHeaderTree(true);
                // This lookup uses RootTaskId before the next two lines replace it with the
                // header's id.
                RootTask = component.GetTaskIfExists(RootTaskId);
                RootTask.TaskId = RootTask.TaskHeader.TaskId;
                RootTaskId = RootTask.TaskId;
                SetTaskIdAsRootTask(RootTaskId, new TaskPath(RootTask.path));
            }

            IsDirty = false;
            IsClosing = false;
        }

        public bool IsDocDataDirty()
        {
            return IsDirty;
        }

        public void MarkAsDirty()
        {
            IsDirty = true;
        }

        public DataElementNode<TaskHeader> CreateSubTask(DataElementNode<TaskHeader> parentNode)
        {
            // The empty node is filled in by the tree's CreateChildNode.
            DataElementNode<TaskHeader> createdNode = new DataElementNode<TaskHeader>();

            TaskHeadersTree.CreateChildNode(parentNode, createdNode);

            SetHasBeenModified();

            return createdNode;
        }

        public DataElementNode<TaskHeader> CreateParent(DataElementNode<TaskHeader> childNode)
        {
            DataElementNode<TaskHeader> createdNode = new DataElementNode<TaskHeader>();
            // Checked before CreateParentNode, which changes what the tree root is.
            bool isChildRoot = childNode == TaskHeadersTree.Root;

            TaskHeadersTree.CreateParentNode(childNode, createdNode);
            if (isChildRoot)
            {
                // The old root stops being the program, and the new parent node becomes the root
                // task, which changes RootTaskId.
                childNode.Data.IsProgram = false;
                SetNodeAsRootTask(createdNode);
            }

            // The child's open Task is re-parented to the new node; the child's task has to be
            // open for this lookup to return it.
            component.GetTaskIfExists(childNode.Data.TaskId).ParentTaskId = createdNode.Data.TaskId;

            SetHasBeenModified();

            return createdNode;
        }

        private void SetTaskIdAsRootTask(TaskId taskId, TaskPath path)
        {
            // An open task is reused and loaded again; otherwise one is created and loaded. The
            // creation branch reads RootTaskId, and every caller here passes RootTaskId itself as
            // taskId.
            RootTask = component.GetTaskIfExists(taskId);

            if (RootTask == null)
                RootTask = TaskFactory.CreateAndLoadTask(RootTaskId, path);
            else
                rootTask.Load();
        }

        public void SetNodeAsRootTask(DataElementNode<TaskHeader> node)
        {
            // RootTaskId must be set before SetTaskIdAsRootTask, whose creation branch reads it.
            RootTaskId = node.Data.TaskId;
            SetTaskIdAsRootTask(RootTaskId, new TaskPath(node.Path));
        }

        public bool DeleteSubTask(DataElementNode<TaskHeader> node)
        {
            bool wasDeleted = TaskHeadersTree.DeleteNode(node);

            // Open tasks for the node and all its descendants are removed, and the program is
            // marked modified, whatever DeleteNode returns.
            RemoveTask(node);
            SetHasBeenModified();

            return wasDeleted;
        }

        public void CopyTask(DataElementNode<TaskHeader> node)
        {
            // Copy, cut and the cut-state queries below are handled entirely by the header tree.
            TaskHeadersTree.CopyNode(node);
        }

        public void CutTask(DataElementNode<TaskHeader> node)
        {
            TaskHeadersTree.CutNode(node);
        }

        public bool IsInCutState()
        {
            return TaskHeadersTree.IsInCutState();
        }

        public void ResetIsInCutState()
        {
            TaskHeadersTree.ResetIsInCutState();
        }

        public void AfterOverwriteSubTask(DataElementNode<TaskHeader> parentPastedNode)
        {
            // Reinitializes the task held by the pasted node's header after it was overwritten.
            parentPastedNode.Data.Task.InitData();
        }

        public void AfterOverwriteRootTask(TaskId oldRootTaskId)
        {
            // The old root and all open subtasks of its program are dropped before a full sync
            // that also rebuilds the header tree.
            component.RemoveTask(oldRootTaskId);
            component.RemoveSubTaskOfProgramFromOpenTasks(oldRootTaskId.programIsn, false);
            SyncProgramAndSubTasksDataWithDll(true);
        }

        public TaskHeader PasteTask(DataElementNode<TaskHeader> node, TreePasteType pasteType)
        {
            DataElementNode<TaskHeader> pastedNode = new DataElementNode<TaskHeader>();

            // The tree performs the paste and supplies the returned header; the program is then
            // marked modified.
            TaskHeader returnedTaskHeader = TaskHeadersTree.PasteNode(node, pasteType);

            SetHasBeenModified();
            return returnedTaskHeader;
        }

        public bool IsCopyAllowed(DataElementNode<TaskHeader> node)
        {
            // Copy, cut and paste permissions are decided by the header tree.
            return TaskHeadersTree.IsCopyAllowed(node);
        }

        public bool IsCutAllowed(DataElementNode<TaskHeader> node)
        {
            return TaskHeadersTree.IsCutAllowed(node);
        }

        public bool IsPasteAllowed(DataElementNode<TaskHeader> node, TreePasteType pasteType)
        {
            return TaskHeadersTree.IsPasteAllowed(node, pasteType);
        }

        public void RemoveTask(DataElementNode<TaskHeader> node)
        {
            // Depth-first over the node's subtree: each node's task is removed from the component
            // before its children's tasks.
            component.RemoveTask(node.Data.TaskId);

            RemoveTaskChildren(node);
        }

        private void RemoveTaskChildren(DataElementNode<TaskHeader> node)
        {
            for (int i = 0; i < node.Children.Count; i++)
                RemoveTask(node.Children[i]);
        }

        public void Save()
        {
            // Saves through the root task, clears the form designer flag and then refreshes this
            // program's line in the programs repository.
            RootTask.Save();
            IsFormDesignerDirty = false;

            component.ProgramsRepository.RefreshLineData(Isn);
        }

        public void RemoveDirty()
        {
            IsFormDesignerDirty = false;
            // Subject to the IsDirty setter's guard, so this write is dropped while the root task
            // is initializing or the program is closing.
            IsDirty = false;
        }

        public void RefreshAllTasksSpecificDataFromDll()
        {
            // The root task is reinitialized first; the loop then covers every other open task of
            // this program.
            RootTask.ReInitSpecificDataInDll();

            foreach (TaskId taskId in cachedSubtasks)
            {
                if (taskId == RootTask.TaskId)
                    continue;

                component.GetTaskIfExists(taskId).ReInitSpecificDataInDll();
            }
        }


        public void SyncProgramAndSubTasksDataWithDll(bool refreshTaskHeaderTree)
        {
            // Order: native-specific data for all tasks, an optional tree rebuild, clearing
            // invalid-data flags on all open tasks including the root, then InitData on the root
            // before the remaining subtasks.
            RefreshAllTasksSpecificDataFromDll();

            if (refreshTaskHeaderTree || !IsTaskHeadersTreeDataValid)
                RefreshAllTaskHeaderTree();

            foreach (TaskId taskId in cachedSubtasks)
            {
                component.GetTaskIfExists(taskId).ClearInvalidDataFlags();
            }

            RootTask.InitData();

            foreach (TaskId taskId in cachedSubtasks)
            {
                if (taskId == RootTask.TaskId)
                    continue;

                component.GetTaskIfExists(taskId).InitData();
            }
        }


        public void RefreshExistTaskHeaderDataFromDll()
        {
            // Refreshes the existing tree's data from its root down without closing or recreating
            // it.
            TaskHeadersTree.RefreshAllDataFromDll(TaskHeadersTree.Root);
        }

        public void SaveDocData(out int saveCanceled)
        {
            // Always reports the save as not canceled.
            saveCanceled = 0;
            Save();
        }

        public int SubTaskIsnToDisplayIndex(TaskPath parentPath, int isn)
        {
            // Returns the 1-based position of isn among the parent's direct children, or 0 when
            // absent; for children with Isns 7, 3 and 9, isn 3 gives 2.
            DataElementNode<TaskHeader> node = TaskHeadersTree.Find(parentPath);
            int displayIdx = 1;
            foreach (DataElementNode<TaskHeader> child in node.Children)
            {
                if (isn == child.Data.TaskIsn)
                    return displayIdx;

                displayIdx++;
            }
            return 0;
        }

        public int SubTaskIsnToDisplayIndex(int isn)
        {
            return SubTaskIsnToDisplayIndex(component.CurrentTask.Path, isn);
        }

        public TaskHeader GetSubTask(TaskPath parentPath, int isn)
        {
            // Matches the parent node itself first, then only its direct children, returning null
            // when neither matches; deeper descendants are not searched.
            DataElementNode<TaskHeader> node = TaskHeadersTree.Find(parentPath);

            if (node.Data.TaskIsn == isn)
                return node.Data;

            foreach (DataElementNode<TaskHeader> child in node.Children)
            {
                if (child.Data != null && isn == child.Data.TaskIsn)
                    return child.Data;
            }
            return null;
        }

        public TaskHeader GetCurrentTaskSubTask(int isn)
        {
            return GetSubTask(component.CurrentTask.Path, isn);
        }

        public TaskHeader GetTaskHeaderByTaskIsn(int findTaskIsn)
        {
            // Pre-order depth-first search over the whole tree: the root is checked first, then
            // each child subtree in order, and the first match wins.
            if (TaskHeadersTree.Root.Data != null && TaskHeadersTree.Root.Data.TaskIsn == findTaskIsn)
                return TaskHeadersTree.Root.Data;
            foreach (DataElementNode<TaskHeader> child in TaskHeadersTree.Root.Children)
            {
                TaskHeader taskHeader = GetTaskHeaderByTaskIsn(child, findTaskIsn);
                if (taskHeader != null)
                    return taskHeader;
            }
            return null;
        }

        public TaskHeader GetTaskHeaderByTaskIsn(DataElementNode<TaskHeader> node, int findTaskIsn)
        {
            // Same pre-order search starting at node; null data is skipped and null is returned
            // when no header in the subtree matches.
            if (node.Data != null && node.Data.TaskIsn == findTaskIsn)
                return node.Data;
            foreach (DataElementNode<TaskHeader> child in node.Children)
            {
                TaskHeader taskHeader = GetTaskHeaderByTaskIsn(child, findTaskIsn);
                if (taskHeader != null)
                    return taskHeader;
            }
            return null;
        }

        public int SubTaskDisplayIndexToIsn(TaskPath parentPath, int displayIndex)
        {
            DataElementNode<TaskHeader> node = TaskHeadersTree.Find(parentPath);

            // displayIndex is 1-based: 2 reads Children[1]; values below 1 or above the child
            // count return 0.
            if (node.Children != null && displayIndex > 0 && displayIndex <= node.Children.Count)
                return node.Children[displayIndex - 1].Data.TaskIsn;

            return 0;
        }

        public string SubTaskName(TaskPath parentPath, int displayIndex)
        {
            DataElementNode<TaskHeader> node = TaskHeadersTree.Find(parentPath);

            // Same 1-based bounds as SubTaskDisplayIndexToIsn; out-of-range indexes return an
            // empty name.
            if (node.Children != null && displayIndex > 0 && displayIndex <= node.Children.Count)
                return node.Children[displayIndex - 1].Data.Name;

            return "";
        }

        public string SubTaskName(int displayIndex)
        {
            return SubTaskName(component.CurrentTask.Path, displayIndex);
        }

        public void SetHasBeenModified()
        {
            // The local flag is subject to the IsDirty guard, but the native modified flag on the
            // root task's handle is set on every call.
            IsDirty = true;
            StudioDllWrapper.Instance.HasBeenModified(RootTask.Handle, true);
        }

        public void Invalidate()
        {
            this.IsDataValid = false;
        }

        public void ExecuteChecker(Task currentTask, ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            // Recursive over the header tree from currentTask. A program-level task gets its own
            // result node labeled with the Prog_s resource, ProgramIndex and its name; subtasks
            // write into the node passed in.
            ICheckerResultNode currentTaskResultNode = currentTask.IsProgram ? new CheckerTreeNode(Resources.Prog_s + " " + ProgramIndex + ". " + currentTask.Name) : currentResultsNode;

            List<NavigationHintBase> updatedNavigationHints = new List<NavigationHintBase>(navigationHints);

            // The program's header is checked with a copy of the incoming hints.
            if (currentTask.IsProgram)
                currentTask.TaskHeader.ExecuteChecker(currentTaskResultNode, updatedNavigationHints);

            // The task itself is checked with fresh hints pointing at its program Isn and subtask
            // Isn.
            updatedNavigationHints = new List<NavigationHintBase>
            {
                new NavigateToProgramHint(currentTask.TaskId.programIsn),
                new NavigateToSubTaskHint(new CreateTaskPathByIsn(currentTask.TaskId.subtaskIsn))
            };

            currentTask.ExecuteChecker(currentTaskResultNode, updatedNavigationHints);

            foreach (var child in TaskHeadersTree.Find(currentTask.path).Children)
            {
                // Subtasks that are not open are created and loaded so they can be checked, and
                // each is checked with the original hints.
                Task task = component.GetTaskIfExists(child.Data.TaskId);
                if (task == null)
                    task = TaskFactory.CreateAndLoadTask(child.Data.TaskId, new TaskPath(child.Path));

                ExecuteChecker(task, currentTaskResultNode, navigationHints);
            }

            // The program node is attached to the parent results only when it gathered at least
            // one child result.
            if (currentTask.IsProgram && currentTaskResultNode.Children.Count > 0)
                currentResultsNode.Children.Add(currentTaskResultNode);
        }

        #region WebClient forms related code

        public List<FormData> GetWebClientForms(ValidateForms validateForm)
        {
            return GetWebClientForms(RootTask, validateForm);
        }

        List<FormData> GetWebClientForms(Task task, ValidateForms validateForms)
        {
            List<FormData> forms = new List<FormData> { };
            // An online task yields no forms and its subtasks are not visited.
            if (task.IsTaskOnLine)
            {
                return forms;
            }

            if (ShouldGenerateWebForms(task))
            {
                List<FormData> allForms = task.GetWebClientForms();
                // The task's own forms are kept only when ShouldGenerateWebForms allows it,
                // filtered through validateForms.
                forms = validateForms.GetApplicableForms(task, allForms);
            }

            foreach (var child in TaskHeadersTree.Find(task.path).Children)
            {
                Task subTask = component.GetTaskIfExists(child.Data.TaskId);
                // Subtasks that are not open are created and loaded, and their forms are appended
                // recursively.
                if (subTask == null)
                    subTask = TaskFactory.CreateAndLoadTask(child.Data.TaskId, new TaskPath(child.Path));

                forms.AddRange(GetWebClientForms(subTask, validateForms));
            }

            return forms;
        }

        public static bool ShouldGenerateWebForms(Task task)
        {
            // Needs a rich-client or web-client task, and then either an interactive task or an
            // OpenTaskWindow setting that is true or given as an expression.
            if (task.IsTaskRichClient || task.IsTaskWebClient)
            {
                if (task.TskRichClientInteractive)
                    return true;

                if (task.TskrData.OpenTaskWindow.TrueFalse || task.TskrData.OpenTaskWindow.IsExpression)
                    return true;
            }
            return false;
        }
        #endregion WebClient forms related code


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
