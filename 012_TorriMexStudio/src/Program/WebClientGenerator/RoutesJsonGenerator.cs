/*
 * Builds the web client's route map by walking the tree of task and program calls that starts at
 * the first listed program. BuildRoutesMap loads that root program, collects its routes through
 * GetRouteCollectionForJson, and passes them to RoutesJsonData for serialization. It then unloads
 * the program and restores the project's task path. The recursion loads each called subtask or
 * program only for the duration of its own walk, and skips calls back to a task already on the
 * current path. Routes that name a module are registered in the module table instead of nesting
 * their children.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Web.Script.Serialization;
using com.torrimex.util;
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    class RoutesJsonGenerator
    {
        public const string ROUTS_FILE = "routes.json";

        private List<int> programs;
        /// <summary>
        /// Holds the tasks on the current recursion path. Each is added before descending and
        /// removed after, so a task reached from two branches is walked twice, but a call back to
        /// an ancestor is skipped.
        /// </summary>
        private List<TaskId> routeMapTaskTree = new List<TaskId>();

        public RoutesJsonGenerator(List<int> programs)
        {
            this.programs = programs;
        }

        public bool BuildRoutesMap(int RouteItemId,string inputDir)
        {
            // Saved so the task path can be restored after the programs are loaded and unloaded
            // below.
            TaskPath originalTaskPath = new TaskPath(ProjectManager.Instance.TaskPath);
            // Only the first program is used; an empty list throws.
            int refIsn = programs[0];
            Program rootProgram = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(refIsn);
            rootProgram.LoadProgramToTASKINFOPTRAndCache();
            rootProgram.InitTaskHeaderTree(false);
            this.routeMapTaskTree.Add(rootProgram.RootTask.TaskId);
            RoutesJsonData routesJsonGenerator = new RoutesJsonData();
            // Top-level routes go into the default module's routesArray.
            routesJsonGenerator.getDefaultModule().routesArray.AddRange(GetRouteCollectionForJson(rootProgram.RootTask, routesJsonGenerator));
            routesJsonGenerator.SerializeRouteMapForModules(RouteItemId, inputDir);
            rootProgram.UnLoadProgramFromTASKINFOPTRAndCatch();
            ProjectManager.Instance.MainComponent.CheckAndRemoveProgram(refIsn, false, false);
            ProjectManager.Instance.TaskPath = originalTaskPath;

            // Always true; failures surface only as exceptions.
            return true;
        }

        /// <summary>
        /// Returns one route per call operation of the task that is not skipped, each with its
        /// nested routes gathered recursively. Calls that loop back, calls into components, and
        /// program calls with a non-positive isn produce no route.
        /// </summary>
        private List<RouteInfoForJson> GetRouteCollectionForJson(Task task,RoutesJsonData routesJsonData)
        {
            List<LogicCallOperation> calledTasks = task.GetRouteCollection();
            List<RouteInfoForJson> children = new List<RouteInfoForJson>();
            if (calledTasks != null && calledTasks.Count > 0)
            {
                foreach (LogicCallOperation thisLogicCallOperation in calledTasks)
                {
                    RouteInfoForJson currentRouteInfo = null;
                    List<RouteInfoForJson> grandChildren = new List<RouteInfoForJson>();
                    if (thisLogicCallOperation.CallOperationMode == CallOperationMode.RunTask)
                    {
                        int subTaskIsn = ((CallSubTaskOperation)thisLogicCallOperation.CallModeObject).SubtaskIsn;
                        int subTaskIndex = thisLogicCallOperation.Task.SubTaskIsnToDisplayIndex(subTaskIsn);
                        // The subtask display index is 1-based, so display index 1 maps to
                        // Children[0] of this task's header node.
                        DataElementNode<TorriMex.Studio.Repositories.Programs.TaskHeader> subTask = thisLogicCallOperation.Task.Program.
                            TaskHeadersTree.Find(thisLogicCallOperation.Task.Path).Children[subTaskIndex - 1];
                        if (routeMapTaskTree.Contains(subTask.Data.TaskId))
                        {
                            // skip Recursive calls 
                            continue;
                        }
                        currentRouteInfo = new RouteInfoForJson(thisLogicCallOperation);
                        Task loadSubTask = thisLogicCallOperation.Task.OpenAndLoadSubTask(new TaskPath(subTask.Path));
                        routeMapTaskTree.Add(loadSubTask.TaskId);
                        grandChildren = GetRouteCollectionForJson(loadSubTask,routesJsonData);
                        routeMapTaskTree.Remove(loadSubTask.TaskId);
                        loadSubTask.UnLoad();
                    }
                    else
                    {
                        ComplexIsn thisComplexIsn = ((CallProgramOperation)thisLogicCallOperation.CallModeObject).ProgramIsn.ReferencedElementKey;
                        int thisIsn = thisComplexIsn.Isn;
                        // Calls into other components are skipped entirely and produce no route.
                        if (thisComplexIsn.ComponentGlobalIsn != 0)
                        {
                            //skip components
                            continue;
                        }
                        TaskPath originalProgramTaskPath = new TaskPath(ProjectManager.Instance.TaskPath);
                        // For a non-positive isn, currentRouteInfo stays null, so nothing is added
                        // for this call.
                        if (thisIsn > 0)
                        {
                            Program thisProgram = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(thisIsn);
                            // skip Recursive calls 
                            if (routeMapTaskTree.Contains(thisProgram.RootTask.TaskId))
                            {
                                continue;
                            }
                            currentRouteInfo = new RouteInfoForJson(thisLogicCallOperation);
                            thisProgram.LoadProgramToTASKINFOPTRAndCache();
                            thisProgram.InitTaskHeaderTree(false);
                            routeMapTaskTree.Add(thisProgram.RootTask.TaskId);
                            grandChildren = GetRouteCollectionForJson(thisProgram.RootTask,routesJsonData);
                            routeMapTaskTree.Remove(thisProgram.RootTask.TaskId);
                            thisProgram.UnLoadProgramFromTASKINFOPTRAndCatch();
                            ProjectManager.Instance.MainComponent.CheckAndRemoveProgram(thisIsn, false, false);
                            ProjectManager.Instance.TaskPath = originalProgramTaskPath;
                        }

                    }
                    // grandChildren is only filled after currentRouteInfo is created, so it is
                    // non-null here. For a route with module orders and two child routes, the
                    // children go to the module table under orders, and the route itself is kept
                    // with children set to null so they are not nested twice.
                    if ((grandChildren.Count > 0 || (currentRouteInfo != null && !String.IsNullOrEmpty(currentRouteInfo.ModuleName))))
                    {
                        currentRouteInfo.children = new List<RouteInfoForJson>();
                        currentRouteInfo.children.AddRange(grandChildren);
                        if (!String.IsNullOrEmpty(currentRouteInfo.ModuleName))
                        {
                            routesJsonData.addItemToWebModulesTable(currentRouteInfo.ModuleName, currentRouteInfo.children);
                            currentRouteInfo.children = null;
                        }
                    }
                    if (currentRouteInfo != null)
                    {
                        children.Add(currentRouteInfo);
                    }
                }
            }
            return children;

        }
   }
}
