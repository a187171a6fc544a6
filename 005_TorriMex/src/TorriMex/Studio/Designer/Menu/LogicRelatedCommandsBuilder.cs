/*
 * Builds the logic-related context-menu commands for one control. ControlData.BuildCommands calls
 * back BuildCommand for each candidate break. BuildCommand returns a "go to" command when the
 * break exists, and one of three "create" commands when it does not. Every command shares one
 * BeforeQueryStatus handler that sets its enabled state when the menu is queried.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Designer.Menu;
using TorriMex.Studio.FormDesignerControls;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Designer.Menu
{
    internal class LogicRelatedCommandsBuilder
    {
        private StudioPackageBase package;
        private Task task;
        private ControlData controlData;
        private ReferencedKey data;

        public LogicRelatedCommandsBuilder(StudioPackageBase package, ControlData controlData)
        {
            this.package = package;
            this.controlData = controlData;
            this.task = controlData.Task;
            // data is only set when the model has a dataview reference property; otherwise it
            // stays null and is passed on as null.
            if (controlData.PropList.IsPropertyExistsInModel(PropType.PROP_TYPE_DATAVIEW_REF))
            {
                this.data = ((MagicPropListBase)controlData.PropList).Data;
            }
        }

        internal List<Object> BuildCommands()
        {
            return controlData.BuildCommands(BuildCommand);
        }

        private OleMenuCommand BuildCommand(Break brk, com.torrimex.util.BrkLevel brkLevel, com.torrimex.util.BrkType brkType, StudioCommand createCommand, StudioCommand gotoCommand, string name, ControlData controlData)
        {
            OleMenuCommand webMC;
            // Choice: an existing break gives GoToBreakCommand. Without a break, PROGRAM level
            // gives a variable-change command. Otherwise a null controlData parameter, which hides
            // the field, gives a plain break command, and a non-null one gives an event-handler
            // break command.
            if (brk == null)
            {
                if (brkLevel == com.torrimex.util.BrkLevel.PROGRAM)
                {
                    webMC = new CreateVariableChangeCommand(task, data);
                }
                else if (controlData == null)
                {
                    webMC = new CreateBreakCommand(task, brkLevel, brkType, new CommandID(Guids.guidMagicStudioCmdSet, (int)createCommand), name);
                }
                else
                {
                    webMC = new CreateEventHandlerBreakCommand(task, brkLevel, brkType, new CommandID(Guids.guidMagicStudioCmdSet, (int)createCommand), name, controlData);
                }
            }
            else
            {
                webMC = new GoToBreakCommand(brk, new CommandID(Guids.guidMagicStudioCmdSet, (int)gotoCommand), name);
            }
            webMC.BeforeQueryStatus += new EventHandler(OnBeforeQueryStatus);
            return webMC;
        }

        private void OnBeforeQueryStatus(object sender, EventArgs e)
        {
            var menuCommand = (OleMenuCommand)sender;
            // Creating commands, including any subclasses of the two tested types, are disabled
            // while the selection is read-only. All others are always enabled.
            if (menuCommand is CreateVariableChangeCommand || menuCommand is CreateBreakCommand)
            {
                menuCommand.Enabled = !ProjectManager.Instance.IsSelectedItemsReadOnly;
            }
            else
            {
                menuCommand.Enabled = true;
            }
        }
    }
}
