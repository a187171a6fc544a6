using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    /// <summary>
    /// Shows a control coordinate relative to the control, scaled by the parent form's factor for
    /// the axis. The stored value is in form coordinates.
    /// </summary>
    internal class ControlCoordinateDisplayConverter : CoordinateDisplayConverter
    {
        private ControlData controlData;
        private PropType propType;

        /// <summary>
        /// Constructor for control's width, characterWidth, Heigth and characterHeigth, top and left
        /// </summary>
        public ControlCoordinateDisplayConverter(Axis axis, ControlData controlData, PropType propType) : base(controlData.ParentForm.PropList, axis)
        {
            // The base call dereferences controlData and its ParentForm, so neither may be null.
            this.controlData = controlData;
            this.propType = propType;
        }

        /// <summary>
        /// converts from display control coordinates format to "line" format
        /// </summary>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
                                   CultureInfo culture, object value)
        {
            // Scale first, then shift into form coordinates. This is the exact reverse of
            // ConvertTo, which shifts before scaling.
            double factor = axis == Axis.Horizontal ? controlData.ParentForm.PropList.HorizontalFactor : controlData.ParentForm.PropList.VerticalFactor;

            long result = (long)base.ConvertFrom(context, culture, value, factor);

            result = controlData.ControlToFormCoordinate(propType, result);

            return result;
        }

        /// <summary>
        /// converts from "line" format to display control coordinates format
        /// </summary>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                         CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            // Shift the stored form coordinate into control coordinates before scaling.
            long result = controlData.FormToControlCoordinate(propType, (long)value);
            object propertyValue;
            
            double factor = axis == Axis.Horizontal ? controlData.ParentForm.PropList.HorizontalFactor : controlData.ParentForm.PropList.VerticalFactor;

            propertyValue = base.ConvertTo(context, culture, result, destinationType, factor);

            // For lines, Left, Width and Height are recomputed from the line's box, and Top keeps
            // the value computed above.
            if (controlData.IsLine)
            {
                return ContvertLinePropertiesToCoordinates(context, culture, destinationType, result, propertyValue);
            }
            return propertyValue;
        }

        private object ContvertLinePropertiesToCoordinates(ITypeDescriptorContext context, CultureInfo culture,
                                                           System.Type destinationType, long result, object propertyValue)
        {
            // if linehtml - no conversion needed since values are already converted
            double factor = axis == Axis.Horizontal ? controlData.ParentForm.PropList.HorizontalFactor : controlData.ParentForm.PropList.VerticalFactor;

            ControlData parentCtrl = controlData.ContainerParent;
            MG_BOX mgBox = new MG_BOX();
            MG_BOX parentMgBox = new MG_BOX();
            // parentMgBox is read only when a container exists.
            if (parentCtrl != null)
            {
                parentMgBox = FormDesignerUtils.GetMGBox(parentCtrl.PropList);
            }
            switch (propType)
            {
                case PropType.Left:
                case PropType.Width:
                case PropType.Height:
                    mgBox = FormDesignerUtils.GetMGBox(controlData.PropList);
                    if (controlData.PropList.ModelType != ModelType.CtrlHtmlLine)
                    {
                        FormDesignerUtils.LineBox2Points(controlData.PropList, ref mgBox);
                    }

                    break;
            }

            switch (propType)
            {
                case PropType.Top:
                    return GetFormattedValue(propertyValue);
                case PropType.Left:
                    /// the logical position of Left property is relative to container control
                    /// hence, the left should be a difference between the left of the old mgBox and the parent(container) one, 
                    /// the logical position for the control's surface remains unchanged ///
                    propertyValue = mgBox.x / factor;
                    if (parentCtrl != null)
                    {
                         // Example: box x 300, container x 100 and factor 2 give 100.
                         propertyValue = ((double)mgBox.x - parentMgBox.x) / factor;
                    }

                    return GetFormattedValue(propertyValue);

                case PropType.Width:
                    /// the logical position of Width property is the difference between dx of the old mgBox 
                    /// and x(top left corner) of the parent one,
                    /// This is to simulate the same sense when LEFT/TOP and WIDTH/HEIGHT are set for form's controls
                    propertyValue = mgBox.dx / factor;
                    if (parentCtrl != null)
                    {
                        // Example: dx 500, container x 100 and factor 2 give 200.
                        propertyValue = (mgBox.dx - (double)parentMgBox.x) / factor;
                    }
                    return GetFormattedValue(propertyValue);

                case PropType.Height:
                    /// the logical position of Height property is the difference between dy of the old mgBox 
                    /// and y(top left corner) of the parent one,
                    /// This is to simulate the same sense when LEFT/TOP and WIDTH/HEIGHT are set for form's controls
                    propertyValue = mgBox.dy / factor;
                    if (parentCtrl != null)
                    {
                        propertyValue = (mgBox.dy - (double)parentMgBox.y) / factor;
                    }
                    return GetFormattedValue(propertyValue);
                default:
                    // Other property types have no line value and show null.
                    return null;
            }
        }
        private object GetFormattedValue(object propertyValue)
        {
            // FRONTEND units print the plain number. Other units print three decimals using
            // numberFormatInfo, so 12.5 shows as 12.500 when the separator is a point.
            if (controlData.ParentForm.PropList.Uom == WinUom.FRONTEND)
            {
                return propertyValue.ToString();
            }
            else
            {
                return string.Format(numberFormatInfo, "{0:F3}", propertyValue);
            }
        }

        protected override void VerifyValue(ITypeDescriptorContext context, CultureInfo culture, long value)
        {
            // Text-mode forms check only the upper bound MAX_VALUE and report the range as
            // 0..MAX_VALUE. Other forms use the base checks.
            if (controlData.ParentForm.PropList.ModelType==ModelType.FormText)
            {
                if (value > MAX_VALUE)
                {
                    throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRangeFloat, 0, MAX_VALUE);
                }
            }
            else
            {
                base.VerifyValue(context, culture, value);
            }
        }

    }
}
