/*
 * Lets the user choose which task variables appear as dataview control fields, and in what order.
 * The choice is stored as a comma-separated list of 1-based item indices. The constructor turns
 * that string into a Column number on each DisplayedVariableItemColumn. Edits renumber the chosen
 * items so their columns stay 1..n without gaps, and CalculatePropertyString and CalculateCount
 * read the result back out. A Column of 0 means the item is not selected, and the casts throughout
 * assume each item was made by CreateDisplayedVariableItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor
{
    internal class DataviewControlFieldsManager : VariablesManager
    {
        public DataviewControlFieldsManager(Task task, string values)
            : base(task, x => ((ITaskElement)x).Task == task)
        {
            if (!string.IsNullOrEmpty(values))
            {
                // A number's position in the list becomes the column and its value is the item's
                // 1-based index, so "3,1" gives Items[2] column 1 and Items[0] column 2, while
                // items not named keep column 0.
                string[] temp = values.Split(',');

                for (int i = 0; i < temp.Length; i++)
                {
                    int idx = int.Parse(temp[i]);
                    ((DisplayedVariableItemColumn)this.Items[idx - 1]).Column = i + 1;
                }
            }
        }

        protected override DisplayedVariableItem CreateDisplayedVariableItem(DataViewVariableOperation dataViewVarOp)
        {
            return new DisplayedVariableItemColumn(dataViewVarOp.Variable);
        }

        protected override void FillLogicVariablesCollection(Task task)
        {
            //nothing to do here
        }

        /// <summary>
        /// Only column items whose attribute is not a blob can be edited.
        /// </summary>
        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            DisplayedVariableItemColumn variableItem = CurrentItem as DisplayedVariableItemColumn;
            return variableItem != null && !variableItem.Attribute.IsTypeOfBlob();
        }

        public override void EndEdit(object currentEdit)
        {
            // Columns are renumbered only when the edit changed something, and before the base
            // class finishes the edit.
            if (HasBeenModified(currentEdit))
            {
                Recalculate(currentEdit as DisplayedVariableItemColumn);
            }
            base.EndEdit(currentEdit);
        }

        private void Recalculate(DisplayedVariableItemColumn currentEdit)
        {
            // Negative input is treated as 0, which deselects the item.
            if (currentEdit.Column < 0)
            {
                currentEdit.Column = 0;
            }
            // OrderBy is stable, so on a tie the item earlier in Items comes first. Example: A=1,
            // B=2, C=3 with A set to 3 sorts as B(2), A(3), C(3). A sits at index 1 rather than 2,
            // so it moves to min(2,2)=2, giving B, C, A, renumbered 1, 2, 3.
            List<ITableElement> fieldsWithColumNum = Items.Where(item => ((DisplayedVariableItemColumn)item).Column != 0).OrderBy(item => ((DisplayedVariableItemColumn)item).Column).ToList();
            if (fieldsWithColumNum.Count != 1)
            {
                int currentIdx = fieldsWithColumNum.IndexOf(currentEdit);
                // A deselected item is absent from the list, so IndexOf gives -1 and -1+1 equals
                // its Column of 0, which skips the move. A column beyond the count, such as 10
                // among 3 items, is clamped to the last slot.
                if ((currentIdx + 1) != currentEdit.Column)
                {
                    int newIdx = Math.Min(currentEdit.Column - 1, fieldsWithColumNum.Count - 1);
                    fieldsWithColumNum.RemoveAt(currentIdx);
                    fieldsWithColumNum.Insert(newIdx, currentEdit);
                }
            }

            // Renumbering closes any gaps, so the columns end as 1..n in list order.
            for (int i = 0; i < fieldsWithColumNum.Count; i++)
            {
                ((DisplayedVariableItemColumn)fieldsWithColumNum[i]).Column = i + 1;
            }
        }

        internal string CalculatePropertyString()
        {
            StringBuilder result = new StringBuilder();
            foreach (DisplayedVariableItemColumn item in Items.Where(it => ((DisplayedVariableItemColumn)it).Column != 0).OrderBy(it => ((DisplayedVariableItemColumn)it).Column).ToList())
            {
                // Writes each selected item's 1-based position in Items, in column order, which is
                // the inverse of the constructor's parsing.
                result.Append((Items.IndexOf(item) + 1) + ",");
            }

            if (result.Length > 0)
            {
                result.Remove(result.Length - 1, 1);
            }

            return result.ToString();
        }

        internal int CalculateCount()
        {
            return Items.Where(it => ((DisplayedVariableItemColumn)it).Column != 0).OrderBy(it => ((DisplayedVariableItemColumn)it).Column).Count();
        }
    }

    internal class DisplayedVariableItemColumn : DisplayedVariableItem, INotifyPropertyChanged
    {
        private int column;

        [PropertyUsedInHashCode]
        public int Column
        {
            get { return column; }
            set
            {
                column = value;
                OnPropertyChanged("Column");
            }
        }

        public DisplayedVariableItemColumn(TaskItem.VariableOperationCommon variableOperation)
            : base(variableOperation)
        {
        }
    }
}
