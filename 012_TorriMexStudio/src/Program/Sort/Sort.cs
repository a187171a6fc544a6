/*
 * Represents one sort entry of a task as a segment row: a variable reference, its description, a
 * size and an order. It is marshaled through SORT_ITEM by extending the base segment conversion.
 * Choosing a variable sets Size from the defining field's PropList length, resets the order to
 * ascending and raises a change notification. Size and order can be edited only when the variable
 * is defined in the current task, and size is shown only for ALPHA or UNICODE variables.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Sort;
using System;

namespace TorriMex.Studio.Program.Sort
{
    public class Sort : Seg, ITaskElement
    {
        private Task task;

        public Sort(Task task)
        {
            this.task = task;
            // SortVariable has a private setter and is assigned only here, so this handler stays
            // attached for the object's lifetime.
            SortVariable = task.CreateVariableReference();
            SortVariable.ValueChangedEvent += FieldMgVarValueChanged;
        }

        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "Literal_s", LayoutWeight = 0, MaxLength = 3)]
        [PropertyUsedInHashCode]
        public MgVar SortVariable { get; private set; }


        private void FieldMgVarValueChanged(object oldValue, object newValue)
        {
            if (!SortVariable.IsKeyEmpty)
            {
                // Size follows the defining field's PropList length; a Length of 10 gives Size 10.
                // Clearing the variable keeps the previous Size.
                var fld = SortVariable.DefiningFld();
                Size = (short)fld.PropList.Length;
            }

            // Any change of variable, clearing included, resets the order to ascending.
            SegOrder = com.torrimex.util.DbhSegmentDirection.SEG_ORDER_ASCENDING;
            OnPropertyChanged("");
        }

        [ColumnProperties(DisplayIndex = 2, HeaderResourceKey = "Field_s", MaxLength = 30, ControlType = ControlTypes.TextBlock)]
        public string Description
        {
            get { return SortVariable.Description; }
        }


        /// <summary>
        /// Hides the base Size and stores its value in the inherited len field, raising "Size" only
        /// on a real change. Its cell is shown only while IsSizeVisible is true.
        /// </summary>
        [ColumnProperties(DisplayIndex = 3, HeaderResourceKey = "Size_s", MaxLength = 5, CellVisibilityProperty = "Data.IsSizeVisible")]
        [PropertyUsedInHashCode]
        public new short Size
        {
            get
            {
                return len;
            }

            set
            {
                if (len != value)
                {
                    len = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        public bool IsSizeVisible
        {
            get
            {
                bool isSortedByAlphaOrUnicode = false;

                // A variable defined outside this task never shows a size, even when it is alpha.
                if (SortVariable.IsDefinedInCurrentTask())
                {
                    if (SortVariable.Attr == com.torrimex.util.StorageAttributeType.ALPHA
                        || SortVariable.Attr == com.torrimex.util.StorageAttributeType.UNICODE)
                    {
                        isSortedByAlphaOrUnicode = true;
                    }
                }
                return isSortedByAlphaOrUnicode;
            }
        }

        /// <summary>
        /// Wraps the inherited Order with change notification. SortPresenter locks this column
        /// through IsSegOrderReadOnly.
        /// </summary>
        [ColumnProperties(DisplayIndex = 4, HeaderResourceKey = "Order_s", ControlType = ControlTypes.ComboBox)]
        [PropertyUsedInHashCode]
        public new com.torrimex.util.DbhSegmentDirection SegOrder
        {
            get
            {
                return Order;
            }

            set
            {
                if (Order != value)
                {
                    Order = value;
                    OnPropertyChanged("SegOrder");
                }
            }
        }

        public bool IsSegOrderReadOnly
        {
            get
            {
                bool readOnly = true;
                if (SortVariable.IsDefinedInCurrentTask())
                {
                    readOnly = false;
                }
                return readOnly;
            }
        }

        public Task Task
        {
            get { return task; }
        }

        protected override void ConvertFromDllElement(Bridge.StudioDllWrapper.SEG_ITEM dllElement)
        {
            // Base segment fields are converted first. The cast relies on the item being a
            // SORT_ITEM, the type UmMarshaledElementType declares.
            base.ConvertFromDllElement(dllElement);
            SORT_ITEM dllElem = (SORT_ITEM)dllElement;
            SortVariable.ConvertFromDllElement(dllElem.field);
        }

        protected override void ConvertToDllElement(Bridge.StudioDllWrapper.SEG_ITEM dllElement)
        {
            base.ConvertToDllElement(dllElement);
            SORT_ITEM dllElem = (SORT_ITEM)dllElement;
            // The variable writes into the field member of the same item object, after the base
            // fields are filled.
            SortVariable.ConvertToDllElement(ref dllElem.field);
        }

        public override Type UmMarshaledElementType
        {
            get { return typeof(SORT_ITEM); }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new SortValidationRulesSet(this);
        }
    }
}
