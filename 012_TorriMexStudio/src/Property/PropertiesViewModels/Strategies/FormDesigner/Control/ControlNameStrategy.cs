/*
 * Handles the Name property. Its label comes from PropertyUtils and its display is trimmed by a
 * converter over the property list. Only GUI0, frame set, rich client and web client controls may
 * edit it, and web client controls lock it while more than one component is selected. SetData
 * forwards the change to SetRadioControlProperty, refreshing the grid first when the name becomes
 * empty.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlNameStrategy: ControlStrategyBase, IPropertyName, IPropertyDisplay, IPropertyReadOnly, ISetPropertyData
    {
        IPropertyListContainer propertyListContainer = null;

        public ControlNameStrategy(IPropertyListContainer propertyListContainer, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.propertyListContainer = propertyListContainer;
        }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Name);
        }

        public TypeConverter GetConverter()
        {
            return new TrimDisplayConverter(list);
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if(!list.ModelType.IsGui0Ctrl() && !list.ModelType.IsFrameSetCtrl() &&
               !list.ModelType.IsRichClientCtrl() && !list.ModelType.IsWebClientCtrl())
            {
                return true;
            }

            if(list.ModelType.IsWebClientCtrl())
            {
                // The container is cast to ControlData here. A null list or a single selection
                // leaves the name editable.
                List<IDesignerComponentData> listPropList = (propertyListContainer as ControlData).ParentForm.GetSelectedComponentsData();
                if (listPropList != null && listPropList.Count > 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ToString is called on newValue, so newValue must not be null.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (newValue.ToString() == "") //refresh properties grid, needed for properties displayed differently for controls without names
                ((PropertiesPresenter)viewModel.Control.Properties).RefreshPropertiesPresenter();
            viewModel.SetRadioControlProperty(PropType.Name, oldValue, newValue, false);
        }

    }
}
