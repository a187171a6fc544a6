using TorriMex.Studio.Builders;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    /// <summary>
    /// Creates a read only element reference column
    /// </summary>
    class ElementReferenceReadOnlyColumnFactory : ReadOnlyColumnWithDescriptionFactoryBase
    {
        /// <summary>
        /// Read-only reference columns always show the referenced element's name.
        /// </summary>
        public override string GetDescriptionPropertyName()
        {
            return "ReferencedElement.Name";
        }
    }
}
