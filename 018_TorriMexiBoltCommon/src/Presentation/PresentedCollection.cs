/*
 * Pairs a collection with the attribute that declared it, as built by
 * CollectionPresentationAttribute.GetPresentedCollections.
 */
using System.Collections.Generic;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// Represents a collection along with its CollectionPresentationAttribute
    /// </summary>
    public class PresentedCollection
    {
        public CollectionPresentationAttribute PresentationAttribute { get; private set; }

        /// <summary>
        /// Either the property's own value or the last object reached through the attribute's
        /// PropertyPath.
        /// </summary>
        public IEnumerable<object> Collection { get; private set; }

        public PresentedCollection(IEnumerable<object> collection, CollectionPresentationAttribute presentationAttribute)
        {
            Collection = collection;
            PresentationAttribute = presentationAttribute;
        }
    }
}
