/*
 * Maps AutoFit enum values to localized display texts and back for the control property grid. The
 * text shown for CONTROL depends on the owning property list: frames get the frame wording and
 * other controls get the control wording. GetString and ConvertTo share one mapping, so the grid
 * cell and the dropdown show the same text. ConvertFrom turns a selected text back into the stored
 * enum value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    internal class ControlAutoFitDisplayConverter : LocalizationEnumConverter
    {
        /// <summary>
        /// Read on each conversion of CONTROL to pick frame or control wording, so it must be set
        /// before such a value is displayed.
        /// </summary>
        public MagicPropListBase list{ get; set; }

        public ControlAutoFitDisplayConverter(MagicPropListBase list, System.Type type, List<AutoFit> partialList) : base(type, partialList)
        {
            this.list = list;
        }

        public override string GetString(CultureInfo culture, object value)
        {
            return AutoFitToString(list ,value);
        }

        //This method must be override because EnumControlInfo navigator calls it to extract the valid list of values according to the type.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return StringToAutoFit(value);
        }

        //This convert from the value stored in dictionary to the way it displayed at control editor 
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            return AutoFitToString(list , value);
        }

        /// <summary>
        /// Static and stateless; the property list is passed in because the CONTROL text depends on
        /// whether the model is a frame.
        /// </summary>
        private static string AutoFitToString(MagicPropListBase list , object value)
        {
            if (value is AutoFit)
            {
                AutoFit type = (AutoFit)value;
                if (type == AutoFit.CALLED_FORM)
                {
                    return Properties.Resources.AsCalledForm_s;
                }
                else if (type == AutoFit.CONTROL)
                {                        
                    // Frame
                    if (list.ModelType.IsFrame())
                    {
                        return Properties.Resources.AsFrame_s;
                    }
                    else
                    {
                        return Properties.Resources.AsControl_s;
                    }
                }
                else if (type == AutoFit.NONE)
                {
                    return Properties.Resources.None_s;
                }
            }
            // Non-AutoFit values, null included, and enum members without a branch show as an
            // empty string.
            return "";
        }

        /// <summary>
        /// Matching uses string Equals against the current resource texts, so it is exact and
        /// case-sensitive.
        /// </summary>
        private static object StringToAutoFit(object value)
        {
            if (value is string)
            {
                if (value.Equals(Properties.Resources.AsCalledForm_s))
                {
                    return AutoFit.CALLED_FORM;
                }
                else if (value.Equals(Properties.Resources.AsControl_s))
                {
                    return AutoFit.CONTROL;
                }
                // Frame
                else if (value.Equals(Properties.Resources.AsFrame_s))
                {
                    // The frame text is stored as CONTROL too, so both wordings share one stored
                    // value. Converting back out shows the frame text again only because the
                    // list's model is a frame.
                    return AutoFit.CONTROL;
                }
                else if (value.Equals(Properties.Resources.None_s))
                {
                    return AutoFit.NONE;
                }
            }
            // Text that matches no resource, or a non-string value, yields null.
            return null;
        }
    }
}
