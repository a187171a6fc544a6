/*
 * Decides, for a form control's Attribute property, when it is read-only, which storage types its
 * dropdown offers, and what text it shows. Each method reads the property list and view model
 * passed to the base constructor. Outside the model, some control types lock the attribute and
 * others follow the Data expression; in the model it is always locked.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;
using System;
using System.Collections;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {
    public class ControlAttributeStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyEnumSubset, IGetPropertyValue
    {

        public ControlAttributeStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Outside the model, the attribute locks when Data has no expression (0) or the
            // control is a check box, button or RTF edit. Sliders lock in every case.
            if (!viewModel.IsModel)
            {
                if (list.GetPropertyExpression(PropType.Data) == 0 ||
                    list.ModelType.IsCheckBox() || list.ModelType.IsButton() || list.ModelType.IsRtfEdit())
                {
                    return true;
                }
            }
            else
                return true;
            if (list.ModelType.IsSlider())
                return true;

            return false;
        }

        /// <summary>
        /// A single static array is returned as the enum subset, so every caller shares the same
        /// five items in this order.
        /// </summary>
        private static com.torrimex.util.StorageAttributeType[] storageAttributeTypes =
        {
            com.torrimex.util.StorageAttributeType.STRING,
            com.torrimex.util.StorageAttributeType.FLOATING_POINT,
            com.torrimex.util.StorageAttributeType.NUMERIC,
            com.torrimex.util.StorageAttributeType.BLOB,
            com.torrimex.util.StorageAttributeType.BLOB_VECTOR
        };

        public IList GetEnumSubset()
        {
            return storageAttributeTypes;
        }

        public object GetPropertyValue(bool specialDisplay)
        {
            object propertyValue = null; 
            // For a .NET control with data, the text is the variable literal in brackets followed
            // by its defining field's Attribute value. Otherwise the view model formats it. A null
            // from either path falls back to the stored Attribute value.
            if (list.ModelType.IsCtrlDOTNet() && list.Data != null)
            {
                MgVar mgVar = viewModel.Task.CreateVariableReference(list.Data);
                Fld dataFld = mgVar.DefiningFld();
                propertyValue = "[" + mgVar.Literal + "] " + dataFld.PropList.GetPropertyValue(PropType.Attribute);
            }
            else
                propertyValue = viewModel.GetAsDataString(specialDisplay, PropType.Attribute);
            if(propertyValue == null)
                propertyValue = list.GetPropertyValue(PropType.Attribute);
            return propertyValue;
        }
    }
}
