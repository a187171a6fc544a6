/*
 * Opens the image list dialog for an image index property, loading the images from the file named
 * in the same property list's ImageFilename value.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class SelectImageUIEditor : UIEditorDialog
    {
        public SelectImageUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            String imageFileName = (String)(container.PropList.GetPropertyValue(PropType.ImageFilename));

            // value must be a boxed long, since it is unboxed directly.
            SelectImageEditor selectImageEditor = new SelectImageEditor((long)value, imageFileName);
            // When the bitmap failed to load, an error was already shown while the data was built,
            // so no dialog is returned.
            if (!selectImageEditor.IsValidDialogData)
            {
                return null;
            }
            
            SelectImageListDialog selectImgListDialog = new SelectImageListDialog(selectImageEditor);

            return selectImgListDialog;
        }
    }
}
