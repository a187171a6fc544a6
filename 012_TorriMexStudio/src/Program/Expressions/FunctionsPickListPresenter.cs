/*
 * Extends the function pick list so that Help opens direct help for the selected function when a
 * help window id is set; every other command, and Help without an id, goes to the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Bridge;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.Expressions
{
	public class FunctionsPickListPresenter : PickListWithDescription
	{
        public FunctionsPickListPresenter(IColumnBuilder columnBuilder, bool allowEditing,
            Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId)
            : base(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId)
        {
        }

        public override void HandleCommand(CommandType command)
        {
            switch (command.ID)
            {
                case StudioCommand.Help:
                    IMultipleElementManagerViewModel viewModel = this.PickListPresenter.MultipleElementManagerViewModel;
                    if (HelpWindowId != HelpWindowId.None)
                    {
                        // Passes 0 as the selected Isn when no row is current.
                        var selectedItemIsn = viewModel.CurrentTableElement != null ? viewModel.CurrentTableElement.Isn : 0;
                        StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId, true, selectedItemIsn);
                        // Returning here keeps the base class from handling Help a second time.
                        return;
                    }
                    break;
            }
            base.HandleCommand(command);
        }
    }
}
