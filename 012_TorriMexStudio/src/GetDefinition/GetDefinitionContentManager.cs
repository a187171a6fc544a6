/*
 * Drives the Get Definition wizard dialog. It builds the wizard data from the given database and
 * current data source handle, supplies the linear navigator, and adds handling for the table
 * page's Select All command. Next is refused with an error message for XML databases. When Finish
 * closes the dialog successfully, the resulting handle is left in Data for the caller.
 */
using System.Windows;
using System.Windows.Input;
using com.torrimex.util;
using TorriMex.Common.Forms;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.GetDefinition
{
  public class GetDefinitionContentManager : WizardContentManagerBase
  {
    public GetDefinitionContentManager(EnvironmentDatabase environmentDatabase, int currentDbh)
      : base(new GetDefinitionData(environmentDatabase, currentDbh))
    {
      Title = Resources.GetDefinitionWizardTitle_s;
      PreferredSize = new Size(600, 450);
    }

    protected override IWizardNavigator GetWizardNavigator(object wizardData)
    {
      return new GetDefinitionWizardNavigator(wizardData);
    }

    public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
    {
      // Select All reaches the table manager through the current page's presenter, so it works
      // only while the table selection page is shown, which CanExecuteCommand checks.
      if (cmd == SqlTablesSelectionPage.SelectAllCommand)
      {
        ((SqlTablesManager)((SqlTablesSelectionPresenter)ContentPresenter).SqlDatabasePresenter.MultipleElementManagerViewModel.MultipleElementManager).SelectAllTables();
        return CommandResult.WizardActionPerformed;
      }

      // Checked before the base handles Next, so no further page is built for an XML database.
      if (cmd == TorriMex.Common.Wizard.NavigationCommands.NextCommand && ((GetDefinitionData)WizardData).Database.DataType == DatabaseDataType.DbXml)
      {
        MgMessageBox.ErrorBox("Get Definition for XML Database is not implemented");
        return CommandResult.WizardActionPerformed;
      }
      CommandResult result = base.ExecuteCommand(d, cmd);
      // Finish hands the caller the data source to select (its Isn); a message of the engine is
      // shown rather than handed on.
      if (cmd == TorriMex.Common.Wizard.NavigationCommands.FinishCommand && result == CommandResult.CloseOK)
      {
        if (Data != null)
          MgMessageBox.ErrorBox(Data.ToString());
        Data = ((GetDefinitionData)WizardData).CurrentDbh;
      }
      return result;
    }

    public override bool CanExecuteCommand(ICommand cmd)
    {
      if (cmd == SqlTablesSelectionPage.SelectAllCommand)
      {
        // The cast assumes the navigator is the one GetWizardNavigator creates.
        return ((GetDefinitionWizardNavigator)wizardNavigator).CanSelectAll();
      }

      return base.CanExecuteCommand(cmd);
    }
  }
}
