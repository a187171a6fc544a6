/*
 * Contract for a view model over a list of table lines and their header lines. It combines
 * indexed, hierarchical and editable collection views with group navigation and document save and
 * reload. The Can... queries pair with the create, delete and checker calls, and lines and headers
 * are created relative to the current item through InsertLocation. For line manipulation, the
 * check methods take ref arguments, so they can rewrite the caller's range, current item and
 * header Isn before LineManipulation runs.
 */
namespace TorriMex.Studio.DataElement
{
    using System;
    using System.Collections;
	using System.Collections.Generic;
    using System.ComponentModel;
    using TorriMex.Studio.Forms;
    using TorriMex.Studio.Navigation;
    using TorriMex.Studio.Validation;
    using TorriMex.Studio.Validation.CheckerResults;
    using com.torrimex.util;
    using Program = Studio.Program.Program;
    using TorriMex.Studio.LineManipulation;
    using TorriMex.Common.Controls.DataGrid.DataGridValidation;
    using TorriMex.Common.ViewModel;

    public interface IMultipleElementManagerViewModel : IIndexedCollectionView, IHierarchyView, IEditableCollectionView, IGroupsNavigator, IPersistDocData
    {
        /// <summary>
        /// BeforeChange and AfterChange bracket a collection change with CollectionChangeEventArgs,
        /// whose Action and Element describe it; DataChanged carries no details.
        /// </summary>
        event EventHandler<CollectionChangeEventArgs> BeforeChange;
		event EventHandler<CollectionChangeEventArgs> AfterChange;
		event EventHandler DataChanged;

        DataElementCollection DataElementCollection { get; }

        /// <summary>
        /// Settable, unlike DataElementCollection, so the manager behind the view can be replaced.
        /// </summary>
        MultipleElementManager MultipleElementManager { get; set; }

        Type DataElementViewModelType { get; }

        bool CanEditItem(object item);

        ValidationResultPresenter ValidateFieldData(object item, string fieldName, object newValue);

        object CreateHeader(InsertLocation insertLocation);

        void ExecuteChecker(ICheckerResultNode currentResultsNode, IList selectedItems, List<NavigationHintBase> navigationPath);

        /// <summary>
        /// operationArgs is optional and defaults to null; the result is typed as the created line.
        /// </summary>
        ITableElement CreateLine(InsertLocation insertLocation, object operationArgs = null);

        void ChangeItemProperty(string property, object newValue, object oldValue);

        void DeleteLineRange(List<ITableElement> itemsToBeDelete);
       
        void DeleteLineAt(int lineIndex);

        void DeleteLine(object operationArgs);

        ITableElement CurrentTableElement { get; }

        List<ITableElement> NonGroupItems { get; }

        IList ItemsFromCurrent();

        bool CanDeleteCurrentLine();

        bool CanCreateHeaderLineAfterCurrentLine();

        bool CanCreateLineAfterCurrentLine();

        bool CanCreateHeaderLineBeforeCurrentLine();

        bool CanCreateLineBeforeCurrentLine();

        bool CanExecuteChecker();

        String Format { get; }

        bool SupportLineManipulation(LineManipulationType lineManipulationType);

        bool SupportMultiSelection();

        bool SupportJumpToRow();

        int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription);

        bool CanDoLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem);

        /// <summary>
        /// currentItem is passed by ref, so the check can hand back a different current item along
        /// with its ValidationResult.
        /// </summary>
        ValidationResult CheckLineManipulationData(LineManipulationType lineManipulationType,
                                                ref ITableElement currentItem, ElementReferenceBase from, ElementReferenceBase to, int collectionCount);

        ITableElement CalcCurrentItemAfterLineManipulation(LineManipulationType lineManipulationType, ITableElement destinationItem, IList currentRangeItem);

        /// <summary>
        /// fromIndex, toIndex, CurrentItem and newHeaderIsn are all ref, so after the call the
        /// caller's variables hold whatever range and header the method wrote back.
        /// </summary>
        ValidationResult OrderAndCheckRange(ref int fromIndex, ref int toIndex, ref ITableElement CurrentItem, LineManipulationType lineManipulationType, ref int newHeaderIsn, int collectionCount);

        ElementReferenceBase GetElementReference(ITableElement item);
        
        object FindItemByDisplayIndex(int displayIndex);

        ITableElement InitializeSelectedItem();
    }
}
