/*
 * Handles a form control's Data property: its display converter, the follow-up changes when a new
 * variable is set, and its read-only rules. SetData resolves the chosen key to a variable and
 * re-inherits Format for BLOB fields on edit controls. It then clears Multiline where the control
 * cannot be multiline and refreshes the properties title. The base MgVarStrategy supplies
 * container, and this class also keeps its own view model and property list container.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDataStrategy : MgVarStrategy, ISetPropertyData, IPropertyReadOnly, IPropertyHasExpression, IPropertyHasData
    {
        /// <summary>
        /// Used only by SetData, which refreshes the control's properties title after each change.
        /// </summary>
        ControlPropertiesViewModel PropertiesViewModel;
        IPropertyListContainer propertyListContainer;

        public ControlDataStrategy(IPropertyListContainer propertyListContainer, ControlPropertiesViewModel pvm, PropType propType) : base(propertyListContainer, propType)
        {
            this.PropertiesViewModel = pvm;
            this.propertyListContainer = propertyListContainer;
        }


        public override TypeConverter GetConverter()
        {
            return new ControlDataDisplayConverter(container.PropertiesViewModel.Task, propertyListContainer);
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            ReferencedKey data = newValue as ReferencedKey;
            // A new variable reference is made on each call. If newValue is not a ReferencedKey,
            // the key stays unset and the BLOB check is skipped.
            MgVar mgVar = container.PropertiesViewModel.Task.CreateVariableReference();
            if (data != null)
                mgVar.ReferencedElementKey = data;

            if (!mgVar.IsKeyEmpty)
            {
                Fld dataFld = mgVar.DefiningFld();
                if (dataFld != null)
                {
                    if (dataFld.Attr == StorageAttributeType.BLOB
                        && propertyListContainer.PropList.ModelType.IsEdit())
                    {
                        // Re-inheriting Format lets a BLOB-bound edit control drop a format that
                        // was set for the earlier type.
                        propertyListContainer.PropList.ReInherit(PropType.Format);
                    }
                }
            }
            var currentPropList = propertyListContainer.PropList;
            // These are the conditions under which ControlMultiLineStrategy locks Multiline; &&
            // binds tighter than ||. In these cases Multiline is cleared unless the Attribute is
            // BLOB, so a locked Multiline is not left on.
            if (currentPropList.IsStaticGroup() ||
                currentPropList.IsPropertyExistsInModel(PropType.Password) && currentPropList.Password ||
                currentPropList.ModelType.IsEdit() && currentPropList.Attribute != StorageAttributeType.ALPHA && currentPropList.Attribute != StorageAttributeType.UNICODE ||
                currentPropList.IsRtfText())
            {
                if (currentPropList.IsPropertyExistsInModel(PropType.Attribute))
                {
                    if (currentPropList.Attribute != StorageAttributeType.BLOB)
                    {
                        currentPropList.Multiline = false;
                    }
                }
            }
            this.PropertiesViewModel.Control.RefreshPropertiesTitle();
        }

        public virtual bool IsReadOnly(bool defaultReadOnly)
        {
            // A .NET control locks Data only when its value property or value changed event is
            // empty and DataVee() is DATAVEE_NUMBER_NONE_VAL. ActiveX controls always lock.
            if (propertyListContainer.PropList.ModelType.IsCtrlDOTNet())
                if (string.IsNullOrEmpty(propertyListContainer.PropList.DnControlValueProperty) ||
                    string.IsNullOrEmpty(propertyListContainer.PropList.DnControlValueChangedEvent))
                    if (propertyListContainer.PropList.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
                        return true;

            if (propertyListContainer.PropList.ModelType.IsActiveX())
                return true;

            // The container is cast to ControlData. With more than one selected component, Data
            // locks unless every selected component is a radio button. For example, two radios
            // stay editable, but a radio plus an edit locks.
            List<IDesignerComponentData> listPropList = (container as ControlData).ParentForm.GetSelectedComponentsData();
            if (listPropList.Count > 1)
            {
                foreach (IDesignerComponentData t in listPropList)
                {

                    if (!t.PropList.ModelType.IsRadio())
                        return true;
                }
            }

            return false;
        }

        public bool PropertyHasData()
        {
            return true;
        }

        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            bool bReturn = defaultHasExpression;

            // Tree controls never offer an expression for Data; other controls keep the default.
            if (propertyListContainer.PropList.IsTree())
                bReturn = false;

            return bReturn;
        }

    }
}
