/*
 * Supports properties whose value is itself a secondary property list chosen by model type.
 * CompositeValueConverter holds one inner descriptor and returns it as the only expandable child.
 * PropListValueConverter supplies an inner descriptor that opens a secondary property grid, and it
 * shows the list as the name of its model type, or as empty text for ObjectProperties.
 * PropListDropDownEditor shows the model type names in a DropDownControl. When the choice differs
 * from the current type, it passes the choice to CompositeValuePropDescriptor.SetValue, which
 * either replaces the list or changes its model type in place before writing it back.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.DataElement;
using System.Windows.Forms.Design;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.ComplexValues
{
    /// <summary>
    /// Base for converters that expand into exactly one inner descriptor, which the subclass passes
    /// to the constructor.
    /// </summary>
    public abstract class CompositeValueConverter : ExpandableObjectConverter
    {
        PropertiesViewModel viewModel;
        protected PropType propType;
        IPropertyListContainer container;
        PropertiesPresenters.DesignPropertyDescriptor innerPropDescriptor;
        PropertyDescriptorCollection propertyDescriptorCollection;

        /// <summary>
        /// Like the property in ComplexValueConverter, this builds a new validation wrapper around
        /// the view model's value converter on each read.
        /// </summary>
        public virtual TypeConverter ValueTypeConverter
        {
            get
            {
                return new ValidationDisplayConverter(container, 
                                                        new PropertyValidationId {PropType = propType}, 
                                                        viewModel.GetValueTypeConverter(propType), 
                                                        true);
            }
        }

        /// <summary>
        /// The inner descriptor is wrapped in a one-element collection here, and that collection is
        /// reused for every GetProperties call.
        /// </summary>
        public CompositeValueConverter(IPropertyListContainer container, PropType propType,PropertiesPresenters.DesignPropertyDescriptor innerPropDescriptor)
        {
            this.container = container;
            this.viewModel = container.PropertiesViewModel;
            this.propType = propType;
            this.innerPropDescriptor = innerPropDescriptor; 
            this.propertyDescriptorCollection = new PropertyDescriptorCollection(new PropertyDescriptor[]{ innerPropDescriptor});
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return propertyDescriptorCollection;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = (string)value;
            return ConvertFromString(str);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return ConvertToString(value);
        }
    }

    /// <summary>
    /// Descriptor for a composite property. Its converter comes from the view model's factory for
    /// the PropType, so the concrete converter class depends on the property.
    /// </summary>
    public class CompositeValuePropDescriptor : PropertiesPresenters.DesignPropertyDescriptor
    {
        readonly CompositeValueConverter converter;
        public CompositeValuePropDescriptor(IPropertyListContainer container, PropType propType, Attribute[] attributes)
            :base(container, propType, attributes)
        {
            converter = container.PropertiesViewModel.CompositeValueConverterFactory(propType);
        }

        public override System.Drawing.Design.UITypeEditor Editor
        {
            get
            {
                return viewModel.GetUITypeEditor(propId, converter.ValueTypeConverter, false);
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                return new ValidationDisplayConverter(container,
                                                        new PropertyValidationId {PropType = (PropType)propId}, 
                                                        converter, 
                                                        true);
            }
        }

        /// <summary>
        /// Overload used by PropListDropDownEditor, with the chosen ModelType in selectedValue. A
        /// value that is not a MagicPropList skips the adjustment and is written unchanged.
        /// </summary>
        public void SetValue(object component, object value, object selectedValue)
        {
            if (value is MagicPropList)//selected value is the new model type
            {
                // For an inherited list, the value is replaced by a new MagicPropList of the
                // selected type instead of being changed in place, so the property gets its own
                // list.
                if (container.PropList.IsPropertyInherited(propId)) //in case that the propertylist is inherited, we are overriding the property value
                {
                    value = new MagicPropList((ModelType)selectedValue);
                }
                else
                {
                    ((MagicPropList)value).ModelType = (ModelType)selectedValue;
                    ((MagicPropList)value).Close();     //Since we are changing the model type but keeping the secondary property list
                                                        //We need to close and reopen it to cause apply data source to generate the right prop 
                                                        //list again
                }
            }

            // In both branches the list, replaced or not, is written through the base SetValue.
            base.SetValue(component, value); 
        }
    }

    /// <summary>
    /// Inner child shown under a property-list property, with its label taken from resources. Its
    /// editor opens the secondary property grid for the same PropType.
    /// </summary>
    class InnerPropListValueDescriptor : PropertiesPresenters.DesignPropertyDescriptor
    {
        public InnerPropListValueDescriptor(IPropertyListContainer container, PropType type)
            : base(container, type)
        {}

        public override string DisplayName
        {
            get
            {
                return Properties.Resources.Properties_s;
            }
        }

        public override System.Drawing.Design.UITypeEditor Editor
        {
            get
            {
                // Read-only rows get no editor, so the secondary grid cannot be opened from them.
                if (!IsReadOnly)
                    return new PropertiesViewModels.UIEditors.SecondaryPropertyGridUIEditor(container, (PropType)propId);
                else
                    return null;
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                return new ValidationDisplayConverter(container, 
                                                        new PropertyValidationId {PropType = (PropType)propId}, 
                                                        new PropertiesDisplayConverter(), 
                                                        true);
            }
        }
    }

    /// <summary>
    /// Drop-down editor that picks the model type of a MagicPropList; the names list and the
    /// converter come from ComplexValueDropDownEditor.
    /// </summary>
    public class PropListDropDownEditor : ComplexValueDropDownEditor
    {
        PropType propType;
        public PropListDropDownEditor(TypeConverter converter, PropType propType)
            :base(converter)
        {
            this.propType = propType;
        }
            
        /// <summary>
        /// value must be a MagicPropList, and provider must supply IWindowsFormsEditorService. The
        /// call to wfes.DropDownControl blocks until the drop-down is closed.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var curVal = (MagicPropList)value;
            var wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // The text of the current model type preselects the matching name. The control is
            // given the editor service so that a click in the list can close the drop-down.
            var dd = new Enums.DropDownControl(names, converter.ConvertToString(curVal.ModelType));
            dd._wfes = wfes;

            wfes.DropDownControl(dd);

            // dd.selectedItem holds the clicked name, or the original text if Escape was pressed,
            // and is parsed back into a ModelType.
            var selectedModelType = (ModelType)converter.ConvertFromString(dd.selectedItem);
            
            // Only a changed model type is written, through the descriptor's three-argument
            // SetValue. context.PropertyDescriptor must be a CompositeValuePropDescriptor, or the
            // cast throws.
            if (curVal.ModelType != selectedModelType)
                ((CompositeValuePropDescriptor)context.PropertyDescriptor).SetValue(context.Instance, curVal, selectedModelType);

            return curVal;
        }
    }

    class PropListValueConverter : CompositeValueConverter
    {
        public PropListValueConverter(IPropertyListContainer container, PropType propType)
            :
            base(container, propType, new InnerPropListValueDescriptor(container, propType))
        {
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Text is parsed only by the value converter for this PropType.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = (string)value;
            return ValueTypeConverter.ConvertFromString(str);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
                                        object value, Type destinationType)
        {
            // ObjectProperties lists show an empty summary. Other lists show their ModelType as
            // text, so for them value must be a MagicPropList.
            if (propType == PropType.ObjectProperties)
                return string.Empty;
            return ValueTypeConverter.ConvertToString(((MagicPropList)value).ModelType);
        }
    }
}
