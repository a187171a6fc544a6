/*
 * Represents a property's expression rather than its value. The grid sees an Int32 expression
 * number, which is read with GetPropertyExpression and written with SetPropertyExpression on the
 * view model. Editing goes through ExpressionUIEditor and a validation converter flagged
 * IsForExpression. The IMgPropertyDescriptor value accessors throw, while the expression accessors
 * route to GetValue and SetValue, so callers must use the expression pair.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public class ExpressionPropDescriptor : DesignPropertyDescriptor
    {
        public ExpressionPropDescriptor(
            IPropertyListContainer container,
            object type,
            Attribute[] attributes)
            : base(
            container,
            type,
            attributes)
        {
        }

        public ExpressionPropDescriptor(
            IPropertyListContainer container,
            object type)
            : base(
            container,
            type,
            new Attribute[0])
        {
        }

        public override UITypeEditor Editor
        {
            get
            {
                // A new editor is built on each access from the container, this property and the
                // view model's Task.
                return new ExpressionUIEditor(container, propId, container.PropertiesViewModel.Task);
            }
        }

        public override object GetValue(object component)
        {
            return viewModel.GetPropertyExpression(propId);
        }

        public override Type PropertyType
        {
            get
            {
                // Int32 matches the unboxing cast in SetValue; a boxed value of any other type
                // makes that cast throw InvalidCastException.
                return typeof(Int32);
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                // The converter is the view model's general expression converter, not the
                // property's value converter, while validation is still keyed to this PropType.
                return new ValidationDisplayConverter(container, new PropertyValidationId() { PropType = (PropType)propId, IsForExpression = true }, container.PropertiesViewModel.GetExpressionTypeConverter(), true);
            }
        }

        public override void SetValue(object component, object value)
        {
            // Unlike the base SetValue, this applies no coordinate filtering and raises no
            // OnValueChanged event.
            viewModel.SetPropertyExpression(propId, (int)value);
        }

        public override bool AffectsAppearance
        {
            // This is false so that expression edits are not treated as changes to the control's
            // appearance.
            get { return false; }
        }

        public override object GetPropertyValue(object component)
        {
            throw new InvalidOperationException(string.Format("Property {0} does not have a non-expression value", propId));
        }

        public override void SetPropertyValue(object component, object value)
        {
            throw new InvalidOperationException(string.Format("Property {0} does not have a non-expression value", propId));
        }

        public override object GetPropertyExpression(object component)
        {
            return GetValue(component);
        }

        public override void SetPropertyExpression(object component, object value)
        {
            SetValue(component, value);
        }
    }
}
