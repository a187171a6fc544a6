/*
 * Decides when a control's label property is read-only: for .NET controls without a data source
 * property, for edit controls whose autocomplete uses a predefined values list or has web client
 * autocomplete turned off, and for multi-selection on a form.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    class ControlLabelStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        private IPropertyListContainer container;
        public ControlLabelStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
            this.container = container;
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Checks run in order and the first match locks the property. Only when none match is
            // the caller's default returned.
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
                return true;
            if (list.ModelType.IsEdit())
            {
                if (list.IsPropertyExistsInModel(PropType.AutocompleteMode) && list.AutocompleteMode == MgAutocompleteMode.Predefined_Values_List
                || list.IsPropertyExistsInModel(PropType.AutocompleteModeForWc) && list.AutocompleteModeForWc == false)
                    return true;
            }
            if (container is ControlData && (container as ControlData).ParentForm.GetSelectedComponentsData().Count > 1) // in case of group selection disable the TextField property (for bug #687546)
                return true;
            return defaultReadOnly;
        }
    }
}
