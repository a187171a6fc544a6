/*
 * Wizard page whose content is a DatabaseSelectionPresenter; the page factory gives that presenter
 * a DatabaseSelectionData as DataContext.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Wizard;

namespace TorriMex.Studio.GetDefinition
{
  class DataBaseSelectionPage : IWizardPage
  {

    public DataBaseSelectionPage()
    {
      ContentPresenter = new DatabaseSelectionPresenter();
    }

    public Control ContentPresenter
    {
      get; set;
    }

    public Control HeaderContentPresenter
    {
      get; set;
    }

    public List<DialogButtonData> ButtonsData
    {
      get; set;
    }

    /// <summary>
    /// Needs that DataContext set first; it asks the data to re-raise SelectedDatabase.
    /// </summary>
    public void Refresh()
    {
      ((DatabaseSelectionData)((DatabaseSelectionPresenter)ContentPresenter).DataContext).Refresh();
    }
  }
}
