#region Using Directives

using ValidationError = TorriMex.Studio.Validation.ValidationError;
using ValidationResult = TorriMex.Studio.Validation.ValidationResult;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Microsoft.VisualStudio.Shell;
using WindowsFormsIntegration = System.Windows.Forms.Integration;
using TorriMex.Common;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Bridge;


#endregion

namespace TorriMex.Studio.Tree.Checker
{
    /// <summary>
    /// Tool window pane for displaying checker results.
    /// </summary>
    [Guid(Guids.guidCheckerWindowPane)]
    public class CheckerResultPane : ToolWindowPane
    {
        /// <summary>
        /// The WPF list is wrapped in a Windows Forms ElementHost because Window must return an
        /// IWin32Window.
        /// </summary>
        private WindowsFormsIntegration.ElementHost elementHost;
        private ListView errorListCtrl;
        /// <summary>
        /// The last results tree, listed again whenever a filter is toggled.
        /// </summary>
        private ICheckerResultNode resultsTree;
        /// <summary>
        /// The filter commands: an unchecked one keeps the results of its level out of the list.
        /// </summary>
        private List<MenuCommand> filterCommands = new List<MenuCommand>();
	    /// <summary>
	    /// Creates the tool window component that displays checker results.
	    /// </summary>
        public CheckerResultPane()
        {
            Caption = Properties.Resources.CheckerResult_s;
            // The toolbar ID must match the toolbar defined in the shared command set.
            ToolBar = new CommandID(Guids.guidMagicStudioCmdSet, (int)StudioCommand.ErrorListToolBar);
            elementHost = new WindowsFormsIntegration.ElementHost();
            errorListCtrl = new ListView();
            elementHost.Child = errorListCtrl;
            errorListCtrl.MouseDoubleClick += errorListCtrl_MouseDoubleClick;
        }

        /// <summary>
        /// Add a command to the menu command service.
       /// </summary>
        /// <param name="mcs">The command service to add the command to.</param>
        /// <param name="command">The command to add.</param>
        void addCommand(IMenuCommandService mcs, CommandType command)
        {
            CommandID cmdId = new CommandID(Guids.guidMagicStudioCmdSet, (int)command.ID);
            OleMenuCommand menuCommand = new OleMenuCommand(this.HandleCommand, cmdId);
            menuCommand.BeforeQueryStatus += QueryCommandStatus;
            // Filter commands start in the checked state. HandleCommand toggles it from there.
            menuCommand.Checked = true;
            filterCommands.Add(menuCommand);
            mcs.AddCommand(menuCommand);
        }

        /// <summary>
        /// Tool window code to execute after the tool window is created.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            // The filter commands are registered after base creation, once Package can supply the
            // command service.
            OleMenuCommandService mcs = ((StudioPackageBase)Package).GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                addCommand(mcs, new CommandType(StudioCommand.CheckerPaneErrorsFilter, null));
                addCommand(mcs, new CommandType(StudioCommand.CheckerFilterWarnings, null));
                addCommand(mcs, new CommandType(StudioCommand.CheckerFilterInfos, null));
                addCommand(mcs, new CommandType(StudioCommand.CheckerFilterSkippedCode, null));
            }
        }

        /// <summary>
        /// The window that the tool window is displayed in.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return elementHost; }
        }

        /// <summary>
        /// Query whether menu commands are enabled.
        /// </summary>
        /// <param name="sender">The command sender.</param>
        /// <param name="e">The event.</param>
        protected void QueryCommandStatus(object sender, EventArgs e)
        {
            OleMenuCommand command = (OleMenuCommand)sender;
            // Only the four filter commands are enabled here. Any other command keeps its current
            // state.
            switch ((StudioCommand)command.CommandID.ID)
            {
                case StudioCommand.CheckerPaneErrorsFilter:
                case StudioCommand.CheckerFilterWarnings:
                case StudioCommand.CheckerFilterInfos:
                case StudioCommand.CheckerFilterSkippedCode:
                    command.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Handle tool bar events.
        /// </summary>
        /// <param name="sender">The sender of the command.</param>
        /// <param name="e">The E.</param>
        public void HandleCommand(object sender, EventArgs e)
        {
            MenuCommand menuCommand = (MenuCommand)sender;
            switch ((StudioCommand)menuCommand.CommandID.ID)
            {
                case StudioCommand.CheckerPaneErrorsFilter:
                case StudioCommand.CheckerFilterWarnings:
                case StudioCommand.CheckerFilterInfos:
                case StudioCommand.CheckerFilterSkippedCode:
                    // The button's checked state flips, and the list shows what the checked filters
                    // let through.
                    menuCommand.Checked = !menuCommand.Checked;
                    ShowValidationResult();
                    break;
            }
        }

        /// <summary>
        /// Set the checker results to display in the tool window.
        /// </summary>
        /// <param name="resultsTree">The checker results tree.</param>
        public void SetValidationResult(ICheckerResultNode resultsTree)
        {
            this.resultsTree = resultsTree;
            ShowValidationResult();
        }

        /// <summary>
        /// This replaces the whole list with the flattened errors of the last tree that the checked
        /// filters let through. A tree with no such error nodes gives an empty list.
        /// </summary>
        private void ShowValidationResult()
        {
            // A filter toggled before any checker run has no tree to list.
            if (resultsTree == null)
                return;
            var uncheckedFilters = filterCommands.Where(c => !c.Checked).Select(c => (StudioCommand)c.CommandID.ID).ToList();
            errorListCtrl.ItemsSource = CheckerResultsTovalidationResults(resultsTree, uncheckedFilters).Errors;
        }

        /// <summary>
        /// A new ValidationResult is built on every call, so errors from earlier calls are not
        /// carried over.
        /// </summary>
        private ValidationResult CheckerResultsTovalidationResults(ICheckerResultNode checkerResult, List<StudioCommand> uncheckedFilters)
        {
            ValidationResult vr = new ValidationResult();
            CheckerResultsToValidationResults(vr, checkerResult, uncheckedFilters);
            return vr;
        }

        private void CheckerResultsToValidationResults(ValidationResult validationResult, ICheckerResultNode checkerResult, List<StudioCommand> uncheckedFilters)
        {
            // This walks the tree depth-first. Tree nodes recurse, error nodes add their error
            // unless an unchecked filter holds it back, and other node types are skipped. Errors
            // keep tree order: A(B(e1), e2) gives [e1, e2].
            foreach (ICheckerResultNode node in checkerResult.Children)
            {
                if (node is CheckerTreeNode)
                {
                    CheckerResultsToValidationResults(validationResult, node, uncheckedFilters);
                }
                else if (node is CheckerErrorNode && CheckerResultFilter.IsShown(((CheckerErrorNode)node).Error, uncheckedFilters))
                {
                    validationResult.AddError(((CheckerErrorNode)node).Error);
                }
            }
        }

        /// <summary>
        /// Double click to navigate to the error
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void errorListCtrl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // SelectedItem is null when nothing is selected. The cast of null succeeds, and
            // NavigateToError ignores it.
            NavigateToError((ValidationError)errorListCtrl.SelectedItem);
        }

        /// <summary>
        /// Navigates to the location of the error.
        /// </summary>
        /// <param name="error">The Studio program error.</param>
        private void NavigateToError(ValidationError error)
        {
            if (error != null)
            {
                // The navigation path is built from the error's hints and run on the dispatcher of
                // the calling (UI) thread.
                NavigationPathFactory.BuildNavigationPathFromNavigationHints(error.NavigationHints).Execute(Dispatcher.CurrentDispatcher);
            }
        }
    }
}
