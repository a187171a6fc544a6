/*
 * Allows Multiline to be false on an Edit control with a BLOB attribute only when its bound field
 * has BLOB field style. Other control types, other attributes, a true value or a null value pass
 * without checking the field.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlMultilineValidationRule : ValidationRuleBase
    {
        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            if(DataElement is ControlData && value != null)
            {
                var dataControl = (ControlData)DataElement;
                ChoiceControlStyle ChoiceControlStyle = ChoiceControlStyle.LIST_BOX;
                if(ModelTypesEnumConversion.GetCtrlType(dataControl.PropList.ModelType, ref ChoiceControlStyle)   == ControlType.Edit &&
                       dataControl.PropList.Attribute == StorageAttributeType.BLOB&& (bool)value == false)
                {
                    // PropList is cast to TaskElementPropList to reach the bound field; a missing
                    // field fails just as a non-BLOB style does.
                    var fld = ((TaskElementPropList)PropList).Fld;
                    if(fld == null || fld.PropList.FieldStyle != FldStyle.BLOB)
                    {
                        //ERROR 5635 Multiline can be false only for an Attribute Control defined with blob.
                        validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.ErrorEditControlAttributeBlobMultiLine));
                        return validationResult;
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(DataElement.PropList.Multiline);
        }
        #endregion
    }
}
