/*
 * Represents one segment of an index key as an editable grid row: the column it covers, its size
 * and its sort order. Size and SegOrder wrap the inherited len and Order, and report edits through
 * both PropertyChangeDelegate and OnPropertyChanged. The read-only flags decide which cells can be
 * edited, based on the chosen column and the table type. The owning key and the segment's position
 * come from the DataSourceDBH collections, looked up by HeaderIsn and Isn.
 */
using System;
using TorriMex.Common.Utils;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Validation;
using com.torrimex.util;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.DataSource
{
    class IndexSegColumns : Seg
    {
        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "Column_s",
                            ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory),
                            zoomType = ZoomType.SelectDataSourceColumns)]
        public DataElementReference FldReference { get; private set; }

        /// <summary>
        /// Holds the parent table Isn carried in SEG_ITEM.ParentDbhIsn.
        /// </summary>
        public ComponentElementReference ParentDbhReference { get; private set; }

        [ColumnProperties(DisplayIndex = 2, HeaderResourceKey = "Size_s")]
        [PropertyUsedInHashCode]
        public short Size
        {
            get { return len; }

            set
            {
                if (len != value)
                {
                    len = value;
                    // The property name is taken from a lambda, so it follows the Size property
                    // itself. Both the delegate and the regular notification receive the new
                    // value.
                    PropertyChangeDelegate(this, LambdaExpressionsUtils.GetPropertyName(x => ((IndexSegColumns)x).Size), value);
                    OnPropertyChanged(LambdaExpressionsUtils.GetPropertyName(x => ((IndexSegColumns)x).Size), value);

                }

            }
        }

        public bool IsSizeReadOnly
        {
            get
            {
                // Size is editable only when a column is picked, the source is not XML, and that
                // column has Alpha or Unicode storage. In every other case it stays read-only.
                bool isReadOnly = true;
                if (FldReference.HasReferencedElement && !Dbh.Element.IsXmlSource)
                {
                    // DisplayIndex is one-based here: a DisplayIndex of 3 reads Items[2].
                    Fld element = (Fld)Dbh.FldCollection.Items[FldReference.DisplayIndex - 1];

                    if (element.Attr == StorageAttributeType.Alpha ||
                        element.Attr == StorageAttributeType.Unicode)
                    {
                        isReadOnly = false;
                    }
                }
                return isReadOnly;
            }
        }

        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.ComboBox, HeaderResourceKey = "Order_s")]
        [PropertyUsedInHashCode]
        public DbhSegmentDirection SegOrder 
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
                    PropertyChangeDelegate(this, LambdaExpressionsUtils.GetPropertyName(x => ((IndexSegColumns)x).SegOrder), value);
                    OnPropertyChanged(LambdaExpressionsUtils.GetPropertyName(x => ((IndexSegColumns)x).SegOrder), value);
                }
            }
        }
        
        public bool IsSegOrderReadOnly
        {
            get
            {
                bool isReadOnly = true;
                // Order becomes editable as soon as a column is chosen.
                if (FldReference.HasReferencedElement)
                {
                    isReadOnly = false;
                }
                return isReadOnly;
            }
        }

        /// <summary>
        /// Typed as DBHBase, but Key and SegmentIndex cast it to DataSourceDBH, which the
        /// parameterized constructor supplies.
        /// </summary>
        public DBHBase Dbh { get; private set; }

        public Key Key
        {
            get { return (Key)((DataSourceDBH)Dbh).KeyCollection.ByIsn(HeaderIsn); }
        }

        public int SegmentIndex
        {
            get { return (((DataSourceDBH)Dbh).IndexSegCollection.Isn2Idx(Isn)); }
        }

        /// <summary>
        /// Leaves FldReference, ParentDbhReference and Dbh null. The DataSourceDBH constructor is
        /// needed before conversion or event handling.
        /// </summary>
        public IndexSegColumns()
        {
        
        }

        public IndexSegColumns(DataSourceDBH dbh)
            :this()
        {            
            Dbh = dbh;
            FldReference = new DataElementReference(Dbh.FldCollection);
            ParentDbhReference = new ComponentElementReference(MagicObjects.File);
            RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            FldReference.ValueChangedEvent += new EventHandler<ValueChangedEventArgs>(FldReference_ValueChangedEvent);
        }

        private void FldReference_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            // Raises the specific change with old and new values. It then raises a change with an
            // empty name, so dependents such as IsSizeReadOnly and IsSegOrderReadOnly are re-read.
            OnPropertyChanged(LambdaExpressionsUtils.GetPropertyName(x => ((IndexSegColumns)x).FldReference), e.NewValue, e.OldValue);
            OnPropertyChanged("");
        }
        
        protected override void ConvertFromDllElement(SEG_ITEM dllElement)
        {
            // The base runs first so the inherited segment fields are filled before the
            // references.
            base.ConvertFromDllElement(dllElement);
            FldReference.ReferencedElementKey = dllElement.fld_isn;
            ParentDbhReference.ReferencedElementKey.Isn = dllElement.ParentDbhIsn;
        }

        protected override void ConvertToDllElement(SEG_ITEM dllElement)
        {
            base.ConvertToDllElement(dllElement);
            dllElement.fld_isn = FldReference.ReferencedElementKey;
            dllElement.ParentDbhIsn = ParentDbhReference.ReferencedElementKey.Isn;
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new IndexSegColumnsValidationRulesSet(this);
        }
    }
}
