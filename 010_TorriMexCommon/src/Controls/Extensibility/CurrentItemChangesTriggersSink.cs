/*
 * Turns moves of the items control's current item into edit triggers. Just before the current item
 * changes, the pending edit is committed with the changing event's arguments. Once the move is
 * done, editing begins on the new current item through the delegates the owning extender assigns.
 */
using System;
using System.ComponentModel;

namespace TorriMex.Common.Controls.Extensibility
{

    public class CurrentItemChangesTriggersSink : ItemsControlEditingExtender.TriggersSinkBase
    {
        protected override void RegisterEvents()
        {
            this.TargetElement.Items.CurrentChanging += Items_CurrentChanging;
            this.TargetElement.Items.CurrentChanged += Items_CurrentChanged;

        }

        protected override void UnregisterEvents()
        {
            this.TargetElement.Items.CurrentChanging -= Items_CurrentChanging;
            this.TargetElement.Items.CurrentChanged -= Items_CurrentChanged;
        }


        void Items_CurrentChanged(object sender, EventArgs e)
        {
            this.BeginEditDelegate(null);
        }

        void Items_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            this.CommitEditDelegate(e);
        }
    }
}
