/*
 * Checks instantiation for a logic variable operation: when the variable is an ActiveX or OLE
 * parameter or an ActiveX virtual, any instantiation other than none is reported. The flags tested
 * are inherited from DataViewLogicVariableValidationRuleBase.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicVariableInstantiationValidationRule : DataViewLogicVariableValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            var result = new ValidationResult();

            if (IsLogicVariableOperation)
            {
                
                if (IsActivexOrOleParameter || IsActiveXVirtual)
                {
                    if (!IsObjInstansiationNone)
                    {
                        result.AddError(StudioDllWrapper.MESSAGE_CODE.ComStrSelvarInstantiation);
                    }
                }
           
       
            }
            return result;
        }
    }
}
