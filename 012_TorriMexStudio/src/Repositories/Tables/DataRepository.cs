using System;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.GetDefinition;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.Tables
{
    /// <summary>
    /// Summary description for DataRepository.
    /// </summary>
    class DataRepository : Repository<DataSourceDefinition>
    {
		/// <summary>
		/// Row count cap for this repository; IsAllowedToCreateLine only allows a new row while the
		/// collection holds fewer than this many items, 4294967295.
		/// </summary>
		private const long	MAX_DBH = uint.MaxValue; // Limited to cint, max value of uint type

		/// <summary>
		/// The repository holds data source definitions; its items are created through CreateItem,
		/// which attaches this instance as their ElementManager.
		/// </summary>
		public DataRepository(ComponentBase componentBase, bool onlyExposedItems) : base (DllObjectType.DataSources, componentBase, onlyExposedItems)
		{
		}

        /// <summary>
        /// Folders in this repository use the generic folder type, not the data source type passed
        /// to the base constructor.
        /// </summary>
        internal override DllObjectType FolderType
        {
            get { return DllObjectType.Folders; }
        }

        protected override string ItemTypeName
        {
            get
            {
                return Resources.DataSource_s;
            }
        }

        /// <summary>
        /// Always false, so callers get no rollback support for data source edits.
        /// </summary>
        public override bool SupportRollback
		{
			get { return false; }
		}

		/// <summary>
		/// Get file details, as Index object
		/// </summary>
		/// <param name="dataSourceDef"></param>
		/// <returns></returns>
		public override object GetItemDetails (object dataSourceDef)
		{   
            // Stays null when the argument is not a DataSourceDefinition, so callers then get null
            // back.
            DBHBase dbh = null;
			DataSourceDefinition dataSourceElement = dataSourceDef as DataSourceDefinition;

			if (dataSourceElement!=null)
			{   
                //Load dataSource (Xml structure) on-demand
				if (dataSourceElement.Load != LoadedValues.Loaded )
				{
                    // The control index is pushed before the DBH is built and popped once
                    // afterward, so the push and the pop must stay paired around the load.
                    StudioDllWrapper.Instance.PushCtlIndex(ComponentBase.ComponentGlobalIsn);

                    // We epxressly call nothing but the constructor here
                    dataSourceElement.Dbh = new DataSourceDBH(dataSourceElement, new SetDirtyDelegate(SetDirty));

                    //
                    // The standard system based its functions such as IsXMLSource on the file size as recorded here
                    //
                    if (dataSourceElement.Dbh.Loaded)
                    {
                        // Size and Loaded are copied only when the DBH reports it loaded;
                        // otherwise Load stays unchanged and the next call tries again with a
                        // fresh DBH.
                        dataSourceElement.Size = dataSourceElement.Dbh.DataSourceSize;
                        dataSourceElement.Load = LoadedValues.Loaded;
                    }

                    StudioDllWrapper.Instance.PopCtlIndex();
                }

                // Returns the cached DBH on later calls, and whatever DBH was built on this call
                // even when it did not finish loading.
                dbh = dataSourceElement.Dbh;
            }

			return dbh;
        }

        //94125 for Table - return Dbh
		public override bool GetItemDetailsByIdx (int idx, out object retValue)
		{
            // GetByIdx must return a row here; its Isn is then used to fetch details through the
            // Isn-based overload.
            DataSourceDefinition dataSourceDefinitions = GetByIdx(idx);
            return GetItemDetails(dataSourceDefinitions.Isn, out retValue);
		}

		/// <summary>
		/// 94125: similar to table
		/// </summary>
		/// <param name="element"></param>
		/// <param name="operationArgs"></param>
		/// <returns></returns>
		internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element,  object operationArgs)
		{
			// 89211
			StudioDllWrapper.MESSAGE_CODE delLineError = base.DeleteLine(element, operationArgs);

			// After every delete, variable column operation properties on the main component are
			// cleared, whatever code the base delete returned.
			ProjectManager.Instance.MainComponent.
				     ClearVariableColumnOperationProperties();

			return delLineError;
		}

        #region overrides
        /// <summary>
        /// Property changes arrive from the item; Database and position references need extra
        /// handling before the base callback runs.
        /// </summary>
        protected override void ItemChangePropertyCallback(object obj, string propertyName, object newVal)
        {
            DataSourceDefinition dsDef = (DataSourceDefinition)obj;
            switch (propertyName)
            {
                case "Database":
                    {
                        // The Database change goes through ChangeItemProperty so the string is
                        // marshalled, then the row is reloaded into the same object; the base
                        // callback is skipped for this case.
                        ChangeItemProperty(dsDef, "Database", newVal, dsDef.Database);
                        DataElementCollection.GetDataLine(dsDef.Isn, dsDef);
                    }
                    return;

                case "DefaultPositionElementReference":
                case "DataSourceKeyElementReference":
                    // Both reference kinds store only the Isn of the ComplexIsn into PositionIsn,
                    // then fall through to the base callback.
                    dsDef.PositionIsn = ((ComplexIsn)newVal).Isn;
                    break;
            }
            base.ItemChangePropertyCallback(obj, propertyName, newVal);
        }

        /// <summary>
        /// Handler for changes in data source's properties 
        /// </summary>
        /// <param name="sender">object that produced the event</param>
        /// <param name="e">chainging property data</param>
        public override void ScreenPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // The base handler runs first; the cases below then push the edited definition back to
            // the underlying collection through UpdateElement.
            base.ScreenPropertyChanged(sender, e);
            var dataSource = sender as DataSourceDefinition;
            String propName = e.PropertyName;

            switch (propName)
            {
                case "Name":
                    //#3173
                    //BPM 89154 - To preserve backword compatability we need to empty the DB name 
                    //              if it will be automatically generated 
                    //              if name were typed, we will fill the field with the typed string.
                    //              Otherwise, it will be created automatically.                    

                    System.String DBName = dataSource.DBName;
                    // When the DBH exists, an empty DB name is filled from the data source name, capped at the
                    // database's maximum object name length. For example, a 40
                    // character name with a 30 character limit passes 30.
                    if (DBName.Length == 0)
                    {                       
                        //WritingEdge usually writes "" to DBName.
                        //Originally, values might be aseigned by some other code
                        //(ConvertNameToStudioDbName, as is done next)
                        //Currently this assignment is done also in the call to UpdateElement below
                        //(because the underlying repository is xml-based)
                        //So "lazy" style (my special term) is enough: we do not need to pass meta-methods
                        //(comment: this code is executed during initial repository creation)

                        var dataSourceDef =
                            (DataSourceDefinition) new ComponentElementReference(
                                                      new ComplexIsn(
                                                         TorriMex.Studio.Property.MagicObjects.File,
                                                         dataSource.Isn,
                                                         dataSource.ComponentGlobalIsn)).ReferencedElement;
                        var dataSourceDbh = (DataSourceDBH) dataSourceDef.Dbh;
                        var dataSourceName = dataSource.Name;
                        // Stays 0 when there is no DBH.
                        int maxDbName = 0;
                        if (dataSourceDbh != null)
                        {
                            maxDbName = Math.Min(dataSourceName.Length, dataSourceDbh.FmInfo.MaxObjectNameLen);
                            dataSource.DBName = dataSourceDbh.ConvertNameToDataSourceName(dataSourceName, maxDbName);
                        }
                    }

                    // Name raises its own change notification before the element is written back.
                    OnPropertyChanged("Name");
                    UpdateElement(Handle, dataSource);
                    break;

                case "PublicName":
                case "AccessKey":
                case "Encr":
                case "Cache":
                case "Resident":
                case "DelUpdMode":
                case "DBName":
                case "DatabaseInformation":
                case "Owner":
                case "RowIdentifier":
                case "DataSourceKeyElementReference":
                case "DefaultPositionElementReference":
                case "CheckExist":
                case "TableType":
                case "HasHint":
                case "HintText":
                case "UseSqlCursor":
                case "ArraySize":
                case "XsdSchemaFile":
                case "RootElementName":
                case "ViewMainElementName":
                case "XmlParentLocateKey":
                    // All these properties only need the definition written back to the
                    // collection; any other name does nothing here.
                    UpdateElement(Handle, dataSource);
                    break;
            }
        }

        /// <summary>
        /// Field value marshaling
        /// </summary>
        /// <param name="property"></param>
        /// <returns>Type</returns>
        internal override Type GetMarshalPropertyType(string property)
        {
            // Database is the only property marshalled as a string; every other property gets
            // null, meaning no marshal type.
            if (property == "Database")
            {
                return typeof(string);
            }
            return null;
        }

        internal override ITableElement ChangeItemProperty(ITableElement currentItem, String property, object newValue, object oldValue)
        {
            ITableElement item;
           
            // Both pointers stay IntPtr.Zero for properties other than Database, so
            // HandlePropertyChanged receives no marshalled values for them.
            IntPtr newModelMarshalledStruct = IntPtr.Zero;
            IntPtr oldModelMarshalledStruct = IntPtr.Zero;

            // The display index is read before the change so the refreshed item can be fetched
            // from the same position afterward; the collection index is one less than the display
            // index.
            int currentItemIndex = DataElementCollection.DisplayIdxByItem(currentItem);

            if (property == "Database")
            {
                newModelMarshalledStruct = MarshalObject.MarshalStringUni((String)newValue);
                oldModelMarshalledStruct = MarshalObject.MarshalStringUni((String)oldValue);
            }

            HandlePropertyChanged(DataElementCollection.Handle, currentItem, newModelMarshalledStruct, oldModelMarshalledStruct, property);

            if (property == "Database")
            {
                // Both strings are freed after the call, so they must not be used once
                // HandlePropertyChanged returns.
                MarshalObject.UnmarshalAndFreeUnicode(oldModelMarshalledStruct);
                MarshalObject.UnmarshalAndFreeUnicode(newModelMarshalledStruct);
            }

            //refresh current item from dotnet
            item = DataElementCollection[currentItemIndex - 1];
            Log.DebugFormat("Replaced DataView item with item {0}", item.Isn);
            return item;
        }

        internal override bool CanCreateLine(ITableElement CurrentItem)
        {
            return IsAllowedToCreateLine();
        }

        /// <summary>
        /// Inserting before a row needs a current row as well as room under the row cap.
        /// </summary>
        internal override bool CanCreateLineBefore(ITableElement CurrentItem)
        {
            bool canCreateLine = false;
            if (CurrentItem != null)
            {
                canCreateLine = IsAllowedToCreateLine();
            }
            return canCreateLine;
        }

        /// <summary>
        /// Called from OnPropertyChanged to validate correctness of modified property's value and its business meaning
        /// </summary>
        /// <param name="item"></param>
        /// <param name="propertyName"></param>
        /// <param name="newValue"></param>
        /// <param name="errorMessage"></param>
        /// <returns>true if newValue is a valid property</returns>        
        internal override bool ValidateFieldData(ITableElement item, string propertyName, object newValue, out string errorMessage)
        {
            // No data source field validation takes place here; every value is accepted.
            errorMessage = null;
            return true;
        }

        public override void Open()
        {
            // Components open their child collection through the component map handle; anything
            // else uses the base open.
            if (ComponentBase.IsComponent)
            {
                // we still have a problem with the library ID and open/close, as it is only inserted 
                // to analyze the data 
                IntPtr OutputData;
                StudioDllWrapper.Instance.OpenChildCollection(
                        ProjectManager.Instance.ComponentMap.Handle,
                        Handle, 
                        ComponentBase.ComponentGlobalIsn,
                        Convert.ToInt32(DllObjectType),
                        out OutputData);
            }
            else
                base.Open();
        }

        public override void Close()
        {
            // Marks the data valid and clears invalidated items before the definitions are
            // unloaded and the base close runs.
            DataElementCollection.IsDataValid = true;
            DataElementCollection.InvalidateItemsClear();

            ClearDataSourceDefinitions();

            base.Close();
        }

        /// <summary>
        /// Drops every cached DBH and sets Load back to NeedLoad, so GetItemDetails rebuilds the
        /// DBH on the next access.
        /// </summary>
        public void ClearDataSourceDefinitions()
        {
            foreach (DataSourceDefinition currDataSourceDef in dataElementCollection)
            {
                // Set the load process to deffered
                currDataSourceDef.ClearDbh();
                currDataSourceDef.Load = LoadedValues.NeedLoad;
            }
        }

        public override bool SupportLineManipulation(
            LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool retVal = true;

            switch (lineManipulationType)
            {
                // Delete is allowed only when the current item is a DataSourceDefinition; every create
                // operation stays allowed.
                case LineManipulationType.DeleteLIne:
                    retVal = (CurrentItem as DataSourceDefinition) != null;
                    break;
                case LineManipulationType.CreateLineAfter:
                case LineManipulationType.CreateLineBefore:
                case LineManipulationType.CreateLineFirst:
                    // nothing so far
                    break;
            }

            return retVal;
        }
        #endregion

        #region helpers

        public override bool SupportMultiSelection()
        {
            return true;
        }


        private bool IsAllowedToCreateLine()
        {
            return DataElementCollection.Items.Count < MAX_DBH;
        }

        #endregion

        /// <summary>
        /// get environment.db definitions and data from the current reader
        /// </summary>
        /// <param name="environmentDatabaseIsn"></param>
        /// <param name="currentDbh"></param>
        public void SqlDatabaseGetDefinition(int environmentDatabaseIsn, int currentDbh)
        {
            // SpecificInitData must run before its tables collection is attached to the manager
            // below.
            var sqldbinfo = new SqlDatabaseInfo(environmentDatabaseIsn);
            sqldbinfo.SpecificInitData();

            IntPtr outputData;
            var sqlTablesManager = new SqlTablesManager();
            sqlTablesManager.DataElementCollection = sqldbinfo.SqlDatabaseTablesCollection;

            // The marshalled extra data carries the current DBH number to the native action and is
            // freed right after, followed by closing the temporary manager.
            IntPtr tablesExtraDataPointer = MarshalObject.MarshalStructure(
                new StudioDllWrapper.SqlTablesExtraData(currentDbh));
            StudioDllWrapper.Instance.PerformDataCollectionAction(
                StudioDllWrapper.DataCollectionAction.CurrentDataSourceGetDefinition,
                                                         sqlTablesManager.Handle, ref tablesExtraDataPointer, out outputData);

            MarshalObject.FreeMarshaledStructure(tablesExtraDataPointer);
            sqlTablesManager.Close();
        }


        /// <summary>
        /// calculates the database filter of the dialog screen given a DataSourceDefinition
        /// </summary>
        /// <param name="dataSourceDefinition"></param>
        /// <returns></returns>
        public DatabaseFilters GetDatabaseFilter(DataSourceDefinition dataSourceDefinition)
        {
            // Defaults to all filters; XML and SQL-with-columns filters are chosen only when the
            // DBH agrees with the environment database type.
            var databaseFilter = DatabaseFilters.AllForDatasource;

            var environmentDatabase = StudioEnvironment.EnvironmentDatabaseCollection.
                EnvironmentDatabaseByName(dataSourceDefinition.Database);

            var dataSourceDef =
              (DataSourceDefinition)new ComponentElementReference(
                                        new ComplexIsn(
                                           TorriMex.Studio.Property.MagicObjects.File,
                                           dataSourceDefinition.Isn,
                                           dataSourceDefinition.ComponentGlobalIsn)).ReferencedElement;
            // Read from the referenced element, so GetItemDetails should already have loaded it;
            // the checks below use it without a null test.
            var dataSourceDbh = (DataSourceDBH)dataSourceDef.Dbh;
           
            if (environmentDatabase != null)
            {
                if (environmentDatabase.DataType == DatabaseDataType.Xml && dataSourceDbh.IsXMLSource)
                {
                    databaseFilter = DatabaseFilters.XmlDatabase;
                }
                else if (environmentDatabase.DataType == DatabaseDataType.SQL && !dataSourceDbh.IsXMLSource &&
                         dataSourceDbh.FldCollection.Items.Count > 0)
                {
                    databaseFilter = DatabaseFilters.SqlDatabaseWithColumns;
                }
            }
            else
            {
                // With no environment database matching the name, the choice rests on the DBH
                // alone.
                if (dataSourceDbh.IsXMLSource)
                {
                    databaseFilter = DatabaseFilters.XmlDatabase;
                }
                else if (!dataSourceDbh.IsXMLSource && dataSourceDbh.FldCollection.Items.Count > 0)
                {
                    databaseFilter = DatabaseFilters.SqlDatabaseWithColumns;
                }
            }
            return databaseFilter;

        }

        public override ITableElement CreateItem(IntPtr marshalledData, object DataManager)
        {
            ITableElement item = base.CreateItem(marshalledData, DataManager);
            ((DataSourceDefinition)item).ElementManager = this;

            return item;
        }
    }
}
