/*
 * Builds the next Get Definition wizard page from the current one. No current page gives the
 * database selection page, the database page gives the table selection page, and any other page
 * gives null. Each page's DataContext is bound to the shared GetDefinitionData.
 */
using TorriMex.Common.Wizard;

namespace TorriMex.Studio.GetDefinition
{
  class GetDefinitionWizardPageFactory : IWizardPageFactory
  {
    private IWizardPage currentPage;
    private GetDefinitionData getDefinitionData;

    public GetDefinitionWizardPageFactory(IWizardPage currentPage, GetDefinitionData getDefinitionData)
    {
      this.currentPage = currentPage;
      this.getDefinitionData = getDefinitionData;
    }

    public IWizardPage CreateWizardPage()
    {
      IWizardPage page = null;

      if (currentPage == null)
      {
        page = new DataBaseSelectionPage();
        // The selection data reads and writes GetDefinitionData.Database, whose setter accepts
        // only SQL databases.
        page.ContentPresenter.DataContext = new DatabaseSelectionData(getDefinitionData, (x) => ((GetDefinitionData)x).Database);
      }
      else if (currentPage is DataBaseSelectionPage)
      {
        // A database that cannot load an SQL definition stops the wizard with an exception instead
        // of a page.
        if (getDefinitionData.Database.CanLoadSqlDefinition)
        {
          page = new SqlTablesSelectionPage();
          page.ContentPresenter.DataContext = new
            SelectSqlDatabaseViewModel(new SqlTablesSelectionData(getDefinitionData, (x) => ((GetDefinitionData)x).SqlDataBase));
          // Stored in the wizard data so the navigator can count the selected tables and Finish
          // can pass the manager's handle on.
          getDefinitionData.SqlTablesManager = (SqlTablesManager)((SqlTablesViewModel)((SqlTablesSelectionPresenter)page.ContentPresenter).SqlDatabasePresenter.DataContext).MultipleElementManager;
        }
        else
        {
          throw new System.NotImplementedException("Get Definition for XML Database is not implemented");
        }
      }

      return page;
    }
  }
}
