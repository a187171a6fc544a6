/*
 * Capability queries an editing view can make: filter, group, sort, add, cancel, remove and edit
 * permissions, plus per-line checks for deleting, inserting header or plain lines, and running the
 * checker.
 */
using System;

namespace TorriMex.Studio.DataElement {
	public interface ICompositeEditingStrategy {
		bool CanFilter { get;}
		bool CanGroup { get;}
		bool CanSort { get;}
		bool CanAddNew { get ;}
		bool CanCancelEdit { get; }
		bool CanRemove { get; }
		bool CanEditItem(Object item);
		bool CanEditable { get; }
		bool CanDeleteCurrentLine();
		bool CanCreateHeaderLineAfterCurrentLine();
		bool CanCreateLineAfterCurrentLine();
		bool CanCreateHeaderLineBeforeCurrentLine();
		bool CanCreateLineBeforeCurrentLine();
		bool CanExecuteChecker();
	}
}
