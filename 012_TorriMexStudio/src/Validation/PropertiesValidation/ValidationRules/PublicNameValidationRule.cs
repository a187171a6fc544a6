/*
 * Validates public names. Validate only limits the length to 30 characters. CheckerValidate
 * reports a name that is used more than once in DataElementCollection, which must be set before it
 * runs.
 */
using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class PublicNameValidationRule : ValidationRuleBase
    {
        public DataElementCollection DataElementCollection { get; set; }

        public override ValidationResult Validate(object value)
        {
            // A new length rule is built on each call, with the same 30-character limit as the
            // other name rules.
            var lenValidator = new TextLengthValidationRule(30);

            return lenValidator.Validate(value);
        }

        public override ValidationResult CheckerValidate()
        {
            ValidationResult validationResult = new ValidationResult();

            string publicName = ((IPublicNameProperty)this.DataElement).PublicName;
            // The element itself is counted, so a count above 1 means another element shares the
            // name. Null or empty names are never treated as duplicates.
            if (!string.IsNullOrEmpty(publicName) &&
                DataElementCollection.Items.Count(x => ((IPublicNameProperty)x).PublicName == publicName) > 1)
            {
                validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.PrgtabErrStrPublic, null));
                return validationResult;
            }
            return validationResult;
        }
    }
}
