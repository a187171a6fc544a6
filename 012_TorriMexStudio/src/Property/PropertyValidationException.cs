/*
 * Exception that carries a ValidationResult; its message is built from that result's error
 * strings. The second constructor wraps a single message code and its parameters in a new result.
 */
namespace TorriMex.Studio.Property
{
    using System;

    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.Validation;

    public class PropertyValidationException : Exception
    {
        private ValidationResult result;

        public ValidationResult ValidationResult
        {
            get { return result; }
        }

        public PropertyValidationException(ValidationResult v) : base(v.ErrorStrings())
        {
            result = v;
        }

        public PropertyValidationException(StudioDllWrapper.MESSAGE_CODE messageCode, params object[] parameters) : this(new ValidationResult(new ValidationError(messageCode, parameters))) { }
    }
}
