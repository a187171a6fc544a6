/*
 * Represents one field range row: a field chosen from the control's source table plus a From and a
 * To expression. All three are kept as references and converted to and from the native
 * FLD_RANGE_ITEM structure. A change of the field reference raises a change of the derived
 * FieldName column, so the grid's name cell follows the field number.
 */
using System;
using TorriMex.Studio.Utils.ColumnFactories;
using System.Linq;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.FieldRange
{
    public class FldRange : TaskTableDataElementBase<FLD_RANGE_ITEM>
    {
        /// <summary>
        /// Cache for the FieldName getter; it is overwritten on each read and never set anywhere
        /// else.
        /// </summary>
        private String fieldName = String.Empty;


        public FldRange(ControlData Parent) : base(Parent.Task)
        {
            // Both expressions start as fresh references created by the task, so a new row has
            // From and To objects before any expression is picked.
            this.FromExpression = Parent.Task.CreateExpressionReference();
            this.ToExpression = Parent.Task.CreateExpressionReference();

            FieldNumber = new ComponentElementReference(MagicObjects.Field, Parent);
            // The field reference's key is parented on the source table read at construction,
            // which scopes the field number to that table's columns.
            FieldNumber.ReferencedElementKey.Parent =
                (ComplexIsn)Parent.PropertiesViewModel.GetPropertyValue(PropType.SourceTable);

            RegisterEventHandlers();
        }

        /// <summary>
        /// The Field Number (zoom)
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "Field_s",
            zoomType = ZoomType.SelectDataSourceColumns,
            IsVisible = true,
            MaxLength = 4,
            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
        [PropertyUsedInHashCode]
        public ComponentElementReference FieldNumber { get; private set; }

        /// <summary>
        /// Display-only column: a TextBlock showing the name of whatever field FieldNumber resolves
        /// to.
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "Name_s",
                          IsVisible = true,
                          ControlType = ControlTypes.TextBlock,
                          MaxLength = 30)]
        [PropertyUsedInHashCode]
        public String FieldName
        {
            get
            {
                // The referenced field is resolved on each read; when no field is chosen, or the
                // reference does not resolve, the name is empty.
                Fld field = (Fld)FieldNumber.ReferencedElement;
                if (field != null)
                {
                    this.fieldName = field.Name;
                }
                else
                {
                    this.fieldName = String.Empty;
                }
                return fieldName;
            }
        }

        /// <summary>
        /// The from exporession
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "From_s",
            zoomType = ZoomType.SelectExpression,
            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
        [PropertyUsedInHashCode]
        public DataElementReference FromExpression { get; private set; }

        /// <summary>
        /// the to expression
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "To_s",
            zoomType = ZoomType.SelectExpression,
            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory))]
        [PropertyUsedInHashCode]
        public DataElementReference ToExpression { get; private set; }

        public override int Isn { get; set; }
        public override int HeaderIsn { get; set; }

        protected override void ConvertFromDllElement(FLD_RANGE_ITEM dllElement)
        {
            // Copies the range ISN along with the field key and the two expression keys.
            this.Isn = dllElement.rngIsn;
            this.FieldNumber.ReferencedElementKey.ConvertFromDllElement(dllElement.fldNo);
            this.FromExpression.ReferencedElementKey = dllElement.fromExp;
            this.ToExpression.ReferencedElementKey = dllElement.toExp;
        }

        protected override void ConvertToDllElement(FLD_RANGE_ITEM dllElement)
        {
            // The field key writes itself into fldNo by reference, while the expression keys are
            // assigned directly.
            FieldNumber.ReferencedElementKey.ConvertToDllElement(ref dllElement.fldNo);
            dllElement.fromExp = FromExpression.ReferencedElementKey;
            dllElement.toExp = ToExpression.ReferencedElementKey;
        }

        private void RegisterEventHandlers()
        {
            this.FieldNumber.ValueChangedEvent += FieldNumber_ValueChangedEvent;
        }

        /// <summary>
        /// FieldName has no setter, so a change of the field reference is the only signal the grid
        /// gets to refresh the name cell.
        /// </summary>
        private void FieldNumber_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            this.OnPropertyChanged("FieldName");
        }
    }
}
