/*
 * View model for the table grid. When its manager reports a new DataElementCollection, it resets
 * the selection count and rehooks the row handlers before the base class handles the change.
 */
using TorriMex.Studio.DataElement;
using System.ComponentModel;

namespace TorriMex.Studio.GetDefinition
{
  public class SqlTablesViewModel : MultipleElementManagerViewModel
  {

    public SqlTablesViewModel(SqlTablesManager sqlDatabaseManager) : base(sqlDatabaseManager)
    {

    }

    protected override void OnMultipleElementManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case (nameof(MultipleElementManager.DataElementCollection)):
          ((SqlTablesManager)MultipleElementManager).IniCollectionInfo();
          break;
      }
      base.OnMultipleElementManagerPropertyChanged(sender, e);
    }
  }
}
