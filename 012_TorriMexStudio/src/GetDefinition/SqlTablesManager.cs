/*
 * Holds the tables of one SQL database as selectable rows, kept in step with a native-side list
 * through the wrapper's info item structure. SqlTablesManager opens that list when it is
 * constructed and refuses every structural edit, so the checkbox is the only thing a user can
 * change. Each checkbox toggle reaches ScreenPropertyChanged, which adjusts a selected-table
 * counter and writes the row back to the native list. IniCollectionInfo must run whenever the
 * collection is replaced, so that the counter restarts at zero and the new rows get their
 * handlers.
 */
using System;
using System.ComponentModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GetDefinition
{
  class SqlDatabaseTable : TableDataElementBase<StudioDllWrapper.SQL_DATABASE_INFO_ITEM> 
  {
    public override int Isn
    {
      get; set;
    }

    public override int HeaderIsn
    {
      get; set;
    }

    [ColumnProperties(DisplayIndex = 1, IsVisible = true, ControlType = ControlTypes.TextBlock)]
    public string Name
    {
      get; set;
    }

    bool isSelected = false;
    [ColumnProperties(DisplayIndex = 2, IsVisible = true, ControlType = ControlTypes.CheckBox, HeaderResourceKey = "Select_s")]
    [PropertyUsedInHashCode]
    public bool IsSelected
    {
      get { return isSelected; }
      set
      {
        if (isSelected != value)
        {
          isSelected = value;
          OnPropertyChanged(nameof(IsSelected));
        }
      }
    }

    /// <summary>
    /// Only the isn and the selection flag are written back; the name is never copied to the native
    /// item.
    /// </summary>
    protected override void ConvertToDllElement(StudioDllWrapper.SQL_DATABASE_INFO_ITEM dllElement)
    {
      dllElement.isn = Isn;
      dllElement.isSelected = IsSelected;
    }

    /// <summary>
    /// Converts a dll Element into Studio.
    /// </summary>
    /// <param name="dllElement">The DLL element.</param>
    protected override void ConvertFromDllElement(StudioDllWrapper.SQL_DATABASE_INFO_ITEM dllElement)
    {
      Isn = dllElement.isn;
      Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
      // This sets the field rather than the property, so loading a row raises no PropertyChanged,
      // leaves the selected count untouched and sends no update back.
      isSelected = false;
    }
  }

  /// <summary>
  /// SqlTablesManager
  /// </summary>
  public class SqlTablesManager : MultipleElementManager
  {
    public SqlTablesManager() : base(DllObjectType.EnvironmentSqlDatabaseInfo)
    {
      dataElementCollection = new DataElementCollection(delegate { return new SqlDatabaseTable(); }, Log);
      Open();
      InitData();
    }

    internal override bool IsGroupItem(object o)
    {
      return false;
    }

    internal override bool CanCreateLine(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool CanDeleteLine(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool CanCreateLineBefore(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
    {
      errorMessage = string.Empty;
      return true;
    }

    internal override Type ElementType
    {
      get { return typeof(SqlDatabaseTable); }
    }

    internal override bool CanEditItem(ITableElement CurrentItem)
    {
      return CurrentItem != null;
    }

    internal override bool CanExecuteChecker(ITableElement CurrentItem)
    {
      return false;
    }

    public override void CommitChanges(Object currentEdit)
    {
    }


    /// <summary>
    /// The count is static, so every SqlTablesManager instance shares it, and only
    /// IniCollectionInfo resets it. Example: selecting three rows and then clearing one leaves 2.
    /// </summary>
    static int sqlDatabaseSelectedCount = 0;
    public int SqlDatabaseSelectedCount
    {
      get { return sqlDatabaseSelectedCount; }
    }

    public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(SqlDatabaseTable.IsSelected):
          if (((SqlDatabaseTable)sender).IsSelected)
          {
            sqlDatabaseSelectedCount++;
          }
           else
          {
            sqlDatabaseSelectedCount--;
          }
          // Each toggle writes the changed row straight back through the manager's handle.
          UpdateElement(Handle, (IDataElement)sender);
          break;
        default:
          base.ScreenPropertyChanged(sender, e);
          break;
      }
    }

    public void IniCollectionInfo()
    {
      // Freshly loaded rows start unselected (see ConvertFromDllElement), so zero matches the new
      // collection.
      sqlDatabaseSelectedCount = 0;

      // Unregister data element line event handlers for all lines
      foreach (SqlDatabaseTable iTableElement in DataElementCollection)
      {
        // Unregistering first means a row that is already hooked up does not end up with its
        // handler attached twice.
        UnregisterLineEventHandlers(iTableElement);
      }
      //Reregistration is required, since the collection has been changed and handlers are lost
      foreach (SqlDatabaseTable iTableElement in DataElementCollection)
      {
        RegisterLineEventHandlers(iTableElement);
      }
    }

    public void SelectAllTables()
    {
      foreach (SqlDatabaseTable sqlTable in DataElementCollection)
      {
        // Each row that flips to selected goes through ScreenPropertyChanged, so the counter rises
        // once for every row that was not already selected.
        sqlTable.IsSelected = true;
      }
    }
  }
}
