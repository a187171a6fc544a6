/*
 * Extends the task element dialog content provider for the user events dialog, optionally adding
 * Create, Modify and Delete buttons docked on the left. The buttons are added only when requested
 * and only when the wrapped provider's content presenter is a PresenterBase. Each button is bound
 * to the matching common command.
 */
namespace TorriMex.Studio.Program.Forms
{
    using System;

    using Studio.Program.Forms;

    using Common.Forms;

    using Common.Utils;

    using Studio;
    using Studio.DataElement;
    using Studio.Forms;
    using Studio.Forms.Dialog;
    using Studio.Program;
    using Studio.Program.DisplayForms;
    using Studio.Program.Expressions;
    using Studio.Program.Variables;
    using Studio.Properties;

    internal class UserEventsDialogContentProvider : TaskElementDialogContentProvider
    {
        public UserEventsDialogContentProvider(IDialogContentProvider contentProvider, Task task, Action<Task> invalidate, bool addCreateButton)
            : base(contentProvider, task, invalidate)
        {
            this.task = task;
            this.invalidate = invalidate;
            // Both conditions must hold; otherwise the dialog keeps only the buttons the base
            // provider defines.
            if (addCreateButton && contentProvider.ContentPresenter is PresenterBase control)
            {
                // Each button pairs a fixed id with a localized caption and the common command it
                // triggers.
                this.ButtonsData.Add(new DialogButtonData(2147483642, DockSide.Left, Resources.Create_s, CommonCommands.CreateItemCommand, false, false, false));
                this.ButtonsData.Add(new DialogButtonData(2147483643, DockSide.Left, Resources.Modify_s, CommonCommands.ModifyCommand, false, false, false));
                this.ButtonsData.Add(new DialogButtonData(2147483644, DockSide.Left, Resources.Delete_s, CommonCommands.DeleteCommand, false, false, false));
            }
        }
    }
}
