using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.controls.designers;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// DesignerTabControl peer
    /// </summary>
    class DesignerTabControlPeer: DesignerContainerPeer
    {        
        private DesignerTabControl tabControl; 
        private IDesignerHost DesignerHost { get { return tabControl.GetDesignerHost(); } }
         const int DEFAULT_IMAGE_INDEX = -1; //indicate no image selection

        protected override bool SetLocationBeforeRealCreate
        {
            get { return true; }
        }

        private List<Control> missingControls = new List<Control>();

        /// <summary>MgTabControl peer constructor</summary>
				public DesignerTabControlPeer(IDesignerComponent control)
            : base(control)
		{			
			tabControl = (DesignerTabControl)Control;

            propertySetterMethods.Add(Property.PropType.TabControlSide, new SetPropertyDelegate(SetTabControlSideProperty));
            propertySetterMethods.Add(Property.PropType.TabControlTabsWidth, new SetPropertyDelegate(SetTabControlTabWidthProperty));
            propertySetterMethods.Add(Property.PropType.Label, new SetPropertyDelegate(SetItemListProperty));
            propertySetterMethods.Add(Property.PropType.DisplayList, new SetPropertyDelegate(SetItemListProperty));
            propertySetterMethods.Add(Property.PropType.ImageFilename, new SetPropertyDelegate(SetImageFilenameProperty));
            propertySetterMethods.Add(Property.PropType.ImageListIndexes, new SetPropertyDelegate(SetImageListIndexesProperty));
            propertySetterMethods.Add(Property.PropType.TitleColor, new SetPropertyDelegate(SetTitleColorProperty));
            propertySetterMethods.Add(Property.PropType.HotTrackColor, new SetPropertyDelegate(SetHotTrackColorProperty));
            propertySetterMethods.Add(Property.PropType.TitlePadding, new SetPropertyDelegate(SetTitlePaddingProperty));
            propertySetterMethods.Add(Property.PropType.SelectedTabColor, new SetPropertyDelegate(SetSelectedTabColorProperty));
        }
        public override void RegisterEventHandlers()
        {
            base.RegisterEventHandlers();
            this.tabControl.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        }

        public override void UnRegisterEventHandlers()
        {
            base.UnRegisterEventHandlers();
            this.tabControl.SelectedIndexChanged -= new EventHandler(OnSelectedIndexChanged);
        }
        protected override void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is TabPage)
            {
                string tabDisplayList = (string)ValueFromProperty(Property.PropType.DisplayList);
                string tabLabel = (string)ValueFromProperty(Property.PropType.Label);
                if (!string.IsNullOrEmpty(tabDisplayList))
                {
                    // DisplayList is extended only when it already has entries, while Label always
                    // gets the new page text, so an empty DisplayList stays empty.
                    tabDisplayList = tabDisplayList + ", " + e.Control.Text;
                    this.PropertyListContainer.PropertiesViewModel.SetPropertyValue(Property.PropType.DisplayList, tabDisplayList, false);
                }
                if (!string.IsNullOrEmpty(tabLabel))
                {
                    tabLabel = tabLabel + ", ";
                }
                tabLabel = tabLabel + e.Control.Text;
                this.PropertyListContainer.PropertiesViewModel.SetPropertyValue(Property.PropType.Label, tabLabel, false);
            }
            else
            {
                base.Control_ControlAdded(sender, e); 
            }          
        }

        
        public override void AddChild(System.ComponentModel.Component child)
        {
            // The layer is read from the outermost linked parent, so a linked control always
            // follows the page of the control it is linked to.
            Program.Forms.ControlData childData = GetControlDataForLayer((Program.Forms.ControlData)((IDesignerComponent)child).DesignerComponentPeer.GetDesignerComponentData());
            int controlLayer = childData.PropList.Layer;
            //This will handle a control (button for example) being parented when it's layer property is 0
            if (controlLayer == 0)
            {
                controlLayer = 1;
            }
            // A layer value is 1-based while TabPages is 0-based, so layer 3 lands on TabPages[2];
            // a layer of 0 was already mapped to 1 above so it ends up on the first page.
            int index = controlLayer - 1;
            if (index < 0 || index >= tabControl.TabPages.Count)
            {
                // A child whose tab page does not exist yet is parked here and placed later by
                // AddMissingControls, once SetItemListProperty has created enough pages.
                this.missingControls.Add((Control)child);
                return;
            }
            TabPage tabPage = tabControl.TabPages[index];           
            tabPage.Controls.Add((Control)child);
            // Index 0 puts the newest child at the front of the page's z-order.
            tabPage.Controls.SetChildIndex((Control)child, 0);
            // Linked children are carried to the same page, and MoveLinkedChildren recurses so
            // links of links follow as well.
            MoveLinkedChildren(childData, index);
        }
        private void MoveLinkedChildren(Program.Forms.ControlData parent, int index)
        {
            foreach (var child in parent.GetChildControls())
            {
                if (child.IsLinkedControl)
                {
                    // A linked child not found under this control is skipped, but its own linked
                    // children are still searched.
                    Control childControl = (Control)FindChildControl(x => x.Isn == child.Isn);
                    if (childControl != null)
                    {
                        TabPage tabPage = this.tabControl.TabPages[index];
                        tabPage.Controls.Add(childControl);
                        tabPage.Controls.SetChildIndex(childControl, 0);
                    }                    
                    MoveLinkedChildren(child, index);
                }              
            }
        }   
    
        /// <summary>
        /// Refresh properties after add parent - set Label / Display list propertyes
        /// </summary>
        public override void RefreshPropertiesAfterAddParent()
        {
            base.RefreshPropertiesAfterAddParent();
            ApplyProperty(Property.PropType.Label);
            ApplyProperty(Property.PropType.DisplayList);
        }
       
        /// <summary>
        /// Returns children of the container (TabPages). Overriden since tab control children are within TabPages
        /// </summary>
        public override List<Control> Children
        {
            get
            {
                List<Control> children = new List<Control>();

                foreach (TabPage tabPage in this.tabControl.TabPages)
                {
                    foreach (Control child in tabPage.Controls)
                    {
                        children.Add(child);
                    }
                }
                return children;
            }
        }

        /// <summary>
        /// Returns offset of starting client area from that start of display area in pixels. 
        /// </summary>
        internal override int GetClientAreaOffsetInPixels(Axis axis)
        {
            int offsetInPixels;
            if (axis == Axis.X)
                offsetInPixels = this.tabControl.DisplayRectangle.X;
            else
                offsetInPixels = this.tabControl.DisplayRectangle.Y;
            return offsetInPixels;
        }
        /// <summary>
        /// Re order children according to their index
        /// </summary>
        protected override void ReorderChildren()
        {
            foreach (TabPage tabPage in Control.Controls)
            {
                //get children of the tab page
                SortedList<int, Control> sortedList = new SortedList<int, Control>();
                foreach (Control child in tabPage.Controls)
                {
                    // The position of each child's data in the form's element collection is its
                    // sort key; a duplicate position would throw in SortedList.Add.
                    int index = ParentForm.ControlsDataMEM.DataElementCollection.Items.IndexOf((ITableElement)((IDesignerComponent)child).DesignerComponentPeer.ControlData);
                    sortedList.Add(index, child);
                }
                int newIndex = 0;
                // Walking in reverse means the element with the highest collection position gets
                // child index 0, the front of the z-order.
                foreach (KeyValuePair<int, Control> item in sortedList.Reverse())
                {
                    tabPage.Controls.SetChildIndex(item.Value, newIndex);
                    newIndex++;
                }
            }

        }        

        /// <summary>Returns the selected tab index</summary>
        protected override int GetLayer()
        {
            // SelectedIndex is 0-based and layers are 1-based, so the first page is layer 1 and no
            // selection (-1) gives layer 0.
            return tabControl.SelectedIndex + 1;
        }
        protected override bool CheckParentingRules(CanParentArgs allowDragDropArgs)
        {
           return base.CheckParentingRules(allowDragDropArgs);
        }

        /// <summary>
        /// Removes active tab page from the form
        /// </summary>
        internal void RemoveTabPage()
        {
            DesignerTransaction transaction = DesignerHost.CreateTransaction("Remove tab page");
            ParentForm.UpdateFormState();

            TabPage selTabPage = tabControl.SelectedTab;
            // The index is read before the child controls are deleted so that the same page's
            // entries are removed from DisplayList and Label.
            int tabIndex = ((TabControl)Component).SelectedIndex;

            List<int> controlsToDelete = new List<int>();
            foreach (Control child in selTabPage.Controls)
            {
                if (child is IDesignerComponent)
                {
                    controlsToDelete.Add(((IDesignerComponent)child).DesignerComponentPeer.ControlData.Isn);
                }
            }
            if (controlsToDelete.Count > 0)
            {
                ParentForm.DeleteControls(controlsToDelete);
            }

            Program.Forms.ControlData ctlData = (Program.Forms.ControlData)ParentForm.ControlsDataMEM.GetByIsn(ControlData.Isn);

            // update the tab page which is left after the removed tab page
            string displayList = (string)ValueFromProperty(Property.PropType.DisplayList);
            string label = (string)ValueFromProperty(Property.PropType.Label);

            if (!string.IsNullOrEmpty(displayList))
            {
                List<string> displayListItems = new List<string>(ChoiceUtils.GetDisplayListFromString(displayList, false, false, false, false));
                //Sometimes there is no DISPLAY-LIST property for some reason even though there are controls
                if (displayListItems.Count > tabIndex)
                {
                    displayListItems.RemoveAt(tabIndex);
                    ctlData.PropertiesViewModel.SetPropertyValue(Property.PropType.DisplayList, string.Join(", ", displayListItems), false);
                }
            }
            if (!string.IsNullOrEmpty(label))
            {
                List<string> labels = new List<string>(ChoiceUtils.GetDisplayListFromString(label, false, false, false, false));
                //Sometimes there is no LABEL property for some reason even though there are controls
                if (labels.Count > tabIndex)
                {
                    labels.RemoveAt(tabIndex);
                    ctlData.PropertiesViewModel.SetPropertyValue(Property.PropType.Label, string.Join(", ", labels), false);
                }
            }
            //update layers in the next tab pages
            for (int index = tabIndex + 1; index < tabControl.TabCount; index++)
            {
                foreach (IDesignerComponent controlDesignerComponent in this.tabControl.TabPages[index].Controls)
                {
                    Program.Forms.ControlData childData = (Program.Forms.ControlData)ParentForm.ControlsDataMEM.GetByIsn(controlDesignerComponent.DesignerComponentPeer.ControlData.Isn);
                    // The layer is stored as a char, so the index is cast rather than boxed as an
                    // int.
                    childData.PropertiesViewModel.SetPropertyValue(Property.PropType.Layer, (char)(index), false);
                }

            }

            // Commit comes after all property edits so the deletion and relabelling are undone as
            // one step.
            transaction.Commit();
            RefreshControl();
        }

        /// <summary><see cref="ControlData.ControlDesignerComponentChildren"/></summary>
        public override IList<System.ComponentModel.IComponent> DocumentOutlineChildren
        {
            get
            {
                //Starting from layer one is correct
                IList<IComponent> components = base.DocumentOutlineChildren;
                //Get controls with layer 0
                if (tabControl.TabPages.Count > 0)
                {
                    // Only the first page is scanned because children with an out-of-range layer
                    // are always placed there.
                    foreach (Control designerComponent in tabControl.TabPages[0].Controls)
                    {
                        int layer = ((IDesignerComponent)designerComponent).DesignerComponentPeer.PropertyListContainer.PropList.Layer;
                        int index = layer - 1;
                        if (index < 0 || index >= tabControl.TabPages.Count)
                        {
                            // Children whose layer names no existing page are listed first, ahead
                            // of the ones the base returns.
                            components.Insert(0, designerComponent);
                        }
                    }
                }
                return components;
            }
        }

        /// <summary> Refreshes the control</summary>
        public override void RefreshControl()
        {
            base.RefreshControl();
        }


		protected override void UpdateLinkedControlsVisibility()
		{
			// Parked controls are placed before visibility is updated so they are included in it.
			AddMissingControls();
			base.UpdateLinkedControlsVisibility();
		}

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLinkedControlsVisibility();
            ((DesignerFormPeer)((DesignerForm)this.Control.FindForm()).DesignerComponentPeer).OnRefreshPreviewPane();
        }

        #region Set properties

        /// <summary>Sets the Tab control side</summary>
        /// <param name="value">SideType value</param>
        void SetTabControlSideProperty(object value)
        {
            // Unregister handlers on changing alignment only (this way we can change the alignment without changing the value of the meta-property)
			UnregisterEvents();
			ControlUtils.SetTabAlignment(tabControl, (SideType)value);
			RegisterEvents();
        }

        /// <summary>Sets the Tabs width property</summary>
        void SetTabControlTabWidthProperty(object value)
        {
            tabControl.SuspendPaint = true;
            // SizeChanged is detached so resizing the tabs does not trigger the size-change
            // handling of the control.
            base.Control.SizeChanged -= this.Control_SizeChanged;
            tabControl.TabsWidth = (TabControlTabsWidth)value;
            tabControl.SuspendPaint = false;
            base.Control.SizeChanged += this.Control_SizeChanged;
        }

        /// <summary>Sets the display list property</summary>
        void SetItemListProperty(object value)
        {
            UnregisterEvents();
            UnRegisterEventHandlers();
            int prevIndex = tabControl.SelectedIndex;
            int currCount = tabControl.TabCount;
            string[] itemList = ChoiceControlUtils.GetItemlist((string)ValueFromProperty(Property.PropType.DisplayList), (string)ValueFromProperty(Property.PropType.Label), false);

            //make sure that the list that we got/loaded has at least one to the tab control
            if (itemList.Length == 0)
            {
                //could not laod, so there is no control element, we put the empty string in there instead
                itemList = new string[1];
                itemList[0] = " ";
            }

            //This is important as when we set the tab pages to a bunch of strings, the extra controls are removed so we need to re add them
            //to the first tab. This has to be the first set otherwise MoveChildrenAccordingToLayer() doesnt work properly
            if (itemList.Length < currCount)
            {
                MoveChildrenToLayerZero(itemList.Length);
            }
            //set tab pages
            tabControl.SetTabPages(itemList);
            
            // New pages start empty with every child on the first page, so children are
            // redistributed by layer only when pages were added.
            if (itemList.Length > currCount)
            {
                MoveChildrenAccordingToLayer();
            }
            //Readds the missing controls (they were in the other tabs, so don't exist)
            AddMissingControls();
            //select first or last tab
            if (currCount == prevIndex + 1 && currCount != 0)
            {
                tabControl.SelectedIndex = tabControl.TabCount - 1;
            }
            else
            {
                tabControl.SelectedIndex = prevIndex;
            }
            //if no tab is selected, make the first selcted
            if (tabControl.SelectedIndex == -1 && this.tabControl.Controls.Count > 0)
            {
                tabControl.SelectedIndex = 0;
            }
            RegisterEvents();
            RegisterEventHandlers();
            //apply icons property 
            ApplyProperty(Property.PropType.ImageListIndexes);
        }
        /// <summary>
        /// Moves any children of the removed tabs back to the first tab
        /// </summary>
        /// <param name="tabListLength"></param>
        private void MoveChildrenToLayerZero(int tabListLength)
        {
            //When we set the tab pages to a bunch of strings, the extra controls are removed
            //so we need to re add them to the first tab
            int numTabs = this.tabControl.TabCount;
            int i = 0;
            //if there are more controltabs then tabs in the tabcontrol some controls will lose their parent so we move them to the first tab.
            if (tabListLength < numTabs)
            {
                TabPage firstPage = null;
                //get first page
                firstPage = this.tabControl.TabPages[0];
                for (i = tabListLength; i < numTabs; i++)
                {
                    //move the controls in the tab page we are deleting to the first page
                    //we create a copy of the controls collection as the original list will change as controls loose thier parent
                    foreach (Control control in new List<Control>(this.tabControl.TabPages[i].Controls.Cast<Control>()))
                    {
                        firstPage.Controls.Add(control);
                        //set the index otherwise they would be added at the end so z order will be messed
                        firstPage.Controls.SetChildIndex(control, 0);
                    }
                }               
            }
        }
        /// <summary>
        /// Moves any children to the tab they belong to according to their layer (used when adding tabs as childen were all in tab 0 due to SetTabPages)
        /// </summary>
        private void MoveChildrenAccordingToLayer()
        {
            int layer = 0;
            int idx = 0;
            //when we add tab pages, all the children end up in the first tab
            //all controls .. when we add more tab controls the children will be put into the first tab
            //so we need to sort them out and put them in the correct tabs
            int i = 0;
            foreach (Control control in new List<Control>(this.tabControl.TabPages[i].Controls.Cast<Control>()))
            {
                Studio.DataElement.IPropertyListContainer dbData = ((IDesignerComponent)control).DesignerComponentPeer.PropertyListContainer;
                if (!((IDesignerComponent)control).DesignerComponentPeer.ControlData.IsLinkedControl)
                {
                    layer = dbData.PropList.Layer;
                    if (layer == 0)
                    {
                        layer = 1; //leave at tab #0
                    }
                    // Controls whose layer already matches the first page stay put; linked
                    // controls are moved along with their link parent instead.
                    if (layer != i + 1)
                    {
                        idx = layer - 1;
                        if (idx >= 0 && idx < this.tabControl.TabPages.Count)
                        {
                            this.tabControl.TabPages[idx].Controls.Add(control);
                            this.tabControl.TabPages[idx].Controls.SetChildIndex(control, 0);
                            MoveLinkedChildren(((IDesignerComponent)control).DesignerComponentPeer.ControlData, idx);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Move controls that could not be added (due to tab not being defined) to tab 1
        /// The controls are moved back based on their layer property
        /// </summary>
        private void AddMissingControls()
        {
            foreach (Control child in this.missingControls)
            {
                int index = GetControlDataForLayer((Program.Forms.ControlData)((IDesignerComponent)child).DesignerComponentPeer.GetDesignerComponentData()).PropList.Layer;
                if (index == 0)
                {
                    index = 1;
                }
                int controlLayer = index - 1;
                // A layer still beyond the page count falls back to the first page; TabPages[0]
                // must exist, which SetItemListProperty guarantees.
                if (controlLayer < 0 || controlLayer >= tabControl.TabPages.Count)
                {
                    tabControl.TabPages[0].Controls.Add(child);
                }
                else
                {
                    this.tabControl.TabPages[controlLayer].Controls.Add(child);
                }
            }
            // The list is emptied so each parked control is added only once.
            this.missingControls.Clear();
        }

        /// <summary>Sets the image file property</summary>
        void SetImageFilenameProperty(object value)
        {
            string imagefile = value as string;
            if (!string.IsNullOrEmpty(imagefile))
            {
                tabControl.ImageList = ImageLoader.LoadImageList(imagefile, false, true);
            }
            else
            {
                tabControl.ImageList = null;
            }

        }

        /// <summary> Sets the indexes to the images property</summary>
        void SetImageListIndexesProperty(object value)
        {
            string imageListIndexes = value as string;
            UnregisterEvents();
            UnRegisterEventHandlers();
            int prevIndex = tabControl.SelectedIndex;
            //get integer array of image indexes from ';' delimited string                          
            int[] pageIndex = Misc.GetIntArray(imageListIndexes);
            //set .Net Tab Page ImageIndex property, Need to decrement the index by one as the indexing is different in .Net
            int imageIndex = DEFAULT_IMAGE_INDEX;
            // Pages beyond the supplied indexes are reset to no image rather than keeping an old
            // one.
            for (int i = 0; i < tabControl.TabPages.Count; i++) // runs on tabControl.TabPages instead of pageIndex array becauase we want to reset remaining tabs imageIndex when pageIndex array length is less then tabControl.TabPages
            {
                if (i < pageIndex.Length)
                    imageIndex = pageIndex[i] - 1;
                else
                    imageIndex = DEFAULT_IMAGE_INDEX;
                if (tabControl.TabPages[i].ImageIndex != imageIndex)
                {
                    tabControl.TabPages[i].ImageIndex = imageIndex;
                }
            } //for

            //set the IconWidth for MgTabControl to display the image correctly
            int iconwidth = 0;
            // Icon space is reserved only when an image list exists and at least one index was
            // given; otherwise it is 0.
            if (tabControl.ImageList != null && pageIndex.Length != 0) //ImageList must exist
                iconwidth = tabControl.ImageList.ImageSize.Width;
            tabControl.IconWidth = iconwidth;

            if (tabControl.SelectedIndex != prevIndex)
            {
                tabControl.SelectedIndex = prevIndex;
            }
            RegisterEvents();
            RegisterEventHandlers();
        }

        /// <summary>
        /// Returns controlData that is true for the given Layer
        /// </summary>
        /// <param name="controlData"></param>
        /// <returns></returns>
        Program.Forms.ControlData GetControlDataForLayer(Program.Forms.ControlData controlData)
        {
            if (controlData.IsLinkedControl)
            {
                // Follows LinkedParent up the chain until a control that is not linked is reached.
                while (controlData.IsLinkedControl)
                {
                    controlData = controlData.LinkedParent;
                }
            }
            return controlData;
        }


        /// <summary> Sets the title color property</summary>
        void SetTitleColorProperty(object value)
        {
            UnregisterEvents();
            // The value arrives boxed as long, so it is unboxed to long before narrowing to int.
            int intColor = (int)(long)value;
			MgTabControl tc = (MgTabControl)Control;
			// Colour numbers are 1-based into the application colour table, so colour 3 is entry
			// 2; 0 or less clears to the default colour.
			if (intColor > 0)
			{
				ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[intColor - 1];
				tc.TitleColor = colorItem.GetBackColor(true, true);
				tc.TitleFgColor = colorItem.GetForeColor();
			}
			else
			{
				tc.TitleColor =
					tc.TitleFgColor = System.Drawing.Color.Empty;
			}

			RegisterEvents();
		}

		void SetSelectedTabColorProperty(object value)
		{
            int intColor = (int)(long)value;
			MgTabControl tc = (MgTabControl)Control;
			if (intColor > 0)
			{
				ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[intColor - 1];
				tc.SelectedTabColor = colorItem.GetBackColor(false, false);
				tc.SelectedTabFgColor = colorItem.GetForeColor();
			}
			else
			{
				tc.SelectedTabColor =
					tc.SelectedTabFgColor = System.Drawing.Color.Empty;
			}
		}

		void SetHotTrackColorProperty(object value)
		{
        }

		protected override void SetFontProperty(object value)
		{
            int intFont = (int)(long)value;
            // Font numbers are 1-based; a value of 0 would index -1 and throw.
            FontItem fontItem = StudioEnvironment.ApplicationFontItemCollection[intFont - 1];
			((IFontOrientation)Control).FontOrientation = fontItem.Orientation;

			base.SetFontProperty (value);
		}

		void SetTitlePaddingProperty(object value)
		{
			UnregisterEvents();
			UnRegisterEventHandlers();
			// The value arrives boxed as ushort and must be unboxed as such before widening to
			// int.
			tabControl.TitlePadding = (int)(ushort)value;
			RegisterEvents();
			RegisterEventHandlers();
        }
        #endregion
    }
}
