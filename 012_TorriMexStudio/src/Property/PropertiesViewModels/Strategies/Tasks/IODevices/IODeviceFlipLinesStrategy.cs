/*
 * Unlocks the flip-lines property only when visual-to-logical translation is an expression or is
 * set to true.
 */
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    public class IODeviceFlipLinesStrategy : IODevicesStrategyBase, IPropertyReadOnly
    {
        #region Constructor

        public IODeviceFlipLinesStrategy(IODevice ioDevice)
            : base(ioDevice) { }
        
        #endregion
        
        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
           // The grid's default is ignored. For example, a constant false translation gives false
           // || false, which is negated to read-only.
           return !(ioDevice.VisualToLogicalTranslationYNExp.IsExpression || ioDevice.VisualToLogicalTranslationYNExp.TrueFalse);
        }

        #endregion
    }
}
