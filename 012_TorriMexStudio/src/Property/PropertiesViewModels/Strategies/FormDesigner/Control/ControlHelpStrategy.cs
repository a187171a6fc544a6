/*
 * Handles help-related properties for controls. Tooltip and zoom button tooltip are always
 * editable and stored as 'A'. Other help properties are locked when editing a control whose
 * DataVee is the none value, except for a .NET control's Prompt.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlHelpStrategy : HelpStrategy, IPropertyReadOnly, IPropertyStorageType
    {
        public ControlHelpStrategy(IPropertyListContainer container, PropType propType) : base(container, propType)
        {
            
        }

        public virtual bool IsReadOnly(bool defaultReadOnly)
        {
            // Tooltips return before any other check, so neither the model state nor DataVee
            // matters for them.
            if (propType == PropType.Tooltip || propType == PropType.ZoomButtonTooltip)
            {
                return false;
            }
            // Models are never locked here. For a control with DATAVEE_NUMBER_NONE_VAL, every
            // property except a .NET control's Prompt becomes read-only.
            if (!container.PropertiesViewModel.IsModel && container.PropList.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
            {
                if (container.PropList.ModelType.IsCtrlDOTNet() && propType == PropType.Prompt)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public char GetStorageType(char defaultStorageType)
        {
            if (propType == PropType.Tooltip || propType == PropType.ZoomButtonTooltip)
            {
                return 'A';
            }
            // Every other property keeps the caller's storage type.
            return defaultStorageType;
        }
    }
}
