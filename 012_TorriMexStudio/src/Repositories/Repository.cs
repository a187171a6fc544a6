/*
 * Generic base for a project repository: a list of data elements of one type, optionally grouped
 * into folders held in a separate folder collection. Construction either copies only a component's
 * exposed items, skipping unavailable isns, or opens the full native list, loads it and opens its
 * folders. Line creation, deletion and moves first work out the folder for the line and a
 * reference row to insert after. They then mark the repository dirty and refresh the folders. When
 * rollback is not supported, each commit, folder creation and folder deletion saves at once.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation.CheckerResults;
using System;
using System.Collections.Generic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.LineManipulation;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using TorriMex.Studio.Navigation;
using com.torrimex.util;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.Repositories
{
  public abstract class Repository<DataElementType> : RepositoryBase where DataElementType  : ITableElement, new()
  {
    internal Repository(DllObjectType objectType, ComponentBase componentBase, bool onlyExposedItems) : base(objectType)
    {
      ComponentBase = componentBase;
      if (onlyExposedItems)
      {
        // In this path the exposed items go into a managed collection, and there is no Open,
        // InitData or folder load.
        GetExposedItems();
      }
      else
      {
        InitRepositoryData(componentBase);
      }
    }

    /// <summary>
    /// Returns the one-based position of the first item in folderIsn, or 0 when the folder has
    /// none. Example: headers [0, 5, 5] with folder 5 give 2.
    /// </summary>
    internal int GetStartIndexForFolder(int folderIsn)
    {
      for (int i = 0; i < Items.Count; i++)
      {
        if (Items[i].HeaderIsn == folderIsn)
        {
          return i + 1;
        }
      }
      return 0;
    }

    private void GetExposedItems()
    {
      MagicObjects currMagicObjectType = ProjectManager.DllObjectTypetoMagicObjects(DllObjectType);
      var exposedItems = (ComponentBase as Component).GetExposedItemsCollection(currMagicObjectType);

      dataElementCollection = new DataElementCollectionManaged(Log);
      foreach (ITableElement iTableElement in exposedItems)
      {// load items into rep
        // Items whose isn IsnIsForItemNotAvailable flags are left out of the repository.
        if (ComplexIsn.IsnIsForItemNotAvailable(iTableElement.Isn))
        {
          continue;
        }
        dataElementCollection.AddItem(iTableElement);
      }
    }

    internal Repository(DllObjectType objectType, ComponentBase componentBase) : this(objectType, componentBase, false)
    {
    }

    private void InitRepositoryData(ComponentBase componentBase)
    {
      // Rows are created through CreateItem, so each one gets the screen handlers and the property
      // callback.
      dataElementCollection = new DataElementCollection(CreateItem, Log, SetDirty);
      dataElementCollection.SupportRollback = SupportRollback;
      // The rollback setting is applied here only when a folder collection already exists at this
      // point.
      if (folderCollection != null)
      {
        folderCollection.SupportRollback = SupportRollback;
      }
      ComponentBase = componentBase;
      Open();

      InitData();
      OpenFolderCollection();

    }

    internal ComponentBase ComponentBase {
      get; set;
    }

    /// <summary>
    /// Returns a single word name for the types of objects held by the repository, et. criterria. 
    /// </summary>
    protected virtual string ItemTypeName
    {
      // Null by default, which turns off checker grouping. A derived repository returns a word
      // here to get one result node per item.
      get { return null; }
    }

    /// <summary>
    /// Indicates if the item is a checker node, by looking at the ItemTypeName (if not empty then a node should be created even if empty).
    /// </summary>
    protected bool IsCheckerNode
    {
      get { return (ItemTypeName != null); }
    }


    /// <summary>
    /// Registers the data element line event handlers.
    /// </summary>
    public override void RegisterLineEventHandlers(ITableElement iTableElement)
    {
      iTableElement.PropertyChanged += ScreenPropertyChanged;
    }

    /// <summary>
    /// Unregisters the data element line event handlers.
    /// </summary>
    public override void UnregisterLineEventHandlers(ITableElement iTableElement)
    {
      iTableElement.PropertyChanged -= ScreenPropertyChanged;
    }

    internal override void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
    {
      // Display indexes are one-based, so the collection index is one less.
      int index = dataElementCollection.DisplayIdxByItem(oldITableElement);
      dataElementCollection.RefreshDataLineByIndex(index - 1, false, false);
    }

    internal override void AfterChangeItemProperty(object currentItem, string property, object newValue)
    {
      RefreshProperties();
    }

    public virtual ITableElement CreateItem(IntPtr marshalledData, object DataManager)
    {
      // Every new element is hooked to ScreenPropertyChanged and given ItemChangePropertyCallback
      // before the collection receives it.
      ITableElement item = new DataElementType();
      RegisterLineEventHandlers(item);
      item.PropertyChangeDelegate = ItemChangePropertyCallback;
      return item;
    }

    /// <summary>
    /// Item update manager for properties not regulary changed.
    /// </summary>
    protected virtual void ItemChangePropertyCallback(object obj, string propertyName, object newVal)
    {
      // The named property must be public on the element's runtime type. Its current value is read
      // and passed to ChangeItemProperty as the old value, and the change is then committed at
      // once.
      System.Reflection.PropertyInfo pi = obj.GetType().GetProperty(propertyName);
      ChangeItemProperty(obj as ITableElement, propertyName, newVal, pi.GetValue(obj, null));
      CommitChanges(obj);
    }

    public override int Isn2DisplayIdx(int isn)
    {
      return dataElementCollection.Isn2DisplayIdx(isn);
    }

    public override int DisplayIdx2Isn(int displayIndex)
    {
      return dataElementCollection.DisplayIdx2Isn(displayIndex);
    }

    internal override Type ElementType
    {
      get { return typeof(DataElementType); }
    }

    internal DataElementType GetByIdx(int displayIndex)
    {
      // Display index 1 is collection element 0.
      return (DataElementType)dataElementCollection[displayIndex - 1];
    }

    internal DataElementType GetByIsn(int isn)
    {
      return (DataElementType)base.GetByIsn(isn);
    }

    /// <summary>
    /// Used by repository parking.
    /// </summary>
    internal override int GetGroupIsn(ITableElement o)
    {
      int groupIsn = 0;
      // A folder's group is the folder itself; a data item's group is the folder in its HeaderIsn.
      if (o is Folder)
      {//FOLDER
        groupIsn = ((Folder)o).Isn;
      }
      else
      {//DATA REPOSITORY ITEM
        groupIsn = o.HeaderIsn;
      }
      return groupIsn;
    }

    public override void CommitChanges(Object currentEdit)
    {
      if (currentEdit is Folder)
      {
        UpdateFolderElement(currentEdit as Folder);
      }
      else
      {
        UpdateElement(Handle, (IDataElement)currentEdit);
      }

      // Without rollback support, every commit is saved immediately.
      if (!SupportRollback)
      {
        Save();
      }
    }


    internal override ITableElement CreateGroupHeaderLine(InsertLocation insertLocation, ITableElement orgCurrentItem)
    {
      int folderIsn = 0;
      // This is the folder of the current row: the folder itself when a folder is selected,
      // otherwise the row's header folder, or 0 for no row.
      folderIsn = GetFolderIsn(orgCurrentItem);

      int folderIsnForTheNewItem = folderIsn;
      if (insertLocation == InsertLocation.BeforeCurrentItem)
      {
        // Inserting before a folder means creating the new folder after the one that precedes it,
        // or at 0 when it is the first.
        folderIsnForTheNewItem = GetPrevFolderIsn(folderIsn);
      }
      // A positive isn means the native side created the folder; any other result returns null and
      // changes nothing here.
      int newItemIsn = StudioDllWrapper.Instance.CreateLine(folderCollection.Handle, folderIsnForTheNewItem, -1);

      if (newItemIsn > 0)
      {  // item insertion succeeded (...)
        // new line on the way
        IsDirty = true;
        folderCollection.GetLine(newItemIsn, folderIsnForTheNewItem);
        if (!SupportRollback)
        {
          FolderCollection.Save();
        }
        // The new folder is read back with GetLine, then returned from the folder items by its
        // isn.
        return folderCollection.Items.GetItemByKey(newItemIsn);
      }
      return null;
    }

    private static int GetFolderIsn(object item)
    {
      if (item == null)
      {
        return 0;
      }
      if (item is Folder)
      {
        return ((Folder)item).Isn;
      }
      // Any non-folder item must be a DataElementType, or the cast throws.
      return ((DataElementType)item).HeaderIsn;
    }

    private int GetFolderIsnForTheNewItem(object currentItem, InsertLocation insertLocation)
    {
      int newFolderIsn = GetFolderIsn(currentItem);
      // Only a before-insert on a folder moves to the previous folder; a new row stays in the
      // folder of the related row.
      if (currentItem is Folder)
      {
        if (insertLocation == InsertLocation.BeforeCurrentItem)
        {
          newFolderIsn = GetPrevFolderIsn(newFolderIsn);
        }
      }
      return newFolderIsn;
    }

    internal ITableElement CreateRepositoryLineBefore(ITableElement beforeItem, int folderForTheNewItem)
    {
      // A selected folder is swapped for the row just before it.
      ITableElement refItem = GetReferenceElementForCreateLine(beforeItem);
      // CreateLine inserts after its reference, so for a data row the reference steps back one
      // row, and at the first row it becomes null. Example: inserting before row 3 gives row 2 as
      // the reference.
      if (refItem != null && beforeItem != null && !(beforeItem is Folder))
      {
        int indexOfItem = dataElementCollection.Items.IndexOf(refItem);
        refItem = indexOfItem > 0 ? dataElementCollection.Items[indexOfItem - 1] : null;
      }
      ITableElement iTableElement = CreateRepositoryLine(refItem, folderForTheNewItem);
      if (folderCollection != null)
      {
        // The folder rows are reloaded after the new line is created.
        folderCollection.RefreshDataCollection();
      }
      IsDirty = true;
      return iTableElement;
    }

    private ITableElement CreateRepositoryLine(ITableElement afterItem, int folderForTheNewItem)
    {
      ITableElement refItem = GetReferenceElementForCreateLine(afterItem);
      ITableElement iTableElement = CreateLine(refItem, folderForTheNewItem);
      IsDirty = true;
      return iTableElement;
    }


    internal override ITableElement CalcNewParkableItemLineManipulation(LineManipulationType lineManipulationType, ITableElement currentItem, ref int newHeaderIsn)
    {
      // For a folder, the new header is the folder itself and the row to work from is the one
      // before that folder.
      if (currentItem is Folder)
      {
        Folder folder = currentItem as Folder;
        newHeaderIsn = folder.Isn;
        currentItem = folder.PrecedingItem;
      }
      else
      {
        newHeaderIsn = currentItem == null ? 0 : currentItem.HeaderIsn;
      }
      return base.CalcNewParkableItemLineManipulation(lineManipulationType, currentItem, ref newHeaderIsn);
    }

    internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement relatedItem)
    {
      int folderForTheNewItem = GetFolderIsnForTheNewItem(relatedItem, insertLocation);

      if (insertLocation == InsertLocation.AfterCurrentItem)
      {
        return CreateRepositoryLine(relatedItem, folderForTheNewItem);
      }
      return CreateRepositoryLineBefore(relatedItem, folderForTheNewItem);
    }

    internal override int LineManipulation(LineManipulationDataDescription lineManipulationDataDescription)
    {
      // The destination folder is worked out as for an insert after the destination item.
      lineManipulationDataDescription.inHeaderIsn = GetFolderIsnForTheNewItem((ITableElement)lineManipulationDataDescription.DestinationItemErb.ReferencedElement, InsertLocation.AfterCurrentItem);
      ITableElement refItem = GetReferenceElementForCreateLine((ITableElement)lineManipulationDataDescription.DestinationItemErb.ReferencedElement);
      // Applied a second time, so if a folder's preceding item is again a folder, that one is also
      // replaced by its preceding item.
      refItem = GetReferenceElementForCreateLine(refItem);
      lineManipulationDataDescription.DestinationItemErb = GetElementReference(refItem);

      int rc = DoLineManipulation(lineManipulationDataDescription);
      // A nonzero result refreshes the folders; the repository is marked dirty either way.
      if (rc != 0 && folderCollection != null)
      {
        folderCollection.RefreshDataCollection();
      }
      IsDirty = true;
      return rc;
    }

    internal override ITableElement GetItemToBeParkAfterLineManipulation(ITableElement prevParkableItem, int newParkableIsn)
    {
      ITableElement parkItem = prevParkableItem;
      if (prevParkableItem is Folder)
      {
        // The parked item is looked up again by isn in the folder or data collection, so the
        // returned object is the instance that collection now holds.
        parkItem = folderCollection.ByIsn(parkItem.Isn);
      }
      else
      {
        parkItem = DataElementCollection.ByIsn(prevParkableItem.Isn);
      }
      return parkItem;
    }

    internal override MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
    {
      MESSAGE_CODE rc = MESSAGE_CODE.CODE_SUCCESS;
      if (element is DataElementType)
      {
        // Read before the delete, while the element still carries its folder, so that folder's
        // line can be refreshed afterwards.
        var prevHeaderIsn = element.HeaderIsn;
        rc = base.DeleteLine(element, operationArgs);
        if (rc == MESSAGE_CODE.CODE_SUCCESS)
        {
          if (prevHeaderIsn != 0)
          {
            folderCollection.RefreshDataLineByIsn(prevHeaderIsn);
          }
          if (folderCollection != null)
          {
            folderCollection.RefreshDataCollection();
          }
        }
      }
      else
      {
        // Anything that is not a DataElementType is deleted as a Folder.
        rc = FolderCollection.DeleteLine((Folder)element, operationArgs);
        IsDirty = true;
        if (!SupportRollback)
        {
          FolderCollection.Save();
        }
      }
      return rc;
    }


    private ITableElement GetReferenceElementForCreateLine(ITableElement currentItem)
    {
      currentItem = GetCurrentItemToParkOnBeforeCreateLine(currentItem);
      return currentItem;
    }

    /// <summary>
    /// return previous isn
    /// </summary>
    /// <param name="currentFolderIsn"></param>
    /// <returns></returns>
    private int GetPrevFolderIsn(int currentFolderIsn)
    {
      int prevIsn = 0;
      if (currentFolderIsn > 0)
      {//new Folder should be added before a certain folder 
        // Example: with folders A, B and C, passing C's isn gives B's isn, while A or isn 0 gives
        // 0.
        int folderIndex = FolderCollection.Isn2Idx(currentFolderIsn);
        if (folderIndex > 0)
        {
          prevIsn = ((Folder)FolderCollection.Items[folderIndex - 1]).Isn;
        }
      }
      return prevIsn;
    }



    private ITableElement GetCurrentItemToParkOnBeforeCreateLine(ITableElement item)
    {
      if (item is Folder)
      {
        return ((Folder)item).PrecedingItem;
      }
      return item;
    }

    internal override bool ValidateFieldData(ITableElement item, string propertyName, object newValue, out string errorMessage)
    {
      // Every value is accepted, with no error message.
      errorMessage = null;
      return true;
    }


    public override void ExecuteChecker(ICheckerResultNode currentResultsNode, ITableElement tableElement, List<NavigationHintBase> navigationHints)
    {
      ICheckerResultNode newCurrentResultsNode;

      if (IsCheckerNode)
      {
        string name = ((IItemName)tableElement).Name;
        // The label joins ItemTypeName, the zero-based position in Items and the name, for example
        // "Table #2. Orders"; the element must implement IItemName.
        newCurrentResultsNode = new CheckerTreeNode(ItemTypeName + " #" + Items.IndexOf(tableElement) + ". " + name);
      }
      else
      {
        newCurrentResultsNode = currentResultsNode;
      }

      base.ExecuteChecker(newCurrentResultsNode, tableElement, navigationHints);

      // The item's node is attached to the parent only when the checker added results under it.
      if (IsCheckerNode && newCurrentResultsNode.Children.Count > 0)
      {
        currentResultsNode.Children.Add(newCurrentResultsNode);
      }
    }
  }
}
