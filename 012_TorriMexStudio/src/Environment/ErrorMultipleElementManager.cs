/*
 * Supplies a fixed, read-only table of error classifications for a picklist. The constructor
 * creates a managed collection and fills it from the errors array in array order, giving the items
 * sequential ids starting at 1. Every create, delete, edit and checker query answers false, and
 * there are no group rows. Field validation accepts any value, and committing changes does
 * nothing, so the list the grid shows always matches the array.
 */
using log4net;
using System;
using System.Reflection;
using TorriMex.Studio.DataElement;
using com.torrimex.util;

namespace TorriMex.Studio.Environment
{
  class ErrorMultipleElementManager : MultipleElementManager
  {
    private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// The field initializer runs before the constructor body, so this array is already set when
    /// FillCollection iterates it. Its order fixes both display order and ids.
    /// </summary>
    ErrorClassific[] errors = new ErrorClassific[]
                                       {
                                         ErrorClassific.BREAK,
                                         ErrorClassific.FILE_ERROR,
                                         ErrorClassific.IO_ERROR,
                                         ErrorClassific.MISSING_OBJECT,
                                         ErrorClassific.RUNTIME,
                                         ErrorClassific.TABLE_ERROR,
                                         ErrorClassific.INSTALLATION_ERROR,
                                         ErrorClassific.CODE_HEADER,
                                         ErrorClassific.CODE_RETURN_ERROR,
                                         ErrorClassific.UNICODE_MODE_ERROR,
                                         ErrorClassific.RESTART,
                                         ErrorClassific.CLIENT_TERMINATE,
                                         ErrorClassific.CLIENT_SESSION_TIMEOUT,
                                         ErrorClassific.UPDATE_TO_WEB,
                                         ErrorClassific.MODIFIED_REC_NEW,
                                         ErrorClassific.SQL_ERROR,
                                         ErrorClassific.LOCKED,
                                         ErrorClassific.CANCELLED,
                                         ErrorClassific.SERVER_DOWN,
                                         ErrorClassific.SERVER_TIMEOUT,
                                         ErrorClassific.WORKMODE_CHANGE,
                                         ErrorClassific.PLUGIN_ERROR,
                                         ErrorClassific.SERVICE_REQUEST_RESTART,
                                         ErrorClassific.VTRESIZE,
                                         ErrorClassific.RESTRICTION_VIOLATION,
                                         ErrorClassific.NOT_AUTHORIZED,
                                         ErrorClassific.DEADLOCK
                                       };

    public ErrorMultipleElementManager() : base(DllObjectType.None)
    {
      // The collection must exist before FillCollection runs, because FillCollection adds to it.
      dataElementCollection = new DataElementCollectionManaged(log);
      FillCollection();
    }

    void FillCollection()
    {
      // Ids run 1, 2, 3 and so on in array order; BREAK gets 1 and DEADLOCK, the 27th entry, gets
      // 27.
      int isn = 1;
      foreach (ErrorClassific error in errors)
      {
        dataElementCollection.AddItem(new PicklistErrorItem(error, isn++));
      }
    }


    /// <summary>
    /// All items are ordinary rows, so each reports group id 0 and none is a group item.
    /// </summary>
    internal override int GetGroupIsn(ITableElement o)
    {
      return 0;
    }

    internal override bool IsGroupItem(object o)
    {
      return false;
    }

    /// <summary>
    /// Both line factories return null, which matches the Can* queries below always refusing
    /// creation.
    /// </summary>
    internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement o)
    {
      return null;
    }

    internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
    {
      return null;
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

    internal override bool CanEditItem(ITableElement CurrentItem)
    {
      return false;
    }

    internal override bool CanExecuteChecker(ITableElement CurrentItem)
    {
      return false;
    }

    /// <summary>
    /// Accepts any value with no error message, since editing is never allowed.
    /// </summary>
    internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
    {
      errorMessage = null;
      return true;
    }

    internal override Type ElementType
    {
      get
      {
        return typeof(PicklistErrorItem);
      }
    }

    /// <summary>
    /// Nothing is written back because the list is never changed.
    /// </summary>
    public override void CommitChanges(object currentEdit)
    {
    }

    public override bool SupportJumpToRow()
    {
      return false;
    }
  }
}
