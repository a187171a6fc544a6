/*
 * Adapts the pick list with description to user events. The factory hook always returns a
 * PickListUserEventsPresenter for the task and ignores its other arguments. The constructor
 * switches that pick list to manual edit mode.
 */
using System;
using System.Data.Common;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.UserEvents
{
	class UserEventDialogPresenter : Studio.Forms.Dialog.PickListWithDescription.PickListWithDescription
	{
		public UserEventDialogPresenter(Task task)
			: base(task)
		{
			this.PickListPresenter.SetEditMode(TorriMex.Common.Controls.DataGridEditMode.Manual);
		}

		protected override MultipleElementsManagerPresenterBase CreatePicklistPresenter(IColumnBuilder columnBuilder, bool allowEditing, Predicate<object> initialSelectionMatch, HelpWindowId helpWindowId, Task task)
		{
			return new PickListUserEventsPresenter(task, true);
		}
	}
}
