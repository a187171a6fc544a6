/*
 * Shared base for rules that validate a variable reached through either a logic variable operation
 * or a data view variable operation. Variable picks the wrapped variable by the element's runtime
 * type. The flag properties combine that variable with the field attribute from Fld and with the
 * owning task's kind, so derived rules can ask whether a variable is an ActiveX or OLE parameter,
 * a virtual ActiveX object, a .NET object and so on.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
	internal class DataViewLogicVariableValidationRuleBase : Field.FieldValidationRuleBase
	{
		/// <summary>
		/// Returns null for any other element type, so the flags that read Variable.Vee only work
		/// on the two operation types.
		/// </summary>
		protected Program.TaskItem.VariableOperationCommon Variable
		{
			get 
			{
				if (this.DataElement is Program.Logic.Operation.LogicVariableOperation)
				{
					return ((Program.Logic.Operation.LogicVariableOperation)this.DataElement).Variable;
				}
				else if(this.DataElement is Program.DataView.Operation.DataViewVariableOperation)
				{
					return ((Program.DataView.Operation.DataViewVariableOperation)this.DataElement).Variable;
				}
				return null;
			}
		}
		protected bool IsActivexOrOleParameter
		{
			get
			{
				return (Fld.Attr == common.StorageAttributeType.ACTIVEX || Fld.Attr == common.StorageAttributeType.OLE)
					&& Variable.Vee.IsParameter;
			}
		}
		protected bool IsActiveXVirtual
		{ 
			get { return Fld.Attr == common.StorageAttributeType.ACTIVEX && Variable.Vee.IsVirtual; }
		}
        protected bool IsObjInstansiationNone
	    {
            get { return this.DataElement.PropList.ObjInstansiation == common.FieldComAlloc.NONE;}
	    }
		protected bool IsLogicVariableOperation
		{ get { return this.DataElement is Program.Logic.Operation.LogicVariableOperation; } }

		protected bool IsDataViewVariableOperation
		{ get { return this.DataElement is Program.DataView.Operation.DataViewVariableOperation; } }

		protected Program.Task Task
		{
			get { return this.DataElement.PropertiesViewModel.Task; }
		}

		protected bool IsTaskBatchOnlineRC
		{
			get { return this.Task.IsTaskBatch || this.Task.IsTaskOnLine || this.Task.IsTaskRichClient; }
		}

		protected bool IsActivexOrOle
		{
			get { return this.Fld.Attr == common.StorageAttributeType.ACTIVEX || this.Fld.Attr == common.StorageAttributeType.OLE; }
		}

		protected bool IsDotNet
		{
			get { return this.Fld.Attr == common.StorageAttributeType.DOTNET; }
		}

	}
}
