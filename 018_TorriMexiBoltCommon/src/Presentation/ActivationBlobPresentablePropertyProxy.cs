using System.Linq;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// A proxy for an <c>IPresentableProperty</c> who's values are Activation Blobs (and provides GUI showing the object
    /// in the Blob in a Description Grid.
    /// </summary>
    public class ActivationBlobPresentablePropertyProxy<TConfiguration> : PresentablePropertyWrapper
    {
        /// <summary>
        /// Cached decoded object; later calls return it while the same object and indexes are
        /// passed in.
        /// </summary>
        private TConfiguration blobObject;

        private object cachedFromObject;

        private object[] cachedIndexes;

        private static bool SameIndexes(object[] first, object[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }

            return first.SequenceEqual(second);
        }

        public ActivationBlobPresentablePropertyProxy(IPresentableProperty wrappedProperty) : base(wrappedProperty) { }

        /// <summary>
        /// We surface the blob objects as objects....
        /// </summary>
        public override bool IsObject { get { return true; } }

        /// <summary>
        /// ...and we declare the type of object in the blob.
        /// </summary>
        public override System.Type PropertyType { get { return typeof (TConfiguration); } }

        public override object GetValue(object fromObject, object[] indexes, PresentationContext context)
        {
            // A null result is never cached, so an empty blob is decoded again on every call.
            if (blobObject == null || !ReferenceEquals(cachedFromObject, fromObject) || !SameIndexes(cachedIndexes, indexes))
            {
                blobObject = default(TConfiguration);
                cachedFromObject = fromObject;
                cachedIndexes = indexes == null ? null : (object[]) indexes.Clone();

                string configurationXmlString = (string) base.GetValue(fromObject, indexes, context);

                // The wrapped value is Base64 text of the configuration XML; it is decoded before
                // deserializing.
                configurationXmlString = Torrimex.iBolt.Common.Utils.Base64ToText(configurationXmlString);

                if (string.IsNullOrWhiteSpace(configurationXmlString))
                {
                    return null;
                }

                // Deserializes the XML into TConfiguration, which PropertyType reports so the grid
                // can present its members.
                blobObject = Torrimex.iBolt.Common.Utils.FromXmlString<TConfiguration>(configurationXmlString);
            }

            return blobObject;
        }
    }
}
