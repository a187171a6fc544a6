/*
 * Locks the modal flag for subforms whose type is not an independent window, and returns false
 * otherwise.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    using com.torrimex.util;
    class ControlModalStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlModalStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm,list) { }
        
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.IsPropertyExistsInModel(PropType.SubformType) && list.SubformType != SubformType.INDEPENDENT_WINDOW)
            {
                isReadOnly = true;
                // Checking the read-only state also changes data: an overridden IsModal is
                // re-inherited, so the locked property shows the inherited value.
                if (!list.IsPropertyInherited(PropType.IsModal))
                    list.ReInherit(PropType.IsModal);
            }

            return isReadOnly;
        }

    }
}
