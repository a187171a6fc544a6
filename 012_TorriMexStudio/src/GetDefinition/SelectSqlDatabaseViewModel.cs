/*
 * Wraps a SqlTablesSelectionData for the table page. It exposes the data's database list and
 * selected database, and it forwards the data's SelectedDatabase notifications as its own. A set
 * through the view model writes to the data only when the value differs, and then raises the
 * change.
 */
using System.ComponentModel;
using TorriMex.Studio.Environment;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.GetDefinition
{
  /// <summary>
  /// Data class that underlies the database and all the tables it contains.
  /// </summary>
  class SelectSqlDatabaseViewModel : INotifyPropertyChanged
  {
    public SqlTablesSelectionData SelectSqlData { get; private set; }

    /// <summary>
    /// Read through on each access, so it reflects the data's current collection.
    /// </summary>
    public KeyedTableElementCollection SqlDatabaseCollection { get { return SelectSqlData.SqlDatabaseCollection; } }

    public EnvironmentDatabase SelectedDatabase
    {
      get
      {
        return SelectSqlData.SelectedDatabase;
      }

      set
      {
        // An equal value is skipped, so setting the same database raises nothing here.
        if (SelectSqlData.SelectedDatabase != value)
        {
          SelectSqlData.SelectedDatabase = value;
          OnPropertyChanged("SelectedDatabase");
        }
      }
    }

    public SelectSqlDatabaseViewModel(SqlTablesSelectionData selectSqlData)
    {
      SelectSqlData = selectSqlData;
      // Lets changes made directly on the data reach whatever is bound to this view model.
      SelectSqlData.PropertyChanged += SelectSqlData_PropertyChanged;
    }

    void SelectSqlData_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      string propertyName = e.PropertyName;
      // Only SelectedDatabase is forwarded; other property names are ignored.
      switch (propertyName)
      {
        case "SelectedDatabase":
          OnPropertyChanged("SelectedDatabase");
          break;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, eventArgs);
      }
    }

    /// <summary>
    /// Handles changes to data outside of this data object that affects the
    /// properties of this class.
    /// </summary>
    public void Refresh()
    {
      OnPropertyChanged("SelectedDatabase");
    }
  }
}
