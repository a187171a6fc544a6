/*
 * Collects designer components that were added, deleted or reparented, plus the parents of added
 * controls. These go into four lists that are created empty and never replaced. Add appends
 * another instance's lists onto these, keeping order and duplicates, so batches of changes merge
 * into one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
#pragma warning disable S3218 // Shadowing not allowed "DesignerForm"
  public class UpdatedComponents
#pragma warning restore S3218
  {

    #region Properties
    public List<IDesignerComponentData> AddedList { get; private set; }
    /// <summary>
    /// This list is filled separately from AddedList; the code does not pair its entries with
    /// AddedList by index.
    /// </summary>
    public List<Component> AddedControlsParentList { get; private set; }
    public List<Component> DeletedList { get; private set; }
    public List<IDesignerComponentData> ParentChangedControlsList { get; private set; }
    #endregion

    #region Constructor
    public UpdatedComponents()
    {
      AddedList = new List<IDesignerComponentData>();
      AddedControlsParentList = new List<Component>();
      DeletedList = new List<Component>();
      ParentChangedControlsList = new List<IDesignerComponentData>();
    }
    #endregion

    public void Add(UpdatedComponents updatedComponents)
    {
      AddedList.AddRange(updatedComponents.AddedList);
      AddedControlsParentList.AddRange(updatedComponents.AddedControlsParentList);
      DeletedList.AddRange(updatedComponents.DeletedList);
      ParentChangedControlsList.AddRange(updatedComponents.ParentChangedControlsList);
    }
  }
}
