/*
 * Manages a task's expression table on top of TaskMultipleElementManager. It listens weakly to the
 * task's expression collection and tells every expression about each change. When an edit begins
 * and when it is committed, a short "@n" entry is replaced with the text of the n-th expression.
 * Commits go to the native layer, the line is reread, and the result code becomes the expression's
 * error. The checker adds one error node per unused expression reported by the native side.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Expressions
{
    public class ExpressionsManager : TaskMultipleElementManager, IWeakEventListener
    {
        /// <summary>
        /// Must not be used. Expressions have no descriptions.
        /// </summary>
        protected override NavigationHintBase NavigationHint { get { throw new NotSupportedException(); } }
        /// <summary>
        /// One-shot flag: when it is set, the next EndEdit skips the base implementation and then
        /// clears the flag.
        /// </summary>
        public bool SwitchingToWideMode { get; set; }

        public ExpressionsManager(Task task)
            : base(task, DllObjectType.Expression)
        {
            dataElementCollection = task.ExpressionsCollection;
            // CollectionChangedEventManager holds the listener weakly, so the collection does not
            // keep this manager alive; events arrive through ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(dataElementCollection, this);
        }

        private void dataElementCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every expression in the collection is notified on every collection change, whatever
            // kind of change it was.
            foreach (Expression expression in dataElementCollection)
            {
                expression.ExpressionCollectionChanged();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "CreateLine isn't even called with o equal to null")]
        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            ITableElement prevItem = null;

            // The first new row (any new row except insert after item) goes before the current item
            if (insertLocation == InsertLocation.BeforeCurrentItem)
            {
                // Example: if the current item is at display index 3, prevItem is the item at
                // index 2, so the new line lands before the current one. When o is null or not in
                // the collection, prevItem stays null.
                int currentItemDisplayIndex = (o == null ? -1 : dataElementCollection.DisplayIdxByItem(o)); // not interested in new items etc.
                if (currentItemDisplayIndex >= 0)
                {
                    prevItem = dataElementCollection.ByDisplayIndex(currentItemDisplayIndex - 1);
                }
            }
            else // insertLocation is AfterCurrentItem
            {
                prevItem = o;
            }

            return CreateLine(prevItem, 0);
        }

        public override void BeginEdit(object currentEdit)
        {
            base.BeginEdit(currentEdit);

            var expression = currentEdit as Expression;

            if (expression != null)
            {
                // replace @xxxx with the actual expression search (E.g.  @0003)
                string shortFormat = ReplaceExpressionReferenceString(expression.ShortFormat);
                // The expression is written back and its error cleared only when substitution
                // actually changed the text.
                if (!shortFormat.Equals(expression.ShortFormat))
                {
                    expression.ShortFormat = shortFormat;
                    expression.ClearErrorMessage();
                }
            }
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            // Deleting, editing and inserting before all require just a current item.
            return currentItem != null;
        }

        internal override bool CanEditItem(ITableElement currentItem)
        {
            return currentItem != null;
        }

        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            return currentItem != null;
        }

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            // There is no per-field check here; errors come from the native result code in
            // CommitChanges.
            errorMessage = "";
            return true;
        }

        internal override Type ElementType
        {
            get { return typeof(Expression); }
        }

        public override int Handle
        {
            get { return dataElementCollection.Handle; }
        }

        public override void CommitChanges(object currentEdit)
        {
            var expression = currentEdit as Expression;

            if (expression != null)
            {
                // replace @xxxx with the actual expression search (E.g.  @0003)
                expression.ShortFormat = ReplaceExpressionReferenceString(expression.ShortFormat);
            }
            // Order matters: substitute first, send to the native side, reread the line by Isn so
            // the object reflects the stored state, then attach the error derived from the update
            // result.
            StudioDllWrapper.MESSAGE_CODE result = UpdateElement(Handle, (IDataElement)currentEdit);

            dataElementCollection.GetDataLine(((Expression)currentEdit).Isn, (IDataElement)currentEdit);
            ((Expression)currentEdit).UpdateErrorMessage(result);
        }

        public override void EndEdit(object currentEdit)
        { 
            if (!SwitchingToWideMode)
            {
                base.EndEdit(currentEdit);
            }
            SwitchingToWideMode = false;  
        }

        public string ReplaceExpressionReferenceString(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                if (str[0] == '@')
                {
                    int num = 0;
                    string searchStr = str;
                    // Up to four characters after '@' are parsed as a 1-based position. Example:
                    // "@0003" with at least three items yields Items[2].ShortFormat. "@", "@0",
                    // "@ab" or a number above Items.Count leave the string unchanged.
                    if (Int32.TryParse(searchStr.Substring(1, Math.Min(searchStr.Length - 1, 4)), out num) && num > 0 && num <= Items.Count)
                    {
                        str = ((Expression)Items[num - 1]).ShortFormat;
                    }
                }
            }
            return str;        
        }

        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, System.Collections.Generic.List<NavigationHintBase> navigationHints)
        {
            System.Collections.Generic.List<NavigationHintBase> hints = new System.Collections.Generic.List<NavigationHintBase>(navigationHints);

            IntPtr dataPtr;
            // The native side returns the count and a CoTaskMem int array, which is copied into
            // managed memory and then released.
            int unusedCount = StudioDllWrapper.Instance.Validation.GetUnusedExpressionIndices(Handle, out dataPtr);
            if (unusedCount > 0)
            {
                int[] indices = new int[unusedCount];
                Utils.MarshalObject.IntPtrToArray(dataPtr, indices);
                Marshal.FreeCoTaskMem(dataPtr);

                // One error node is added per unused expression, and all of them share the same
                // copied hint list.
                for (int i = indices.Length; i > 0; i--)
                {
                    ValidationError error = new ValidationError(StudioDllWrapper.MESSAGE_CODE.ExptabErrUnusedExp, null);
                    error.NavigationHints = hints;
                    currentResultsNode.Children.Add(new CheckerErrorNode(error));
                }
            }
        }

        /// <summary>
        /// Every kind of line manipulation and multi-selection is allowed for expressions.
        /// </summary>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            return true;
        }
        public override bool SupportMultiSelection()
        {
            return true;
        }

        #region IWeakEventListener Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The framework should ensure that e is not null")]
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only collection-change events are handled; returning false reports any other
            // manager's event as unhandled under the IWeakEventListener contract.
            if (managerType == typeof(CollectionChangedEventManager))
            {
                dataElementCollection_CollectionChanged(sender, e as NotifyCollectionChangedEventArgs);
                return true;
            }
            return false;
        }

        #endregion
    }
}
