using System;
using System.Windows;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    /// <summary>
    /// Checks a control's Left or Top against its container, table width and row height, and frame
    /// width or height against the form, adding errors rather than changing the value.
    /// </summary>
    class ControlCordinateValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Smallest frame width, in units of the horizontal factor; also kept as a margin from the
        /// parent's edge.
        /// </summary>
        const int MINIMUM_FRAME_WIDTH = 2; //original value from K6 - 2 * s_iXFactor
        /// <summary>
        /// Smallest frame height, in units of the vertical factor; also kept as a margin from the
        /// parent's edge.
        /// </summary>
        const double MINIMUM_FRAME_HEIGHT = 0.5; //original value from K6 - 0.5 * s_iYFactor

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            if (value != null && DataElement is ControlData)
            {
                ControlData controlData = (ControlData)DataElement;
                // Left and Width use the form's horizontal factor and every other property the
                // vertical one, so the factor matches the axis being checked.
                long factor = (PropType == PropType.Left || PropType == PropType.Width) ? controlData.ParentForm.PropList.HorizontalFactor : controlData.ParentForm.PropList.VerticalFactor;
                Rect containerControlRect;
                if ((DataElement as ControlData).ContainerParent != null)
                {
                    var containerControl = controlData.ContainerParent;
                    containerControlRect = FormDesignerControls.FormDesignerUtils.GetBox(containerControl.PropList);
                    
                    Rect controlRect;
                    if (controlData.IsLine)
                        controlRect = controlData.GetBoxForLine();
                    else
                        controlRect = FormDesignerControls.FormDesignerUtils.GetBox(controlData.PropList);
                    //we don't test the width because and error will be shown in the form if it overflow its parent, but it can still be checked in if commands ot function.
                    if ((PropType == PropType.Left || PropType == PropType.Top) && 
                        (controlData.ParentForm.PropList.ModelType.IsGui0() || controlData.ParentForm.PropList.ModelType.IsRichClient())
                        && IsContained(controlRect, containerControlRect) && containerControl.IsContainerControl && factor > 0)
                    {
                        // The far edge of the container on the checked axis; a position at or past
                        // it places the control outside.
                        double sizeToCheckPosition = 0;
                        if (PropType == PropType.Left)
                            sizeToCheckPosition = containerControlRect.Width + containerControlRect.Left;
                        else
                            sizeToCheckPosition = containerControlRect.Height + containerControlRect.Top;
                        // Left is not checked for controls inside a table container; Top still is.
                        if ((!containerControl.IsTable || PropType != PropType.Left) && (long)value >= sizeToCheckPosition)
                            validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrCtrlPos, containerControlRect.Width / factor - 1));
                    } 
                }
                else if ((DataElement as ControlData).IsTable)
                {
                    // Tables without a container parent must keep a positive width and row height;
                    // zero and negatives are errors.
                    if (PropType == PropType.Width && (long)value <= 0)
                        validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.ErrorTableWidthIs0));
                    if (PropType == PropType.RowHeight && (long)value <= 0)
                        validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.ErrorRowHeightIs0));
                }

                //Frame dimensions validations
                //Do not validate dimensions for frame controls in contrast to VS that test frame inside a frame, it is done in the model exporter.
                if (PropType == PropType.Width || PropType == PropType.Height)
                {
                    //the checks in K6 are as follows:
                    //When attempting to set the frame width to a value less than 2 dx units, the width will not be changed. No error.
                    //When attempting to set the frame width to a value that would exceed the frame-s parent width, the width will not be changed. No error.
                    //When attempting to set the frame height to a value less than 0.5 dy units, the height will not be changed. No error. When attempting to set the frame height to a value that would exceed the frame-s parent height, the height will not be changed. No error.
                    if (controlData.ParentForm.PropList.ModelType.IsRichClientFrameSet() || controlData.ParentForm.PropList.ModelType.IsGUIFrameSet() && factor > 0)
                    {
                        // Frames are measured against the form's own box, replacing any container
                        // box read above.
                        containerControlRect = FormDesignerControls.FormDesignerUtils.GetBox(controlData.ParentForm.PropList);
                        // The raw value is divided by the factor and rounded half away from zero,
                        // e.g. 216 with factor 100 gives 2.16, which rounds to 2.
                        var refinedDisplacement =
                            Math.Round((float)(long)value / factor, MidpointRounding.AwayFromZero); //we need to round it because in Edit box property there is no refine and if the user will set the value
                        //like 216 for example then after the calculation we get 2.16 that is more than 2 and the validation wont worth, but after rounding we will get the number 2 that equals to 2.
                        if (PropType == PropType.Width)
                        {
                            // With width 2 and a parent width of 3 units, 2 + 2 > 3 raises the
                            // overflow error, so the frame needs 2 units of room beyond its own
                            // width.
                            if (refinedDisplacement < MINIMUM_FRAME_WIDTH)
                                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrFramePos2));
                            else if (refinedDisplacement + MINIMUM_FRAME_WIDTH > (containerControlRect.Width / factor)) //MINIMUM_FRAME_WIDTH is added as V1 does not allow frame width that its area will be less than
                                // the mininum value
                                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrFramePos));
                        }
                        else if (PropType == PropType.Height)
                        {
                            // Height uses the same margin rule with 0.5 units, e.g. height 3 in a
                            // parent of 3.2 units fails because 3.5 > 3.2.
                            if (refinedDisplacement < MINIMUM_FRAME_HEIGHT)
                                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrFramePos2));
                            else if (refinedDisplacement + MINIMUM_FRAME_HEIGHT > (containerControlRect.Height / factor)) //MINIMUM_FRAME_HEIGHT is added as V1 does not allow frame width that its area will be less than
                                // the mininum value.
                                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefStrErrFramePos));
                        }
                    }
                }
            }
            return validationResult;
        }

        /// <summary>
        /// The full project check only validates the control's Left property through this rule.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            return Validate(DataElement.PropList.Left);
        }

        /// <summary>
        /// True when the two rectangles overlap at all, not only when the control lies wholly
        /// inside its container.
        /// </summary>
        private bool IsContained(Rect controlRect, Rect fatherRect)
        {
            Rect resRect = Rect.Intersect(controlRect, fatherRect);

            return !resRect.IsEmpty;
        }
    }
}
