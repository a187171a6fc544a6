/*
 * Checker-side rules for variables and fields. The attribute rule forbids ActiveX or OLE variables
 * in rich-client tasks and allows .NET variables only where IsTaskBatchOnlineRC holds. ActiveX or
 * OLE fields must name a COM object and a type library. The picture rule checks that the picture
 * gives a positive size or digit count, rejects negative pictures on virtual fields and caps
 * numeric length by the environment's XXL setting. A data-view ActiveX or OLE parameter must have
 * no instantiation.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field
{
    class VariableAttributeValidationRule : DataViewLogicVariableValidationRuleBase
    {     
        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();
            // The else-if means at most one error is added.
            if (Task.IsTaskRichClient && IsActivexOrOle)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrNoActivexOle);                
            }
            else if (!IsTaskBatchOnlineRC && IsDotNet)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.DotnetStrRcTaskOnly);
            }
            return result;
        }
    }

    class VariableObjectNameValidationRule : FieldValidationRuleBase
    {        
        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();
            // PropList is tested first because the base-class properties read from it.
            if (PropList != null && (IsActiveXorOle && IsComClassNullOrZero))
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ComStrObjectMustbeDefine);
            }
            return result;
        }
    }

    class VariablePictureValidationRule : FieldValidationRuleBase
    {
        #region Properties

        /// <summary>
        /// Reset by each CheckerValidate and filled by DoPictureValidation.
        /// </summary>
        private ValidationResult validationResult;

        #endregion

        public override ValidationResult CheckerValidate()
        {
            validationResult = new ValidationResult();
            DoPictureValidation();
            return validationResult;
        }

        void DoPictureValidation()
        {
            // Elements whose model has no Picture property get no errors.
            if (!DataElement.PropList.IsPropertyExistsInModel(PropType.Picture))
                return;

            com.torrimex.util.StorageAttributeType attr = DataElement.PropList.Attribute;
            string strPicture = DataElement.PropList.Picture;
            PictureData pictData = new PictureData(attr, strPicture, DataElement.PropertiesViewModel.Task, -1, false);
            bool badPic = false;
            if (attr == StorageAttributeType.ALPHA || attr == StorageAttributeType.UNICODE)
            {
                // Alpha and Unicode pictures need a positive size.
                if (pictData.PicDetails.Size <= 0)
                    badPic = true;
            }
            else if (attr == StorageAttributeType.NUMERIC)
            {// For attribute N, if a precision of 0 is defined, the Length can not be null
                // Example: a numeric picture with 0 whole and 0 decimal digits sums to 0 and is
                // rejected.
                if (pictData.PicDetails.Whole + pictData.PicDetails.Dec <= 0)
                    badPic = true;
            }
            // A negative picture on a virtual field is rejected whatever its attribute.
            if (IsField && ((Fld)DataElement).PropList.Storage == Storage.VIRTUAL && pictData.PicDetails.Negative)
            {
                badPic = true;
            }

            if (badPic)
            {
                validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.FldtabStrBadPic);
            }

            // Only numeric pictures that passed the checks above reach the length cap, so a bad
            // picture never also gets a length error.
            if (!badPic && attr == StorageAttributeType.NUMERIC)
            {
                double numLength;
                if (pictData.PicDetails.Dec <= 0)
                {
                    numLength = pictData.PicDetails.Whole + pictData.PicDetails.Dec;
                }
                else
                {
                    numLength = System.Convert.ToDouble(strPicture);
                }

                // XXL numeric mode swaps the NUM_LEN cap for XXL_NUM_LEN, and each cap has its own
                // message code.
                if (StudioEnvironment.EnvironmentItem.XXLNumeric && numLength > StudioEnvironment.XXL_NUM_LEN)
                {
                    validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.FldtabStrBadLen);
                }
                else if (!StudioEnvironment.EnvironmentItem.XXLNumeric && numLength > StudioEnvironment.NUM_LEN)
                {
                    validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.FldtabStrBadLen18);
                }
            }

        }

        public override ValidationResult Validate(object value)
        {
            // Direct validation only checks the value's text length against 30, through a fresh
            // TextLengthValidationRule.
            return new TextLengthValidationRule(30).Validate(value);
        }
    }

    class VariableTypeLibValidationRule : FieldValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();
            // Same pattern as the object-name rule, here for the type library.
            if (PropList != null && IsActiveXorOle && IsTypeLibNullOrEmpty)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ComStrTypelibMustbeDefine);
            }
            return result;
        }        
    }

    class DataViewVariableInstantiationValidationRule : DataViewLogicVariableValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();
            // Only data-view variable operations are checked: an ActiveX or OLE parameter must
            // have its instantiation set to none.
            if (IsDataViewVariableOperation && IsActivexOrOleParameter && !IsObjInstansiationNone)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.ComStrSelvarInstantiation);
            }
            return result;
        }
    }
}
