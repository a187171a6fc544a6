/*
 * Peer for an extended text box with a zoom button, built around an inner
 * DesignerTextBoxControlPeer. Property container, parent form and control data all come from the
 * inner peer. The constructor replaces the inner peer's handlers for the zoom-button properties,
 * font and geometry with this peer's setters, so those property changes arrive here. Right-to-left
 * follows the form peer's RTLChanged event, which is subscribed in SetInitialized and removed in
 * Dispose. RefreshControl refreshes through the inner peer and then raises this peer's refreshed
 * notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.util;
using com.torrimex.win32;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerTextBoxExtControlPeer : DesignerControlPeer
    {
        /// <summary>
        /// The last image file requested for the zoom button; it is kept even when the file fails
        /// to load.
        /// </summary>
        private string imageFileName = null;

        /// <summary>
        /// The cut and scaled image last passed to the control, or null when none was loaded.
        /// </summary>
        private Image backgroundImage = null;
        private DesignerTextBoxControlPeer textboxControlPeer;

        private DesignerTextBoxExt TextBoxExt
        {
            get { return (DesignerTextBoxExt)Component; }
        }

        public override IPropertyListContainer PropertyListContainer
        {
            get { return textboxControlPeer.PropertyListContainer; }
            set { textboxControlPeer.PropertyListContainer = value; }
        }

        public override FormData ParentForm
        {
            get { return textboxControlPeer.ParentForm; }
        }

        public override ControlData ControlData
        {
            get { return textboxControlPeer.ControlData; }
        }

        private Dictionary<PropType, SetPropertyDelegate> FillSubstituteDictionary()
        {
            return new Dictionary<PropType, SetPropertyDelegate>
                       {
                           {PropType.ShowZoomButton, SetShowZoomButtonProperty},
                           {PropType.ZoomButtonStyle, SetZoomButtonStyleProperty},
                           {PropType.ZoomButtonImageFile, SetZoomButtonImageFileProperty},
                           {PropType.ZoomButtonColor, SetZoomButtonColorProperty},
                           {PropType.Font, SetFontProperty},
                           {PropType.UseDefaultWidth, SetZoomButtonUseDefaultWidthProperty},
                           {PropType.Left, SetLeftProperty},
                           {PropType.Top, SetTopProperty},
                           {PropType.Width, SetWidthProperty},
                           {PropType.Height, SetHeightProperty}
                       };
        }

        public DesignerTextBoxExtControlPeer(DesignerTextBoxExt control, DesignerTextBoxControlPeer internalPeer)
          : base(control)
        {
            textboxControlPeer = internalPeer;
            // internalPeer is stored before the substitution so that the inner peer's calls reach
            // setters that can already read the inner peer's data.
            textboxControlPeer.SubstitutePropertyHandlers(FillSubstituteDictionary());
        }

        private void DesignerTextBoxExtControlPeer_RTLChanged(object sender, System.EventArgs e)
        {
            // The form's PropList.Hebrew flag is used as the zoom button's right-to-left setting.
            TextBoxExt.IsRTL = ((IPropertyListContainer)sender).PropList.Hebrew;
        }

        private void SetZoomButtonImageFileProperty(object propertyValue)
        {
            string imageFile = propertyValue as string;
            imageFileName = imageFile;

            var origImage = ImageLoader.LoadImage(imageFileName, false);

            if (origImage != null)
            {
                // The image is a strip of PushButtonImagesNumber equal-width frames, and the frame
                // at index 3 is cut out. Example: a 400-pixel strip of 4 frames gives 100-pixel
                // frames, so the cut covers x = 300 to 400 at full image height.
                int imageInd = 3;
                int imageWidth = origImage.Width / StudioEnvironment.EnvironmentItem.PushButtonImagesNumber;
                Rectangle imageToCut = new Rectangle(imageInd * imageWidth, 0, imageWidth, origImage.Height);

                // The frame is scaled to the zoom button's width when button width is in use, and
                // otherwise kept at its own width. Its height always follows the text box.
                if (TextBoxExt.ZoomButtonUseButtonWidth)
                {
                    backgroundImage = com.torrimex.support.ImageUtils.GetScaledImage(origImage,
                        TextBoxExt.GetZoomButtonWidth(), TextBoxExt.Height, imageToCut);
                }
                else
                {
                    backgroundImage = com.torrimex.support.ImageUtils.GetScaledImage(origImage,
                        imageWidth, TextBoxExt.Height, imageToCut);
                }
            }
            else
            {
                // A file that cannot be loaded clears the button image instead of keeping the
                // previous one.
                backgroundImage = null;
            }

            TextBoxExt.SetImage(backgroundImage);
        }

        private void SetZoomButtonColorProperty(object propertyValue)
        {
            // The value arrives as a boxed long and is unboxed before narrowing to int. Indexes
            // are 1-based: 5 reads collection item 4, and 0 or less resets the button colors.
            int colorInd = (int)(long)propertyValue;

            if (colorInd > 0)
            {
                ColorItem curColor = StudioEnvironment.ApplicationColorItemCollection[colorInd - 1];
                TextBoxExt.ButtonFgColor = curColor.GetForeColor();
                TextBoxExt.ButtonBgColor = curColor.GetBackColor(SupportsTransparency, SupportsAlpha);
            }
            else
            {
                TextBoxExt.ResetZoomButtonColor();
            }
        }

        private void SetZoomButtonStyleProperty(object propertyValue)
        {
            TextBoxExt.ZoomButtonStyle = (CtrlButtonTypeGui)propertyValue;
        }

        private void SetShowZoomButtonProperty(object propertyValue)
        {
            TextBoxExt.ShowZoomButton = (bool)propertyValue;
        }

        private void SetZoomButtonUseDefaultWidthProperty(object propertyValue)
        {
            TextBoxExt.ZoomButtonUseButtonWidth = (bool)propertyValue;
        }

        private void SetZoomButtonRtlValue(bool value)
        {
            TextBoxExt.IsRTL = value;
        }

        #region overrides

        public override void SetInitialized()
        {
            // The base and the inner peer are initialized first. Subscribing to the form peer's
            // RTLChanged needs FindForm to return a form at this point.
            base.SetInitialized();
            textboxControlPeer.SetInitialized();
            ((DesignerFormPeer)((IDesignerComponent)TextBoxExt.FindForm()).DesignerComponentPeer).RTLChanged += new System.EventHandler(DesignerTextBoxExtControlPeer_RTLChanged);
        }

        protected override void SetFontOrientation(TorriMex.Studio.Environment.FontItem fontItem)
        {
            // The font orientation is applied to any control that supports it, except rich client
            // edit models.
            if (Control is IFontOrientation && ControlData.PropList.ModelType != ModelType.CtrlRichClientEdit)
            {
                ((IFontOrientation)Control).FontOrientation = fontItem.Orientation;
            }
        }

        public override void RefreshControl()
        {
            // Refresh is handled entirely by the inner peer, and this peer then raises its own
            // refreshed notification.
            textboxControlPeer.RefreshControl();
            OnPropertiesRefreshed();
        }

        public override void Dispose(IDesignerHost host)
        {
            // Delegate equality compares target and method, so removing a new delegate instance
            // detaches the handler added in SetInitialized. If the control has no form, the
            // unsubscribe is skipped.
            IDesignerComponent designerComponentForm = (IDesignerComponent)TextBoxExt.FindForm();
            if (designerComponentForm != null)
            {
                ((DesignerFormPeer)designerComponentForm.DesignerComponentPeer).RTLChanged -= new System.EventHandler(DesignerTextBoxExtControlPeer_RTLChanged);
            }
            base.Dispose(host);
        }
        #endregion
    }
}
