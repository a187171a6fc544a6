/*
 * Shared state of the Get Definition wizard: the chosen database, the data source handle, and the
 * table page's manager.
 */
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.GetDefinition
{
  class GetDefinitionData
  {
    private EnvironmentDatabase database;

    public int CurrentDbh { get; set; }

    public EnvironmentDatabase Database
    {
      get
      {
        return database;
      }
      set
      {
        // Only a different, SQL-applicable database is taken, and it becomes the SQL database too;
        // anything else leaves both unchanged.
        if (database != value && value.IsApplicable(com.torrimex.util.DatabaseFilters.Sql))
        {
          database = value;
          SqlDataBase = value;
        }
      }
    }

    public EnvironmentDatabase SqlDataBase { get; set; }

    public SqlTablesManager SqlTablesManager { get; set; }

    public GetDefinitionData(EnvironmentDatabase environmentDatabase, int currentDbh)
    {
      Database = environmentDatabase;
      CurrentDbh = currentDbh;
    }
  }
}
