using System;
using System.Runtime.InteropServices;
using TorriMex.Common.Wizard;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GetDefinition
{
  public class GetDefinitionWizardNavigator : LinearWizardNavigatorBase
  {
    public GetDefinitionWizardNavigator(object wizardData)
      : base(wizardData)
    {
    }

    protected override IWizardPage GetWizardPage()
    {
      return new GetDefinitionWizardPageFactory(CurrentPage, (GetDefinitionData)wizardData).CreateWizardPage();
    }

    /// <summary>
    /// Finish needs the table page and at least one selected table.
    /// </summary>
    protected override bool CanPerformWizardAction()
    {
      return CurrentPage is SqlTablesSelectionPage && ((GetDefinitionData)wizardData).SqlTablesManager.SqlDatabaseSelectedCount > 0;
    }

    public override bool CanMoveNext()
    {
      // The database page allows Next only once an SQL database is set.
      if (CurrentPage is DataBaseSelectionPage)
      {
        if (((GetDefinitionData)wizardData).SqlDataBase == null)
        {
          return false;
        }
      }
      //The table selection page is the last page of the wizard.
      else if (CurrentPage is SqlTablesSelectionPage)
      {
        return false;
      }

      return base.CanMoveNext();
    }

    /// <summary>
    /// Runs the native Get Definition action on the selected tables. It returns the formatted
    /// message when the engine reports one, otherwise the base result.
    /// </summary>
    public override object HandleFinish()
    {
      object result = base.HandleFinish();

      IntPtr messageInfoPtr;
      // The current database handle goes to the native call as marshalled extra data, and the
      // engine writes there the data source it defined (-1 from the tree view in, its Isn out).
      // That data is freed in the finally block.
      StudioDllWrapper.SqlTablesExtraData sqlTablesExtraData = new StudioDllWrapper.SqlTablesExtraData(((GetDefinitionData)wizardData).CurrentDbh);
      IntPtr extraData = MarshalObject.MarshalStructure(sqlTablesExtraData);
      StudioDllWrapper.Instance.PerformDataCollectionAction(StudioDllWrapper.DataCollectionAction.GetDefinition, ((GetDefinitionData)wizardData).SqlTablesManager.Handle, ref extraData, out messageInfoPtr);

      try
      {
        // Read back into the record itself: it has no parameterless constructor to make another.
        Marshal.PtrToStructure(extraData, sqlTablesExtraData);
        ((GetDefinitionData)wizardData).CurrentDbh = sqlTablesExtraData.dbhIsn;
        StudioDllWrapper.MESSAGE_INFO messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfoPtr, typeof(StudioDllWrapper.MESSAGE_INFO));
        // A message from the engine carries its text as the first parameter, which replaces the
        // result.
        if (messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS && messageInfo.ParamsCnt > 0)
        {
          object[] messageParameters;

          MessageFormatter.GetFormattedMessage(messageInfo, out messageParameters);
          result = messageParameters[0];//the formatted message
        }
      }
      finally
      {
        // Both native buffers are freed even if reading the message throws.
        Marshal.FreeHGlobal(messageInfoPtr);
        MarshalObject.FreeMarshaledStructure(extraData);
      }
      // Data sources are reloaded and then refreshed after the import changes them.
      ProjectManager.Instance.MainComponent.ReloadElements(new DllObjectType[] { DllObjectType.DataSources });
      ProjectManager.Instance.MainComponent.RefreshElements(new DllObjectType[] { DllObjectType.DataSources });
      return result;
    }

    public bool CanSelectAll()
    {
      return CurrentPage is SqlTablesSelectionPage;
    }
  }
}
