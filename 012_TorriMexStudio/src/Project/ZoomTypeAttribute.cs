/*
 * Turns a ZoomType into the dialog that lets the user pick a value, and defines ZoomTypeAttribute,
 * which tags a field with a related DllObjectType. A caller passes
 * SelectionDialogFactory.CreateDialog an initial selection, a zoom type, an extraData object and
 * an optional filter predicate, and one switch picks the dialog class. Many cases cast extraData
 * or initSelectedItem to the type their dialog needs, so the caller must pass values that match
 * the zoom type. A few zoom types run an action at once and build no dialog, and an unknown zoom
 * type is logged as an error; in both cases the result is null.
 */
using System;
using System.Reflection;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.Forms;
using System.Windows;
using TorriMex.Studio.Program.InternalEvents;
using TorriMex.Studio.Program.InternalEvents.Filters;
using TorriMex.Common.Forms;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.IODevices.PickList;
using TorriMex.Studio.Forms.Dialog.Color;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Repositories.Tables.DB.PickLists;
using TorriMex.Studio.Program.UserEvents.Event_Parameters;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program.MobilePreview;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Repositories.Programs;
using log4net;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Forms;
using com.torrimex.util;

namespace TorriMex.Studio.Project
{
#pragma warning disable 1591 // Pending documentation

    /// <summary>
    /// Can be placed only on fields, and derived members do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public class ZoomTypeAttribute : Attribute
    {
        /// <summary>
        /// The DllObjectType tied to the tagged field; None when the attribute is used without an
        /// argument.
        /// </summary>
        public DllObjectType DllObjectTypeRelated
        {
            get;
            set;
        }
       
        /// <summary>
        /// Leaves the related type as None; the shared Default instance is built through this
        /// constructor.
        /// </summary>
        public ZoomTypeAttribute()
        {
            DllObjectTypeRelated = DllObjectType.None;
        }
        
        /// <summary>
        /// Records the given object type as the one tied to the tagged field.
        /// </summary>
        public ZoomTypeAttribute(DllObjectType dllObjectType)
        {
            DllObjectTypeRelated = dllObjectType;
        }
       
        /// <summary>
        /// A default value attribute will be created when no value 
        /// is specified.
        /// </summary>
        public readonly static ZoomTypeAttribute Default = new ZoomTypeAttribute();
    }

    /// <summary>
    /// Stateless factory: each call to CreateDialog builds a new dialog from its arguments, and the
    /// class holds nothing but its logger.
    /// </summary>
    public class SelectionDialogFactory
    {
        /// <summary>
        /// This is the log variable used for logging purposes throught this class.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only SelectExpression counts as editable; every other zoom type, including
        /// SelectExpressionReadOnly, gives false.
        /// </summary>
        public static bool IsEditablePicklist(ZoomType zoomType)
        {
            return (zoomType == ZoomType.SelectExpression ? true : false);
        }

