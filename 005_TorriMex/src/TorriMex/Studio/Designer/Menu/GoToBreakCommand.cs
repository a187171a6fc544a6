/*
 * Menu command that jumps to an existing break in a task's logic. The constructor finds the task
 * line that holds the break and remembers the task and break Isn. It also builds the menu text
 * from a resource prefix plus the localized level, trigger description, break type or control
 * name. Invoke passes these values to ProjectManager.GoToBreakInvoke.
 */
using System.ComponentModel.Design;
using System.Linq;
using Microsoft.VisualStudio.Shell;

using TorriMex.Studio.Project;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Project;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Designer.Menu
{
    public class GoToBreakCommand : MgOleMenuCommandBase
    {
        protected TaskLine targetTaskLine;
        protected int breakIsn;
        protected Task task;
        public Break OrgBreak { get; set; }

        public GoToBreakCommand(Break targetBreak, CommandID commandId, string controlName)
            : base(commandId)
        {
            OrgBreak = targetBreak;
            
            if (targetBreak != null)
            {
                // First throws InvalidOperationException when no logic item has a BreakIsn equal
                // to the break's Isn. Every item is cast to TaskLine inside the lambda.
                this.targetTaskLine = targetBreak.Task.Logic.Items.First(x => ((TaskLine)x).BreakIsn.Equals(targetBreak.Isn)) as TaskLine;
                this.task = targetBreak.Task;
                this.breakIsn = targetBreak.Isn;
            }

            this.Text = TorriMex.Studio.Properties.Resources.Goto_s + " ";

            if (targetBreak != null)
            {
                // A BRKCONT break is labelled with the LOGIC level's description; every other
                // level uses its own.
                this.Text += Utils.Localization.GetLocalizedDescription(targetBreak.Level != BrkLevel.BRKCONT ? (object)targetBreak.Level : BrkLevel.LOGIC) + " ";
                switch (targetBreak.Level)
                {
                    case BrkLevel.LOGIC:
                        if (targetBreak.Trigger != null)
                            this.Text += targetBreak.Trigger.GetTriggerDescription();
                        break;
                    case BrkLevel.BRKCONT:
                        if (targetBreak.Trigger != null)
                            this.Text += targetBreak.Trigger.GetTriggerDescription();
                        // For control-level breaks the control name is appended in angle brackets
                        // after any trigger text.
                        this.Text += "<" + controlName + ">";
                        break;
                    default:
                        // Levels other than LOGIC and BRKCONT show the break type instead of a
                        // trigger.
                        this.Text += Utils.Localization.GetLocalizedDescription(targetBreak.Type);
                        break;
                }
            }
        }

        public override void Invoke()
        {
            // The task line's Isn is passed when one was found, otherwise 0.
            ProjectManager.GoToBreakInvoke.Invoke(task, task.Logic.Handle, targetTaskLine != null ? targetTaskLine.Isn : 0, this.breakIsn);
        }
    }
}
