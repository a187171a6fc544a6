/*
 * Carries the model type of a property list across the native boundary, copying it as an int into
 * and out of the PROPERTY_LIST_INFO record.
 */
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Property
{
    public class PropListInfo : DataElement.DataElementBase<Studio.Bridge.StudioDllWrapper.PROPERTY_LIST_INFO>
    {
        public ModelType ModelType { get; set; }

        protected override void ConvertToDllElement(StudioDllWrapper.PROPERTY_LIST_INFO dllElement)
        {
            dllElement.ModelType = (int)ModelType;
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.PROPERTY_LIST_INFO dllElement)
        {
            ModelType = (ModelType)dllElement.ModelType;
        }
    }
}
