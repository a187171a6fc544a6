using System;
using System.ComponentModel;
using System.Drawing;
using com.torrimex.controls;
using com.torrimex.util;
using Controls.com.torrimex.controls.MgLine;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers {
	/// <summary>
	/// Keeps a line's stored Left/Top/Width/Height in step with the drawn line control. A line
	/// whose stored Height is negative is drawn up from its stored Top, so Top and Height swap
	/// roles for that case.
	/// </summary>
	internal class DesignerLinePeer : DesignerControlPeer {
        /// <summary>
        /// While true, size and location changes of the control are not written back to the
        /// property list, so re-applying properties from SetLineWidthProperty cannot feed back into
        /// itself.
        /// </summary>
        private bool noupdates; // is set to true when one propertylist is updated by another. 

        readonly DoubleConverter doubleConverter = new DoubleConverter();
		public DesignerLinePeer(IDesignerComponent control) : base(control) {

            propertySetterMethods.Add(PropType.LineWidth, SetLineWidthProperty); // SetStyle with property Line Width 
            propertySetterMethods.Add(PropType.LineStyle, SetLineStyleProperty); // SetStyle with property Dotted/Dash/Orthogonal
		}

        private DesignerLine Line {
			get {
                return Control as DesignerLine;
			}
		}

        /// <summary>
        /// set the control's initial values 
        /// </summary>
        public override void SetInitialized() {
            base.SetInitialized();
            // Text lines stay horizontal or vertical; every other model type may also be drawn
            // diagonally.
            Line.SupportDiagonalLines = ControlData.PropList.ModelType != ModelType.CtrlTextLine;
		}
        /// <summary>
        /// This method will set the value of the property LineDirection. 
        /// LineDirection here is a property of the control DesignerLine. 
        /// It will set the value as per height and width.
        /// </summary>
        public void SetLineDirection() {
            // Handlers are detached so setting the direction from stored properties does not write
            // those same properties back through OnLineDirectionChanged.
            Line.LineDirectionChanged -= OnLineDirectionChanged;
            Line.LineDirectionChanging -= OnLineDirectionChanging;

            LineDirection lineDirection;

            // A zero height wins over a zero width, so a line with both zero counts as horizontal.
            if (ControlData.PropList.Height == 0)
            {
                lineDirection=LineDirection.Horizontal;
            }
            else if (ControlData.PropList.Width == 0)
            {
                lineDirection = LineDirection.Vertical;
            }
            else if ((ControlData.PropList.IsNESWLine() && (ControlData.PropList.Height >= 0)) ||
                     (!ControlData.PropList.IsNESWLine() && (ControlData.PropList.Height < 0)))
            //If height is -ve, then it will be NESW
            {
                lineDirection = LineDirection.Diagonal;
            }
            else
            {
                lineDirection = LineDirection.DiagonalInverted;
            }

            Line.SetLineDirection( lineDirection, false);
           
            Line.LineDirectionChanged += OnLineDirectionChanged;
            Line.LineDirectionChanging += OnLineDirectionChanging;
    }

        /// <summary>
        /// register event handlers
        /// </summary>
        public override void RegisterEvents() {
            base.RegisterEvents();
            Line.LineDirectionChanged += OnLineDirectionChanged;
            Line.LineDirectionChanging += OnLineDirectionChanging;
        }

        /// <summary>
        /// unregister event handlers
        /// </summary>
        public override void UnregisterEvents() {
            base.UnregisterEvents();
            Line.LineDirectionChanged -= OnLineDirectionChanged;
            Line.LineDirectionChanging -= OnLineDirectionChanging;
		}

        /// <summary>
        /// set Width and Height according to size of line component
        /// </summary>
		public override void OnControlSizeChanged() {
			if (initialized && PropertiesPresenter!=null && !noupdates) {
                //get positive values for only the property we currently vary
                int deltaWidth = 0;
                int deltaHeight = 0;
                // Only the dimension the line spans is compared, so a horizontal line never
                // changes Height and a vertical one never changes Width from a resize.
                if (Line.DirectionOfLine != LineDirection.Horizontal)
                {
                    deltaHeight = Control.Height - this.OriginalControlHeight; //user added something inside or outside
                }

                if (Line.DirectionOfLine != LineDirection.Vertical)
                {
                    deltaWidth = Control.Width - prevWidth; //user added something inside or outside
                }

                if (deltaWidth != 0) // if ResizeDelta is not 0 that mean that the size was changed
                {
                    PropType width;
                    // For a NESW line the horizontal extent is written into Left instead of Width.
                    if (ControlData.PropList.IsNESWLine())
                        width = PropType.Left;
                    else
                        width = PropType.Width;

                    // The control is padded by the pen width on each axis; adding half the pen to
                    // the edge and removing pen+1 from the size gives the far end point. Example:
                    // Left 10, pen 4, control width 25 gives 12 + 20 = 32 pixels.
                    int lineRight = Control.Left + (Line.LineWidth / 2);
                    int lineWidth = Control.Width - (Line.LineWidth + 1);
                    long newWidth =
                        TransformPixToUom(PropType.Left, (lineRight + lineWidth), false);

                    // The change handler is detached around the write so the new value is not
                    // pushed back onto the control that produced it.
                    UnregisterPropChangeHandler(width);
                    ChangeAndRaiseComplexValue(width, newWidth);
                    RegisterPropChangeHandler(width);
                }

                if (deltaHeight != 0) // if ResizeDelta is not 0 that mean that the size was changed
                {
                    PropType height;
                    // A positive height stores the extent in Height; zero or negative stores the
                    // end point in Top.
                    if (ControlData.PropList.Height > 0)
                        height = PropType.Height;
                    else
                        height = PropType.Top;

                    int lineTop = Control.Top + (Line.LineWidth / 2);
                    int lineHeight = Control.Height - (Line.LineWidth + 1);
                    long newHeight =
                        TransformPixToUom(PropType.Top, (lineTop + lineHeight), false);

                    UnregisterPropChangeHandler(height);
                    ChangeAndRaiseComplexValue(height, newHeight);
                    RegisterPropChangeHandler(height);
                }
            }
		}


        /// <summary>
        /// set the following properties of the control (left, top) depending on the position of the line component
        /// Size not set here. We only set size through Width and Height properties
        /// </summary>
        public override void SetLocationProperties() {
            if (initialized && PropertiesPresenter!=null && !noupdates) {
                // Setter methods are removed so the values written here do not re-run the property
                // setters that move the control.
                RemovePropertySetterMethods();

                using (new EventsSuppresser(ControlData.PropList))
                {
                    Point newLocation = Control.Location;
                    if ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Left) !=
                        null)
                    {
                        // The stored position is the line's centre, half a pen width inside the
                        // control's corner.
                        int x = newLocation.X + (Line.LineWidth / 2);
                        ChangeAndRaiseComplexValue(PropType.Left, TransformPixToUom(PropType.Left, x, false));
                    }

                    // With non-negative height the control's top edge is the stored Top.
                    if (ControlData.PropList.Height >= 0)
                    {
                        if ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Top) !=
                            null)
                        {
                            int y = newLocation.Y + (Line.LineWidth / 2);
                            ChangeAndRaiseComplexValue(PropType.Top,
                                TransformPixToUom(PropType.Top, y, false));
                        }
                    }
                    else
                    {
                        // Pen padding removed, as in OnControlSizeChanged, to get the drawn length
                        // in pixels.
                        int lineHeight = Control.Height - (Line.LineWidth + 1);

                        // Height is only rewritten when the drawn length differs from the stored
                        // one, so a pure move keeps Height.
                        if ((calcHeight(Math.Abs(ControlData.PropList.Height)) != lineHeight) &&
                            ((DesignPropertyDescriptor)
                                PropertiesPresenter.GetPropertyDescriptorByType(PropType.Height)) != null)
                            //calcHeight = value in Pixels
                        {
                            long newHeight = TransformPixToUom(PropType.Height, lineHeight, false);

                            if (ControlData.ContainerParent != null)
                            {
                                // The stored value is made relative to the container parent's Top
                                // before storing.
                                newHeight -= ControlData.ContainerParent.PropList.Top;
                            }

                            //Height is negave as well
                            ChangeAndRaiseComplexValue(PropType.Height, newHeight * -1);
                        }


                        // For a negative height the stored Top is the lower end, so the drawn
                        // length is added to the top edge.
                        if (calcHeight(Math.Abs(ControlData.PropList.Height)) == lineHeight)
                        {
                            int y = newLocation.Y + (Line.LineWidth / 2);
                            if ((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(PropType.Top) !=
                                null)
                                ChangeAndRaiseComplexValue(PropType.Top,
                                    TransformPixToUom(PropType.Top, (y + lineHeight), false));
                        }
                    }
                }

                // Control info and the property grid are refreshed before the setters come back,
                // so the grid shows the written values.
                ParentForm.InitControlsInfo(true);              
                ControlData.RefreshPropertiesPresenter();
                RegisterEventHandlers();
                RestorePropertySetterMethods();
            }
		}

        /// <summary>
        /// method invoked prior to changing the line direction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLineDirectionChanging(object sender, EventArgs args) {
            // Size events stay off for the whole direction change; OnLineDirectionChanged turns
            // them back on.
            Control.SizeChanged -= Control_SizeChanged;
        }

        /// <summary>
        /// set location and size after changing the direction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLineDirectionChanged(object sender, EventArgs args) {
            RemovePropertySetterMethods(); // so that when the properties get set, SetStyle method does not get called

            switch ((sender as DesignerLine).DirectionOfLine) {
                case LineDirection.Horizontal:
                case LineDirection.Vertical:
                case LineDirection.DiagonalInverted:
                    SetPropertiesOfNormalLine();
                    break;
                case LineDirection.Diagonal:
                    SetPropertiesOfNESWLine();
                    break;
            }

            RestorePropertySetterMethods();
            // Resubscribed last so the property writes above do not raise a resize that rewrites
            // them again.
            Control.SizeChanged += Control_SizeChanged;//this has to be done  at last
		}

        /// <summary>
        /// set location and size in the properties of component
        /// </summary>
        private void SetPropertiesOfNormalLine() {
            using(new EventsSuppresser(ControlData.PropList)) {
                UnregisterPropChangeHandler(PropType.Left);
                // Each property's handler is detached during its write so the control is not moved
                // by its own value.
                ChangeAndRaiseComplexValue(PropType.Left, TransformPixToUom(PropType.Left, Control.Left, false));
                RegisterPropChangeHandler(PropType.Left);
                
                
                UnregisterPropChangeHandler(PropType.Width);
                ChangeAndRaiseComplexValue(PropType.Width, 
                    Line.DirectionOfLine == LineDirection.Vertical ? 
                    0 : // if vertical line, set width to zero
                    GetPropertyValueIndependentofParent(PropType.Width, TransformPixToUom(PropType.Width, Control.Width, false)));
                RegisterPropChangeHandler(PropType.Width);

                
                UnregisterPropChangeHandler(PropType.Top);
                ChangeAndRaiseComplexValue(PropType.Top, TransformPixToUom(PropType.Top, Control.Top, false));
                RegisterPropChangeHandler(PropType.Top);

                UnregisterPropChangeHandler(PropType.Height);
                ChangeAndRaiseComplexValue(PropType.Height, 
                                           Line.DirectionOfLine == LineDirection.Horizontal  
                                           ? 0 : // if horizontal line, set height to zero
                                           GetPropertyValueIndependentofParent(PropType.Height,
                                                                               TransformPixToUom(PropType.Height, Control.Height, false)));
                RegisterPropChangeHandler(PropType.Height);

                // Sets StaticType to 8, which resets the colour.
                ControlData.PropList.SetPropertyValue(PropType.StaticType, (ushort)8); //reset color
                ControlData.RefreshPropertiesPresenter();
                RegisterEventHandlers();
            }
        }

        /// <summary>
        /// This method sets the value of the properties like height, width
        /// once NESW line happens. 
        /// </summary>
        private void SetPropertiesOfNESWLine() 
        {
            using(new EventsSuppresser(ControlData.PropList)) {

                UnregisterPropChangeHandler(PropType.Left);
                ChangeAndRaiseComplexValue(PropType.Left, TransformPixToUom(PropType.Left, Control.Left, false));
                RegisterPropChangeHandler(PropType.Left);


                UnregisterPropChangeHandler(PropType.Width);
                ChangeAndRaiseComplexValue(PropType.Width, GetPropertyValueIndependentofParent(PropType.Width, TransformPixToUom(PropType.Width, Control.Width, false)));
                RegisterPropChangeHandler(PropType.Width);


                UnregisterPropChangeHandler(PropType.Top);
                // A NESW line stores its lower end as Top, so the control height is added to its
                // top edge.
                ChangeAndRaiseComplexValue(PropType.Top, TransformPixToUom(PropType.Top, Control.Height + Control.Top, false));
                RegisterPropChangeHandler(PropType.Top);

                UnregisterPropChangeHandler(PropType.Height);

                // NESW lines keep their height negative.
                ChangeAndRaiseComplexValue(PropType.Height,
                    GetPropertyValueIndependentofParent(PropType.Height, TransformPixToUom(PropType.Height, Control.Height, false)) *
                    -1); 

                RegisterPropChangeHandler(PropType.Height);

                ControlData.PropList.SetPropertyValue(PropType.StaticType, (ushort)8); //reset color
                
                ControlData.RefreshPropertiesPresenter();
                RegisterEventHandlers();
            }
        }

        /// <summary>
        /// Width is made relative to the container parent's Left and Height to its Top; with no
        /// parent the value is returned unchanged. Height is taken as an absolute value first, so
        /// the result for a negative input loses its sign.
        /// </summary>
        private long GetPropertyValueIndependentofParent(PropType propType, long value) {
            if (ControlData.ContainerParent != null) {
                switch (propType) {
                    case PropType.Width:
                        return value - ControlData.ContainerParent.PropList.Left;

                    case PropType.Height:
                        return Math.Abs(value) - ControlData.ContainerParent.PropList.Top;
                }
            }

            return value;
        }

        /// <summary>
        /// get the rectangle for the statusbar (x1, y1)-(x2, y2) where we retrieve x1, y1, w=x2-x1, h=y2-y1
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void GetRectangleForStatusBar(out object x, out object y, out object width, out object height) {
            base.GetRectangleForStatusBar(out x, out y, out width, out height);

			// The type is remembered so results are returned as long when the base gave integers.
			bool isDoubleType = (x is double);

            double dblX = Convert.ToDouble(x);
            double dblWidth = Convert.ToDouble(width);
            double dblY = Convert.ToDouble(y);
            double dblHeight = Convert.ToDouble(height);
            
            // The base gives two end points; taking the minimum and the absolute difference gives
            // a rectangle for any direction. Example: points (30,5) and (10,20) give x 10, width
            // 20, y 5, height 15.
            x = Math.Min(dblX, dblWidth);
            width = Math.Abs(dblX - dblWidth);
            y = Math.Min(dblY, dblHeight);
            height = Math.Abs(dblY - dblHeight);

			if (!isDoubleType) {
				x = Convert.ToInt64(x);
                y = Convert.ToInt64(y);
                width = Convert.ToInt64(width);
                height = Convert.ToInt64(height);
            }
        }

        /// <summary>
        /// set width 
        /// </summary>
        /// <param name="propertyValue"></param>
		protected override void SetWidthProperty(object propertyValue) {
            // Size events are off while the control is resized from the property, so the change is
            // not written back.
            Control.SizeChanged -= Control_SizeChanged;
            
            SetLineDirection();

		    int width = calcWidth((long)propertyValue);
		    // Adds the pen width plus one pixel of padding that OnControlSizeChanged removes
		    // again.
		    width = width + Line.LineWidth + 1;
		    SetControlWidth(width);

            Control.SizeChanged += Control_SizeChanged;
			Line.SetLinePoints();
		}

        /// <summary>
        /// set "left"
        /// </summary>
        /// <param name="propertyValue"></param>
		protected override void SetLeftProperty(object propertyValue) {
            SetLineDirection();

            Control.LocationChanged -= Control_LocationChanged;

			int newPosition = TransformUomToPix(PropType.Left, (long)propertyValue);
			// Shifts the control by half the pen width so the line centre sits on the stored
			// position.
			newPosition -= Line.LineWidth / 2;
            Control.Left = newPosition;

            Point scrollPoint = GetIDesignerComponentParent() != null ? GetIDesignerComponentParent().DesignerComponentPeer.GetScrollPosition() : Point.Empty;
            // prevLeft is kept including the parent's scroll offset.
            prevLeft = Control.Left + scrollPoint.X;
            Control.LocationChanged += Control_LocationChanged;
			Line.SetLinePoints();
		}

        /// <summary>
        /// set height property
        /// </summary>
        /// <param name="propertyValue"></param>
		public override void SetHeightProperty(object propertyValue) {
            Control.SizeChanged -= Control_SizeChanged;
            
            SetLineDirection();

		    // The absolute value is used because negative heights only flip the drawing direction.
		    int height = calcHeight(Math.Abs((long)propertyValue));
		    height = height + Line.LineWidth + 1;
		    SetControlHeight(height);
            
            Control.SizeChanged += Control_SizeChanged;
			Line.SetLinePoints();
		}

        /// <summary>
        /// set "top" property
        /// </summary>
        /// <param name="propertyValue"></param>
		protected override void SetTopProperty(object propertyValue) {
            SetLineDirection();

            Control.LocationChanged -= Control_LocationChanged;

            int newPosition = 0;
            // With a negative height the stored Top is the lower end, so the height is added to
            // reach the upper edge in pixels.
            if (ControlData.PropList.Height < 0) {
                newPosition = TransformUomToPix(PropType.Top, ((long) propertyValue + ControlData.PropList.Height));
            }
            else {
                newPosition = TransformUomToPix(PropType.Top, (long) propertyValue);
            }
			
            newPosition -= Line.LineWidth / 2;
			Control.Top = newPosition;

            Point scrollPoint = GetIDesignerComponentParent() != null ? GetIDesignerComponentParent().DesignerComponentPeer.GetScrollPosition() : Point.Empty;
            prevTop = Control.Top + scrollPoint.Y;
            Control.LocationChanged += Control_LocationChanged;
			Line.SetLinePoints();
		}

        /// <summary>
        /// set LineWidth (part of StyleStatic)
        /// </summary>
        /// <param name="value"></param>
        protected virtual void SetLineWidthProperty(object value) {
            noupdates = true;

            // The value arrives as a char and is converted to its numeric code.
            Line.LineWidth = (int)((char)value);//convert to int to get a number

            // All four geometry properties are re-applied because pen padding changes both the
            // control's position and its size.
            ApplyProperty(PropType.Left);
            ApplyProperty(PropType.Top);
            ApplyProperty(PropType.Width);
            ApplyProperty(PropType.Height);


            noupdates = false;
        }

        /// <summary>
        /// Set the "3D" style. This function is called when propertyDescriptor.SetValue is invoked, 
        /// i.e. when the property is changed in the property grid or when the Style prop is set on another prop window 
        /// and then changed here, (in RelateControl.cs)
        /// </summary>
        /// <param name="value"></param>
		public override void SetStyle3DProperty(object value) //1==Regular, 2 ==Simple, 3==3D of type RelateType, comes from RelateControl
        {
            Line.ControlStyle = (ControlStyle)value;
            // Re-applies the line width, which depends on the style.
            ApplyProperty(PropType.LineWidth);
		}

        public void SetLineStyleProperty(object value) {
            Line.CtrlLineType = (CtrlLineType)value;
        }

        /// <summary>
        /// set color in the picture.
        /// </summary>
        /// <param name="value"></param>
		protected override void SetColorProperty(object value) {   // Called when color changed in user interface or if changed and Tran is called.
            int colorIndex = (int)(long)value;
            //A text line/box should be set black first wihtout concern the form has black backgroud
            if (ControlData.PropList.ModelType == ModelType.CtrlTextLine && colorIndex > 0) {
                colorIndex = GetColorIndexForTextBasedFormAndControls((int)(long)value);
            }
            // Colour indexes are 1-based; zero or an index past the collection leaves the colour
            // unchanged.
            if (colorIndex > 0 && colorIndex <= StudioEnvironment.ApplicationColorItemCollection.ColorSelectionManager.Items.Count) {
                ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[colorIndex-1];
                Line.LineColor = colorItem.GetForeColor();
            }
        }

        /// <summary>
        /// a user pressed the key right arrow or down arrow:
        /// increases Width or Height depending on propType by one UOM
        /// </summary>
        /// <param name="propType"></param>
        public override void MoveByOne(PropType propType, bool increase) {
            long unitSize = GetUnitSize(propType);

            if (propType == PropType.Width || propType == PropType.Height) {
                if (CanChangeSize(propType)) {
                    using (new EventsSuppresser(ControlData.PropList)) {
                        DesignPropertyDescriptor propertyDescriptor = (DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType);
                        // The old value is read before the null check on the descriptor below.
                        long oldValue = (long)propertyDescriptor.GetPropertyValue(Component);
                        long newValue = increase ? oldValue + unitSize : oldValue - unitSize;
                        if (propertyDescriptor != null && IsNewValueValid(propType, oldValue, newValue)) {
                            ChangeAndRaiseComplexValue(propType, newValue);
                            ParentForm.InitControlsInfo(true);              
                            ControlData.RefreshPropertiesPresenter();
                            RegisterEventHandlers();
                            RestorePropertySetterMethods();
                                
                        }
                    }
                }
            }
            else {
                bool isValidValue = false;

                using (new EventsSuppresser(ControlData.PropList))
                {
                    long oldValue = (long)((DesignPropertyDescriptor)PropertiesPresenter.GetPropertyDescriptorByType(propType)).GetPropertyValue(Component);
                    // Position values are kept at zero or above when decreasing.
                    long newValue = increase ? oldValue + unitSize : Math.Max(0, oldValue - unitSize);
                    isValidValue = IsNewValueValid(propType, oldValue, newValue);

                    if (isValidValue)
                    { 
                        ChangeAndRaiseComplexValue(propType, newValue);
                    }
                }

                // Refreshes run outside the suppresser only when a value was actually written.
                if (isValidValue)
                {
                    ParentForm.InitControlsInfo(true);
                    ControlData.RefreshPropertiesPresenter();
                    RegisterEventHandlers();
                    RestorePropertySetterMethods();
                }
            }
        }
        /// <summary>
        /// for text based form it is not allowed to change horizontal line to vertical line and vertical line to horizontal line
        /// </summary>
        /// <returns></returns>
        private bool CanChangeSize(PropType propType) {
            if (ControlData.PropList.ModelType == ModelType.CtrlTextLine) {
                // A text line with no extent yet may grow in either direction.
                if (ControlData.PropList.Width == 0 && ControlData.PropList.Height == 0)
                    return true;
                if ((Line.DirectionOfLine == LineDirection.Horizontal) && PropType.Height == propType) {
                    return false;
                }
                if (Line.DirectionOfLine == LineDirection.Vertical && PropType.Width == propType) {
                    return false;
                }
            }

            return true;
        }

        public override long GetMinimumValue(PropType propType)
        {
            if (propType == PropType.Height)
            {
                // Height may be negative down to the pixel maximum, since negative heights mark
                // upward lines.
                return -FormDesignerUtils.TransformPixToUom(null, ParentForm, propType, MAX_VALUE, false);
            }
            return base.GetMinimumValue(propType);
        }
    }
}
