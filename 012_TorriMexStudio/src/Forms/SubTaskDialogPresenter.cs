/*
 * A pick-list-with-description dialog for choosing a subtask. It passes no task to its base and
 * creates its list as a `SubTaskPickListPresenter`. `SubTaskSelectionDialogContentProvider` relies
 * on that type when it casts `PickListPresenter`. The dialog has a fixed preferred size of
 * 480×550.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;

namespace TorriMex.Studio.Forms
{
    class SubTaskDialogPresenter : PickListWithDescription
    {
        public SubTaskDialogPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId)
            : base(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId, null)
        {
        }

        protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, TorriMex.Studio.Program.Task task)
        {
            // The `task` argument is not used; the subtask list is built from the columns, editing
            // flag, initial match and help id only.
            return new SubTaskPickListPresenter(columnBuilder, allowEditing, initialSelectionMatch, helpWindowId);
        }

        public override System.Windows.Size PreferredSize
        {
            get
            {
                return new System.Windows.Size(480, 550);
            }
        }
    }
}
