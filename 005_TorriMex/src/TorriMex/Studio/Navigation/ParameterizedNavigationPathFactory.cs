/*
 * Holds the settings of the Locate Object dialog and turns them into a NavigationPath. Bound
 * properties choose a repository item or a task with its display index and view, a line number,
 * how the field is identified and whether to zoom. CreateNavigationPath assembles the steps from
 * them. While GotoProperty is set, the mode stays NavigateToPropertyGrid. FieldNavigationFactory
 * returns the factory for the current mode.
 */
using System.Collections.Generic;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Navigation
{
    class ParameterizedNavigationPathFactory : ObservableObject
    {
        private StudioPackageBase package;
        private FieldIdentificationMode fieldIdentificationMode;
        private bool gotoProperty;
        /// <summary>
        /// One factory instance per mode for the lifetime of this object, so values bound to a
        /// factory survive switching modes and back.
        /// </summary>
        private Dictionary<FieldIdentificationMode, IFieldNavigationFactory> fieldNavigationFactories = new Dictionary<FieldIdentificationMode, IFieldNavigationFactory>
        {
            { FieldIdentificationMode.ByColumnNumber, new FieldNavigationByColumnNumberFactory() },
            { FieldIdentificationMode.ByDataValidationId, new FieldNavigationByDataValidationIdFactory() },
            { FieldIdentificationMode.ByPropertyValidationId, new FieldNavigationByPropertyValidationIdFactory() },
            { FieldIdentificationMode.NavigateToPropertyGrid, new PropertyGridNavigationFactory() },
            { FieldIdentificationMode.NavigateToControlByIsn, new ControlNavigationByIsnFactory() }
        };

        public ParameterizedNavigationPathFactory(StudioPackageBase package)
        {
            this.package = package;
        }

        public string Repository { get; set; }
        public int LineNumber { get; set; }
        public bool GotoProperty
        {
            get => gotoProperty;
            set
            {
                gotoProperty = value;
                // Writes the field directly, because the FieldIdentificationMode setter would now
                // refuse the change, and hands the grid factory the package it needs before
                // Create.
                if (gotoProperty)
                {
                    fieldIdentificationMode = FieldIdentificationMode.NavigateToPropertyGrid;
                    ((PropertyGridNavigationFactory)FieldNavigationFactory).Package = package;
                    OnPropertyChanged("FieldIdentificationMode");
                    OnPropertyChanged("FieldNavigationFactory");
                }
                else
                {
                    // Goes through the setter, which accepts the value because gotoProperty is
                    // already false, and raises both notifications.
                    FieldIdentificationMode = FieldIdentificationMode.ByColumnNumber;
                }
            }
        }
        public FieldIdentificationMode FieldIdentificationMode
        {
            get => fieldIdentificationMode;
            set
            {
                // While GotoProperty is set, other modes are refused but both notifications still
                // fire, so bindings re-read the unchanged mode.
                if (!gotoProperty)
                {
                    fieldIdentificationMode = value;
                }
                OnPropertyChanged("FieldIdentificationMode");
                OnPropertyChanged("FieldNavigationFactory");
            }
        }
        public IFieldNavigationFactory FieldNavigationFactory => fieldNavigationFactories[FieldIdentificationMode];
        public string TaskDisplayIndex { get; set; }
        public string TaskView { get; set; }
        public bool ZoomInto { get; set; }

        public NavigationPath CreateNavigationPath()
        {
            var path = new NavigationPath();

            // The "-- task --" entry selects a task by TaskDisplayIndex instead of a repository
            // item; a null TaskDisplayIndex throws, and a non-numeric first part makes int.Parse
            // throw FormatException.
            if (Repository == "-- task --")
            {
                // e.g. TaskDisplayIndex = "1.3.2" (task 1, subtask 3, grand-subtask 2)
                int subtaskSeparatorPos = TaskDisplayIndex.IndexOf('.');
                string sTaskIdx = subtaskSeparatorPos != -1
                    ? TaskDisplayIndex.Substring(0, subtaskSeparatorPos)
                    : TaskDisplayIndex;
                // For "1.3.2" the separator is at position 1, so task 1 is resolved to its ISN
                // here and "3.2" goes to the subtask step below.
                var taskIsn = ProjectManager.Instance.MainComponent.ProgramsRepository.DisplayIdx2Isn(int.Parse(sTaskIdx));
                path.Add(new NavigateToTaskEditor(package, taskIsn));
                // navigate to subtask if specified
                if (subtaskSeparatorPos != -1)
                {
                    path.Add(new NavigateToSubTask(new CreateTaskPathByPathString(TaskDisplayIndex.Substring(subtaskSeparatorPos + 1))));
                }
                // The view tab named by TaskView is selected after any subtask step.
                path.Add(new NavigateInTabbedPresenter(TaskView));
            }
            else
            {
                path.Add(package.GetItemNavigation(this.Repository));
            }
            // The forms view goes through the form designer to a control. Other views add line and
            // field steps only when LineNumber is above zero. A repository item has no view chosen.
            if (TaskView == Resources.DisplayForms_s)
            {
                path.Add(new NavigateToLine(new FindItemByDisplayIndex(LineNumber)));
                path.Add(new NavigateToFormDesigner());
                path.Add(this.FieldNavigationFactory.Create());
            }
            else if (LineNumber > 0)
            {
                // Edit mode is cancelled on the top-level path, while the restore step is
                // registered through Finally on the nested line-and-field path.
                var dgNavHelper = new DataGridNavigationHelper();
                path.Add(dgNavHelper.GetCancelDataGridEditNavigationStep());

                var currentPath = GetNavigationToLineAndField(dgNavHelper);
                currentPath.Finally(dgNavHelper.GetRestoreDataGridEditModeNavigationStep());
                // The zoom dialog step is added after the line and field steps, inside the same
                // nested path.
                if (ZoomInto)
                {
                    currentPath.Add(ZoomDialogNavigationPathFactory.CreateZoomDialogNavigationPath());
                }
                path.Add(currentPath);
            }

            return path;
        }

        private NavigationPath GetNavigationToLineAndField(DataGridNavigationHelper dgNavHelper)
        {
            var result = new NavigationPath();
            // The line is located by the display index held in LineNumber.
            result.Add(new NavigateToLine(new FindItemByDisplayIndex(LineNumber)));
            if (GotoProperty)
            {
                // With GotoProperty the edit-mode restore step follows the line step directly,
                // ahead of the property grid step. The mode is then NavigateToPropertyGrid, so the
                // field step below selects the property in the grid brought up here.
                result.Add(dgNavHelper.GetRestoreDataGridEditModeNavigationStep());
                result.Add(new NavigateToPropertyGrid(package));
            }
            var fieldNav = FieldNavigationFactory.Create();
            // A null step, from the column-number factory with a column of zero or below, is left
            // out, so the path ends at the line.
            if (fieldNav != null)
            {
                result.Add(fieldNav);
            }
            return result;
        }
    }
}