        /// <summary>
        /// Create with filter custom control
        /// </summary>
        public static ISelectionDialog CreateDialog(object initSelectedItem, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
            // Logged before the switch, so the log shows the request even when no dialog comes
            // back.
            log.DebugFormat("Creating a dialog for zoom type {0}", zoomType);
            // Stays null for action-only zoom types and for unknown ones.
            ISelectionDialog selectionDialog = null;
            
            switch (zoomType) 
            {
                // These seven repository zoom types share one PickListDialog, and the zoom type
                // itself decides which objects it lists and filters.
                case ZoomType.SelectModels:
                case ZoomType.SelectDataSource:
                case ZoomType.SelectProgram:
                case ZoomType.SelectHelp:
                case ZoomType.SelectRight:
                case ZoomType.SelectMenu:
                case ZoomType.SelectComponent:
                    {
                        {

                            PickListDialogExtraData pickListDialogExtraData = extraData as PickListDialogExtraData;

                            // Criteria are disabled unless extraData is a PickListDialogExtraData
                            // that says otherwise; for example, null or any other type leaves them
                            // disabled.
                            bool disableCriterias = true;

                            if (pickListDialogExtraData != null)
                            {
                                disableCriterias = pickListDialogExtraData.DisableCriterias;
                            }

                            // extraData is also passed on whole, so the dialog can read more from
                            // it than the criteria flag.
                            selectionDialog = new PickListDialog(zoomType, initSelectedItem, filter, new MagicObjectFilterFactory(zoomType, false, false, disableCriterias), 
                                extraData);
                            break;
                        }
                    }
                // Subtask selection, filtered by free-text search.
                case ZoomType.SelectSubtask:
                    {
                        selectionDialog = new SelectSubtaskDialog(initSelectedItem, extraData, filter, 
                            new TextSearchFilterFactory());
                        break;
                    }
                
                case ZoomType.SelectOpenFile:
                case ZoomType.SelectSaveFile:
                    {
                        // One class serves both the open and the save file dialogs; it receives
                        // the zoom type to tell them apart.
                        selectionDialog = new SystemFileDialog(initSelectedItem, extraData, zoomType);
                        break;
                    }
                case ZoomType.SelectOpenRootFolder:
                case ZoomType.SelectOpenImageFolder:
                    {
                        // Root folder and image folder selection share one folder dialog, which is
                        // not told which of the two it is.
                        selectionDialog = new SystemFolderDialog(initSelectedItem, extraData);
                        break;
                    }
                case ZoomType.SelectExpressionReadOnly:
                    {
                        selectionDialog = new SelectExpressionReadOnlyDialog(initSelectedItem, extraData, filter, 
                            new ExpressionFilterFactory());
                        break;
                    }
                case ZoomType.SelectExpression:
                    {
                        // initSelectedItem is unboxed to int here, so it must be a boxed int; null
                        // or any other type throws an InvalidCastException.
                        selectionDialog = new SelectExpressionDialogBuilder((int)initSelectedItem, extraData).Build();
                        break;
                    }
                case ZoomType.SelectVariable:
                    {
                        selectionDialog = new SelectVariableDialog(initSelectedItem, extraData, filter, 
                            new VariableFilterFactory(null));
                        break;
                    }
                case ZoomType.ModifyPicture:
                    {
                        selectionDialog = new ModifyPictureDialog(initSelectedItem, extraData);
                        break;
                    }
                case ZoomType.SelectInternalEvent:
                    {
                        // extraData must be a Task, because the filter factory takes it as the
                        // task whose internal events are offered.
                        selectionDialog = new SelectInternalEventDialog(initSelectedItem, extraData, 
                            new InternalEventsFilterFactory((Task)extraData));
                        break;
                    }
                case ZoomType.SelectSystemEvent:
                    {
                        // Takes no arguments, so the initial selection, extraData and filter are
                        // all ignored.
                        selectionDialog = new SelectSystemEventDialog();
                        break;
                    }
                case ZoomType.SelectUserEvent:
                case ZoomType.SelectUserEventReadOnly:
                      {
                        // Both user-event zoom types use one dialog, and the last argument allows
                        // editing only for SelectUserEvent.
                        selectionDialog = new UserEventTaskHierarchySelectionDialog(zoomType, initSelectedItem, extraData, filter, zoomType == ZoomType.SelectUserEvent);
                        break;
                      }
                case ZoomType.SelectIoForm:
                    {
                        // I/O forms and I/O devices (below) share TaskHierarchySelectionDialog and
                        // differ only in the data object built from extraData.
                        ITaskHierarchySelectionDialogData data = new IOFormsTaskHierarchySelectionDialogData(extraData);
                        selectionDialog = new TaskHierarchySelectionDialog(zoomType, initSelectedItem, extraData, data, filter, 
                            new TaskHierarchyTextSearchFilterFactory());
                        break;
                    }
                case ZoomType.SelectDisplayForm:
                    {
                        selectionDialog = new SelectDisplayFormDialog(initSelectedItem, extraData, filter);
                        break;
                    }
                case ZoomType.SelectIoDevice:
                    {
                        ITaskHierarchySelectionDialogData data = new IODevicesTaskHierarchySelectionDialogData(extraData);
                        selectionDialog = new TaskHierarchySelectionDialog(zoomType, initSelectedItem, extraData, data, filter, 
                            new TaskHierarchyTextSearchFilterFactory());
                        break;
                    }
                case ZoomType.APGFieldsList:
                case ZoomType.APGLinksList:
                    {
                        // The APG field and link lists are shown through the
                        // MultipleElementManager that the caller passes as extraData.
                        selectionDialog = new MultipleElementDialogContentProvider((MultipleElementManager)extraData);
                        break;
                    }
                case ZoomType.SelectDataSourceColumns:
                    {
                        // The int? cast accepts either null, meaning nothing is selected, or a
                        // boxed int.
                        selectionDialog = new SelectDataSourceColumnsDialog((int?)initSelectedItem, extraData, filter);
                        break;
                    }
                case ZoomType.SelectDataSourceKeys:
                    {
                        selectionDialog = new SelectDataSourceKeysDialog((int?)initSelectedItem, extraData, filter, new TextSearchFilterFactory());
                        break;
                    }
                case ZoomType.SelectAllModels:
                    {
                        // The three cases for models, programs and data sources across components
                        // ignore extraData and use a filter factory built for the same zoom type.
                        selectionDialog = new ComponentsSupportedModelSelectionDialog(zoomType, (int?)initSelectedItem, filter, 
                            new ComponentSupportedMagicObjectFilterFactory(zoomType, true, false));

                        break;
                    }
                case ZoomType.SelectAllPrograms:
                    {
                        selectionDialog = new ComponentsSupportedProgramsSelectionDialog(zoomType, (int?)initSelectedItem, filter, 
                            new ComponentSupportedMagicObjectFilterFactory(zoomType, true, false));

                        break;
                    }
                case ZoomType.SelectAllDataSources:
                    {
                        selectionDialog = new ComponentsSupportedMagicObjectSelectionDialog(zoomType, (int?)initSelectedItem, filter, 
                            new ComponentSupportedMagicObjectFilterFactory(zoomType, true, false));
                        break;
                    }
                case ZoomType.SelectControls:
                    {
                        selectionDialog = new SelectControlsDialog(initSelectedItem, extraData, filter, new ControlFilterFactory());
                        break;
                    }
                case ZoomType.SelectNewTags:
                    {
                        // extraData is expected to be a MergeDataMultipleElementManager, which
                        // supplies the task and parent ISN for the new tags.
                        MergeDataMultipleElementManager xmlDataManager = extraData as MergeDataMultipleElementManager;
                        selectionDialog = new SelectNewTemplateTagDialog(xmlDataManager.Task, xmlDataManager.ParentIsn, 
                            new TextSearchFilterFactory());
                        break;
                    }
                case ZoomType.ComplexIsnBasedSelectSubtask:
                    {
                        selectionDialog = new ComplexIsnBasedSubtaskSelectionDialog(initSelectedItem, extraData, 
                            filter, new TextSearchFilterFactory());
                        break;
                    }
                case ZoomType.Arguments:
                    {
                        // extraData carries everything the arguments dialog needs, so the initial
                        // selection and the filter are not used.
                        selectionDialog = new ArgumentsDialog((ArgumentsDialogData)extraData);
                        break;
                    }

                case ZoomType.WebSArguments:
                    {
                        // The invoke operation passed as extraData builds its own arguments
                        // dialog.
                        selectionDialog = ((LogicInvokeOperation)extraData).GetWebSArgumentsSelectionDialog();
                        break;
                    }
                case ZoomType.SelectDatabase:
                    {
                        selectionDialog = new DatabaseSelectionDialog(initSelectedItem, (DatabaseFilters)extraData, new TextSearchFilterFactory());
                        break;
                    }
                // Runs the task's SQL command at once and builds no dialog, so the method returns
                // null for this case.
                case ZoomType.SQLCommand:
                    {
                        ((Task)extraData).ExecuteSqlCommand();
                        break;
                    }
                case ZoomType.OpenDotNetSnippet:
                case ZoomType.DotNetEventName:
                case ZoomType.InvokeWebService:
				case ZoomType.InvokeCom:
				{
					// extraData must be a TaskLine, and its task builds and shows the dialog for
					// the given zoom type.
					TaskLine taskLine = (TaskLine)extraData;
                    //LEGACY: which times we return true - nothing is done else zoomtype remains None
                    taskLine.Task.CreateDialog(zoomType, taskLine);
                }
                // This break sits after the case block and still ends the case; selectionDialog is
                // still null here.
                break;
                case ZoomType.EventParameters:
                    {
                        selectionDialog = new EventParametersDialog((UserEvent)extraData);
                        break;
                    }
                case ZoomType.SelectPrinter:
                    {
                        selectionDialog = new PrinterSelectionDialog(initSelectedItem, new TextSearchFilterFactory());
                        break;
                    }
                case ZoomType.SelectMobileDevice:
                    {
                        selectionDialog = new MobileDeviceSelectionDialog(initSelectedItem);
                        break;
                    }
                case ZoomType.SelectBackgroundColor:
                    {
                        // Both color zoom types use ZoomColorDialog; only the resource string
                        // passed in, background or foreground, differs.
                        selectionDialog = new ZoomColorDialog(extraData, Resources.Background_s);
                        break;
                    }
                case ZoomType.SelectForegroundColor:
                    {
                        selectionDialog = new ZoomColorDialog(extraData, Resources.Foreground_s);
                        break;
                    }
                default:
                    {
                        // Unknown zoom types are only logged, not thrown, so the caller gets null
                        // back.
                        log.Error("Cannot create a dialog for the given zoom type.");
                        break;
                    }
            }

            // Logged only when a dialog was actually built.
            if (selectionDialog != null)
            {
                log.DebugFormat("Selected dialog is {0}", selectionDialog);
            }

            // Callers must handle null, because action-only and unknown zoom types produce no
            // dialog.
            return selectionDialog;
        }
    }

#pragma warning restore 1591 // Pending documentation
}
