/*
 * Checks the program a control or model selects through SelectProgram. A placeholder ISN for an
 * unavailable item is reported, and a positive ISN is resolved to a TaskHeader whose flow type
 * must fit the container's model type. A main program is rejected before any flow-type check. The
 * model-type tests form an else-if chain, so only the first matching kind is checked, and an
 * unmatched model type adds nothing.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Common;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    internal class ControlSelectProgramValidationRule : ValidationRuleBase
    {
        #region Members
        
        /// <summary>
        /// The container supplied at construction; its model type, not DataElement's, decides which
        /// flow-type rule applies.
        /// </summary>
        IPropertyListContainer container;

        #endregion
        
        #region Ctors
        public ControlSelectProgramValidationRule(IPropertyListContainer propListContainer)
        {
            container = propListContainer;
        }
        #endregion

        #region Methods

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            // A null value returns an empty result, as does an ISN of zero or below.
            var selectProgram = (ComplexIsn)value;
            if (selectProgram != null)
            {
                if (selectProgram.ItIsDummyIsnForItemNotAvailable)
                {
                    // Each error is wrapped by CreateError before being added, unlike rules that
                    // pass the message code directly.
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ItemNotAvailable));
                }
                else if (selectProgram.Isn > 0)
                {
                    TaskHeader task = (TaskHeader)new ComponentElementReference(selectProgram).ReferencedElement;

                    if (task.IsMainProgram)
                    {
                        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.CallMainProgramNotAllowed));
                        return validationResult;
                    }

                    // Rich-client controls and RC forms or frame sets accept only RC tasks.
                    if (container.PropList.ModelType.IsRichClientCtrl() || container.PropList.ModelType.IsRCFormOrFrameSet())
                    {
                        if (task.TaskType != com.torrimex.util.TaskFlow.RC)
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToRichClient));
                        }
                    }
                    else if (container.PropList.ModelType.IsGui0Ctrl())
                    {
                        // Under a GUI0 control, browser and rich-client tasks are rejected with
                        // different codes, and any other flow type passes.
                        if (task.TaskType == com.torrimex.util.TaskFlow.Browser)
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrBrowserUnderOnline));
                        }
                        else if (task.TaskType == com.torrimex.util.TaskFlow.RC)
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToRichClient));
                        }
                    }
                    else if (container.PropList.ModelType.IsBrowserCtrl())
                    {
                        // Under a browser control any non-browser task fails. For example, an
                        // online task gives ChkErrOnlineUnderBrowser, while an RC task gives
                        // ChkErrCallToRichClient instead.
                        if (task.TaskType != com.torrimex.util.TaskFlow.Browser)
                        {
                            if (task.TaskType == com.torrimex.util.TaskFlow.RC)
                            {
                                validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToRichClient));
                            }
                            else
                            {
                                validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrOnlineUnderBrowser));
                            }
                        }
                    }
                    else if (container.PropList.ModelType.IsWebClientCtrl())
                    {
                        if (task.TaskType != com.torrimex.util.TaskFlow.WC)
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToWC));
                        }
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            // Only ControlData and Model elements have their SelectProgram checked; any other
            // element gets an empty result.
            if (this.DataElement is ControlData ||  this.DataElement is TorriMex.Studio.Repositories.Models.Model)
            {
                return Validate( this.DataElement.PropList.SelectProgram);
            }
            else
            {
                return new ValidationResult();
            }
        }
        #endregion
    }
}
