/*
 * Small strategy classes that each answer one property-grid question for one datasource property:
 * whether it is read-only, which editor or converter it uses, which subset of enum values it
 * offers, or how to react when it is set. Most read-only rules look up the FMInfo entry indexed by
 * the definition's db value in the project-wide collection and combine it with the definition's
 * own flags, such as IsXmlSource. Access key and encryption are linked: setting an empty access
 * key turns encryption off, and encryption stays read-only while the access key is empty. Enum
 * subsets return lists held on the definition itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Property;
using static TorriMex.Studio.Property.MagicObjects;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Repositories.Tables.DB.Properties
{
    #region DataSourceArraySizeStrategy

    /// <summary>
    /// The fully qualified name is needed because System.ComponentModel, which is also imported,
    /// has its own Int16Converter and an unqualified name would be ambiguous.
    /// </summary>
    internal class DataSourceArraySizeStrategy : IPropertyDisplay
    {
        public TypeConverter GetConverter()
        {
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Int16Converter();
        }
    }

    #endregion

    #region DataSourceKeyStrategy

    internal class DataSourceKeyStrategy : IPropertyReadOnly, IPropertyUIEditor
    {

        private DataSourceDefinition dataSourceDefinition;
        private IPropertyListContainer container;

        public DataSourceKeyStrategy(IPropertyListContainer container, DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
            this.container = container;
        }
        /// <summary>
        /// The default is ignored. The key is editable only when all three conditions hold: the
        /// FMInfo for the db is a SQL table, rows are identified BY_KEY, and the source is not XML.
        /// For example, switching the position property away from BY_KEY makes the key read-only
        /// again.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = true;
            if (((FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)dataSourceDefinition.db]).IsSQLTable 
                && dataSourceDefinition.RowIdentifier == DBHRowIdentifier.BY_KEY
                && !dataSourceDefinition.IsXmlSource)
            {
                readOnly = false;
            }
            return readOnly;
        }

        public UITypeEditor GetEditor()
        {
            // The editor gets the container, not the definition, and is tagged with
            // PropType.DatasourceKey.
            return new DataSourceKeyUIEditor(container, PropType.DatasourceKey);

        }
    }

    #endregion

    #region DataSourceAccessKeyStrategy

    internal class DataSourceAccessKeyStrategy : IPropertyReadOnly, ISetPropertyData
    {
        private DataSourceDefinition dataSourceDefinition;
        private IPropertyListContainer propertyListContainer;
        private MagicPropListBase propList;

        public DataSourceAccessKeyStrategy(IPropertyListContainer propertyListContainer, DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
            this.propertyListContainer = propertyListContainer;
            // Only the reference is copied here, so if the container later swaps its PropList,
            // this strategy keeps reading and writing the old one.
            this.propList = propertyListContainer.PropList;
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The access key is editable only for a non-SQL, non-XML datasource whose database
            // type supports ISAM access keys.
            bool readOnly = false;
            FMInfo fmInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)dataSourceDefinition.db];
            if (!fmInfo.IsamSupportAccessKey
                || fmInfo.IsSQLTable
                || dataSourceDefinition.IsXmlSource)
            {
                readOnly = true;
            }
           
            return readOnly;
        }

        /// <summary>
        /// Both values are ignored and the current access key is read from the PropList instead.
        /// Clearing the key to null or empty forces encryption off, which matches
        /// DataSourceEncryptionStrategy keeping encryption read-only while there is no key.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (String.IsNullOrEmpty(propList.DatasourceAccesskey))
            {
                propList.DatasourceEncryption = false;
                
            }
        }
    }
    #endregion

    #region DataSourceCacheStrategy

    internal class DataSourceCacheStrategy : IPropertyEnumSubset
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceCacheStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }

        /// <summary>
        /// Returns the list held by the definition on each call, so the offered choices follow the
        /// definition's current options.
        /// </summary>
        public IList GetEnumSubset()
        {
            return dataSourceDefinition.CacheStrategyOptions;            
        }
    }
    #endregion

    #region DataSourceDatabaseStrategy

    internal class DataSourceDatabaseStrategy : IPropertyReadOnly
    {
        /// <summary>
        /// Always read-only, whatever default is passed in.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }
    }

    #endregion

    #region DataSourceDefaultPositionStrategy
    internal class DataSourceDefaultPositionStrategy : IPropertyReadOnly
    {
        /// <summary>
        /// Always read-only, whatever default is passed in.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
                return true;
        }
    }
    #endregion   

    #region DataSourceEncryptionStrategy

    internal class DataSourceEncryptionStrategy : IPropertyReadOnly
    {
        private DataSourceDefinition dataSourceDefinition;
        public DataSourceEncryptionStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition; 
        }
        /// <summary>
        /// Uses the same three conditions as the access key, plus an empty access key. For example,
        /// an ISAM type that supports keys is read-only while the key is "", and becomes editable
        /// once a key is entered.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            FMInfo fmInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)dataSourceDefinition.db];
            if (!fmInfo.IsamSupportAccessKey
                || fmInfo.IsSQLTable
                || dataSourceDefinition.IsXmlSource
                || String.IsNullOrEmpty(dataSourceDefinition.PropList.DatasourceAccesskey))
            {
                readOnly = true;
            }
           
            return readOnly;
        }
    }
    #endregion

    #region DataSourceHintTextStrategy

    internal class DataSourceHintTextStrategy : IPropertyReadOnly
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceHintTextStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }

        /// <summary>
        /// The hint text can be edited only while HasHint is true on the definition.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonly_ = true;
            if (dataSourceDefinition.HasHint)
            {
                readonly_ = false;
            }

            return readonly_;
        }
    }

    #endregion

    #region DataSourceIdentifyModifiedRowStrategy

    internal class DataSourceIdentifyModifiedRowStrategy : IPropertyEnumSubset, IPropertyReadOnly
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceIdentifyModifiedRowStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }

        public IList GetEnumSubset()
        {
            return dataSourceDefinition.DelUpdModeOptions;
        }

        /// <summary>
        /// Read-only for XML sources and editable otherwise; the default is ignored.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            if (dataSourceDefinition.IsXmlSource)
            {
                readOnly = true;
            }
           
            return readOnly;
        }
    }

    #endregion

    #region DataSourcePositionStrategy

    internal class DataSourcePositionStrategy : IPropertyEnumSubset
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourcePositionStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }
       
        /// <summary>
        /// These choices feed RowIdentifier, which DataSourceKeyStrategy checks for BY_KEY to
        /// decide whether the key can be edited.
        /// </summary>
        public IList GetEnumSubset()
        {
            return dataSourceDefinition.RowIdentifierOptions;
        }
     
    }

    #endregion
    #region DataSourceResidentStrategy

    internal class DataSourceResidentStrategy : IPropertyEnumSubset, IPropertyReadOnly
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceResidentStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }
        public IList GetEnumSubset()
        {
            return dataSourceDefinition.ResidentOptions;
        }

        /// <summary>
        /// Read-only for XML sources and editable otherwise; the default is ignored.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            if (dataSourceDefinition.IsXmlSource)
            {
                readOnly = true;
            }
            
            return readOnly;
        }
    }
    #endregion
    #region DataSourceSizeStrategy

    internal class DataSourceSizeStrategy : IPropertyReadOnly
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceSizeStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }
        /// <summary>
        /// Always read-only; the stored definition is not consulted.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {           
            return true;

        }
    }

    #endregion
    #region DataSourceTableTypeStrategy

    internal class DataSourceTableTypeStrategy : IPropertyEnumSubset
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourceTableTypeStrategy(DataSourceDefinition dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
        }

        public IList GetEnumSubset()
        {
            return dataSourceDefinition.TableTypeOptions;
        }
    }
    #endregion
}
