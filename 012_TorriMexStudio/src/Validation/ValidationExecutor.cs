/*
 * Validates a new value for a named field of an IValidatable container, and carries error details.
 * Validate maps the field to a validation id, which may rewrite the value, then gets the
 * container's type converter for that id. Unless IsValidatable rules that converter out, the value
 * runs through a ValidationDisplayConverter, and for pick lists the container's rule set then
 * decides the result. ErrDetails holds an error identifier, a level and a help number.
 */
using System.ComponentModel;
using System.Reflection;
using log4net;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System;
using com.torrimex.util;

namespace TorriMex.Studio.Validation
{
    public class ValidationExecutor
    {
        /// <summary>
        /// The object whose fields are validated; it supplies type converters and the rule set, and
        /// is cast to IPropertyListContainer for the id producer, the display converter and the
        /// view-model check.
        /// </summary>
        IValidatable             container;
        public ValidationExecutor (IValidatable container)
        {
            this.container = container;
        }

        /// <summary>
        /// If field name is found in current object, than the type converter associated 
        /// to the field according to field declaration will be called
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="newValue"></param>
        /// <returns>ValidationResult including ErrorText</returns>
        public ValidationResult Validate (string fieldName, object newValue, bool isForPickList)
        {
            ValidationResult result = new ValidationResult ();
            ValidationIdProducer valueIdProducer = new ValidationIdProducer (container as IPropertyListContainer);
            TypeConverter typeconverter;  


            IValidationId valueId = null;
            // newValue is passed by ref, so the producer may replace it before conversion and rule
            // checks.
            valueId = valueIdProducer.FindValidationId (fieldName, ref newValue);
            typeconverter = container.GetTypeConverter (valueId);
            if (IsValidatable (typeconverter))
            {
                ValidationDisplayConverter conv = new ValidationDisplayConverter (container as IPropertyListContainer, valueId, typeconverter, false);
                conv.IsforPicklist = isForPickList;
                // If the converter cannot accept newValue's type, the else branch marks the result
                // invalid without converting.
                if (conv.CanConvertFrom (newValue.GetType ()))
                {                   
                    try
                    {
                        newValue = conv.ConvertFrom(newValue);
                    }
                    catch(PropertyValidationException ex)
                    {
                        result = ex.ValidationResult;
                    }
                    catch (Exception ex)
                    {
                        // Other exceptions are only logged, so the result keeps its freshly
                        // constructed state.
                        log.Warn("Unhandled exception occurred during validation", ex);
                    }
                    // For pick lists, the rule-set result replaces whatever conversion produced,
                    // including a result taken from a PropertyValidationException.
                    if (isForPickList)
					{
						result = new Validator (container.ValidationRulesSet).Validate (valueId, newValue);
					}
                }
                else
                    result.IsValid = false;
            }
            return result;
        }

        /// <summary>
        /// Returns false for localization-enum and boolean converters, or when the container has no
        /// PropertiesViewModel; Validate then returns the default result untouched.
        /// </summary>
        private bool IsValidatable (TypeConverter typeconverter)
        {
            return !(typeconverter is LocalizationEnumConverter ||
                typeconverter is BooleanConverter             || 
                ((IPropertyListContainer)container).PropertiesViewModel == null);
        }

        static private log4net.ILog log = log4net.LogManager.GetLogger (System.Reflection.MethodBase.GetCurrentMethod ().DeclaringType);
    }

    /// <summary>
    /// class contains Error details which is the error message and error level
    /// </summary>
    public class ErrDetails 
    {
        [DisplayName("Error Identifier")]
        [ReadOnly(true)]
        public string ErrorIdentifier { get; set; }

        [DisplayName("Error Level")]
        [ReadOnly(true)]
        public CheckerErrorLevel level { get; set; }

        public long helpNum;
        public bool isvalidationError;

        public ErrDetails(string errorIdentifier, CheckerErrorLevel level, long helpNum = 0)
        {
            this.ErrorIdentifier = errorIdentifier;
            this.level = level;
            this.helpNum = helpNum;
            // Only Error level sets isvalidationError; every other level leaves it false.
            if (level == CheckerErrorLevel.Error)
                isvalidationError = true;
        }

    }
}
