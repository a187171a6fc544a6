using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers {
    /// <summary>
    /// It is used for Designer control RadioPanel, and child designer control RadioButtons. 
    /// It includes one RadioPanel and one or more child controls RadioButtons.  
    /// RadioPanel as Panel control does the manage of RadioButtons, handling of keyboard.
    /// All the RadioButtons are different but one RadioButton from the others are based on same Referenced Entry.
    /// If one RadioButton be selected, the other RadioButtons based on same Referenced Entry are inplicitly enforced to be unselected.
    /// </summary>
    class DesignerRadioPanelControlPeer : DesignerControlPeer {
        /// <summary>
        /// Kept so the image is only reloaded when the file name changes.
        /// </summary>
        private string ImageFileName { get; set; }

        private Image Image { get; set; }

        //RadioPanel control referenced by designerControl
        private readonly DesignerRadioPanel radioPanel; 
		
		public DesignerRadioPanelControlPeer(IDesignerComponent control) : base(control) {
            radioPanel = (DesignerRadioPanel)Control;
            propertySetterMethods.Add(PropType.Label, SetItemListProperty);
            propertySetterMethods.Add(PropType.DisplayList, SetItemListProperty);
            propertySetterMethods.Add(PropType.ImageFilename, SetImageFileNameProperty);
            propertySetterMethods.Add(PropType.RadioButtonAppearance, SetRadioButtonAppearanceProperty);
            propertySetterMethods.Add(PropType.ChoiceColumns, SetChoiceColumnsProperty);
		}

        public override void RegisterEventHandlers() {
            base.RegisterEventHandlers();
            radioPanel.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        public override void UnRegisterEventHandlers() {
            base.UnRegisterEventHandlers();
            radioPanel.SelectedIndexChanged -= OnSelectedIndexChanged;
        }

        /// <summary>
        /// Controls like DataGrid can have Designer actions, but as a child window
        /// a lot of actions are disallowed.
        /// </summary>
        /// <returns>true if control can have Designer actions</returns>
        public override bool AllowDesignerActions() {
            return true;
        }

        /// <summary>
        /// Sets the form's border style.
        /// </summary>
        /// <param name="borderStyleValue">the border style.</param>
        protected override void SetControlBorderStyleProperty(object borderStyleValue) {
            BorderStyle borderStyle = BorderStyle.None;

            //If BorderStyle value was set to something, use the right border style accordingly.
            if (borderStyleValue is BorderType) {
                switch ((BorderType)borderStyleValue) {
                    case BorderType.None:
                        borderStyle = BorderStyle.None;
                        break;
                        
                    case BorderType.Sunken:
                        borderStyle = BorderStyle.Fixed3D;
                        break;
                        
                    case BorderType.Dotted:
                        borderStyle = BorderStyle.FixedSingle;
                        break;
                }
            }
            
            ((Panel)radioPanel).BorderStyle = borderStyle;
        }


        /// <summary>
        /// Returns the background color (also the sampleColor) for a radio button.
        /// If the radio button has 3D look and special use color is unchecked, use
        /// windows standard background color for radio button.
        /// Else use color as defined (same color as the parent window, for example).  
        /// </summary>
        /// <param name="colorItem">Color Item which holds client/server color(reference) instead of actual color of foreground and background.</param>
        /// <returns>a Color with the right background color for the sample checkbox.</returns>
        protected override Color GetBGColor(ColorItem colorItem) {
            Color bgSampleColor;
            if (!StudioEnvironment.EnvironmentItem.SpecialUseColorForRadio && 
                PropertyListContainer.PropList.ModelType.IsGui0Ctrl() && 
                PropertyListContainer.PropList.Style3d == ControlStyle.Style3d) {
                bgSampleColor = SystemColors.ButtonFace;
            } else {
                bgSampleColor = base.GetBGColor(colorItem);
            }

            return bgSampleColor;
        }

        /// <summary>
        /// Returns the foreground color (also the sampleColor) for a radio button.
        /// If the radio button has 3D look and special use color is unchecked, use
        /// windows standard foreground color for radio button.
        /// Else use color as defined (same color as the parent window, for example).  
        /// </summary>
        /// <param name="colorItem">Color Item which holds client/server color(reference) instead of actual color of foreground and background.</param>
        /// <returns>a Color with the right foreground color for the sample radio button.</returns>
        protected override Color GetFGColor(ColorItem colorItem) {
            Color fgSampleColor;
            if (!StudioEnvironment.EnvironmentItem.SpecialUseColorForRadio && 
                PropertyListContainer.PropList.ModelType.IsGui0Ctrl() && 
                PropertyListContainer.PropList.Style3d == ControlStyle.Style3d) {
                fgSampleColor = SystemColors.ControlText;
            } else {
                fgSampleColor = base.GetFGColor(colorItem);
            }

            return fgSampleColor;
        }

        /// <summary>
        /// Sets the Image property to RadioButtons
        /// </summary>
        /// <param name="value">the image file path and name be set to ImageFilename property</param>
        private void SetImageFileNameProperty(object value) {
            string imageFileName = value as string;
            if (ImageFileName != imageFileName) {
                ImageFileName = imageFileName;
                Image = ImageLoader.LoadImage(imageFileName, false);
                foreach (MgRadioButton c in radioPanel.Controls)
                    ControlUtils.SetImage(c, Image);

                // Forces relayout so the new image sizes take effect.
                radioPanel.PerformLayout(radioPanel, ""); // fires OnLayout
            }
        }
        
       /// <summary>
        /// Sets the item list property, based on the comm/pipe delimited item list
        /// </summary>
        /// <param name="value">the item list</param>
        private void SetItemListProperty(object value) {
            // Label and DisplayList both route here; the buttons are rebuilt from both values
            // together.
            String[] itemsArr = ChoiceControlUtils.GetItemlist(
                                     (string)ValueFromProperty(PropType.DisplayList), 
                                     (string)ValueFromProperty(PropType.Label), false);
            
            // Change the radio button controls update to the system
            int selectedIndexOld = radioPanel.SelectedIndex;
            for (int i = 0; i < itemsArr.Count(); i++) {
                // Existing buttons are reused and extra ones added, each getting the current
                // image.
                if (i > (radioPanel.Controls.Count-1)) {
                    var c = new MgRadioButton();
                    radioPanel.Controls.Add(c);
                    ControlUtils.SetImage(c, Image);
                }

                ControlUtils.SetText(radioPanel.Controls[i], itemsArr[i]);
            }

            // unnecessary controls need to be removed
            for (int i = (radioPanel.Controls.Count - 1); i >= itemsArr.Count(); i--)
                radioPanel.Controls.RemoveAt(i);

            // set selectedIndex to 0 if items where added (first solution)
            if (!initialized && itemsArr.Length > 0) {
                radioPanel.SelectedIndex = 0;
            } else if (selectedIndexOld < itemsArr.Length) { // at this point: after initialize
                // No event handling, since the index is changed by user interaction already
                radioPanel.SelectedIndexChanged -= OnSelectedIndexChanged;
                // An index of -1 means no button existed before, so the first is chosen.
                radioPanel.SelectedIndex = selectedIndexOld<0 ? 0 : selectedIndexOld; // selectedIndex was -1 when no radiobutton was added before
                radioPanel.SelectedIndexChanged += OnSelectedIndexChanged;
            }

            // Announces the change to the designer so it is recorded as a component change.
            IComponentChangeService changeService = (IComponentChangeService)
                Component.Site.GetService(typeof(IComponentChangeService));
            changeService.OnComponentChanging(Component, null);
            PropertiesPresenter.RefreshPropertiesPresenter();
            changeService.OnComponentChanged(Component, null, null, null);
        }


        private void SetRadioButtonAppearanceProperty(object value) {
            radioPanel.Appearance =
                ControlUtils.RadioButtonAppearance2Appearance((RbAppearance)value);        
        }

        private void SetChoiceColumnsProperty(object value) {
            radioPanel.NumColumns = Convert.ToInt32(value);
        }

        /// <summary>
        /// If one RadioButton be selected, all the RadioButtons based on same Referenced Entry are inplicitly enforced to be unselected.
        /// RadioButtons based on same Referenced Entry shall be restricted to exclusive usage for data relating.
        /// Any RadioButtons not based on same Referenced Entry shall not be influenced by this event.
        /// </summary>
        /// <param name="sender">RadioPanel Designer Control</param>
        /// <param name="e">SelectedIndex Changed Event with SelectedRadioBtn radio button as the event argument</param>
        private void OnSelectedIndexChanged(object sender, EventArgs e) {

            // When selection is changed, unselect all the RadioButtons link to the same Referenced Entry
            if (radioPanel.SelectedIndex >= 0) {
                //find the matched controls which are based on same referenced entry
                var macthingList = (Control.FindForm() as IDesignerComponent).DesignerComponentPeer.GetMatchingControls(matchingControlData => ParentForm.AreRadioWithSameData(ControlData, matchingControlData));

                foreach (IComponent comp in macthingList) {
                    // Every match is cast directly, so the matching predicate must return only
                    // radio panels.
                    var radioPanelDesignerControl = (DesignerRadioPanel)comp;
                    //skip current RadioPanel
                    if (radioPanelDesignerControl.DesignerComponentPeer.ControlData == ControlData)
                        continue;
                    //If not skipped, to unselect the RadioButton
                    radioPanelDesignerControl.SelectedIndex = -1; 
                }
            }            

            UpdateLinkedControlsVisibility();

            //Update preview pane
            ((DesignerFormPeer)((DesignerForm)Control.FindForm()).DesignerComponentPeer).OnRefreshPreviewPane();
        }
    }
}
