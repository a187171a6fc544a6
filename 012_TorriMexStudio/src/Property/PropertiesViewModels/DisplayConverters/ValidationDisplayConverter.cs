/*
 * Wraps another TypeConverter so that a property grid edit is validated before it is accepted.
 * ConvertFrom converts with the inner converter and then, unless the inner converter is a
 * ComplexValueConverter or the instance serves a picklist, checks the value against the
 * container's rule for validationId. Any failure is either replaced by the previous value, when
 * grid validation is disabled and returnOldValue is set, or reported as a
 * PropertyValidationException whose message code depends on the kind of exception found in the
 * inner-exception chain. CanConvertFrom refuses descriptors forced read-only; the remaining
 * members forward to the inner converter.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories.Helps;
using TorriMex.Studio.Repositories.Menus;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    public class ValidationDisplayConverter : TypeConverter, IDefaultValueShown
    {
        /// <summary>
        /// Inner converter that performs the actual conversion.
        /// </summary>
        private TypeConverter converter;

        /// <summary>
        /// Must implement IValidatable for the rule check in ConvertFrom, which casts it.
        /// </summary>
        private IPropertyListContainer container;
      
        /// <summary>
        /// Identifies the rule to check; GetPreviousValue casts it to PropertyValidationId.
        /// </summary>
        private IValidationId validationId;

        /// <summary>
        /// When true, the rule check is skipped, but conversion errors are still handled.
        /// </summary>
        private bool forpicklist = false;

        private bool returnOldValue;

        public bool IsforPicklist
        {
            get
            {
                return forpicklist;
            }
            set
            {
                forpicklist = value;
            }
        }

        public bool ShowsDefaultValue
        {
            get
            {
                // True only when the inner converter itself reports that it shows default values.
                return ( converter is IDefaultValueShown ) && ( ( IDefaultValueShown ) converter ).ShowsDefaultValue;
            }
        }
        public ValidationDisplayConverter( IPropertyListContainer container, IValidationId validationId, TypeConverter converter, bool returnOldValue = true )
        {
            this.converter = converter;
            this.validationId = validationId;
            this.container = container;
            this.returnOldValue = returnOldValue;
        }

        public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType ) {
            // A null context or a non-Mg descriptor skips the read-only test.
            var descriptor = context?.PropertyDescriptor as IMgPropertyDescriptor;
            if ( descriptor != null && descriptor.ForceReadOnly )
            {
                return false;
            }
            return converter.CanConvertFrom( context, sourceType );
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return converter.CreateInstance( context, propertyValues );
        }

        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            return converter.CanConvertTo( context, destinationType );
        }

        private object GetPreviousValue()
        {
            // The flag tells the view model whether the wrapped value is a complex value.
            return container.PropertiesViewModel.GetPreviousValue( ( PropertyValidationId )validationId,( converter is ComplexValueConverter) );
        }

        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            try
            {
                // Conversion errors reach the same catch as rule failures.
                object val = converter.ConvertFrom( context, culture, value );
                if ( ! ( converter is ComplexValueConverter ) && !IsforPicklist )
                {
                    var validator = new Validation.Validator(((IValidatable)container).ValidationRulesSet);
                    var result=validator.Validate( validationId, val );
                    if (!result.IsValid)
                        throw new PropertyValidationException(result);
                }
                return val;
            }
            catch(Exception ex)
            {
                // With returnOldValue false, the error is raised even while validation is
                // disabled.
                if (PropertyGridHook.DisableValidation && (returnOldValue))
                    return GetPreviousValue();

                throw CreatePropertyValidationException(ex);
            }
        }
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            return converter.ConvertTo( context, culture, value, destinationType );
        }

        public override bool GetCreateInstanceSupported( ITypeDescriptorContext context )
        {
            return converter.GetCreateInstanceSupported( context );
        }
        
        public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
        {
            return converter.GetProperties( context, value, attributes );
        }

        public override bool GetPropertiesSupported( ITypeDescriptorContext context )
        {
            return converter.GetPropertiesSupported( context );
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return converter.GetStandardValues( context );
        }

        public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
        {
            return converter.GetStandardValuesExclusive( context );
        }

        public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
        {
            return converter.GetStandardValuesSupported( context );
        }

        public override bool IsValid( System.ComponentModel.ITypeDescriptorContext context, object value )
        {
            return converter.IsValid( context, value );
        }
       
        private string GetExpectedType()
        {
            // Fallback text used when neither case below applies.
            var expectedInputType = "Not Implemented";
            // Property ids ask the view model for the expected data type; otherwise numeric and
            // reference converters report "Integer".
            if (validationId is PropertyValidationId)
            {
                expectedInputType = container.PropertiesViewModel.ValidDataType(((PropertyValidationId)validationId).PropType);
            }
            else if (converter is System.ComponentModel.BaseNumberConverter || converter is DataElementReferenceDisplayConverter|| converter is ComponentElementReferenceDisplayConverter)
            {
                expectedInputType = Properties.Resources.Integer_s;
            }
            return expectedInputType;
        }

        public PropertyValidationException CreatePropertyValidationException(Exception exception)
        {
            string exceptionMessage = exception.Message;
            PropertyValidationException validationException;
            // Already a validation exception, so it is passed through and keeps its specific
            // message.
            if(exception is PropertyValidationException)
                return (PropertyValidationException) exception;
            // A format or index error anywhere in the chain becomes an invalid-type error naming
            // the expected input.
            if(ExceptionType(exception, ex => ex is FormatException) || ExceptionType(exception, ex => ex is IndexOutOfRangeException))
            {
                var expectedInputType = GetExpectedType();
                validationException= new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, expectedInputType);
            }
            else if (ExceptionType(exception, ex => ex is NotSupportedException) && converter is ComplexValueConverter )
            {
                validationException= new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ComplexValueInvalid);
            }
            else if (ExceptionType(exception, ex => ex is OverflowException)&& converter is StringToCharacterConverter)
            {
                validationException = new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorOnlyPositiveValueAccepted);
            }
            else
            {
                // Walks inner exceptions until a non-empty message is found: an outer "" over an
                // inner "Bad" yields "Bad". If the chain ends first, the empty message is kept.
                while (exceptionMessage == null || exceptionMessage.Length == 0)
                {
                    exception = exception.InnerException;
                    if (exception == null)
                        break;

                    exceptionMessage = exception.Message;
                }
                validationException = new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.GeneralException, exceptionMessage);
            }

            return validationException;
        }

        /// <summary>
        /// Recursively tests the exception and then its InnerException chain; only that single
        /// chain is followed, and null yields false.
        /// </summary>
        public bool ExceptionType(Exception exception, Predicate<Exception> predicate)
        {
            if (exception == null)
            {
                return false;
            }
            else if (predicate(exception))
            {
                return true;
            }
            else
            {
                return ExceptionType(exception.InnerException, predicate);
            }
        }
    }
}
