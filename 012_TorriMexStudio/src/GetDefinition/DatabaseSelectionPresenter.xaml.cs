using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.GetDefinition
{
  /// <summary>
  /// List view for selecting the environment database from which to collect sql tables
  /// </summary>
  public partial class DatabaseSelectionPresenter : PresenterBase
  {
    public DatabaseSelectionPresenter()
    {
      InitializeComponent();
      RegisterEventHandlers();
    }

    private void RegisterEventHandlers()
    {
      DatabaseSelectionListView.SelectionChanged += DatabaseSelectionListView_SelectionChanged;
    }

    /// <summary>
    /// Forwards only the newly added items as a NewSelectionEvent, not the whole selection.
    /// </summary>
    private void DatabaseSelectionListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      RaiseEvent(new NewSelectionEventArgs(PresenterBase.NewSelectionEvent, e.AddedItems));
    }
  }
}
