using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms;

using Controls.com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.Forms;
using Control=System.Windows.Forms.Control;


namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    public class DesignerControlPeer : DesignerComponentPeer
    {
        #region Properties
        /// <summary>
        /// previous control width
        /// </summary>
        public int prevWidth;
        /// <summary>
        /// previous control left
        /// </summary>
        public int prevLeft;
        /// <summary>
        /// previous control top
        /// </summary>
        public int prevTop;
        
        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>The control.</value>
        protected virtual Control Control
        {
            get { return designerControl as Control; }
        }

        private Type baseType;
        /// <summary>
        /// designer control base type
        /// </summary>
        public Type BaseType
        {             
            get
            {
                // The lookup is cached on first use; a null result is not cached and is looked up
                // again on each call.
                if (baseType == null)
                {
                    baseType = GetBaseTypeWithDesigner();
                }
                return baseType;
            }
        }

        /// <summary>
        /// Gets or sets original control height (for bug#641802 Radio button is added higher than it should, and overlaps the node)
        /// </summary>
        public int OriginalControlHeight { get; set; }
        /// <summary>
        /// Gets a value indicating whether [supports transparency].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [supports transparency]; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool SupportsTransparency
        {
            get  
            {                
                // BugId:704543/705538 Transparent collapsible node are taken by wrong color.
                return (!IsTableHeaderChild || (Control is MgLabel))
                        && ControlUtils.SupportsTransparency(Control);
            }
        }       
        
        /// <summary>
        /// Gets a value indicating whether [supports transparency].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [supports transparency]; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool SupportsAlpha
        {
            get
            {
                // Text-based and GUI1 forms never use alpha colours, whatever the control
                // supports.
                if (ParentForm.PropList.ModelType.IsFormTextBased() || ParentForm.PropList.ModelType.IsFormGui1())
                {
                    return false;
                }
                else
                {
                    return SupportsTransparency;
                }
            }
        }

        /// <summary>
        /// Determines whether this instance is table header child.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is table header child; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTableHeaderChild
        {
            get
            {
                bool isTableHeaderChild = false;

                if (ControlData != null)
                {
                    if (ParentControlData != null)
                    {
                        if(ParentControlData.IsTable)
                        {
                            isTableHeaderChild = ControlData.IsTableHeaderChild(ParentControlData.PropList.TitleHeight);
                        }
                    }
                }
                return isTableHeaderChild;
            }
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerControlPeer"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public DesignerControlPeer(IDesignerComponent control)
            : base(control)
        {
            this.propertySetterMethods.Add(PropType.Left, SetLeftProperty);
            this.propertySetterMethods.Add(PropType.Top, SetTopProperty);
            this.propertySetterMethods.Add(PropType.Width, SetWidthProperty);
            this.propertySetterMethods.Add(PropType.Height, SetHeightProperty);
            this.propertySetterMethods.Add(PropType.Text, SetTextProperty);
            this.propertySetterMethods.Add(PropType.Data, SetDataProperty);
            this.propertySetterMethods.Add(PropType.Model, SetModelProperty);
            this.propertySetterMethods.Add(PropType.Format, SetTextProperty);
            this.propertySetterMethods.Add(PropType.Border, SetBorderProperty);
            this.propertySetterMethods.Add(PropType.Style3d, SetStyle3DProperty);
            this.propertySetterMethods.Add(PropType.HorizontalAlignment, SetHorizontalAlignmentProperty);
            this.propertySetterMethods.Add(PropType.VerticalAlignment, SetVerticalAlignmentProperty);
            this.propertySetterMethods.Add(PropType.BorderStyle, SetControlBorderStyleProperty);
            this.propertySetterMethods.Add(PropType.Hebrew, SetRightToLeftProperty);
            this.propertySetterMethods.Add(PropType.Multiline, SetMultilineProperty);
            this.propertySetterMethods.Add(PropType.Font, SetFontProperty);
            this.propertySetterMethods.Add(PropType.Color, SetColorProperty);
            this.propertySetterMethods.Add(PropType.GradientStyle, SetGradientStyleProperty);
            this.propertySetterMethods.Add(PropType.GradientColor, SetGradientColorProperty);
            this.propertySetterMethods.Add(PropType.Name, SetNameProperty);
            this.propertySetterMethods.Add(PropType.TabOrder,SetTabOrderProperty);
        }

        #endregion

        #endregion

        #region Methods
        #region Event registration

        /// <summary>
        /// Register events.
        /// </summary>
        public override void RegisterEvents()
        {
            base.RegisterEvents();
            if (Control != null)
            {
                Control.SizeChanged += Control_SizeChanged;
                Control.LocationChanged += Control_LocationChanged;
                Control.TextChanged += Control_TextChanged;
            }
        }

        /// <summary>
        /// Unregister events.
        /// </summary>
        public override void UnregisterEvents()
        {
            base.UnregisterEvents();
            if (Control != null)
            {
                Control.SizeChanged -= Control_SizeChanged;
                Control.LocationChanged -= Control_LocationChanged;
                Control.TextChanged -= Control_TextChanged;
            }
        }
        
        /// <summary>
        /// Register the property events
        /// </summary>
        public override void RegisterPropertyEvents()
        {
            base.RegisterPropertyEvents();
            if (Control != null)
            {
                Control.TextChanged += new EventHandler(Control_TextChanged);
            }
        }

        /// <summary>
        /// Unregister the property events
        /// </summary>
        public override void UnregisterPropertyEvents()
        {
            base.UnregisterPropertyEvents();
            if (Control != null)
            {
                Control.TextChanged -= new EventHandler(Control_TextChanged);
            }
        }
        #endregion

        private void Control_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Control_s the size changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Control_SizeChanged(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ValidateAndSetSize();
            }
            OnControlSizeChanged();
        }

        private void ValidateAndSetSize()
        {
            // On text-based and GUI1 forms, a control is shrunk to fit the form's client area
            // along any axis that has no scroll bar; on right-to-left forms only the width is
            // limited.
            if (ParentForm.PropList.ModelType.IsFormTextBased() || ParentForm.PropList.ModelType.IsFormGui1())
            {
                Control ctrl = GetControlForLocation();

                if (!(ctrl is Form))
                {
                    var form = ctrl.FindForm();
                
                    if (form != null)
                    {
                        if (!form.HorizontalScroll.Visible)
                        {
                            ctrl.Width = Math.Min(ctrl.Width, form.ClientRectangle.Width - ctrl.Left);
                        }

                        if (!form.VerticalScroll.Visible)
                        {
                            ctrl.Height = Math.Min(ctrl.Height, form.ClientRectangle.Height - ctrl.Top);
                        }
                    } 
                }
            }
            else if (ParentForm.PropList.IsHebrew())
            {
                ValidateAndSetWidthForHebrew();
            }
        }

        /// <summary>
        /// Control_s the location changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Control_LocationChanged(object sender, EventArgs e)
        {
            ValidateAndSetLocation();
        }

        /// <summary>
        /// Sets the font description.
        /// </summary>
        /// <param name="fontItem">The font item.</param>
        protected virtual void SetFontDescription(FontItem fontItem)
        {
            if (IsSupportNonTrueTypefonts())
            {
                IFontDescriptionProperty fontDescriptionProperty = (IFontDescriptionProperty)Control;
                fontDescriptionProperty.FontDescription = new FontDescription(TorriMex.Studio.Utils.FontUtils.CreateLogFontFromFontItem(fontItem));
            }
            else
            {
                ControlUtils.SetFont(Control, fontItem.ToFont());
            }
        }

        /// <summary>
        /// Gets the control location.
        /// </summary>
        protected virtual System.Drawing.Point GetControlLocation()
        {
            return Control.Location;
        }

        /// <summary>
        /// Sets the control location.
        /// </summary>
        protected virtual void SetControlLocation(System.Drawing.Point location)
        {
            Control.Location = location;
        }

        private void ValidateAndSetLocation()
        {
            Control control = GetControlForLocation();
            var parentPosition = (GetIDesignerComponentParent() != null) ? GetIDesignerComponentParent().DesignerComponentPeer.GetScrollPosition() : Point.Empty;
            var controlLocation = GetControlLocation();
            int left = controlLocation.X + parentPosition.X;
            int top = controlLocation.Y + parentPosition.Y;
            // The stored previous position includes the parent's scroll offset, so the comparison
            // is against the scrolled position; when the position has not changed, no grid
            // snapping or property update happens, which stops the location events from feeding
            // back into each other.
            if ((prevLeft != left) || (prevTop != top))
            {
                if (ImmediateParentForm != null)
                {
                    if (control is Form || control.Parent is Form)
                    {
                        int offsetX = 0 ;
                        int offsetY = 0;
                        var controlLocationToValidate = GetControlLocation();
                        // Only a control placed directly on a form is snapped to the grid and
                        // clamped here; a form itself is only held to its parent form's offset.
                        if (control.Parent is Form && !(control is Form))
                        {
                            var childForm = control.Parent as Form;
                            controlLocationToValidate = FormDesignerUtils.AlignPixelLocationToGrid(ControlData, ControlData.ParentForm, controlLocationToValidate.X, controlLocationToValidate.Y);
                            
                            // is it TE?
                            if (control.Parent is IODesignerForm && !childForm.HorizontalScroll.Visible)
                            {   
                                // With no horizontal scroll bar, the control is kept fully inside
                                // the form's client area; for example, a client width of 400 and a
                                // control width of 100 limits X to 300.
                                controlLocationToValidate.X = Math.Min(controlLocationToValidate.X, childForm.ClientRectangle.Width - control.Width);
                                offsetX = childForm.Left;
                            }
                            else
                            {
                                // When the form can scroll, the lower limit is the negative of the
                                // form's offset on that axis, so a control may sit at the
                                // scrolled-away origin but not further left.
                                offsetX = -ImmediateParentForm.GetOffset(Axis.X);
                            }

                            // is it TE?
                            if (control.Parent is IODesignerForm && !childForm.VerticalScroll.Visible)
                            {
                                controlLocationToValidate.Y = Math.Min(controlLocationToValidate.Y, childForm.ClientRectangle.Height - control.Height);
                                offsetY = childForm.Top;
                            }
                            else
                            {
                                offsetY = -ImmediateParentForm.GetOffset(Axis.Y);
                            }
                        }
                        else if (control is Form)
                        {
                            offsetX = -ImmediateParentForm.GetParentFormOffset(Axis.X);
                            offsetY = -ImmediateParentForm.GetParentFormOffset(Axis.Y);
                        }

                        // Moving the control past the left limit pins it there; when its width has
                        // changed since the last width update, the width is rebuilt from the
                        // stored Left value so that a right-to-left parent keeps the right edge
                        // where it was.
                        if (controlLocationToValidate.X < offsetX)
                        {
                            controlLocationToValidate.X = offsetX;   
                            // in RTL parent, compensate on the change
                            DesignPropertyDescriptor leftProp = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Left);
                            if (leftProp != null && prevWidth != control.Width)
                            {
                                long uomVal = (long)leftProp.GetPropertyValue(control);
                                // Example: prevWidth 120, stored Left 10 pixels, offsetX 0, so the
                                // width becomes 130, taking in the part that was cut off on the
                                // left.
                                control.Width = prevWidth + TransformUomToPix(PropType.Left, uomVal) - offsetX;
                            }
                        }

                        if (controlLocationToValidate.Y < offsetY)
                        {
                            controlLocationToValidate.Y = offsetY;
                        }

                        SetControlLocation(controlLocationToValidate);
                    }                                        
                    // Handle cases where the table or it's children are changed
                    else if (!(control is Form) && ControlData.ParentForm.PropList.ShowGrid)
                    {
                        // For controls nested below the form, snapping is done in form client
                        // coordinates: the point is mapped to the screen, then to the form,
                        // aligned to the grid, and then mapped back into the parent's coordinates.
                        Point newLocation = GetControlLocation();
                        newLocation = control.Parent.PointToScreen(newLocation);
                        newLocation = control.FindForm().PointToClient(newLocation);
                        newLocation = FormDesignerUtils.AlignPixelLocationToGrid(ControlData, ControlData.ParentForm, newLocation.X, newLocation.Y);
                        newLocation = control.FindForm().PointToScreen(newLocation);
                        newLocation = control.Parent.PointToClient(newLocation);
                        SetControlLocation(newLocation);
                    }
                }
                // The snapped or clamped location is written back to the stored Left and Top in
                // all cases, including when no form is present.
                SetLocationProperties();
            }
        }

        private void ValidateAndSetWidthForHebrew()
        {
            Control control = GetControlForLocation();
            if (ImmediateParentForm != null)
            {
                if (control.Parent is Form)
                {
                    // The right edge may reach the client width plus the form's X offset; a
                    // control extending past it is narrowed and keeps its Left.
                    int maxAllowedLeft = control.Parent.ClientSize.Width;
                    maxAllowedLeft += ImmediateParentForm.GetOffset(Axis.X);
                    if (control.Right > maxAllowedLeft)
                    {
                        control.Width = maxAllowedLeft - control.Left;
                    }
                }
            }
        }

        public virtual Control GetControlForLocation()
        {
            return Control;
        }
        
        /// <summary>
        /// Sets the location properties.
        /// </summary>
        public virtual void SetLocationProperties()
        {
            // To fix bug#738619 blinking of large shapes arises from restoring shapes from outside to inside the editor
            if (initialized && (PropertiesPresenter != null))
            {
                log.Debug("SetLocationProperties: update the location from Designer control to magic properties");

                // While the stored Left and Top are being written from the control, the Top,
                // Height and Width setters are replaced with empty delegates, so the change does
                // not come back and move or resize the control again; they are restored at the
                // end.
                RemovePropertySetterMethods();
                Point location = this.GetControlLocation();

                // Int64.MinValue means no value: a position is only written when the property
                // descriptor exists in this control's model.
                long uomVal = Int64.MinValue;
                if ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Left) != null)
                {
                    uomVal = TransformPixToUom(PropType.Left, location.X);
                }

                if (uomVal != Int64.MinValue)
                {
                    ChangeAndRaiseComplexValue(PropType.Left, uomVal);
                }

                uomVal = Int64.MinValue;
                if ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Top) != null)
                {
                    uomVal = TransformPixToUom(PropType.Top, location.Y);
                }
                if (uomVal != Int64.MinValue)
                {
                    ChangeAndRaiseComplexValue(PropType.Top, uomVal);
                }
                RestorePropertySetterMethods();
            }            
        }

        /// <summary>
        /// If the user drag table header, the left, top,width,height properties shouldn't be updated.
        /// These methods get the current setter methods for position and size of the table and change them into empty methods
        /// External methods can use these method when they want to restore table in the same place after moving the handle
        /// </summary>
        protected virtual void RestorePropertySetterMethods()
        {
            this.propertySetterMethods[PropType.Top] = SetTopProperty;
            this.propertySetterMethods[PropType.Height] = SetHeightProperty;
            this.propertySetterMethods[PropType.Width] = SetWidthProperty;
        }

        /// <summary>
        /// If the user drag table header, the left, top,width,height properties shouldn't be updated.
        /// These methods change the setter methods for position and size of the table into empty methods
        /// Other methods can use these method when they want to put the table back in the same place after moving the handle
        /// </summary>
        protected virtual void RemovePropertySetterMethods()
        {
            SetPropertyDelegate emptyPropertyDelegate = (o) => { };
            this.propertySetterMethods[PropType.Top] = emptyPropertyDelegate;
            this.propertySetterMethods[PropType.Height] = emptyPropertyDelegate;
            this.propertySetterMethods[PropType.Width] = emptyPropertyDelegate;
        }

        /// <summary>
        /// handle all control's resize events.
        /// </summary>
        public virtual void OnControlSizeChanged()
        {
            log.LogMessage(log4net.Core.Level.Finer, "ENTER");


            // To fix bug#738619 blinking of large shapes arises from restoring shapes from outside to inside the editor
            if (this.initialized && (this.PropertiesPresenter != null))
            {
                // Update the size from designer control to magic property
                log.Debug("Update the Size from designer control to magic properties");

                long width = TransformPixToUom(PropType.Width, GetControlWidth());
                long height = TransformPixToUom(PropType.Height, GetControlHeight());
                log.DebugFormat("Control.Size.Width={0}, newWidth={1}; Control.Size.Height={2}, newHeight={3}", this.Control.Size.Width, width, this.Control.Size.Height, height);
                // Width is written only when it differs from the last width set from the stored
                // properties, and not when both the old and new widths are at or above MAX_VALUE.
                if (this.prevWidth != GetControlWidth())
                {
                    if (this.prevWidth < MAX_VALUE || GetControlWidth() < MAX_VALUE)
                    {
                        ChangeAndRaiseComplexValue(PropType.Width, width);
                    }
                }
                // fix bug#742148 y-offset of few pixels in forms imported from ms-windows client to web env.
                if (this.OriginalControlHeight != GetControlHeight())
                {                    
                    ChangeAndRaiseComplexValue(PropType.Height, height);
                }
            }

            log.LogMessage(log4net.Core.Level.Finer, "EXIT");
        }

        /// <summary>
        /// Registers the prop change handler.
        /// </summary>
        /// <param name="propType">Type of the prop.</param>
        protected void RegisterPropChangeHandler(PropType propType)
        {
            DesignPropertyDescriptor propertyDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);
            if (propertyDescriptor != null && propertyDescriptor.AffectsAppearance)
            {
                propertyDescriptor.AddValueChanged(propertyDescriptor, PropertyChangedEventHandler);
            }
        }

        /// <summary>
        /// Unregister the property changed event handler
        /// </summary>
        /// <param name="propType"></param>
        protected void UnregisterPropChangeHandler(PropType propType)
        {
            DesignPropertyDescriptor propertyDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);
            if (propertyDescriptor != null && propertyDescriptor.AffectsAppearance)
            {
                propertyDescriptor.RemoveValueChanged(propertyDescriptor, PropertyChangedEventHandler);
            }
        }

        /// <summary>
        /// Controls the text changed.
        /// </summary>
        public void OnControlTextChanged()
        {
            DesignPropertyDescriptor propertyDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Text);
            if (propertyDescriptor != null && (string)propertyDescriptor.GetPropertyValue(Control) != Control.Text)
            {
                propertyDescriptor.SetPropertyValue(Control, Control.Text);
            }                    
        }

        /// <summary>
        /// Retrieves the attributes of the Control
        /// </summary>
        /// <returns>Control's [Browsable] attribute collection</returns>
        public override AttributeCollection GetControlAttributes()
        {
            return TypeDescriptor.GetAttributes(this.BaseType);
        }

        /// <summary>
        /// Returns a delegate of the properties of the control
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public override PropertyDescriptorCollection GetControlProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = null;

            if (initialized)
            {
                if (this.PropertiesPresenter != null)
                {
                    // Use the Magic property factory pattern
                    properties = PropertiesPresenter.GetProperties(attributes);
                }
            }
            else
            {
                properties = TypeDescriptor.GetProperties(this.BaseType);
            }

            return properties;
        }

        // Bug #637060: Updating control.
        public override Control GetParent()
        {
            return this.Control.Parent; 
        }

        /// <summary>
        /// Refresh the designer control
        /// </summary>
        public override void RefreshControl()
        {
            base.RefreshControl();
            UpdateVisibility();
        }

        /// <summary>
        /// Updates the visibility.
        /// </summary>
        private void UpdateVisibility()
        {
            IDesignerComponent designerForm = this.Control.FindForm() as IDesignerComponent;
            if (ControlData != null)
            {
                // Initialize set visible to false
                bool setVisible = false;

                if (ControlData.IsLinkedControl)
                {
                    Control linkedParentControl = ((DesignerFormPeer)designerForm.DesignerComponentPeer).FindChildControl(childControlData => childControlData.Isn == this.ControlData.ParentIsn) as Control;
                    if (linkedParentControl != null && linkedParentControl.Visible == true)
                    {
                        // BugId:778986, testing existens of DesignerChoiceControl requires accessing the IDesignerChoiceControl 
                        // interface and not the concreate class.
                        if (linkedParentControl is IChoiceControl)
                        {
                            int selectedIndex = ((IChoiceControl)linkedParentControl).SelectedIndex;
                            // A linked control shows only while its linked parent is visible;
                            // below a choice control it also needs layer 0, meaning any layer, or
                            // a layer equal to the selected index plus 1, because layers are
                            // 1-based.
                            if (ControlData.PropList.Layer == 0 || (selectedIndex + 1) == ControlData.PropList.Layer)
                            {
                                setVisible = true;
                            }
                        }
                        else
                        {
                            setVisible = true;
                        }
                    }
                }
                else
                {
                    setVisible = true;
                }
                SetVisible(setVisible);
                
                UpdateLinkedControlsVisibility();
            }
        }

        /// <summary>
        /// Sets the visible.
        /// </summary>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        protected virtual void SetVisible(bool visible)
        {
            Control.Visible = visible;
        }

        /// <summary>
        /// Updates the linked controls visibility.
        /// </summary>
        protected virtual void UpdateLinkedControlsVisibility()
        {
            IDesignerComponent designerForm = this.Control.FindForm() as IDesignerComponent;
            foreach (ControlData linkedControlData in this.ControlData.GetChildControls())
            {
                Control linkedComponent = ((DesignerFormPeer)designerForm.DesignerComponentPeer).FindChildControl(controlData => controlData.Isn == linkedControlData.Isn) as Control;
                // Visibility is recomputed only for children linked to a parent that is not also
                // their container.
                if (linkedControlData.ParentIsn != linkedControlData.ContainerParentIsn)
                {
                    ((DesignerControlPeer)((IDesignerComponent)linkedComponent).DesignerComponentPeer).UpdateVisibility();
                }
            }
        }

        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="value">a string key into translation database</param>
        protected void SetTextProperty(object value)
        {
            SetText(value);
        }

        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void SetText(object value)
        {
            String valueAsStr = StudioEnvironment.TranslateStringWithLanguage((string)value);

            // The text is applied with the events of this component and its sited children
            // detached, so resizing caused by the new text is not written back.
            UnregisterEventsWithChildren(this.Component as IDesignerComponent);
            ControlUtils.SetText(Control, valueAsStr);

            RegisterEventsWithChildren(this.Component as IDesignerComponent);
        }


        /// <summary>
        /// We need it when we update text property of DesignerForm. 
        /// Then the child components are still not created yet 
        /// so their events will be registered in events.Handle
        /// so we need to register the events 
        /// </summary>
        /// <param name="component">control which event we need to register</param>
        protected void RegisterEventsWithChildren(IDesignerComponent component)
        {
            if (component != null)
            {
                component.DesignerComponentPeer.RegisterEvents();                
            }

            Control control = component as Control;
            if (control != null)
            {
                foreach (Control child in control.Controls)
                {
                    if (child.Site != null)
                    {
                        RegisterEventsWithChildren(child as IDesignerComponent);
                    }
                }
            }
        }
        /// <summary>
        /// The method is opposit of RegisterEventsWithChildren
        /// </summary>
        /// <param name="component"></param>
        protected void UnregisterEventsWithChildren(IDesignerComponent component)
        {
            if (component != null)
            {
                component.DesignerComponentPeer.UnregisterEvents();
            }

            Control control = component as Control;
            if (control != null)
            {
                foreach (Control child in control.Controls)
                {
                    if (child.Site != null)
                    {
                        UnregisterEventsWithChildren(child as IDesignerComponent);
                    }
                }
            }
        }

        #region Date and Time

        /// <summary>
        /// Sets the data property.
        /// </summary>
        /// <param name="value">The value.</param>
        protected virtual void SetDataProperty(object value)
        {
            TaskElementPropList PropList = (TaskElementPropList)PropertyListContainer.PropList;
            foreach (PropType prop in ((TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.ControlBasePropertiesViewModel)PropertyListContainer.PropertiesViewModel).PropertiesAffectingGUI)
            {
                if (PropList.PropFldRelated(prop) != 0)
                {
                    ApplyProperty(prop);
                }
            }
        }

        #endregion

        private void UpdateControlLayer(PropType propType)
        {
            DesignerTableControl designerTableControl = GetParent() as DesignerTableControl;
            if (designerTableControl != null)
            {
                DesignerTablePanelPeer tablePanelPeer = ((DesignerTableControlPanel)designerTableControl.Parent).DesignerTablePanelPeer;
                if (propType == PropType.Width)
                {
                    // In a table column on a right-to-left form, a width change moves the left
                    // edge, so Left is applied again before the table layer is updated.
                    if (tablePanelPeer.PropertiesPresenter.Container.PropList.IsHebrew() || ParentForm.PropList.IsHebrew())
                    {
                        ApplyProperty(PropType.Left);
                    }
                }
                IDesignerComponent control = ((IDesignerComponent)Component).DesignerComponentPeer.ComponentForLayer;
                tablePanelPeer.UpdateControlLayer(control);
            }
        }

        public override void PropertyChangedEventHandler(object sender, EventArgs e)
        {
            base.PropertyChangedEventHandler(sender, e);
            PropType propType = ((DesignPropertyDescriptor)sender).PropType;
            switch (propType)
            {
               case PropType.Width:
               case PropType.Height:
               case PropType.Top:
               case PropType.Left:
                   UpdateControlLayer(propType);
                   break;
               default:
                  break;
            }
        }

        #region Properties' setters - set value of some properties applicable for all (or almost most of) controls

        /// <summary>
        /// Sets the left property.
        /// </summary>
        /// <param name="propertyValue">left control property value</param>
        protected virtual void SetLeftProperty(object propertyValue)
        {
            Control control = GetControlForLocation();
            // The location handler is detached while the stored value is applied, so the new
            // position is not validated or written back; the scrolled position is kept as prevLeft
            // for the comparison in ValidateAndSetLocation.
            control.LocationChanged -= Control_LocationChanged;
            control.Left = TransformUomToPix(PropType.Left, (long)propertyValue);
            var position = (GetIDesignerComponentParent() != null) ? GetIDesignerComponentParent().DesignerComponentPeer.GetScrollPosition() : Point.Empty;
            this.prevLeft = control.Left + position.X;
            log.DebugFormat("propertyValue={0}, Control.Left={1}", (long)propertyValue, control.Left);
            control.LocationChanged += Control_LocationChanged;
        }

        /// <summary>
        /// Conversion from internal format to device pixels
        /// </summary>
        /// <returns>int</returns>
        protected int TransformUomToPix(PropType propType, long uomValue)
        {
            return FormDesignerUtils.TransformUomToPix(ControlData, ParentForm, propType, uomValue, false);
        }

        /// <summary>
        /// Transform the given integer representing number of pixels into long representing application units of measure
        /// </summary>
        /// <param name="propType">property type</param>
        /// <param name="pixValue">integer representing number of pixels</param>
        /// <returns>the long utility unit value before transformation</returns>
        public long TransformPixToUom(PropType propType, int pixValue, bool ignoreParent=false)
        {
            return FormDesignerUtils.TransformPixToUom(ControlData, ParentForm, propType, pixValue, ignoreParent);
        }

        /// <summary>
        /// Sets the top property.
        /// </summary>
        /// <param name="propertyValue">top property value</param>
        protected virtual void SetTopProperty(object propertyValue)
        {
            Control control = GetControlForLocation();
            // The same detach-and-reattach as for Left keeps the applied Top from being written
            // back; prevTop also includes the parent scroll offset.
            control.LocationChanged -= Control_LocationChanged;

            control.Top = TransformUomToPix(PropType.Top, (long)propertyValue);
            var position = (GetIDesignerComponentParent() != null) ? GetIDesignerComponentParent().DesignerComponentPeer.GetScrollPosition() : Point.Empty;
            this.prevTop = control.Top + position.Y;
            log.DebugFormat("propertyValue={0}, Control.Top={1}", (long)propertyValue, control.Top);
            control.LocationChanged += Control_LocationChanged;
        }

        /// <summary>
        /// Sets the width property.
        /// </summary>
        /// <param name="propertyValue">width property value</param>
        protected virtual void SetWidthProperty(object propertyValue)
        {
            Control control = GetControlForLocation();
            log.LogMessage(log4net.Core.Level.Finer, "ENTER");

            // All control events are detached, so applying the width does not raise a size change
            // that would write the width back.
            UnregisterEvents();
            int width = calcWidth((long)propertyValue);
            SetControlWidth(width);
            log.DebugFormat("propertyValue={0}, Control.Width={1}", (long)propertyValue, control.Width);
            RegisterEvents();
            log.LogMessage(log4net.Core.Level.Finer, "EXIT");
        }

        protected virtual void SetControlWidth(int widthInPixels)
        {
            Control.Width = widthInPixels;
            // prevWidth is read back after assignment because the control may limit the width it
            // accepts.
            prevWidth = Control.Width;
        }

        /// <summary>
        /// Sets the height property.
        /// </summary>
        /// <param name="propertyValue">height property value</param>
        public virtual void SetHeightProperty(object propertyValue)
        {
            Control control = GetControlForLocation();

            log.LogMessage(log4net.Core.Level.Finer, "ENTER");
            // Only the size handler is detached; OriginalControlHeight records the resulting pixel
            // height that later size changes are compared with.
            control.SizeChanged -= Control_SizeChanged;
            SetControlHeight(calcHeight((long)propertyValue));
            OriginalControlHeight = GetControlHeight();
            log.DebugFormat("propertyValue={0}, Control.Height={1}", (long)propertyValue, control.Height);
            control.SizeChanged += Control_SizeChanged;
            log.LogMessage(log4net.Core.Level.Finer, "EXIT");
        }

        protected virtual int calcHeight(long propertyValue)
        {
            // The height is taken as the difference between two converted absolute positions, not
            // by converting the height alone, so rounding matches the pixel edges of neighbouring
            // controls; for example, if Top converts to 33 pixels and Top plus height to 58, the
            // height is 25.
            long parentHeight = PropertyListContainer.PropList.Top;
            long totalHeight = parentHeight + propertyValue;
            int endHeight = TransformUomToPix(PropType.Height, totalHeight);
            int pixParentHeight = TransformUomToPix(PropType.Height, parentHeight);
            return endHeight - pixParentHeight;
        }

        // Bug #678384: Sticky moves left in RTL.
        protected virtual int calcWidth(long propertyValue)
        {
            // The width uses the same difference of converted absolute positions, measured from
            // Left, so the right edge lands on the same pixel as it does for other controls.
            long parentWidth = PropertyListContainer.PropList.Left;
            long totalWidth = parentWidth + propertyValue;
            int endWidth = TransformUomToPix(PropType.Width, totalWidth);
            int pixParentWidth = TransformUomToPix(PropType.Width, parentWidth);
            return endWidth - pixParentWidth;
        }

        protected virtual void SetControlHeight(int heightInPixels)
        {
            Control.Height = heightInPixels;
        }

        protected virtual int GetControlWidth()
        {
            return Control.Width;
        }

        protected virtual int GetControlHeight()
        {
            return Control.Height;
        }
        
        /// <summary>
        /// Gets the type which has designer defined
        /// </summary>
        /// <returns></returns>
        private Type GetBaseTypeWithDesigner()
        {
            Type baseType = designerControl.GetType();
            // The type hierarchy is searched upwards for the first type that declares its own
            // DesignerAttribute; null means no type in the chain has one.
            while (baseType != null)
            {
                if (baseType.GetCustomAttributes(typeof(DesignerAttribute), false).Length == 0)
                {
                    baseType = baseType.BaseType;
                }
                else
                {
                    return baseType;
                }
            }

            return null;
        }

        internal void SetBorderProperty(object value)
        {
            UnregisterEvents();
            ControlUtils.SetBorder(Control, (bool)value);
            RegisterEvents();
        }

        /// <summary>
        /// Set the 3D layout.
        /// </summary>
        /// <param name="value">int style value</param>
        public virtual void SetStyle3DProperty(object value)
        {
            UnregisterEvents();
            ControlUtils.SetStyle3D(Control, (ControlStyle)value);
            RegisterEvents();
        }

        protected virtual void SetControlBorderStyleProperty(object borderStyleValue)
        {
            ControlUtils.SetBorderType(Control, (BorderType)borderStyleValue);
        }

        /// <summary>
        /// Sets the vertical align.
        /// </summary>
        /// <param name="VerticalAlignValue">content alignment</param>
        public void SetVerticalAlignmentProperty(object VerticalAlignValue)
        {
            ControlUtils.SetVerticalAlignment(Control, (AlignmentTypeVert)VerticalAlignValue);
        }

        /// <summary>
        /// Sets the horizontal align.
        /// </summary>
        /// <param name="HorizontalAlignValue">container alignment</param>
        public void SetHorizontalAlignmentProperty(object HorizontalAlignValue)
        {
            AlignmentTypeHori AlignmentTypeHori = (AlignmentTypeHori)HorizontalAlignValue;
            // fix bug#628589: [Form Designer] Settings alignment to one of the controls sets it the one before it (from left). 
            if (AlignmentTypeHori == AlignmentTypeHori.Default)
            {
                AlignmentTypeHori = AlignmentTypeHori.Left;
            }
            // On right-to-left forms left and right alignment are swapped, except for edit and
            // static controls, which keep the alignment as stored.
            if (PropertyListContainer.PropList.IsHebrew() && !(ControlData.IsEdit || ControlData.IsStatic))
            {
                if (AlignmentTypeHori == AlignmentTypeHori.Left)
                {
                    AlignmentTypeHori = AlignmentTypeHori.Right;
                }
                else if (AlignmentTypeHori == AlignmentTypeHori.Right)
                {
                    AlignmentTypeHori = AlignmentTypeHori.Left;
                }
            }

            ControlUtils.SetHorizontalAlignment(Control, AlignmentTypeHori);
        }
        #endregion

        protected override object GetOldValue(PropType propType)
        {
            switch (propType)
            {
                case PropType.Left:
                    return Control.Left;
                case PropType.Top:
                    return Control.Top;
                case PropType.Width:
                    return Control.Width;
                case PropType.Height:
                    return Control.Height;
                case PropType.ButtonStyle:
                    if (Control is DesignerLinkLabel)
                    {
                        return CtrlButtonTypeGui.Hypertext;
                    }
                    else
                    {
                        return CtrlButtonTypeGui.PUSH_BUTTON;
                    }
                default:
                    return base.GetOldValue(propType);
            }
        }

        #region Appearance
        protected virtual void SetRightToLeftProperty(object value)
        {
            if (PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.HorizontalAlignment))
            {
                // Horizontal alignment depends on the right-to-left flag, so it is applied again
                // whenever that flag changes.
                SetHorizontalAlignmentProperty(PropertyListContainer.PropList.HorizontalAlignment);
            }
            ControlUtils.SetRightToLeft(Control, (bool)value);  
        }

        protected virtual void SetMultilineProperty(object value)
        {
            // Get rid of the size changed event while multiline set differently.
            Control.SizeChanged -= Control_SizeChanged;
            ControlUtils.SetMultiLine(Control, (bool)value);
            Control.SizeChanged += Control_SizeChanged;
        }


        /// <summary>
        /// Handles Font property change
        /// </summary>
        /// <param name="value"></param>
        protected virtual void SetFontProperty(object value)
        {
            int fontIndex = (int)((long)value);

            // Font and colour properties are 1-based indexes into the application collections, so
            // 1 selects element 0; a value of 0 or less would index out of range here, unlike
            // SetColorProperty, which skips indexes of 0 or less.
            FontItem fontItem = StudioEnvironment.ApplicationFontItemCollection[fontIndex - 1];
            
            SetFontOrientation(fontItem);
            // Changing the font can resize the control and its children, so their events are
            // detached on the whole tree while the font is applied.
            UnregisterEventsWithChildren(this.Component as IDesignerComponent);
            SetFontDescription(fontItem);
            RegisterEventsWithChildren(this.Component as IDesignerComponent);
        }

        protected virtual void SetFontOrientation(FontItem fontItem)
        {
        }

        protected virtual void SetColorProperty(object value)
        {
            int colorIndex = (int)((long)value);
            if (ParentForm.PropList.ModelType.IsFormTextBased() && colorIndex > 0)
            {
                // On text-based forms the stored value indexes the print attribute collection, not
                // the colour collection, so it is first mapped to the colour index held by that
                // print attribute.
                colorIndex = GetColorIndexForTextBasedFormAndControls((int)((long)value));
            }

            if (colorIndex > 0)
            {
                ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[colorIndex - 1];
                ControlUtils.SetFGColor(Control, GetFGColor(colorItem));
                // the order of Transparent and BackColor - is important - because when transparent is set, original color is lost
                SetTransparent(colorItem.IsBackGroundColorTransparent);
                ControlUtils.SetBGColor(Control, GetBGColor(colorItem));
            }
        }

        /// <summary>
        /// Check BG/FG color for bug 704652: Wrong color is displayed for controls with transparent background
        /// </summary>
        /// <param name="colorItem"></param>
        /// <returns></returns>
        protected virtual System.Drawing.Color GetBGColor(ColorItem colorItem)
        {
            return colorItem.GetBackColor(SupportsTransparency, SupportsAlpha);
        }

        /// <summary>
        /// Check BG/FG color for bug 704652: Wrong color is displayed for controls with transparent background
        /// </summary>
        /// <param name="colorItem"></param>
        /// <returns></returns>
        protected virtual System.Drawing.Color GetFGColor(ColorItem colorItem)
        {
            return colorItem.GetForeColor();
        }

        /// <summary>
        /// Sets the transparent.
        /// </summary>
        /// <param name="isTransparent">if set to <c>true</c> [is transparent].</param>
        protected virtual void SetTransparent(bool isTransparent)
        {

        }

        /// <summary>
        /// Sets the gradient style.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetGradientStyleProperty(object value)
        {
            ControlUtils.SetGradientStyle(Control, (GradientStyle)value);
        }

        /// <summary>
        /// Sets the color of the gradient.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetGradientColorProperty(object value)
        {            
           long colorIndex = (long)value;
           ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[(int)colorIndex - 1];
           // A gradient colour uses the item's fore colour and its opaque back colour;
           // transparency and alpha are not applied here.
           GradientColor gradientColor = new GradientColor(colorItem.GetForeColor(), colorItem.GetBackColor(false, false));
           ControlUtils.SetGradientColor(Control, gradientColor);   
        }

         #endregion

        /// <summary>
        /// Sets the name of the control.
        /// </summary>
        /// <param name="value">name of control</param>
        void SetNameProperty(object value)
        {
            Form form = this.Control.FindForm();
            IDesignerComponent parent = form as IDesignerComponent;
            if (this.PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.DefaultButton))
            {
                // Name have changed and it's in DefaultButton - reassign default button in order to preserve GI reference.
                if (ParentForm.PropList.DefaultButton != null && ParentForm.PropList.DefaultButton != string.Empty)
                {
                    // When the renamed control is the form's default button, whether by its stored
                    // name or as the form's AcceptButton, the default button is applied again so
                    // that it points to this control.
                    if (ParentForm.PropList.DefaultButton.Equals((string)value) || form.AcceptButton == this.Control)
                    {
                        parent.DesignerComponentPeer.ApplyProperty(PropType.DefaultButton, ParentForm.PropList.DefaultButton);
                    }
                }
            }
            OnComponentChanged(PropType.Name, null);
        }


        /// <summary>
        /// sets the tab order property
        /// </summary>
        /// <param name="value">tab order property value</param>
        private void SetTabOrderProperty(object value)
        {
            int newVal = (int)((long)value);
            // A negative tab order is ignored, and the control keeps its current TabIndex.
            if (newVal >= 0) // check for invalid tab order value
            {
                this.Control.TabIndex = (int)((long)value);
            }
        }

        /// <summary>
        /// GetColorIndexForTextBasedFormAndControls retrieves .NET color index from TTY color/printattribute array.
        /// When converting TTY form or single control, its color attributes in printAttributeCollection
        /// should be considered, which also contains color index.
        /// </summary>
        /// <param name="printAttributeIndex"></param>
        /// <returns></returns>
        protected int GetColorIndexForTextBasedFormAndControls(int printAttributeIndex)
        {
            // The print attribute index is 1-based like the colour index; when the slot holds null
            // the first colour (index 1) is used.
            PrintAttributeItem printAttribute = StudioEnvironment.PrintAttributeItemCollection[printAttributeIndex - 1];

            if (printAttribute != null)
            {
                return printAttribute.Color;
            }
            return 1;
        }

        internal override System.Windows.Forms.Control GetLastChild()
        {
            return this.Control;
        }

        /// <summary>
        /// Sets the Control location with complex values
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetControlLocation(int x, int y)
        {
            int pixelsX = FormDesignerUtils.TransformUomToPix(ControlData, ParentForm, PropType.Left, x, false);
            int pixelsY = FormDesignerUtils.TransformUomToPix(ControlData, ParentForm, PropType.Top, y, false);
            Control.Location = new System.Drawing.Point(pixelsX, pixelsY);
        }
        /// <summary>
        /// Lock
        /// </summary>
        internal virtual void Lock()
        {
            PropertyDescriptor lockdesignerotrelprop = TypeDescriptor.GetProperties(Control)["Locked"];
            if (lockdesignerotrelprop != null)
            {
                lockdesignerotrelprop.SetValue(Control, true);
            }
        }

        /// <summary>
        /// Unlock
        /// </summary>
        internal virtual void Unlock()
        {
            PropertyDescriptor lockdesignerotrelprop = TypeDescriptor.GetProperties(Control)["Locked"];
            if (lockdesignerotrelprop != null)
            {
                lockdesignerotrelprop.SetValue(Control, false);
            }
        }

        public override void RefreshProperties()
        {
            this.Control.SuspendLayout();
            base.RefreshProperties();
            // Web client forms always use the first application font, whatever font is stored.
            if((ParentForm != null) && ParentForm.IsWebClient)
            {
                FontItem fontItem  = StudioEnvironment.ApplicationFontItemCollection[0];
                SetFontDescription(fontItem);
            }
            this.Control.ResumeLayout();
        }

        public override DesignerForm GetParentForm()
        {
            return (DesignerForm)Control.FindForm();
        }
        #endregion
    } // class
} // namespace
