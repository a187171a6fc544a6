/*
 * Loads one environment database by its Isn, together with its table collection. The constructor
 * opens the database in the native collection, opens the tables under it and then initialises
 * their data, so Open must come before SpecificInitData. Close shuts the database before its
 * tables.
 */
using System.Reflection;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using System;


namespace TorriMex.Studio.GetDefinition
{
  /// <summary>
  /// Contains information about an sql database - the database itself + the tables belonging to it
  /// </summary>
  class SqlDatabaseInfo : TorriMex.Studio.DataElement.SingleElementManager<EnvironmentDatabase>
  {
    public DataElementCollection SqlDatabaseTablesCollection { get; set; }

    public int Isn { get; set; }

    public SqlDatabaseInfo(int isn) :
      base(()=>new EnvironmentDatabase(),
      DllObjectType.EnvironmentDatabaseTableObject,
      LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType))
    {
      Isn = isn;
      // Every marshalled entry in this collection becomes a new SqlDatabaseTable.
      SqlDatabaseTablesCollection =
        new DataElementCollection((marshalledData, manager) => new SqlDatabaseTable(), Log, null);

      Open();
      SpecificInitData();
    }

    public override void Open()
    {
      IntPtr outIsn = IntPtr.Zero;
      // The native call writes an out pointer, which is released in the finally block even when
      // opening fails.
      StudioDllWrapper.Instance.OpenAndLoadObjectInCollection(Handle, (int)DllObjectType, Isn, out outIsn);
      try
      {
        base.Open();
        // The tables are opened under the same handle and Isn, as EnvironmentSqlDatabaseInfo
        // objects.
        SqlDatabaseTablesCollection.Open(Handle, Isn, DllObjectType.EnvironmentSqlDatabaseInfo);
      }
      finally
      {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(outIsn);
      }
    }

    internal override void SpecificInitData()
    {
      SqlDatabaseTablesCollection.InitData();
    }

    public override void Close()
    {
      base.Close();
      SqlDatabaseTablesCollection.Close();
    }
  }
}
