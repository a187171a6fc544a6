/*
 * Decides whether a field's null-display property can be edited and whether it is shown in the
 * property grid, using the storage attribute, the blob kind and the nullable and model flags from
 * FieldStrategyBase.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldNullDisplayStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {

        public FieldNullDisplayStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The local flag means "editable" and the method returns its negation. A non-BLOB
            // field that is not nullable becomes read-only; BLOB fields and nullable fields stay
            // editable. defaultReadOnly plays no part in the result.
            bool returnVal = true;

            if (ForceReadOnly)
                return true;

            if (list.Attribute != StorageAttributeType.BLOB)
            {
                if (!IsNullable)
                    returnVal = false;
                else if (!IsModel)
                    returnVal = true;
            }

            return !returnVal;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // ActiveX/OLE, .NET and vector blobs hide the property; every other field keeps the
            // caller's default.
            if (list.IsActiveXOROLEBlob() || list.IsDotNetBlob() || list.IsVectorBlob())
                returnVal = false;

            return returnVal;
        }
    }
}
