/*
 * Handles the Source Table property. It offers a data source editor and a reference display
 * converter, both limited to File objects and bound to the container. Its read-only rules match
 * the label strategy: .NET controls without a data source property, edit controls with
 * predefined-list autocomplete or web client autocomplete off, and multi-selection.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    class ControlSourceTableStrategy : ControlStrategyBase, IPropertyUIEditor, IPropertyDisplay, IPropertyReadOnly
    {
        private IPropertyListContainer container;
        public ControlSourceTableStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.container = container;
        }

        public UITypeEditor GetEditor()
        {
            return new DataSourceUIEditor(container, PropType.SourceTable, MagicObjects.File);
        }

        /// <summary>
        /// Virtual, so subclasses may show the referenced element differently.
        /// </summary>
        public virtual TypeConverter GetConverter()
        {
            return new ComponentElementReferenceDisplayConverter(MagicObjects.File, container);
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The first matching check locks the property; when none match, the caller's default
            // is returned.
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
                return true;
            if (list.ModelType.IsEdit())
            {
                if (list.IsPropertyExistsInModel(PropType.AutocompleteMode) && list.AutocompleteMode == com.torrimex.util.MgAutocompleteMode.Predefined_Values_List
                || list.IsPropertyExistsInModel(PropType.AutocompleteModeForWc) && list.AutocompleteModeForWc == false)
                    return true;
            }
            if (container is ControlData && (container as ControlData).ParentForm.GetSelectedComponentsData().Count > 1) // in case of group selection disable the TextField property (for bug #687546)
                return true;        
            return defaultReadOnly;
        }
    }
}
