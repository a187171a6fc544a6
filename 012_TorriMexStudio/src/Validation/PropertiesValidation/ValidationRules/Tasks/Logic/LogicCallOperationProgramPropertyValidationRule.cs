/*
 * Checks the program targeted by a call operation. Both paths build a ComponentElementReference
 * from the program's ComplexIsn. A call that resolves to the main program gets a
 * CallMainProgramNotAllowed error.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicCallOperationProgramPropertyValidationRule : ValidationRuleBase
  {
    public LogicCallOperationProgramPropertyValidationRule()
    { }

    public override ValidationResult Validate(object value)
    {
      ValidationResult validationResult = new ValidationResult();

      // A reference that does not resolve adds no error here, so an edit to an unresolved program
      // passes this method.
      ComponentElementReference prgPath = new ComponentElementReference((ComplexIsn)value);

      if (prgPath.ReferencedElement != null)
      {
        //if the program this path points to is the main program
        if (((TaskHeader)prgPath.ReferencedElement).IsMainProgram)
        {
          validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.CallMainProgramNotAllowed));
        }
      }


      return validationResult;
    }

    public override ValidationResult CheckerValidate()
    {
      ValidationResult validationResult = new ValidationResult();
      ComponentElementReference prgPath = new ComponentElementReference(DataElement.PropList.PrgtskNum);

      // Unlike Validate, the checker flags an unresolved program with BrktabStrErrPrg. Resolved
      // programs then go through the main-program check.
      if (prgPath.ReferencedElement == null)
      {
        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrPrg));
      }
      else
      {
        validationResult.Combine(Validate(DataElement.PropList.PrgtskNum));
      }

      return validationResult;
    }
  }
}
