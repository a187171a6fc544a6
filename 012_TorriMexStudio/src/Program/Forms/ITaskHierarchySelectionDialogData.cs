/*
 * Describes what a task hierarchy selection dialog is given: a title, a column builder, a source
 * collection, a filter predicate for shown items, and functions that pick the selected item and
 * the initial selection.
 */
namespace TorriMex.Studio.Program.Forms
{
  public interface ITaskHierarchySelectionDialogData
  {
    TorriMex.Studio.Builders.ReadOnlyColumnBuilder PresenterColumnBuilder { get; }
    string DialogTitle { get; }
    TaskCompositeViewModelFactory.SourceCollectionDelegate SourceCollectionDelegate { get; }
    System.Predicate<object> IsItemShownDelegate { get; }
    object SelectedItem(TorriMex.Studio.DataElement.ITableElement tableElement, int relativeParentIndex);
    System.Predicate<TorriMex.Studio.DataElement.ITableElement> GetInitialSelectionPredicate(object searchItem, Task currentTask); 
  }
}
