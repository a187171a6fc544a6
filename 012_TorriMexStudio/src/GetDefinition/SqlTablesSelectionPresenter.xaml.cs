/*
 * Hosts the table grid presenter inside DetailsGrid. It reloads that grid with the selected
 * database each time the data context is set and whenever the view model raises PropertyChanged.
 */
using TorriMex.Studio.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.GetDefinition
{
  /// <summary>
  /// Interaction logic for SqlTablesSelectionPresenter.xaml
  /// </summary>
  public partial class SqlTablesSelectionPresenter : PresenterBase
  {
    public SqlDatabasePresenter SqlDatabasePresenter
    {
      get; private set;
    }

    public SqlTablesSelectionPresenter()
    {
      SqlDatabasePresenter = new SqlDatabasePresenter(new SqlTablesViewModel(new SqlTablesManager()));
      InitializeComponent();
      // The grid presenter is added after InitializeComponent because DetailsGrid only exists once
      // the XAML is loaded.
      DetailsGrid.Children.Add(SqlDatabasePresenter);
      RegisterEventHandlers();
    }

    private void RegisterEventHandlers()
    {
      DataContextChanged += SqlTablesSelectionPresenter_DataContextChanged;
    }

    private void SqlTablesSelectionPresenter_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      ((SelectSqlDatabaseViewModel)DataContext).PropertyChanged += selectSqlDatabaseViewModel_PropertyChanged;
      SqlDatabasePresenter.Init(((SelectSqlDatabaseViewModel)DataContext).SelectedDatabase);
    }

    void selectSqlDatabaseViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      SqlDatabasePresenter.Init(((SelectSqlDatabaseViewModel)DataContext).SelectedDatabase);
    }
  }
}
