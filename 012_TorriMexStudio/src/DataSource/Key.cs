/*
 * Represents one index key of a data source table, with its flags and database options, and
 * converts it to and from the native KEY_ITEM struct. Setters raise change notifications only when
 * the value actually differs. ConvertFromDllElement writes the backing fields directly, so a load
 * raises none. Segment, position and clustering queries read the owning Dbh's collections and
 * select segments whose HeaderIsn equals this key's Isn, so Dbh must be set before any of them are
 * read. The enum properties travel through the struct as char codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Tables.DB.Keys.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys;
using TorriMex.Studio.Validation;
using com.torrimex.util;

namespace TorriMex.Studio.DataSource
{
    public class Key : TableDataElementBase<KEY_ITEM>
    {
        private string name;
        private bool isUnique;
        private bool isDuplicate;
        private bool isPrimaryKey;
        private DbhKeyRangeMode rangeMode;
        private DbhKeyDirection direction;
        private DbhKeyIndexType indexType;
        private bool isClustered;
        private bool hasHint;
        private string hintText;
        private string dbName;
        private string dbInfo;

        public override int Isn { get; set; }

        [PropertyUsedInHashCode]
        public string Name
        {
            get { return name; }

            set
            {
                if (!Equals(name, value))
                {
                    name = value;
                    // Equals on objects handles null on both sides, so setting null over an
                    // existing null raises nothing.
                    OnPropertyChanged("Name", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool IsUnique
        {
            get { return isUnique; }

            set
            {
                if (isUnique != value)
                {
                    isUnique = value;
                    OnPropertyChanged("IsUnique", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool IsDuplicate
        {
            get { return isDuplicate; }

            set
            {
                if (isDuplicate != value)
                {
                    isDuplicate = value;
                    OnPropertyChanged("IsDuplicate", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool IsPrimaryKey
        {
            get 
            {
                return isPrimaryKey;
            }

            set
            {
                if (isPrimaryKey != value)
                {
                    isPrimaryKey = value;
                    OnPropertyChanged("IsPrimaryKey", value);
                }
                 
            }
        }

        /// <summary>
        /// The primary key option is offered only for SQL tables that are not XML sources. This
        /// throws if Dbh is null.
        /// </summary>
        public bool IsPrimaryKeyVisible
        {
            get
            {
                if (Dbh.IsXMLSource || !Dbh.FmInfo.IsSQLTable)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Owning table; it supplies the key collection, the index segment collection and the file
        /// information used below.
        /// </summary>
        public DataSourceDBH Dbh { get; set; }

        [PropertyUsedInHashCode]
        public DbhKeyRangeMode RangeMode
        {
            get { return rangeMode; }
            set
            {
                if (rangeMode != value)
                {
                    rangeMode = value;
                    OnPropertyChanged("RangeMode", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public DbhKeyDirection Direction
        {
            get { return direction; }
            set
            {
                if (direction != value)
                {
                    direction = value;
                    OnPropertyChanged("Direction", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public DbhKeyIndexType IndexType
        {
            get { return indexType; }
            set
            {
                if (indexType != value)
                {
                    indexType = value;
                    OnPropertyChanged("IndexType", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool IsClustered
        {
            get { return isClustered; }
            set
            {
                if (isClustered != value)
                {
                    isClustered = value;
                    OnPropertyChanged("IsClustered", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public bool HasHint
        {
            get { return hasHint; }
            set
            {
                if (hasHint != value)
                {
                    hasHint = value;
                    OnPropertyChanged("HasHint", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public string HintText
        {
            get { return hintText; }
            set
            {
                // string.Equals treats null and empty as different, so changing null to an empty
                // string still raises a notification.
                if (!string.Equals(hintText, value))
                {
                    hintText = value;
                    OnPropertyChanged("HintText", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public string DbName
        {
            get { return dbName; }
            set
            {
                if (!string.Equals(dbName, value))
                {
                    dbName = value;
                    OnPropertyChanged("DbName", value);
                }
            }
        }

        [PropertyUsedInHashCode]
        public string DbInfo
        {
            get { return dbInfo; }
            set
            {
                if (!string.Equals(dbInfo, value))
                {
                    dbInfo = value;
                    OnPropertyChanged("DbInfo", value);
                }
            }
        }
        
        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Deferred filter of the table's index segments by HeaderIsn. SegmentCount and
        /// SegmentsLength each enumerate it again.
        /// </summary>
        public IEnumerable<ITableElement> KeySegments
        {
            get
            {
                return Dbh.IndexSegCollection.Items.Where(x => x.HeaderIsn == Isn);
            }
        }
        public int SegmentCount
        {
            get
            {
                return this.KeySegments.Count();
            }
        }
        /// <summary>
        /// Position of this key in Dbh.KeyCollection, mapped from its Isn by Isn2Idx.
        /// </summary>
        public int KeyIndex
        {
            get
            {
                return Dbh.KeyCollection.Isn2Idx(Isn);
            }
        }
        /// <summary>
        /// Sums the len of every segment of this key; for example, segments of 10 and 4 give 14,
        /// and a key with no segments gives 0. Each matched item must be an IndexSegColumns, or the
        /// cast in the foreach throws.
        /// </summary>
        public int SegmentsLength 
        {
            get 
            {
                int length = 0;

                foreach (IndexSegColumns segment in KeySegments) 
                {
                    length += segment.len;
                }
                return length;
            }
        }

        /// <summary>
        /// Reports whether another key of the same table is clustered. With key Isn 1 clustered and
        /// key Isn 2 not, key 2 gets true and key 1 gets false, because its own entry is skipped.
        /// </summary>
        public bool FoundClustered
        {
            get
            {
                for (int i = 0; i < Dbh.KeyCollection.Items.Count; i++)
                {
                    // Indexes by position i over the same collection whose Items.Count bounds the
                    // loop.
                    Key key = (Key)Dbh.KeyCollection[i];
                    // Reads the private field of the other instance, which C# allows within the
                    // same class.
                    if (key.isClustered && key.Isn != Isn)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string Comment { get; set; }

        /// <summary>
        /// Leaves Dbh null; the table-dependent properties need Dbh assigned first.
        /// </summary>
        public Key() { }
        public Key(DataSourceDBH dbh)
            : this()
        {
            Dbh = dbh;
        }

        protected override void ConvertFromDllElement(KEY_ITEM dllElement)
        {
            this.Isn = dllElement.isn;         
            name = dllElement.Name;
            dbName = dllElement.DbName;
            dbInfo = dllElement.DbInfo;
            hintText = dllElement.HintText;
            isUnique = dllElement.IsUnique;
            isDuplicate = dllElement.IsDuplicate;
            isPrimaryKey = dllElement.IsPrimaryKey;
            hasHint = dllElement.HasHint;
            isClustered = dllElement.IsClustered;
            // Each enum is cast from the struct's char code, so the enum member values must equal
            // those codes for a round trip to hold.
            direction = (DbhKeyDirection)dllElement.Direction;
            rangeMode = (DbhKeyRangeMode)dllElement.Rangemode;
            indexType = (DbhKeyIndexType)dllElement.IndexType;
            // Comment arrives as a native Unicode pointer and is turned into a string by the
            // marshalling helper.
            Comment = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Comment);
        }

        /// <summary>
        /// Writes through the public getters, which return the backing fields unchanged.
        /// </summary>
        protected override void ConvertToDllElement(KEY_ITEM dllElement)
        {
            dllElement.isn = Isn;
            dllElement.Name = Name;
            dllElement.DbName = DbName;
            dllElement.DbInfo = DbInfo;
            dllElement.HintText = HintText;
            dllElement.IsUnique = IsUnique;
            dllElement.IsDuplicate = IsDuplicate;
            dllElement.IsPrimaryKey = IsPrimaryKey;
            dllElement.HasHint = HasHint;
            dllElement.IsClustered = IsClustered;
            // Casts back to char, the inverse of the casts done on load.
            dllElement.Direction = (char)Direction;
            dllElement.Rangemode = (char)RangeMode;
            dllElement.IndexType = (char)IndexType;
        }

        /// <summary>
        /// Chooses the property-list model. The factory, view model and validation set below are
        /// each built around this key, and the factory is created anew on every read.
        /// </summary>
        public override ModelType PropertyListModel { get { return ModelType.DatasourceKey; } }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                return new DatasourcekeyPropertyFactory(this);
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new DatasourcekeyPropertiesViewModel(this);
        }

        public override string PropertyListTitle
        {
            // The title is the index resource text followed by the key's Name.
            get { return String.Format("{0} {1}", Resources.IndexPropertiesListTitle_s, Name); }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new DataSourceKeyValidationRulesSet(this);
        }
    }
}
