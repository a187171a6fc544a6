/*
 * Dialog presenter for picking an internal event. It keeps the pick-list-with-description
 * behaviour of its base and only replaces the list part with an InternalEventsPickListPresenter.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Program.InternalEvents
{
    class InternalEventsDialogPresenter : PickListWithDescription
    {
        public InternalEventsDialogPresenter(IColumnBuilder columnBuilder, bool allowEditing, System.Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId)
            : base(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId)
            {}


        /// <summary>
        /// The task argument is not passed on. The list presenter gets the other four arguments
        /// unchanged.
        /// </summary>
        protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, bool allowEditing, System.Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, Task task)
        {
            return new InternalEventsPickListPresenter(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId);
        }
    }
}
