#region Using Directives

using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using com.torrimex.controls;

using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  /// <summary>
  /// Designer peer for ListBox and ComboBox
  /// </summary>
  class DesignerListControlPeer : DesignerControlPeer
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="control"></param>
    public DesignerListControlPeer(IDesignerComponent control)
      : base(control)
    {
      // Label and DisplayList both feed the item list, so a change to either rebuilds the items.
      propertySetterMethods.Add(PropType.Label, SetItemListProperty);
      propertySetterMethods.Add(PropType.DisplayList, SetItemListProperty);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets a value indicating whether [increase height when set from property].
    /// </summary>
    /// <value>
    /// <c>true</c> if [increase height when set from property]; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool IncreaseHeightWhenSetFromProperty
    {
      get { return true; }
    }

    /// <summary>
    /// Gets a value indicating whether [set location before real create].
    /// </summary>
    /// <value>
    /// <c>true</c> if [set location before real create]; otherwise, <c>false</c>.
    /// </value>
    protected override bool SetLocationBeforeRealCreate
    {
      get { return true; }
    }
    #endregion

    #region Internals

    /// <summary>
    /// Registers the event handlers.
    /// </summary>
    public override void RegisterEventHandlers()
    {
      base.RegisterEventHandlers();
      GetIChoiceControl().SelectedIndexChanged += OnSelectedIndexChanged;
    }

    /// <summary>
    /// Unregisters the event handlers.
    /// </summary>
    public override void UnRegisterEventHandlers()
    {
      base.UnRegisterEventHandlers();
      GetIChoiceControl().SelectedIndexChanged -= OnSelectedIndexChanged;
    }

    /// <summary>
    /// Gets the I choice control.
    /// </summary>
    /// <returns></returns>
    protected virtual IChoiceControl GetIChoiceControl()
    {
      return (IChoiceControl)Control;
    }

    /// <summary>
    /// Sets the height property.
    /// </summary>
    /// <param name="propertyValue">The property value.</param>
    public override void SetHeightProperty(object propertyValue)
    {
      // One pixel is added to the stored height unless a subclass turns this off; for example 20
      // becomes 21.
      base.SetHeightProperty((long)propertyValue + (IncreaseHeightWhenSetFromProperty ? 1 : 0));
    }

    /// <summary>
    /// Implements a custom smart tag for list-box and combo-box.
    /// </summary>
    /// <returns></returns>
    public override bool AllowDesignerActions()
    {
      return true;
    }

    /// <summary>
    /// Sets the control height.
    /// </summary>
    /// <param name="heightInPixels">The height in pixels.</param>
    protected override void SetControlHeight(int heightInPixels)
    {
      var designerListBox = Control as DesignerListBox;
      if (designerListBox != null)
      {
        // The height is rounded down to whole items while the current leftover pixels are kept;
        // with item height 13 and a current height of 100 (leftover 9), a request of 80 gives 74.
        var remainder = designerListBox.Height % designerListBox.ItemHeight;
        heightInPixels = ((heightInPixels - remainder) / designerListBox.ItemHeight) * designerListBox.ItemHeight + remainder;
      }
      base.SetControlHeight(heightInPixels);
    }

    /// <summary>
    /// Called when the selection of the list control changes.
    /// </summary>
    /// <param name="sender">List control</param>
    /// <param name="e">EvantArgs</param>
    private void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      // A selection change may show or hide linked controls and changes what the preview pane
      // shows.
      UpdateLinkedControlsVisibility();
      ((DesignerFormPeer)((DesignerForm)Control.FindForm()).DesignerComponentPeer)
        .OnRefreshPreviewPane();
    }

    /// <summary>
    /// Sets the item list Property.
    /// Sets the values of the Items property from the DisplayList property.
    /// If no values exist in the DisplayList property then it is initialized from the Label property  (B/W compatibility).
    /// </summary>
    private void SetItemListProperty(object value)
    {
      ListControl listControl = (ListControl)Control;

      // DisplayList is used first; Label is used only when DisplayList has no values.
      string[] tmpTable = ChoiceControlUtils.GetItemlist((string)ValueFromProperty(PropType.DisplayList),
          (string)ValueFromProperty(PropType.Label), true);

      var currentItemsList = ControlUtils.GetItemsList(listControl);

      // Rebuilding unchanged items would reset the selection and fire change events, so that is
      // skipped.
      if (AreEqual(tmpTable, currentItemsList))
      {
        return;
      }

      // Events stay off while items are replaced, so selection changes here don't refresh linked
      // controls or the preview.
      UnregisterEvents();

      UnRegisterEventHandlers();

      int currentIndex = listControl.SelectedIndex;
      // The selection is cleared before the items are replaced so the old index never points into
      // the new list.
      listControl.SelectedIndex = -1;
      ControlUtils.SetItemsList(listControl, tmpTable);

      // A new control with items starts on the first item; otherwise the old index is kept when
      // still in range, with no selection becoming the first item.
      if (!initialized && tmpTable.Length > 0)
      {
        listControl.SelectedIndex = 0;
      }
      else
      {
        if (currentIndex < tmpTable.Length && tmpTable.Length > 0)
        {
          listControl.SelectedIndex = (currentIndex < 0) ? 0 : currentIndex;
        }
      }
      // Refresh properties pane properties, as the items have been populated and the selected item may have changed
      IComponentChangeService changeService =
         (IComponentChangeService)Component.Site.GetService(typeof(IComponentChangeService));
      // The properties pane is refreshed between the changing and changed notices so the designer
      // records the new selection.
      changeService.OnComponentChanging(Component, null);
      PropertiesPresenter.RefreshPropertiesPresenter();
      changeService.OnComponentChanged(Component, null, null, null);

      // Events are turned back on only after the list and selection are stable.
      RegisterEvents();

      RegisterEventHandlers();
    }

    private bool AreEqual(string[] array, ArrayList arrayList)
    {
      if (array.Length != arrayList.Count)
        return false;

      for (int i = 0; i < array.Length; i++)
      {
        // Items are compared in order, so the same items in another order count as different.
        if (!object.Equals(array[i], arrayList[i]))
          return false;
      }

      return true;
    }
    #endregion
  }
}
