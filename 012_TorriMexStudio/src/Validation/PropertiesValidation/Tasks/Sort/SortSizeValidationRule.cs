/*
 * Checks that a sort's Size lies between 1 and the length of the variable the sort uses. When no
 * sort variable is set, no check is made. CheckerValidate passes the sort's stored Size.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Sort;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks.Sort
{
    internal class SortSizeValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Validates that size does not exceed a variable size
        /// </summary>
        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();
            Program.Sort.Sort sort = (Program.Sort.Sort)this.DataElement;
            if (!sort.SortVariable.IsKeyEmpty)
            {
                // The upper bound comes from the Length property of the variable's defining
                // column. With length 10, a size of 12 fails and 10 passes.
                int varSize = (int)sort.SortVariable.DefiningFld().PropList.Length;
                // The value is unboxed as short, so it must arrive boxed as a short.
                result = CheckInRange((short)value, 1, varSize);
            }
            return result;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate((this.DataElement as Program.Sort.Sort).Size);
        }
    }
}
