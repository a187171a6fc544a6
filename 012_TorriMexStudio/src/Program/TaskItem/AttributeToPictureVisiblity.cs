using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using com.torrimex.util;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.LineManipulation;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.TaskItem
{
    /// <summary>
    /// Shows the picture column only for the listed storage types; any other value, including
    /// NULL_TYPE and the numeric, logical and .NET types, gives Hidden so the cell keeps its layout
    /// space.
    /// </summary>
    public class AttributeToPictureVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast assumes the bound value is always a boxed StorageAttributeType; a null or
            // another type throws here.
            var val = (StorageAttributeType)value;
            switch (val)
            {
                case StorageAttributeType.ALPHA:
                case StorageAttributeType.BLOB:
                case StorageAttributeType.DATE:
                case StorageAttributeType.MEMO:
                case StorageAttributeType.TIME:
                case StorageAttributeType.UNICODE:
                    return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// One-way converter: the binding must never write back, or this throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class LineTypeToFontWeight : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any header type is bold, whatever its value; operation lines and null get regular
            // weight.
            return value is DataViewHeaderType ? FontWeights.Bold : FontWeights.Regular;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// The expander appears only for header kinds that own child lines; every other header and
    /// every non-header value stays Hidden.
    /// </summary>
    public class LineTypeToExpanderVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DataViewHeaderType)
            {
                var val = (DataViewHeaderType)value;
                switch (val)
                {
                    case DataViewHeaderType.CALL:
                    case DataViewHeaderType.INPUT:
                    case DataViewHeaderType.LINK:
                    case DataViewHeaderType.OUTPUT:
                    case DataViewHeaderType.WHERE:
                        return Visibility.Visible;
                }
            }
            return Visibility.Hidden;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    public class DataViewLineTypeVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden only when the line is an INTERVAL operation or a REPEAT header and the second
            // binding is false. The cast needs values[1] to be a boxed bool, so an unset binding
            // value would throw.
            if (((values[0] is DataViewOperationType && (DataViewOperationType)values[0] == DataViewOperationType.INTERVAL ||
                 values[0] is DataViewHeaderType && (DataViewHeaderType)values[0] == DataViewHeaderType.REPEAT)) && ((bool)values[1] == false))
                return Visibility.Hidden;

            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
     /// <summary>
     /// Template class that handles the Multiple Line selection
     /// The template class does most of the work of multiple selection, and it is specialized in the inheritor classes.
     /// </summary>
     public abstract class TaskLineMultipleElementManager : TaskMultipleElementManager, IEnumerableHierarchy
    {
        /// <summary>
        /// Upper bound on flow lines, shared by the derived managers.
        /// </summary>
        protected const int MAX_FLWS = 10000;

        /// <remarks>
        ///  Constructor.
        /// </remarks>

        public TaskLineMultipleElementManager(Task task, DataElement.DllObjectType objectType)
            : base(task, objectType)
        {
        }
        /// <summary>
        /// Lets derived managers remember the most recent header line they handled.
        /// </summary>
        protected TaskLine LastHeaderTaskLine { get; set; }

        /// <summary>
        /// Create a new line in the collection of the manager
        /// </summary>
        /// <param name="insertLocation"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        internal override DataElement.ITableElement CreateLine(DataElement.InsertLocation insertLocation, DataElement.ITableElement o)
        {
            // Creates a plain operation line, never a header, and then clears any task caches that
            // depend on it.
            var newLine = CreateLineOrHeaderLine(insertLocation, o, false);
            InvalidateRelatedTaskCollections(newLine);

            return newLine;
        }

        /// <summary>
        /// Performs the line manipulation and refreshes the data
        /// </summary>
        /// <returns></returns>
        internal override int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
        {
            // The refresh runs after the manipulation so the grid shows the new order. The index
            // comes from DoLineManipulation before that refresh.
            var newLineIndex = DoLineManipulation(lineManipulationDataDescription);
            RefreshData(null, GetRefreshExtraData(null, "LineManipulation", null), true);

            return newLineIndex;
        }

        /// <summary>
        /// Returns whether a header can be inserted after the given item
        /// </summary>
        /// <param name="CurrentItem"></param>
        /// <returns></returns>
        internal override bool CanCreateHeaderLine(DataElement.ITableElement CurrentItem)
        {
            return true;
        }

        /// <summary>
        /// Create a new header in the collection of the manager
        /// </summary>
        /// <param name="insertLocation"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        internal override DataElement.ITableElement CreateGroupHeaderLine(DataElement.InsertLocation insertLocation, DataElement.ITableElement o)
        {
            return CreateLineOrHeaderLine(insertLocation, o, true);
        }

        /// <summary>
        /// Create a new header after the last item of the manager
        /// </summary>
        /// <returns></returns>
        public DataElement.ITableElement CreateGroupHeaderLine()
        {
            // With an empty collection the anchor is null, so the header becomes the first line of
            // the data view.
            var lastItem = Items.Count > 0 ? ((IEnumerable<DataElement.ITableElement>)Items).Last() : null;
            return CreateLineOrHeaderLine(DataElement.InsertLocation.AfterCurrentItem, lastItem, true);
        }

        /// <summary>
        /// Create a new header or simple line after the given item in the task this collection belongs to.
        /// </summary>
        /// <param name="insertLocation"></param>
        /// <param name="o">Line item after which the new line is created. If null, the new line will be the first line in the data view</param>
        /// <param name="CreateHeader">True of a header line is to be created</param>
        /// <returns>The created TaskLine</returns>
        internal DataElement.ITableElement CreateLineOrHeaderLine(DataElement.InsertLocation insertLocation, DataElement.ITableElement o, bool CreateHeader)
        {
            // A null anchor maps to ISN 0, meaning the top of the view; the second argument is 1
            // for a header and 0 for a plain line.
            var newItem = (TaskLine)dataElementCollection.CreateLine(o == null ? 0 : o.Isn, CreateHeader ? 1 : 0);
            // Only a line that was really created marks the task dirty. The refresh still runs
            // when creation fails, and a null is returned.
            if (newItem != null)
                IsDirty = true;
            RefreshData(o, GetRefreshExtraData(newItem, null, null), false);

            return newItem;
        }

        /// <summary>
        /// Returns whether a Line can be deleted in the current item (we cannot delete from an empty collection)
        /// </summary>
        /// <param name="currentItem"></param>
        /// <returns></returns>
        internal override bool CanDeleteLine(DataElement.ITableElement currentItem)
        {
            if (currentItem != null)
                return true;
            else
                return false;
        }

        #region Hierarchical Items Traversing Scheme
        /// <summary>
        /// create a traversing enumerator Property
        /// TaskLine traverse with child lines
        /// </summary>
        protected override void CreateHierarchyTraversingEnumerator()
        {
            // The traversal enumerator visits each line together with its child lines, not just
            // the flat list.
            hierarchyTraversingEnumerator = new TaskHierarchyEnumerator(this);
        }

        /// <summary>
        /// Export the task traversing enumerator to orher objects can use it
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            // A new enumerator on each call, so concurrent traversals never share state.
            return new TaskHierarchyEnumerator(this);
        }

        #endregion

        internal override Type ElementType
        {
            get { return typeof(TaskLine); }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotImplementedException();
        }

        #region Invalidating Task Collections

        /// <summary>
        /// Invalidates the task collections related with the given line element
        /// </summary>
        /// <param name="element">the line element</param>
        protected virtual void InvalidateRelatedTaskCollections(DataElement.ITableElement element)
        {
            TaskLine taskLine = (TaskLine)element;
            // Only select-field operations feed the expressions collection, so other lines leave
            // it cached. A non-TaskLine element throws at the cast before this check.
            if (taskLine != null && taskLine.Flw.IsOprSelectFld)
                Task.ExpressionsCollection.Invalidate();
        }

        #endregion

        /// <summary>
        /// Clears the virtual properties of the lines
        /// </summary>
        public void ClearVariableColumnOperationProperties()
        {
            var propListContainers = Items.OfType<IPropertyListContainer>().Select(p => p);
            foreach (IPropertyListContainer vec in propListContainers)
            {
                // Only column variables are cleared; virtual and parameter variables keep their
                // property lists.
                if (vec is DataView.Operation.DataViewVariableOperation && ((DataView.Operation.DataViewVariableOperation)vec).Variable.Vee.IsColumn == true)
                {
                    vec.ClearProperties(false);
                }
            }
        }

        /// <summary>
        /// Re-creates the items and refreshes the view
        /// </summary>
        protected void RefreshDataCollection()
        {
            // Handlers are detached before InitData rebuilds the items, so the old line objects no
            // longer receive events.
            foreach (TaskLine line in dataElementCollection.Items)
            {
                UnregisterLineEventHandlers(line);
                line.UnregisterEventHandlers();
            }

            dataElementCollection.InitData();
        }

        /// <summary>
        /// Validates the line manipulation data
        /// </summary>
        /// <param name="currentItem"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        internal override ValidationResult CheckLineManipulationData(com.torrimex.util.LineManipulationType lineManipulationType, ref DataElement.ITableElement currentItem, ElementReferenceBase from, ElementReferenceBase to, int totalItemsCount)
        {
            // The checks run cheapest first and stop at the first failure: base checks, range,
            // blocks, then the container range.
            var validationResult = base.CheckLineManipulationData(lineManipulationType, ref currentItem, from, to, totalItemsCount);
            if (!validationResult.IsValid)
                return validationResult;

            // DisplayIndex is 1-based, so 1 maps to Items[0]; base validation must already have
            // confirmed that index is in range.
            TaskLine fromLine = (TaskLine)dataElementCollection.Items[from.DisplayIndex - 1];

            bool isForHeader = LineManipulationForHeader(lineManipulationType, currentItem, from.DisplayIndex, to.DisplayIndex);
            if (isForHeader)
            {
                if (fromLine.Break.IsRecordMainLevel)
                {
                }
            }
            else
            {
                if (((TaskLine)currentItem).Break.IsRemarkLevel)
                {
                }
            }

            validationResult = ValidateRange(lineManipulationType, currentItem, from.DisplayIndex, to.DisplayIndex, isForHeader);
            if (!validationResult.IsValid)
                return validationResult;

            // Block checks apply only to operation lines; header manipulation skips them.
            if (!isForHeader)
            {
                int sourceBlock = 0;
                int targetBlock = 0;

                // block (similar to flow/ return statement flow) validation - will stop with critical error
                validationResult = CheckBlocksOk(lineManipulationType, currentItem, from.DisplayIndex, to.DisplayIndex, ref sourceBlock);
                if (!validationResult.IsValid)
                    return validationResult;
                // Unlike CheckBlocksOk, this only reports a target block count and never fails by
                // itself.
                CheckAroundBlock(lineManipulationType, currentItem, from.DisplayIndex, to.DisplayIndex, ref targetBlock);

                // forbid to move\copy a part of a block with an external block.(same as task validation)
                if (sourceBlock > 0 && targetBlock > 0)
                {
                    // "There is an inner task/flow that uses blocks that is in use inside and outside the range for moving/copying."
                    var message = new ValidationError(Studio.Bridge.StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationFlowErrorLinkNested);
                    validationResult.AddError(message);
                    return validationResult;
                }
            }

            validationResult = TaskContainerValidModfRange(lineManipulationType, currentItem, from.DisplayIndex, to.DisplayIndex, isForHeader);

            return validationResult;
        }

        private ValidationResult CheckBlocksOk(com.torrimex.util.LineManipulationType lineManipulationType, DataElement.ITableElement currentItem,
                                             int fromIndex, int toIndex, ref int sourceBlock)
        {
            var validationResult = new ValidationResult();
            // Types other than COPY, MOVE and OVERWRITE pass with an empty, valid result.
            switch (lineManipulationType)
            {
                case com.torrimex.util.LineManipulationType.COPY:
                case com.torrimex.util.LineManipulationType.MOVE:
                    return CheckBlocksOkForRepeatAndMove(currentItem, fromIndex, toIndex, ref sourceBlock);
                case com.torrimex.util.LineManipulationType.OVERWRITE:
                    return CheckBlocksOkForOvewrite(currentItem, fromIndex, toIndex);
            }
            return validationResult;
        }

        /// <summary>
        /// Empty base hooks that accept everything; derived managers override them with their own
        /// rules.
        /// </summary>
        internal virtual ValidationResult CheckBlocksOkForOvewrite(DataElement.ITableElement CurrentItem, int fromIndex, int toIndex)
        {
            return new ValidationResult();
        }

        internal virtual ValidationResult CheckBlocksOkForRepeatAndMove(DataElement.ITableElement CurrentItem, int fromIndex, int toIndex, ref int sourceBlock)
        {
            return new ValidationResult();
        }

        /// <summary>
        /// should the doManip be done on the header(true) or on the operations(false)
        /// </summary>
        internal virtual bool LineManipulationForHeader(com.torrimex.util.LineManipulationType lineManipulationType, DataElement.ITableElement currentItem, int fromIndex, int toIndex)
        {
            return false;
        }

        internal virtual ValidationResult TaskContainerValidModfRange(com.torrimex.util.LineManipulationType lineManipulationType, DataElement.ITableElement CurrentItem, int fromIndex, int toIndex, bool forHeader)
        {
            return new ValidationResult();
        }


        /// <summary>
        /// Validates the line manipulation range
        /// </summary>
        protected virtual ValidationResult ValidateRange(com.torrimex.util.LineManipulationType lineManipulationType, DataElement.ITableElement CurrentItem, int fromIndex, int toIndex, bool forHeader)
        {
            return new ValidationResult();
        }

        protected virtual void CheckAroundBlock(com.torrimex.util.LineManipulationType lineManipulationType, DataElement.ITableElement currentItem, int fromIndex, int toIndex, ref int targetBlock)
        {
            return;
        }


        /// <summary>
        /// Only each line's own handlers are removed; the manager's per-line handlers stay, unlike
        /// in RefreshDataCollection.
        /// </summary>
        public virtual void UnregisterAllLinesEventHandlers()
        {
            foreach (TaskLine line in Items)
                line.UnregisterEventHandlers();
        }


    }
}
