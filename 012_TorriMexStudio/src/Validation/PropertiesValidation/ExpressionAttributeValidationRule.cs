/*
 * Checks that an expression's result type fits the storage type a property or variable expects, by
 * asking the native Studio layer. Validate reads the expected storage type and the .NET type from
 * the properties view model. ExpCompatible packs them into a native attribute item, calls the
 * native compatibility check against the task's expression collection, and turns a non-success
 * message code into a validation error. CheckerValidate feeds in the expression Isn currently
 * stored for the property.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
    internal class ExpressionAttributeValidationRule : ValidationRuleBase
    {
         public override ValidationResult Validate(object value)
        {
            int Isn = (int)value;
            // The defaults '*' and a null .NET type are sent when there is no view model or
            // PropType is None.
            char AttrType = '*';
            string DnType = null;
            // In case of new created property we don't have (AttrType, DnType) belongs to it .
            if ((this.DataElement.PropertiesViewModel != null) && (PropType != PropType.None))
            {
                AttrType = this.DataElement.PropertiesViewModel.GetStorageType(PropType);
                DnType = this.DataElement.PropertiesViewModel.GetDotNetStorageType(PropType);
            }
            return ExpCompatible(Isn, AttrType, DnType);
        }

        protected ValidationResult ExpCompatible(int expressionIsn, char expectedStorageType, string dotNetType)
        {
            ValidationResult validationResult = new ValidationResult();

            // Expressions live in a task's expression collection, so non-task elements and Isn 0
            // (no expression) pass without a native call.
            if (!(this.DataElement is ITaskElement) ||
                 expressionIsn == 0)
            {
                return validationResult;
            }

            // expected type in this case is a type of couple (variable, propertie)

            StudioDllWrapper.MgAttrItem managedMgAttrItem = new StudioDllWrapper.MgAttrItem
            {
                attr = expectedStorageType,
                DnType = MarshalObject.MarshalStringAnsi(dotNetType)
            };

            StudioDllWrapper.MESSAGE_INFO status;
            // The attribute item and its ANSI string are unmanaged copies passed to the native
            // check and released at the end of this method.
            IntPtr attr_element = MarshalObject.MarshalStructure(managedMgAttrItem);
            int tsk = ((ITaskElement)this.DataElement).Task.ExpressionsCollection.Handle;
            // The native call returns a pointer to a MESSAGE_INFO. It is copied into a managed
            // struct before any buffer is freed.
            IntPtr ptr_status         = StudioDllWrapper.Instance.Validation.ExpCompatible(tsk, expressionIsn, attr_element);
                status                 = (StudioDllWrapper.MESSAGE_INFO)(Marshal.PtrToStructure(ptr_status, typeof(StudioDllWrapper.MESSAGE_INFO)));

            // Any code other than Sucsess becomes the single error in a fresh result.
            if (status.Code != StudioDllWrapper.MESSAGE_CODE.Sucsess)
            {
                validationResult = new ValidationResult(CreateError(status.Code));
            }
            // Release comes only after the status has been copied, because reading status.Code
            // after freeing ptr_status would read released memory.
            Marshal.FreeHGlobal(ptr_status);
            Marshal.FreeCoTaskMem(attr_element);
            MarshalObject.UnmarshalAndFreeAnsi(managedMgAttrItem.DnType);
            return validationResult;
        }

        // Used By checker - should always check against default property.
        public override ValidationResult CheckerValidate()
        {
            // The checker validates the expression Isn stored on the element's property list for
            // this rule's PropType.
            return Validate(DataElement.PropList.GetPropertyExpression(PropType));
        }
   }
}
