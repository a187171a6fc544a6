/*
 * Exposes a read-only flag on a builder for check box multi-selection.
 */
namespace TorriMex.Studio.Builders {
	interface IAllowCheckBoxMultiSelectionBuilder {
		bool AllowCheckBoxMultiSelection { get; }
	}
}
