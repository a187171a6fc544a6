/*
 * A pick-list presenter for subtasks. When the list is editable, it turns the create-line command
 * into a `CreateSubTaskEventHandler` notification for the dialog provider. In read-only mode,
 * create-line falls back to the base behaviour, as do all other commands.
 */
using System;
using System.Windows;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;

namespace TorriMex.Studio.Forms
{
    public class SubTaskPickListPresenter : PickListPresenter
    {
        public event EventHandler CreateSubTaskEventHandler;

        public override HelpWindowId HelpWindowId
        {
            get
            {
                return HelpWindowId.PickListSubTask;
            }
        }
        public override void HandleCommand(CommandType command)
        {
            // Create-line is diverted only outside read-only mode, and the event has to have a
            // subscriber here; the provider's constructor attaches one.
            if (!IsInReadOnlyMode && command.ID == StudioCommand.CreateLine)
                CreateSubTaskEventHandler(this, new EventArgs());
            else
                base.HandleCommand(command);
        }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            // Mirrors `HandleCommand`: create-line is always enabled while editable, without
            // consulting the base.
            if (!IsInReadOnlyMode && command.ID == StudioCommand.CreateLine)
                return true;
            else
                return base.CanExec(command, context);
        }

        public SubTaskPickListPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialMatch, HelpWindowId helpWindow) :
            base(columnBuilder, allowEditing, initialMatch, helpWindow) { }

    }
}
