/*
 * Checks a logic function name. Trailing spaces are trimmed. A name left empty gets a blank-name
 * error. A name with any character other than a letter, digit or underscore is invalid. A name
 * equal to AND, OR or MOD in any case is reserved. At most one error is added per call.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Logic.Header;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicFunctionNameValidationRule : ValidationRuleBase
  {
    private const char WhiteSpace = ' ';

    public override ValidationResult Validate(object value)
    {
      ValidationResult validationResult = new ValidationResult();

      string functionName = value as string;
      // Only trailing spaces are removed. A leading or inner space fails the character scan, so
      // "my fn" stops at index 2 and is invalid.
      functionName = functionName.TrimEnd(WhiteSpace);

      string[] whiteBoundsWordForbiddenForFunctionName = { "AND", "OR", "MOD" };

      if (functionName == "")
      {
        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.FunctionNameBlankError));
      }
      else
      {
        int index = 0;
        // The scan stops at the first bad character. Ending before the full length means at least
        // one character failed.
        while (index < functionName.Length)
        {
          if (!Char.IsLetterOrDigit(functionName[index]) && functionName[index] != '_')
            break;
          ++index;
        }
        if (index < functionName.Length)
        {
          validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.InvalidFunctionNameError));
        }
        else
        {
          // Runs only for names made of valid characters. For example, "Mod" matches "MOD"
          // ignoring case and is reported as reserved, while "Modulo" passes.
          foreach (var item in whiteBoundsWordForbiddenForFunctionName)
          {
            if (string.Compare(functionName, item, ignoreCase: true) == 0)
            {
              validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorFunctionNameReserved));
              break;
            }
          }
        }
      }
      return validationResult;
    }

    public override ValidationResult CheckerValidate()
    {
      // Checker runs validate the text of the function header's break.
      return Validate(((LogicFunctionHeader)DataElement).Break.Text);
    }
  }
}
