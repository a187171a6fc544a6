/*
 * Pick list for internal events that shows only the name column and routes Help to the selected
 * event's own help page.
 */
using System.Windows;
using System;

using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.Expressions
{
    internal class InternalEventsPickListPresenter : PickListPresenter
    {
        public InternalEventsPickListPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId heplWindowId)
            : base(columnBuilder, allowEditing, initialSelectionMatch, heplWindowId)
        {
            // Only display the name column.
            RowIndexVisibility = Visibility.Collapsed;
        }

        public override void HandleCommand(CommandType command)
        {
            // With a current item, Help opens the direct help window for that item's Value and
            // skips the base handling; without a current item, or for any other command, the base
            // presenter handles it.
            if (command.ID == StudioCommand.Help)
            {
                ItemInfo itemInfo = (ItemInfo)MultipleElementManagerViewModel.CurrentTableElement;

                if (itemInfo != null)
                {
                    StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId, true, itemInfo.Value);
                    return;
                }
            }
            base.HandleCommand(command);
        }
    }
}
