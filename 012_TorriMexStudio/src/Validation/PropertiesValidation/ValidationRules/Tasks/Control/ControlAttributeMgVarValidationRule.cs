using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    /// <summary>
    /// Checks that a control's bound variable has a storage type the control type accepts.
    /// </summary>
    internal class ControlAttributeMgVarValidationRule : VariableValidationRule
    {
        /// <summary>
        /// Storage types each control type may hold; control types absent here accept none, except
        /// where the switch below overrides the result.
        /// </summary>
        public static readonly Dictionary<ControlType, List<StorageAttributeType>> AllowedStorageTypes =
            new Dictionary<ControlType, List<StorageAttributeType>>(){
                        { ControlType.Edit , new List<StorageAttributeType>(){  StorageAttributeType.ALPHA , StorageAttributeType.UNICODE ,StorageAttributeType.NUMERIC ,StorageAttributeType.BOOLEAN ,
                            StorageAttributeType.DATE , StorageAttributeType.TIME , StorageAttributeType.BLOB } },
                        { ControlType.SubForm , new List<StorageAttributeType>(){ StorageAttributeType.ALPHA } },
                        { ControlType.Push,  new List<StorageAttributeType>(){  StorageAttributeType.ALPHA , StorageAttributeType.UNICODE } },
                        { ControlType.Check,  new List<StorageAttributeType>(){ StorageAttributeType.BOOLEAN } },
                        { ControlType.Image,  new List<StorageAttributeType>(){ StorageAttributeType.ALPHA , StorageAttributeType.BLOB , StorageAttributeType.UNICODE } },
                        { ControlType.Browser,  new List<StorageAttributeType>(){ StorageAttributeType.ALPHA , StorageAttributeType.BLOB , StorageAttributeType.UNICODE } },
                        { ControlType.Choice,  new List<StorageAttributeType>(){ StorageAttributeType.ALPHA , StorageAttributeType.UNICODE , StorageAttributeType.NUMERIC ,StorageAttributeType.BOOLEAN ,  StorageAttributeType.TIME  ,StorageAttributeType.DATE} },
                        { ControlType.Slider , new List<StorageAttributeType>(){ StorageAttributeType.NUMERIC } },
                        { ControlType.Rich,  new List<StorageAttributeType>(){ StorageAttributeType.BLOB  } },
                        { ControlType.Ole,  new List<StorageAttributeType>(){ StorageAttributeType.BLOB } },
                        { ControlType.DotNet,  new List<StorageAttributeType>(){ StorageAttributeType.DOTNET } },
                        { ControlType.Tree,  new List<StorageAttributeType>(){ StorageAttributeType.ALPHA , StorageAttributeType.UNICODE , StorageAttributeType.NUMERIC , StorageAttributeType.BOOLEAN ,  StorageAttributeType.TIME  ,StorageAttributeType.DATE}},
                    };

        protected override VariableScope VariablesScope => VariableScope.DataViewAndLogic;

        protected override void CheckAttributeValidation()
        {
            ChoiceControlStyle controlStyle = ChoiceControlStyle.LIST_BOX;
            // The choice style is filled in by the conversion but not used afterwards.
            ControlType controlType = ModelTypesEnumConversion.GetCtrlType(DataElement.PropList.ModelType, ref controlStyle);

            StorageAttributeType storageAttribute = MgVar.Attr;
            bool allowNonModified = true;

            Fld fld = MgVar.DefiningFld();
            ControlData controlData = (ControlData)DataElement;

            bool attrOk = true;
            List<StorageAttributeType> allowedStorageTypes = null;

            StudioDllWrapper.MESSAGE_CODE err = StudioDllWrapper.MESSAGE_CODE.ErrorAllowedStorageType;

            // An absent control type leaves the list null, which makes attrOk false.
            AllowedStorageTypes.TryGetValue(controlType, out allowedStorageTypes);

            attrOk = (allowedStorageTypes != null && allowedStorageTypes.Contains(storageAttribute));

            switch (controlType)
            {
                case ControlType.Edit:
                    if (fld != null)
                    {
                        // Edit controls reject BLOB, MEMO and BPIC field styles even when the
                        // storage type is listed; the list shown in the error is replaced to
                        // match.
                        if (fld.PropList.FieldStyle == FldStyle.BLOB || fld.PropList.FieldStyle == FldStyle.MEMO || fld.PropList.FieldStyle == FldStyle.BPIC)
                        {
                            attrOk = false;
                            err = StudioDllWrapper.MESSAGE_CODE.ErrorNotAllowedStorageType;
                            StorageAttributeType type = (fld.PropList.FieldStyle == FldStyle.BLOB) ? StorageAttributeType.DOTNET :
                                         ((fld.PropList.FieldStyle == FldStyle.MEMO) ? StorageAttributeType.JAVA : StorageAttributeType.MEMO);
                            allowedStorageTypes = new List<StorageAttributeType>() { type };
                        }
                    }

                    break;
                case ControlType.Choice:
                    // A choice control with an unlisted storage type may still pass when the field
                    // is a vector of non-BLOB cells bound to a list box.
                    if (!attrOk)
                    {
                        attrOk = CheckAllowVec(fld);

                        err = StudioDllWrapper.MESSAGE_CODE.ErrorNotAllowedStorageType;
                        allowedStorageTypes = new List<StorageAttributeType>() { StorageAttributeType.BLOB_VECTOR };
                    }
                    break;
                case ControlType.Rich:
                    // allowNonModified is always true here, so this branch never runs and Rich
                    // controls use only the table.
                    if (!attrOk && !allowNonModified)
                    {
                        err = StudioDllWrapper.MESSAGE_CODE.ErrorAllowedStorageType;

                        allowedStorageTypes = new List<StorageAttributeType>() { StorageAttributeType.ALPHA, StorageAttributeType.BLOB };
                        attrOk = allowedStorageTypes.Contains(storageAttribute);
                    }

                    break;
                case ControlType.DotNet:
                    // A .NET control with no value property always passes; otherwise the value
                    // property's type must be assignable to the variable's type.
                    attrOk = true;//default value for DNC if no value property was assigned
                    if (!string.IsNullOrEmpty(PropList.DnControlValueProperty))
                    {
                        attrOk = IsDotNetTypeAssignable();
                    }
                    break;
            }
            if (!attrOk)
                validationResult.AddError(err, GetTypesString(allowedStorageTypes, Conjunction.Or));
        }

        /// <summary>
        /// Every unmanaged buffer allocated here is freed after the native call, and the result is
        /// returned only afterwards.
        /// </summary>
        private bool IsDotNetTypeAssignable()
        {
            Fld dnFld = MgVar.DefiningFld();

            //Get Unmanaged Memory Pointers to arguments
            System.IntPtr lpObjectName = MarshalObject.MarshalStringAnsi(PropList.RealObjectType);
            System.IntPtr lpPropertyName = MarshalObject.MarshalStringAnsi(PropList.DnControlValueProperty);

            //Get type of the value Property of Dotnet control
            System.IntPtr lpValuePropertyType = StudioDllWrapper.Instance.GetDotNetMemberType(lpObjectName, lpPropertyName);
            StudioDllWrapper.MgAttrItem valuePropType = new StudioDllWrapper.MgAttrItem()
            {
                DnType = lpValuePropertyType,
                attr = (char)StorageAttributeType.DOTNET
            };
            System.IntPtr lpValuePropertyTypeData = MarshalObject.MarshalStructure(valuePropType);

            StudioDllWrapper.MgAttrItem dnFldType = new StudioDllWrapper.MgAttrItem();
            dnFld.GetMgAttr().ConvertToDllElement(ref dnFldType);
            System.IntPtr lpDnVarType = MarshalObject.MarshalStructure(dnFldType);

            var ret = StudioDllWrapper.Instance.IsDotNetTypeAssignable(lpValuePropertyTypeData, lpDnVarType);

            //Free Unmanaged memory pointers
            MarshalObject.UnMarshalStringAnsi(lpObjectName);
            MarshalObject.UnMarshalStringAnsi(lpPropertyName);
            MarshalObject.UnMarshalStringAnsi(lpValuePropertyType);
            MarshalObject.FreeMarshaledStructure(lpValuePropertyTypeData);
            MarshalObject.FreeMarshaledStructure(lpDnVarType);
            return ret;
        }

        /// <summary>
        /// True only for a list box bound to a BLOB_VECTOR field of VECTOR style whose cell model
        /// exists and is not a BLOB.
        /// </summary>
        private bool CheckAllowVec(Fld fld)
        {
            TorriMex.Studio.Repositories.Models.Model m = null;
            bool res = false;

            if (this.PropList != null && fld != null && fld.Attr == StorageAttributeType.BLOB_VECTOR && fld.PropList.FieldStyle == FldStyle.VECTOR &&
                AllowVectorAttr())
            {
                m = fld.GetCellModel();
                if (m != null)
                {
                    if (!m.Attribute.IsTypeOfBlob())
                        res = true;
                }
                else
                    res = false;

            }
            return res;
        }

        private bool AllowVectorAttr()
        {
            return EnumsExtention.IsListBox(PropList.ModelType);
        }
    }
}
