/*
 * Handles the picture property of a field. The value is edited through PictureUIEditor, the
 * property is hidden for BLOBs, and ForceReadOnly can lock it.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldPictureStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly, IPropertyUIEditor
    {
        private IPropertyListContainer container;
        private bool isModel;
        public FieldPictureStrategy(IPropertyListContainer propertyListContainer, bool isModel)
            : base(propertyListContainer)
        {
            container = propertyListContainer;
            this.isModel = isModel;
        }

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // ForceReadOnly takes priority. Otherwise the caller's default is returned unchanged.
            if (ForceReadOnly)
                return true;

            return defaultReadOnly;
        }
        #endregion

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Every BLOB hides the picture.
            if (list.Attribute == StorageAttributeType.BLOB)
                returnVal = false;

            return returnVal;
        }
        #endregion

        #region IPropertyUIEditor
        public UITypeEditor GetEditor()
        {
            // The editor gets the stored container and the Picture property type.
            return new PictureUIEditor(container, PropType.Picture);
        }
        #endregion
    }
}
