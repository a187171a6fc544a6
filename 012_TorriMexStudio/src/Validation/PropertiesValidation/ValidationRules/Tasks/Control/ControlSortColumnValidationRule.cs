/*
 * Accepts every sort column: Validate returns an empty result whatever value it gets, and
 * CheckerValidate passes it the element's SortColumn, so this rule never reports an error.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlSortColumnValidationRule : ValidationRuleBase
    {
        private IPropertyListContainer container;

        public ControlSortColumnValidationRule(IPropertyListContainer propListContainer)

        {
            container = propListContainer;
        }

        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            return new ValidationResult();
        }

        public override ValidationResult CheckerValidate()
        {
            return this.Validate(DataElement.PropList.SortColumn);
        }

        #endregion
    }
}
