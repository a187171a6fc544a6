/*
 * Checks the program or task a control calls through its PrgtskNum property. The reference is
 * resolved in the context of the current task, and the control's subform type decides how it is
 * read. An external reference is read as a TaskHeader, an internal one is looked up by ISN among
 * the current program's subtasks, and anything else is read as a form. A called task's flow type
 * must match the control's model type, while a form's model type must fit the current task. Errors
 * accumulate in one result, and a reference that resolves to nothing returns it empty.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Common;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    internal class ControlPrgTskNumValidationRule : ValidationRuleBase
    {
        #region Members

        private IPropertyListContainer container;
        /// <summary>
        /// Set by Validate for external and internal calls and read by the IsSelected and
        /// IsMainProgram properties, which need it non-null. Validate returns before reaching them
        /// when it is null.
        /// </summary>
        private TaskHeader taskHeader;
        /// <summary>
        /// Held as a field and replaced at the start of each Validate, so the result of one call is
        /// not carried into the next.
        /// </summary>
        private ValidationResult validationResult;

        #endregion

        #region Properties
        /// <summary>
        /// Rich-client controls and rich-client frames both count as RC here.
        /// </summary>
        private bool IsRcControl
        {
            get
            {
                return this.DataElement.PropList.ModelType.IsRichClientCtrl() || this.DataElement.PropList.ModelType.IsRCFrame();
            }
        }

        private bool IsWcControl
        {
            get
            {
                return this.DataElement.PropList.ModelType.IsWebClientCtrl();
            }
        }

        private bool IsSelectedTaskRC
        {
            get
            {
                return taskHeader.TaskType == com.torrimex.util.TaskFlow.RC;
            }
        }

        /// <summary>
        /// GUI0 controls, GUI frame sets and GUI frames are all checked against online tasks.
        /// </summary>
        private bool IsGUI0Control
        {
            get
            {
                return this.DataElement.PropList.ModelType.IsGui0Ctrl() || this.DataElement.PropList.ModelType.IsGUIFrameSet() || this.DataElement.PropList.ModelType.IsGUIFrame();
            }
        }

        private bool IsSelectedTaskWC
        {
            get
            {
                return taskHeader.TaskType == com.torrimex.util.TaskFlow.WC;
            }
        }

        private bool IsSelectedTaskOnline
        {
            get
            {
                return taskHeader.TaskType == com.torrimex.util.TaskFlow.Online;
            }
        }

        private bool IsBrowserControl
        {
            get
            {
                return this.DataElement.PropList.ModelType.IsBrowserCtrl();
            }
        }

        private bool IsSelectedTaskBrowser
        {
            get
            {
                return taskHeader.TaskType == com.torrimex.util.TaskFlow.Browser;
            }
        }

        private bool IsMainProgram
        {
            get
            {
                return taskHeader.IsMainProgram;
            }
        }
        #endregion
        
        #region Ctors
        public ControlPrgTskNumValidationRule(IPropertyListContainer propListContainer)
        {
            container = propListContainer;
        }
        #endregion

        #region Methods

        public override ValidationResult Validate(object value)
        {
            validationResult = new ValidationResult();
            // A null value returns an empty result, as an empty key does below.
            if (value != null)
            {
                Task currentTask = this.DataElement.PropertiesViewModel.Task;
                var reference = new ComponentElementReference((ComplexIsn)value, currentTask);
                if (!reference.IsKeyEmpty)
                {
                    if (PropList.SubformType == com.torrimex.util.SubformType.EXTERNAL)
                    {
                        // A failed cast leaves taskHeader null, and no further check is made.
                        taskHeader = reference.ReferencedElement as TaskHeader;
                        if (taskHeader == null)
                        {
                            return validationResult;
                        }

                        // Calling the main program is an error on its own and returns before the
                        // flow-type checks, so no second error is reported for it.
                        if (IsMainProgram)
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.CallMainProgramNotAllowed);
                            return validationResult;
                        }

                    }
                    else if (PropList.SubformType == com.torrimex.util.SubformType.INTERNAL)
                    {
                        // Internal subtasks are looked up by the referenced ISN under the current
                        // task's path, rather than through ReferencedElement.
                        taskHeader = currentTask.Program.GetSubTask(currentTask.Path, reference.ReferencedElementKey.Isn);
                        if (taskHeader == null)
                        {
                            return validationResult;
                        }
                        DataElementNode<TaskHeader> node = currentTask.Program.TaskHeadersTree.Find(currentTask.Path);

                    }
                    else
                    {
                        FormData subtask = reference.ReferencedElement as FormData;
                        if (subtask == null)
                        {
                            return validationResult;
                        }
                        // A form reached here is checked against the current task rather than the
                        // control: online tasks need a GUI0 form and rich-client tasks need a
                        // rich-client form. The flow-type checks below are skipped for forms.
                        if (currentTask.IsTaskOnLine && !subtask.PropList.ModelType.IsGui0())
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FramesetStrErrWrongOnlineFormSelectionType);
                        }

                        if (currentTask.IsTaskRichClient && !subtask.PropList.ModelType.IsRichClient())
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FramesetStrErrWrongSelectionType);
                        }
                    }
                    // Each control kind is tested on its own, so these checks are not exclusive.
                    // For example, an RC control calling an online task gets
                    // ChkErrCallToRichClient, and an external call to a main program never reaches
                    // this point.
                    if (PropList.SubformType == com.torrimex.util.SubformType.EXTERNAL
                        || PropList.SubformType == com.torrimex.util.SubformType.INTERNAL)
                    {
                        if (IsRcControl && !IsSelectedTaskRC)
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToRichClient);
                        }

                        if (IsGUI0Control && !IsSelectedTaskOnline)
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToOnline);
                        }

                        if (IsBrowserControl && !IsSelectedTaskBrowser)
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToBrowser);
                        }

                        if (IsWcControl && !IsSelectedTaskWC)
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrCallToWC);
                        }
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            // The checker runs the control's stored PrgtskNum through the same path.
            return Validate(this.DataElement.PropList.PrgtskNum);
        }
        
        #endregion
    }
}
