/*
 * Describes one column pair of a foreign key. The local table's column is chosen through
 * FldReference; the matching column of the referenced table comes from a reference built over that
 * table's field collection. The referenced table is found by looking up the owning ForeignKey
 * through HeaderIsn. A segment therefore only resolves when its foreign key exists and points at a
 * resolved table. Conversion to and from SEG_ITEM carries the local field and the parent table
 * Isn.
 */
using System;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments;
using TorriMex.Studio.Validation;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;

namespace TorriMex.Studio.DataSource
{
    class ForeignKeySegmentColumns : Seg
    {
        public DataElementReference referencedTableFldReference;
        /// <summary>
        /// Starts true so the first read of ReferencedTableFldReference builds the reference.
        /// ConvertFromDllElement sets it again after each load.
        /// </summary>
        public bool referencedTableFldReferenceChanged = true;

        public ForeignKeySegmentColumns()
        {
            DbhReference = new ComponentElementReference(MagicObjects.File);
        }

        /// <summary>
        /// Chains to the parameterless constructor first so DbhReference exists. Only this
        /// constructor creates FldReference and wires its event.
        /// </summary>
        public ForeignKeySegmentColumns(DataSourceDBH dbh):this()
        {          
            Dbh = dbh;
            FldReference = new DataElementReference(Dbh.FldCollection);
            RegisterEventHandlers();
        }

        public DataSourceDBH Dbh { get; private set; }
        public ComponentElementReference DbhReference { get; private set; }

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 1, HeaderResourceKey = "CurrentTablesColumn_s",
                   ColumnFactoryType = typeof(ElementReferenceZoomableColumnFactory),
                   zoomType = ZoomType.SelectDataSourceColumns)]
        public DataElementReference FldReference { get; private set; }

        /// <summary>
        /// Walks Dbh.ForKeyCollection by HeaderIsn to the ForeignKey, then follows its table
        /// reference to the DataSourceDefinition and that definition's Dbh. Any unresolved link or
        /// wrong type throws.
        /// </summary>
        public DataSourceDBH ReferencedDbh
        {
            get { return (DataSourceDBH)((DataSourceDefinition)((ForeignKey)Dbh.ForKeyCollection.ByIsn(HeaderIsn)).ReferencedDbh.ReferencedElement).Dbh; }
        }
      
      
        [ColumnProperties(DisplayIndex = 2, HeaderResourceKey = "ReferenceTablesColumn_s",
                    ColumnFactoryType = typeof(ElementReferenceReadOnlyColumnFactory))]
        public DataElementReference ReferencedTableFldReference
        {
            get
            {
                // Cached: a new reference over the referenced table's fields is created only while
                // the flag is set, and is reused until the flag is set again.
                if (referencedTableFldReferenceChanged)
                {
                    referencedTableFldReference = new DataElementReference(ReferencedDbh.FldCollection);
                    referencedTableFldReferenceChanged = false;
                }
                return referencedTableFldReference;

            }
        }
      

        private void RegisterEventHandlers()
        {
            FldReference.ValueChangedEvent += new EventHandler<ValueChangedEventArgs>(FldReference_ValueChangedEvent);
        }

        private void FldReference_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            OnPropertyChanged("");
        }

        protected override void ConvertFromDllElement(SEG_ITEM dllElement)
        {
            base.ConvertFromDllElement(dllElement);
            FldReference.ReferencedElementKey = dllElement.fld_isn;
            DbhReference.ReferencedElementKey.Isn = dllElement.ParentDbhIsn;
            referencedTableFldReferenceChanged = true;
        }

        /// <summary>
        /// Only the local field and the parent table Isn are written. The referenced-table column
        /// is rebuilt from ReferencedDbh.
        /// </summary>
        protected override void ConvertToDllElement(SEG_ITEM dllElement)
        {
            base.ConvertToDllElement(dllElement);
            dllElement.fld_isn = FldReference.ReferencedElementKey;
            dllElement.ParentDbhIsn = DbhReference.ReferencedElementKey.Isn;
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new ForeignKeySegmentColumnsValidationRulesSet(this);
        }
    }
}
