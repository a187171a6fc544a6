/*
 * Wizard page that shows the SQL table selection view and adds a Select All button on the left,
 * routed through SelectAllCommand. Refresh reaches the view model through the presenter's
 * DataContext, so that must be a SelectSqlDatabaseViewModel before Refresh is called.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.GetDefinition
{
  class SqlTablesSelectionPage : IWizardPage
  {
    public static readonly RoutedCommand SelectAllCommand = new RoutedCommand("SelectAll", typeof(SqlTablesSelectionPage));

    public SqlTablesSelectionPage()
    {
      ContentPresenter = new SqlTablesSelectionPresenter();
      ButtonsData = new List<DialogButtonData>();
      ButtonsData.Add(new DialogButtonData(1, DockSide.Left, Resources.SelectAll_s, SelectAllCommand, isCancel: false));
    }

    public Control ContentPresenter
    {
      get;
      set;
    }

    public Control HeaderContentPresenter
    {
      get;
      set;
    }

    public List<DialogButtonData> ButtonsData
    {
      get;
      set;
    }

    public void Refresh()
    {
      ((SelectSqlDatabaseViewModel)((SqlTablesSelectionPresenter)ContentPresenter).DataContext).Refresh();
    }
  }
}
