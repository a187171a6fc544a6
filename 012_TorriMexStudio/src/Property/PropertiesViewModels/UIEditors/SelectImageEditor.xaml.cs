/*
 * Dialog content that shows the image strip as a list, translating between the 1-based image index
 * stored in the property and the 0-based list selection.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Utils;
using System;
using System.Windows.Controls;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public partial class SelectImageEditor : DialogContentProviderBase
    {
        private string imageFileName;

        public bool IsValidDialogData
        {
            get
            {
                return ((SelectImageDialogData)DataContext).IsValidBitmap;
            }
        }

        public SelectImageEditor(long selectedImageIndex, String selectedImageFileName) : base(null, Properties.Resources.ControlImage_s)
        {
            // imageFileName is still null here, so with no file name the data object receives null
            // and uses the default strip. A given name is translated through LogicalNameTranslate
            // before loading, while the untranslated name is kept in the field.
            string resolvedFilename = imageFileName;
            if (!string.IsNullOrEmpty(selectedImageFileName))
            {
                imageFileName = selectedImageFileName;
                resolvedFilename = Environment.StudioEnvironment.LogicalNameTranslate(imageFileName);
            }

            DataContext = new SelectImageDialogData(resolvedFilename);

            InitializeComponent();
            ImageListView.SelectedIndex = (int)selectedImageIndex - 1;
        }

        public override Object Data
        {
            // Converts back to 1-based: list index 2 returns 3, and no selection (-1) returns 0.
            get { return (((long)ImageListView.SelectedIndex + 1)); }
        }

        public override System.Windows.Controls.Control ContentPresenter
        {
            get { return this; }
        }
    }
}
