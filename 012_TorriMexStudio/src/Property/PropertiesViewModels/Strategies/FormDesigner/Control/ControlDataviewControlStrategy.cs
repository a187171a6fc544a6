/*
 * Locks the dataview control property on every control that IsDataViewControl rejects, ignoring
 * the proposed read-only default.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDataviewControlStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlDataviewControlStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !list.IsDataViewControl();
        }
    }
}
