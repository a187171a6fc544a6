/*
 * Designer peer for a picture box. It registers setters for the image file name and the image
 * style, and both end in RefreshImage, which renders the cached image at the control's current
 * size according to the style. The image is reloaded only when the file name differs from the one
 * last loaded, and the style starts as Fit. While setters are removed, both keys point to a
 * delegate that does nothing, and restoring them rebinds the real setters. The cached image is
 * disposed together with the component.
 */
using System;
using Size = System.Drawing.Size;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.controls.designers;
using com.torrimex.support;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using MgScrollableControl = com.torrimex.controls.MgScrollableControl; 
using System.Design;
using com.torrimex.unipaas;
using Controls.com.torrimex;
using MouseButtons = System.Windows.Forms.MouseButtons;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// This class serves as a designer for images and GUI images. <br />
    /// </summary>
    internal class DesignerImageControlPeer : DesignerControlPeer
    {
        /// <summary>
        /// ImageFileName and Image together form a one-entry cache: Image is whatever was loaded
        /// for ImageFileName.
        /// </summary>
        private string ImageFileName { get; set; }
        private Image Image { get; set; }
        private CtrlImageStyle ImageStyle { get; set; }

        public DesignerImageControlPeer(IDesignerComponent control)
            : base(control)
        {
            ImageStyle = CtrlImageStyle.Fit;
            propertySetterMethods.Add(Property.PropType.ImageFilename, new DesignerComponentPeer.SetPropertyDelegate(SetImageFilenameProperty));
            propertySetterMethods.Add(Property.PropType.ImageStyle, new DesignerComponentPeer.SetPropertyDelegate(SetImageStyleProperty));
        }

        private void SetImageFilenameProperty(object value)
        {
            string fileName = value as string;
            // Repeating the same file name skips loading and only renders the image again, for
            // example after a size or style change.
            if (!fileName.Equals(ImageFileName))
            {
                string key = ImageFileName = fileName;
                bool isRunTime = false;
                // For web-client forms, the key is replaced by the name WebClientUtils resolves,
                // which also sets isRunTime for the loader.
                if (ParentForm.IsWebClient)
                    key = WebClientUtils.GetImageFileName(key, ref isRunTime);
                Image = ImageLoader.LoadImage(key, isRunTime);
            }
            RefreshImage();
        }
        
        private bool IsWebURL(string path)
        {
            return path.StartsWith("http", StringComparison.CurrentCultureIgnoreCase);
        }

        private void SetImageStyleProperty(object value)
        {
            ImageStyle = (CtrlImageStyle)value;
            RefreshImage();

        }
        
        private void RefreshImage()
        {
            // The control must be an MgPictureBox. The image is rebuilt from the cached Image at
            // the current size, with the flag read from the property list.
            MgPictureBox pictureBox = Control as MgPictureBox;
            pictureBox.Image = ImageUtils.GetImageByStyle(Image, ImageStyle, pictureBox.Size, PropListBaseExtention.IsGui1Image(ControlData.PropList), new SizeF(0, 0), 1);
        }
        
        override protected void RemovePropertySetterMethods()
        {
            base.RemovePropertySetterMethods();
            // Assigning through the indexer keeps both keys in the table, so a change still finds
            // a delegate, but that delegate ignores the value.
            DesignerComponentPeer.SetPropertyDelegate doNothing = delegate(object o) { };
            propertySetterMethods[Property.PropType.ImageFilename] = doNothing;
            
            propertySetterMethods[Property.PropType.ImageStyle] = doNothing;
        }
        
        override protected void RestorePropertySetterMethods()
        {
            base.RestorePropertySetterMethods();
            // New delegates bind the keys back to the real setters that the constructor installed.
            propertySetterMethods[Property.PropType.ImageFilename] = new DesignerComponentPeer.SetPropertyDelegate(SetImageFilenameProperty);
            propertySetterMethods[Property.PropType.ImageStyle] = new DesignerComponentPeer.SetPropertyDelegate(SetImageStyleProperty);
        }

        protected override void Component_Disposed(object sender, EventArgs e)
        {
            base.Component_Disposed(sender, e);
            // The cached image is released after base disposal and set to null, so a later call
            // does not dispose it again.
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }
        }
        public override void SetInitialized()
        {
            base.SetInitialized();
        }

    }
}
