/*
 * Adds checkbox setters to the designer peer. The main style picks a push-button or normal
 * appearance, and the label goes to the shared text setter. The image filename reloads the image
 * only when it differs from the last one applied. After initialization, web client checkboxes get
 * a user-defined border type.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;

using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

#endregion


namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerCheckBoxControlPeer : DesignerControlPeer
  {
    #region ImageFileName

    /// <summary>
    /// Holds the last image filename applied. New values are compared against it so the image is
    /// reloaded only on a real change.
    /// </summary>
    private string ImageFileName { get; set; }
    #endregion

    #region Constructor

    public DesignerCheckBoxControlPeer(IDesignerComponent control)
      : base(control)
    {
      propertySetterMethods.Add(PropType.CheckboxMainStyle, SetCheckboxAppearanceProperty);
      propertySetterMethods.Add(PropType.Label, SetTextProperty);
      propertySetterMethods.Add(PropType.ImageFilename, SetImageFilenameProperty);
    }
    #endregion

    /// <summary>
    /// Sets the CheckBoxAppearance.
    /// </summary>
    /// <param name="appearance">The appearance.</param>
    private void SetCheckboxAppearanceProperty(object appearance)
    {
      // Only MGC_CB_WITH_PUSH_BUTTON maps to the button appearance; every other style gives the
      // normal appearance.
      var buttonStyle = ((CheckboxMainStyle)appearance == CheckboxMainStyle.MGC_CB_WITH_PUSH_BUTTON)
                               ? Appearance.Button
                               : Appearance.Normal;
      ControlUtils.SetCheckboxMainStyle((MgCheckBox)Control, buttonStyle);
    }

    /// <summary>
    /// Sets the image filename property.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetImageFilenameProperty(object value)
    {
      string newImage = value as string;
      // On the first call ImageFileName is still null, so any non-null name loads an image.
      if (!newImage.Equals(ImageFileName))
      {
        ImageFileName = newImage;
        ((MgCheckBox)Control).Image = ImageLoader.LoadImage(ImageFileName, false);
      }
    }

    /// <summary>
    /// Sets the is initialized.
    /// </summary>
    public override void SetInitialized()
    {
      base.SetInitialized();
      // Runs after the base initialization, so the border override is applied on top of the
      // settings the base has made.
      if (ControlData.PropList.IsWebClientCtrl())
        ((MgCheckBox)Control).BorderType = BorderType.USER;
    }
  }
}
