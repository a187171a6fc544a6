/*
 * Provides a drop-down editor for property grid values that may be wrapped in a ComplexValue. The
 * constructor turns the converter's standard values into display strings once, and EditValue shows
 * them in a DropDownControl through the Windows Forms editor service. The current value is
 * unwrapped and turned into text so the list can mark it. A picked string goes back through the
 * same converter into a new ComplexValue that keeps the old Expression, and with no pick the
 * original value object is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property.Enums;
using System.Windows.Forms.Design;


using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels;



namespace TorriMex.Studio.Property.ComplexValues
{
    public class ComplexValueDropDownEditor : UITypeEditor
    {
        /// <summary>
        /// Serves two purposes: it lists the standard values in the constructor and parses the
        /// chosen string back in EditValue.
        /// </summary>
        protected TypeConverter converter;
        /// <summary>
        /// Built once here, so standard values that change later are not reflected in the list; the
        /// order follows GetStandardValues.
        /// </summary>
        protected String[] names;

        public ComplexValueDropDownEditor(TypeConverter converter)
        {
            this.converter = converter;
            var vals = converter.GetStandardValues();
            var l = new List<string>();

            foreach (var v in vals)
            {
                l.Add(converter.ConvertToString(v));
            }
            names = l.ToArray();
        }


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }


        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // The service is handed to the drop-down below through _wfes, and its DropDownControl
            // call returns only after the drop-down closes.
            var edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            object containerValue = value;

            // A value that is not a ComplexValue is used as it is for the initial selection.
            if (value is ComplexValue)
            {
                // The converter taken from the context's property descriptor is used for display,
                // and it can differ from the converter field used to parse the result.
                if (context.PropertyDescriptor.Converter != null)
                {
                    containerValue = context.PropertyDescriptor.Converter.ConvertToString(((ComplexValue)value).Value);
                }
                else
                {
                    containerValue = ((ComplexValue)value).Value;
                }
            }

            DropDownControl dropDown = new DropDownControl(
                names, 
                containerValue);
            dropDown._wfes = edSvc;

            edSvc.DropDownControl(dropDown);

            if (dropDown.selectedItem != null)
            {
                ComplexValue returnValue = new ComplexValue();
                // The selected display string is parsed by the field converter; for example,
                // picking the second name yields the second standard value.
                returnValue.Value = converter.ConvertFrom(dropDown.selectedItem);
                if (value is ComplexValue)
                {
                    // Copying the Expression means that choosing a value from the list leaves an
                    // attached expression in place.
                    returnValue.Expression = ((ComplexValue)value).Expression;
                }
                return returnValue;
            }

            return value;

        }




    }
}
