/*
 * Models one foreign key of a data source table for the studio UI, and converts it to and from the
 * FOR_KEY_ITEM struct of the native bridge. It holds two element references. referencedDbh points
 * at the target table, and foreignKeyElementReference points at a key inside that table; the two
 * are chained by setting the key reference's Parent to the table's key. Changing the table resets
 * the key choice and raises change notifications. Name lookups resolve through the referenced
 * definition's DataSourceDBH each time they are read. Segment, index and accessibility queries go
 * through the owning Dbh, so Dbh must be set before they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.DataSource
{
    public class ForeignKey : TableDataElementBase<FOR_KEY_ITEM>
    {
        /// <summary>
        /// Reference to the target table. Its ValueChangedEvent drives the key reset in
        /// referencedDbh_ValueChangedEvent.
        /// </summary>
        private ComponentElementReference referencedDbh = new ComponentElementReference(MagicObjects.File);
        private string referenedDbhName;
        private string name;
        /// <summary>
        /// Reference to the chosen key in the target table. Its ReferencedElementKey.Isn is the
        /// value ConvertToDllElement writes as referenced_key_isn.
        /// </summary>
        private ComponentElementReference foreignKeyElementReference = new ComponentElementReference(MagicObjects.Key);
        private string referencedKeyName;
        private bool createInDb;

        public override int Isn { get; set; }

        [PropertyUsedInHashCode]
        public ComponentElementReference ReferencedDbh
        {
            get
            {
                return referencedDbh;
            }
        }

        /// <summary>
        /// Recomputed on every read: it follows the reference to its DataSourceDefinition, takes
        /// that definition's Dbh and returns its element name. It returns an empty string when the
        /// reference is null or unresolved. The result is also stored in referenedDbhName.
        /// </summary>
        public string ReferencedDbhName
        {
            get
            {
                DataSourceDBH dataSourceDBH = null;

                if (referencedDbh != null &&
                    referencedDbh.HasReferencedElement == true)
                {
                    dataSourceDBH = (DataSourceDBH)((DataSourceDefinition)referencedDbh.ReferencedElement).Dbh;
                }

                if (dataSourceDBH != null)
                {
                    referenedDbhName = dataSourceDBH.Element.Name;
                }
                else 
                {
                    referenedDbhName = String.Empty;
                }

                return referenedDbhName;
            }
           
        }

        public int ReferencedKeyIsn { get; set; }
        public override int HeaderIsn { get; set; }

        [PropertyUsedInHashCode]
        public string Name
        {
            get { return name; }
            
            set
            {
                if (!Equals(name, value))
                {
                    name = value;
                    OnPropertyChanged("Name", name);
                }
                
            }
        }

        public ComponentElementReference ForeignKeyElementReference
        {
            get { return foreignKeyElementReference; }
            set { foreignKeyElementReference = value; }
        }

        /// <summary>
        /// True once the table reference carries a non-empty key, even if that key does not yet
        /// resolve to an element.
        /// </summary>
        public bool DBHDefined
        {
            get { return !ReferencedDbh.IsKeyEmpty; }
        }

        /// <summary>
        /// Resolves the key name through the referenced table's key collection. Gives an empty
        /// string when that table does not resolve, the key Isn held by ForeignKeyElementReference is
        /// zero or negative, or that key is not found in the table.
        /// </summary>
        public string ReferencedKeyName
        {
            get 
            {
                DataSourceDBH dataSourceDBH = null;

                if (referencedDbh != null && 
                    referencedDbh.HasReferencedElement == true)
                {
                    dataSourceDBH = (DataSourceDBH)((DataSourceDefinition)referencedDbh.ReferencedElement).Dbh;
                }

                // Read before the table check, so foreignKeyElementReference and its
                // ReferencedElementKey must be non-null even when no table is set.
                int keyIsn = foreignKeyElementReference.ReferencedElementKey.Isn;
                if (dataSourceDBH != null && keyIsn > 0)
                {
                    Key key = (Key)dataSourceDBH.KeyCollection.Items.GetItemByKey(keyIsn);
                    referencedKeyName = key != null ? key.Name : "";
                }
                else
                {
                    referencedKeyName = "";
                }

                return referencedKeyName;
            }
        }

        [PropertyUsedInHashCode]
        public bool CreateInDb 
        {
            get { return createInDb; }
            set
            {
                if (createInDb != value)
                {
                    createInDb = value;
                    OnPropertyChanged("CreateInDb", value);
                }
            }
        }

        public DataSourceDBH Dbh { get; set; }

        /// <summary>
        /// Only SQL tables allow CreateInDb. This throws if Dbh is null.
        /// </summary>
        public bool CreateInDbIsAccessible
        {
            get { return Dbh.FmInfo.IsSQLTable; }
        }

        public int ForeignKeyIndex
        {
            get { return Dbh.ForKeyCollection.Isn2Idx(Isn); }
        }

        /// <summary>
        /// Deferred LINQ filter over the table's foreign key segments whose HeaderIsn equals this
        /// key's Isn. Each enumeration, including the one in SegmentCount, rescans the collection.
        /// </summary>
        public IEnumerable<ITableElement> ForeignKeySegments
        {
            get
            {
                return Dbh.ForKeySegCollection.Items.Where(x => x.HeaderIsn == Isn);
            }
        }

        public int SegmentCount
        {
            get { return ForeignKeySegments.Count(); }
        }

        /// <summary>
        /// Subscribes to both references so that edits to either one surface as property changes on
        /// this object.
        /// </summary>
        public ForeignKey(DataSourceDBH dbh)
        {
            Dbh = dbh;
            referencedDbh.ValueChangedEvent += referencedDbh_ValueChangedEvent;
            foreignKeyElementReference.ValueChangedEvent += foreignKeyElementReference_ValueChangedEvent;
        }

        private void foreignKeyElementReference_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            OnPropertyChanged("ForeignKeyElementReference", e.NewValue);
        }

        /// <summary>
        /// A new table invalidates the key choice. DisplayIndex goes to 0 and the key's Parent is
        /// re-pointed to the new table's ComplexIsn, so later lookups of the key Isn resolve within
        /// that table. e.NewValue must be a ComplexIsn or the cast throws.
        /// </summary>
        private void referencedDbh_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            
            ForeignKeyElementReference.DisplayIndex = 0;
            ForeignKeyElementReference.ReferencedElementKey.Parent = (ComplexIsn)e.NewValue;
            OnPropertyChanged("ForeignKeyElementReference", ForeignKeyElementReference.ReferencedElementKey);
            OnPropertyChanged("ReferencedDbhName");
            OnPropertyChanged("ReferencedDbh");
            OnPropertyChanged("DBHDefined");
            
        }

        public override ModelType PropertyListModel { get { return ModelType.DatasourceForeignkey; } }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                return new DatasourceForeignKeyPropertyFactory(this);
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new DatasourceForeignKeyPropertiesViewModel(this);
        }

        public override string PropertyListTitle
        {
            get { return String.Format("{0} {1}", Resources.ForeignkeyPropertiesListTitle_s, Name); }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new DataSourceForeignKeyValidationRulesSet(this);
        }

        /// <summary>
        /// Assigns the name and createInDb backing fields directly, so loading raises no Name or
        /// CreateInDb notifications.
        /// </summary>
        protected override void ConvertFromDllElement(FOR_KEY_ITEM dllElement)
        {
            Isn = dllElement.isn;
            referencedDbh.ConvertFromDllElement(dllElement.referenced_dbh);
            // Set to File after conversion so the table reference keeps that type whatever the
            // struct carried.
            referencedDbh.ReferencedElementKey.MagicType = MagicObjects.File;
            ReferencedKeyIsn = dllElement.referenced_key_isn;
            foreignKeyElementReference.ReferencedElementKey.Isn = dllElement.referenced_key_isn;
            // Links the key reference to the table's key so that the key Isn is scoped to the
            // referenced table.
            foreignKeyElementReference.ReferencedElementKey.Parent = referencedDbh.ReferencedElementKey;
            RegisterValueSetterCallback(x => ((ForeignKey)x).ForeignKeyElementReference);
            name = dllElement.Name;
            createInDb = dllElement.CreateInDb;
        }

        protected override void ConvertToDllElement(FOR_KEY_ITEM dllElement)
        {
            dllElement.isn = Isn;
            // Passed by ref so the reference writes straight into the nested referenced_dbh
            // member.
            referencedDbh.ConvertToDllElement(ref dllElement.referenced_dbh);
            // Taken from the key reference rather than from ReferencedKeyIsn, so a key picked
            // through the reference is the one that gets saved.
            dllElement.referenced_key_isn = foreignKeyElementReference.ReferencedElementKey.Isn;
            dllElement.Name = Name;
            dllElement.CreateInDb = CreateInDb;
        }
    }
}
