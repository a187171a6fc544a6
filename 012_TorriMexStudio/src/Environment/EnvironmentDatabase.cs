using System;
using TorriMex.Studio.Project;
using com.torrimex.util;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using System.Windows.Controls;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;


namespace TorriMex.Studio.Environment
{
  /// <summary>
  /// Database connection row that is read from the native element but never written back to it.
  /// </summary>
  public class EnvironmentDatabase : TableDataElementBase<StudioDllWrapper.ENV_DBASE_ITEM>, IItemName
  {
    #region Properties
    #region Private

    private FMInfoManager fmInfoManager;

    #endregion

    #region Public

    public FMInfoManager FmInfoManager
    {
      get
      {
        // Taken from ProjectManager on first use and kept from then on. A project manager must
        // exist at that moment, and a manager replaced later is not picked up.
        if (fmInfoManager == null)
        {
          fmInfoManager = ProjectManager.Instance.FMInfoManager;
        }
        return fmInfoManager;
      }
    }

    public override int Isn
    {
      get;
      set;
    }

    public override int HeaderIsn
    {
      get;
      set;
    }

    [ColumnProperties(DisplayIndex = 1, ControlType = ControlTypes.TextBlock)]
    public string Name
    {
      get;
      set;
    }
    public DriverDB DbmsType
    {
      get;
      set;
    }
    public string DbName
    {
      get;
      set;
    }

    public DatabaseDataType DataType
    {
      get;
      set;
    }

    public string Location
    {
      get;
      set;
    }
    public string DbServer
    {
      get;
      set;
    }
    public string LockFilePath
    {
      get;
      set;
    }
    public string UserName
    {
      get;
      set;
    }
    public string UserPassword
    {
      get;
      set;
    }
    public string DbInfo
    {
      get;
      set;
    }
    public string Hint
    {
      get;
      set;
    }
    public string Connect
    {
      get;
      set;
    }
    public uint ArraySize
    {
      get;
      set;
    }

    public string XmlTempDataSourceName
    {
      get;
      set;
    }

    /// <summary>
    /// Returns whether the SQL definition of this database can be loaded.
    /// </summary>
    public bool CanLoadSqlDefinition
    {
      get
      {
        // DbmsType cast to int is the index into FMInfoCollection, so every driver value needs an
        // FMInfo entry at that position.
        FMInfo fmInfo = (FMInfo)FmInfoManager.FMInfoCollection[(int)DbmsType];
        if (fmInfo.KnowsDefinition && fmInfo.IsSQLTable)
          return true;
        return false;
      }
    }
    #endregion //public
    #endregion //Properties

    #region TableDataElementBase<StudioDllWrapper.ENV_DBASE_ITEM>
    protected override void ConvertFromDllElement(StudioDllWrapper.ENV_DBASE_ITEM dllElement)
    {
      Isn = dllElement.isn;
      Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
      DbmsType = (DriverDB)dllElement.dbmsType;
      DbName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.dbName);
      DataType = (DatabaseDataType)dllElement.dataType;
      Location = MarshalObject.UnmarshalAndFreeAnsi(dllElement.location);
      DbServer = MarshalObject.UnmarshalAndFreeAnsi(dllElement.dbServer);
      LockFilePath = MarshalObject.UnmarshalAndFreeAnsi(dllElement.lockFilePath);
      UserName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.userName);
      UserPassword = MarshalObject.UnmarshalAndFreeAnsi(dllElement.userPassword);
      DbInfo = MarshalObject.UnmarshalAndFreeAnsi(dllElement.dbInfo);
      Hint = MarshalObject.UnmarshalAndFreeAnsi(dllElement.hint);
      Connect = MarshalObject.UnmarshalAndFreeAnsi(dllElement.connect);
      ArraySize = dllElement.arraySize;
      XmlTempDataSourceName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.xmlTempDataSourceName);
    }

    /// <summary>
    /// Intentionally empty, so edits to these properties never reach the native element through
    /// this path.
    /// </summary>
    protected override void ConvertToDllElement(StudioDllWrapper.ENV_DBASE_ITEM dllElement)
    {
      // We don't use a Save button here  (saving will be handled by the manger, according to row status)
      // -> for the time being we do nothing.
    }
    #endregion

    /// <summary>
    /// Determines whether a specific EnvironmentDatabase(native file Or XML) should appear in a specific situation.
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    public bool IsApplicable(DatabaseFilters filter)
    {
      // Starts false, so AdoProviders, DatabaseSchemas and any unknown filter always yield false.
      bool isApplicable = false;
      // Looked up before the switch, so even ShowAll needs a valid FMInfoCollection entry for
      // DbmsType.
      FMInfo fmInfo = (FMInfo)FmInfoManager.FMInfoCollection[(int)DbmsType];
      switch (filter)
      {
        case DatabaseFilters.ShowAll:
          isApplicable = true;
          break;
        //relevant for defining DB recordset
        case DatabaseFilters.SchemaProviders:
          if (fmInfo.KnowsDefinition)
          {
            isApplicable = true;
          }
          break;
        //relevant for generation in "Database Schema Information" dialog
        case DatabaseFilters.SchemaDefinition:
          // XML databases qualify even when their driver cannot load a SQL definition.
          if (CanLoadSqlDefinition || DataType == DatabaseDataType.DBT_XML)
            isApplicable = true;
          break;
        case DatabaseFilters.Native:
          //relevant for Deploy (+generation) (filtering the one that we already did "Load definition")
          if (DataType == DatabaseDataType.DBT_XML)
            isApplicable = false;  //files that are based on table view can be loaded only partially, that's why we don't support it in deployment
          else
            isApplicable = true;

          break;
        // Non-XML databases are never applicable for this filter. An XML one needs its temp data
        // source to exist by name, and that source's driver must have a nonzero UseCount.
        case DatabaseFilters.XMLWithType:
          //relevant for generation (XML with type)
          if (DataType == DatabaseDataType.DBT_XML)
          {
            //this is on purpose that we don't take into consideration the case in which there is no XmlTempDataSourceName
            EnvironmentDatabase connectionTable = StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseByName(XmlTempDataSourceName);
            if (connectionTable == null)
              isApplicable = false;
            else
            {
              FMInfo fmInfoLink = (FMInfo)FmInfoManager.FMInfoCollection[(int)connectionTable.DbmsType];
              // Any UseCount other than zero, including a negative one, makes the database
              // applicable.
              switch (fmInfoLink.UseCount)
              {
                case 0:
                  isApplicable = false;
                  break;
                default:
                  isApplicable = true;
                  break;
              }
            }
          }
          break;
        case DatabaseFilters.AdoProviders:
          //not supported yet.
          break;
        case DatabaseFilters.DatabaseSchemas:
          //not supported yet.
          break;
        default:
          break;
      }
      return isApplicable;
    }
  }
}
