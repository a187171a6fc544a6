/*
 * Shows the tables of one environment database in a grid whose columns come from property
 * attributes. Init loads that database's table list and hands it to the grid's manager.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.GetDefinition
{
  public class SqlDatabasePresenter : MultipleElementsManagerPresenterBase
  {
    public SqlDatabasePresenter(SqlTablesViewModel viewModel) : base(new AttributeAwareColumnBuilder())
    {
      DataContext = viewModel;
    }

    public void Init(Environment.EnvironmentDatabase environmentDatabase)
    {
      SqlDatabaseInfo sqlDataBaseInfo = new SqlDatabaseInfo(environmentDatabase.Isn);
      sqlDataBaseInfo.SpecificInitData();
      MultipleElementManagerViewModel.MultipleElementManager.DataElementCollection = sqlDataBaseInfo.SqlDatabaseTablesCollection;
    }
  }
}
