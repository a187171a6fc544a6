/*
 * Unlocks visual-to-logical translation only in a Hebrew environment and only for Screen, Video or
 * Perview media. Every other case is read-only, and the grid's default is ignored.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Property;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.IODevices
{
    class IODevicesVisualToLogicalTranslationStrategy : IODevicesStrategyBase,IPropertyReadOnly
    {
        public IODevicesVisualToLogicalTranslationStrategy(Studio.Program.IODevices.IODevice ioDevice)
           : base(ioDevice) { }
        
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool result = true;
           
            if (StudioEnvironment.IsHebrew)
            {
                // Both tests must pass, so a Screen device outside a Hebrew environment stays
                // read-only.
                if ((ioDevice.MediaType == MediaType.Screen) ||
              (ioDevice.MediaType == MediaType.Video) ||
              (ioDevice.MediaType == MediaType.Perview))
                {
                    result = false;
                }
                
            }
            return result;
        }
    }
}
