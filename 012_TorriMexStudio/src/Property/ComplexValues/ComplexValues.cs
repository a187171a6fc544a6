/*
 * ComplexValue pairs a property's value with an integer expression number, so the property grid
 * can show one property that carries both. ComplexValueConverter shows it as the text of its
 * value, using a value converter wrapped for validation. It parses text back into a new
 * ComplexValue whose Expression comes from the view model, and it exposes one expandable child
 * descriptor for the expression. ComplexValuePropDescriptor reads the pair from the view model on
 * every GetValue. On SetValue it writes the value first, then writes the expression only if the
 * view model says it should be updated, and raises a change event afterward.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Validation.PropertiesValidation;
using Attribute = System.Attribute;
using com.torrimex.util;

namespace TorriMex.Studio.Property.ComplexValues
{
    /// <summary>
    /// RefreshProperties.All makes the grid query all properties again after a change, so the value
    /// text and the expression child are redrawn together.
    /// </summary>
    [RefreshProperties(RefreshProperties.All)]
    [ImmutableObject(true)]
    public class ComplexValue
    {
        [Browsable(false)]
        public virtual object Value { get; set; }

        [Browsable(false)]
        public int Expression { get; set; } 

        /// <summary>
        /// Two ComplexValue instances are equal only when Value matches (through object.Equals, so
        /// two nulls match) and Expression matches. Any object that is not a ComplexValue,
        /// including null, is unequal.
        /// </summary>
        public override bool Equals(object o)
        {
            var other = o as ComplexValue;
            if (other == null) return false;

            if (Value == null && other.Value != null)
                return false;

            return Equals(Value, other.Value) && Expression == other.Expression;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class ComplexValueConverter : ExpandableObjectConverter
    {
        Type type;
        PropertiesViewModel viewModel;
        PropType propType;
        IPropertyListContainer container;
        InnerExpressionPropDescriptor expressionPropDescriptor;
        PropertyDescriptorCollection propertyDescriptorCollection;
        TypeConverter expressionConverter;

        /// <summary>
        /// A new wrapper is built on each read. It wraps the view model's converter for this
        /// PropType in a ValidationDisplayConverter, so every formatting, parsing and
        /// standard-values call below goes through validation for this property.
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
        /// propType arrives as object and is cast to PropType, so any other type throws
        /// InvalidCastException here. The expression descriptor is created once, and it is the only
        /// child the grid ever gets from GetProperties.
        /// </summary>
        public ComplexValueConverter(IPropertyListContainer container, object propType)
        {
            type = typeof(ComplexValue);
            this.container = container;
            viewModel = container.PropertiesViewModel;
            
            this.propType = (PropType) propType;
            expressionPropDescriptor = new InnerExpressionPropDescriptor(container, propType);
            propertyDescriptorCollection = new PropertyDescriptorCollection(new PropertyDescriptor[]
            {
                expressionPropDescriptor,
            });
            // A separate converter for the expression: it uses the same PropType with
            // IsForExpression set, and wraps the view model's expression converter instead of the
            // value converter.
            expressionConverter = new ValidationDisplayConverter(container, 
                                                                    new PropertyValidationId 
                                                                                {   PropType = (PropType)propType,                                                                                 
                                                                                    IsForExpression = true
                                                                                }, 
                                                                    viewModel.GetExpressionTypeConverter(),
                                                                    true);
        }

        /// <summary>
        /// A null value gives an empty string; any other value is formatted by the
        /// validation-wrapped value converter.
        /// </summary>
        public virtual string ValueToString(object val)
        {
            return val != null
                ? (ValueTypeConverter != null ? ValueTypeConverter.ConvertToString(val) : val.ToString())
                : "";
        }

        /// <summary>
        /// The expression is not parsed from the text. It is copied from the view model's current
        /// expression for this property. For example, typing "10" yields Value parsed from "10" and
        /// Expression equal to whatever the view model holds at that moment.
        /// </summary>
        public virtual ComplexValue ValueFromString(string str, ITypeDescriptorContext context, CultureInfo culture)
        {
            // Creates an instance of the stored type, ComplexValue, through its parameterless
            // constructor.
            var obj = (ComplexValue)Activator.CreateInstance(type);

            obj.Value = ValueTypeConverter != null ? ValueTypeConverter.ConvertFrom(context, culture, str) : str;
            obj.Expression = viewModel.GetPropertyExpression(propType);

            return obj;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == type)
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// A ComplexValue is shown only as the text of its Value; the expression is not part of the
        /// display string. Any other value is converted to string by the value converter, whatever
        /// destinationType asks for.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
                                        object value, Type destinationType)
        {
            if (value is ComplexValue)
            {
                var cv = (ComplexValue)value;
                return ValueToString(cv.Value);
            }
            return ValueTypeConverter.ConvertTo(value, typeof(string));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null input is also sent to ValueFromString, so the value converter receives a null
            // string to parse.
            if (value is string || value == null)
            {
                string str = (string)value;
                return this.ValueFromString(str, context, culture);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// When the grid edits several objects at once, Instance is an object array. Expansion is
        /// turned off in that case, so the expression child is not shown for a multi-selection.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            if(context.Instance is object[])
                return false;

            return base.GetPropertiesSupported(context);
        }

        /// <summary>
        /// Ignores value and attributes and always returns the same cached collection, which holds
        /// only the expression descriptor.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return propertyDescriptorCollection;
        }

        /// <summary>
        /// Standard-value behaviour is delegated to the value converter, so a ComplexValue property
        /// offers the same drop-down list as its plain value type.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return ValueTypeConverter.GetStandardValuesExclusive(context);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return ValueTypeConverter.GetStandardValuesSupported(context);
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return ValueTypeConverter.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Grid descriptor for a property whose value is a ComplexValue. Every read and write goes
    /// through the container's PropertiesViewModel, keyed by propId.
    /// </summary>
    public class ComplexValuePropDescriptor : PropertiesPresenters.DesignPropertyDescriptor
    {
        readonly ComplexValueConverter converter;
        public ComplexValuePropDescriptor(IPropertyListContainer container, object propType, Attribute[] attributes)
            :base(container, propType, attributes)
        {
            converter = new ComplexValueConverter(container, propType);
        }

        public override System.Drawing.Design.UITypeEditor Editor
        {
            get
            {
                // Asks the view model for an editor suited to the value converter. A dialog editor
                // is wrapped in ComplexValueUIEditor; any other editor, or null, is returned as it
                // is.
                var uiTypeEditor = viewModel.GetUITypeEditor(propId, converter.ValueTypeConverter, true);
                if (uiTypeEditor != null && uiTypeEditor is UIEditorDialog)
                    return new ComplexValueUIEditor(container, propId, (UIEditorDialog) uiTypeEditor);

                return uiTypeEditor;
            }            
        }

        public override TypeConverter Converter
        {
            get
            {
                // The ComplexValueConverter is wrapped once more for validation, and a new wrapper
                // is made on each read.
                return new ValidationDisplayConverter(container, 
                                                        new PropertyValidationId {PropType = (PropType)propId}, 
                                                        converter, 
                                                        true);
            }
        }

        /// <summary>
        /// Returns the ComplexValue the view model builds for this property; the component argument
        /// is not used.
        /// </summary>
        public override object GetValue(object component)
        {
            return viewModel.GetPropertyComplexValue(propId);
        }
        public override Type PropertyType
        {
            get { return typeof(ComplexValue); }
        }

        public override void SetValue(object component, object value)
        {
            if (value is ComplexValue)
            {
                // The check runs on the incoming value before SetPropertyValue, so it reflects the
                // view model's state before the write.
                bool shouldUpdateExpression = container.PropertiesViewModel.ShouldUpdateExpression(propId, (((ComplexValue)value).Value));

                container.PropertiesViewModel.SetPropertyValue(propId, ((ComplexValue)value).Value, callOriginatedFromPropertyGrid);

                if (shouldUpdateExpression) 
                    container.PropertiesViewModel.SetPropertyExpression(propId, ((ComplexValue)value).Expression); 
                
                OnValueChanged(this, new EventArgs());
            }
            else
            {
                // A value that is not a ComplexValue, such as an item picked from the
                // standard-values list, is written as a plain value only when the converter
                // supports standard values. Otherwise the call does nothing and no event is
                // raised.
                if (Converter.GetStandardValuesSupported())
                {
                    container.PropertiesViewModel.SetPropertyValue(propId, value, callOriginatedFromPropertyGrid);
                    OnValueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// GetValue returns a ComplexValue; this method and GetPropertyExpression unwrap it to
        /// expose only the Value or only the Expression part.
        /// </summary>
        public override object GetPropertyValue(object component)
        {
            var cVal = (ComplexValue) GetValue(component);
            return cVal.Value;
        }

        /// <summary>
        /// Replaces Value on the fetched ComplexValue and hands the whole object to the base
        /// setter, so the current Expression goes along with it.
        /// </summary>
        public override void SetPropertyValue(object component, object value)
        {
            var cVal = (ComplexValue) GetValue(component);
            cVal.Value = value;

            base.SetPropertyValue(component, cVal);
        }

        public override object GetPropertyExpression(object component)
        {
            var cVal = (ComplexValue)GetValue(component);
            return cVal.Expression;
        }

        /// <summary>
        /// value must be a boxed int, or the cast throws. The updated pair is written through
        /// SetValue above, so the ShouldUpdateExpression check decides whether the expression is
        /// actually stored.
        /// </summary>
        public override void SetPropertyExpression(object component, object value)
        {
            var cVal = (ComplexValue)GetValue(component);
            cVal.Expression = (int)value;

            SetValue(component, cVal);
        }
    }
}
