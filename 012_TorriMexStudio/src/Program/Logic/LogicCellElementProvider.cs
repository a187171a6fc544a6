/*
 * Picks the data template resource key used to edit a logic task line in the single-column grid.
 * The checks run in a fixed order and the first match wins: remark lines, then operation kinds
 * from Flw, then header levels from Break, then row headers. A line that matches none of them
 * returns the initial value.
 */
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.Logic
{
	internal class LogicCellElementProvider : ITemplateResourceNameProvider
	{
		public object GetTemplateResourceKey(object dataItem)
		{
			string templatePath = "";
			// The cast throws InvalidCastException for any item that is not a TaskLine.
			TaskItem.TaskLine taskLine = (TaskItem.TaskLine)dataItem;
			if (taskLine.IsRemarkLine)
			{
				templatePath = "LogicLine_RemarkEdit";
			}
			else if (taskLine.Flw.IsOprVerify)
			{
				templatePath = "LogicOperationLine_VerifyEdit";
			}
			else if (taskLine.Flw.IsOprUpdate)
			{
				templatePath = "LogicOperationLine_UpdateEdit";
			}
			else if (taskLine.Flw.IsOprBeginBlock)
			{
				templatePath = "LogicOperationLine_BlockBeginEdit";
			}
			else if (taskLine.Flw.IsOprEndBlock)
			{
				templatePath = "LogicOperationLine_BlockEndEdit";
			}
			else if (taskLine.Flw.IsOprEvaluate)
			{
				templatePath = "LogicOperationLine_EvaluateEdit";
			}
			else if (taskLine.Flw.IsOprFormOutput || taskLine.Flw.IsOprFormInput)
			{
				templatePath = "LogicOperationLine_FormEdit";
			}
			else if (taskLine.Flw.IsOprCall || taskLine.Flw.IsOprUserExit)
			{
				if (taskLine.Flw.IsOprCall || taskLine.Flw.IsOprUserExit) // This condition is only for setting background
				{
					// Call and user-exit lines get the call template unless the item is a
					// LogicInvokeOperation, which gets the invoke template. For example, an invoke
					// line with IsOprCall set yields "LogicInvokeLine_InvokeEdit".
					if (dataItem is TorriMex.Studio.Program.Logic.Operation.LogicInvokeOperation)
					{
						templatePath = "LogicInvokeLine_InvokeEdit";
					}
					else
					{
						templatePath = "LogicOperationLine_CallEdit";
					}
				}
				else
				{
					templatePath = "LogicOperationLine_CallEdit";
				}
			}
			else if (taskLine.Flw.IsOprSelectFld)
			{
				templatePath = "LogicOperationLine_VariableEdit";
			}
			else if (taskLine.Flw.IsOprRaiseEvent)
			{
				templatePath = "LogicOperationLine_RaiseEvent";
			}
			else if (taskLine.Break.IsTaskLevel || taskLine.Break.IsRecordLevel)
			{
				templatePath = "LogicHeaderLine_TaskEdit";
			}
			else if (taskLine.Break.IsGroupLevel)
			{
				templatePath = "LogicHeaderLine_GroupEdit";
			}
			else if (taskLine.Break.IsControlLevel)
			{
				templatePath = "LogicHeaderLine_ControlEdit";
			}
			else if (taskLine.Break.IsFunctionLevel)
			{
				templatePath = "LogicHeaderLine_FunctionEdit";
			}
			else if (taskLine.Break.IsVariableChangeLevel)
			{
				templatePath = "LogicHeaderLine_VariableEdit";
			}
			else if (taskLine.IsRowHeader)
			{
				templatePath = "LogicHeaderLine_EventEdit";
			}
			return templatePath;
		}
	}
}
