/*
 * Wraps a designer text box inside an extended text-box control for the form designer. The inner
 * DesignerTextBox supplies property-grid metadata and font orientation, and this outer control
 * adds a zoom button. The constructor builds the outer peer from the inner text box's peer, so the
 * inner box must already exist when it runs. Font and size changes detach the inner peer's event
 * handlers while the base class handles them, then attach them again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using System.Drawing;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Environment;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace TorriMex.Studio.FormDesignerControls
{
  public class DesignerTextBoxExt : MgTextBoxExt, IDesignerComponent, ICustomTypeDescriptor, IFontOrientation
  {
    public DesignerControlsPeers.DesignerComponentPeer DesignerComponentPeer
    { get; set; }

    /// <summary>
    /// The cast relies on InitTextBox having created a DesignerTextBox; any other TextBox instance
    /// would throw InvalidCastException here.
    /// </summary>
    DesignerTextBox designerTextBox
    {
      get
      {
        return (DesignerTextBox)this.TextBox;
      }
    }

    public int FontOrientation
    {
      get
      {
        return this.designerTextBox.FontOrientation;
      }
      set
      {
        this.designerTextBox.FontOrientation = value;
      }
    }

    public DesignerTextBoxExt()
      : base()
    {
      // The outer peer wraps the inner text box's peer, which must be a DesignerTextBoxControlPeer
      // for the cast to succeed.
      this.DesignerComponentPeer = new DesignerControlsPeers.DesignerTextBoxExtControlPeer(this, (DesignerControlsPeers.DesignerTextBoxControlPeer)this.designerTextBox.DesignerComponentPeer);
    }

    protected override void InitTextBox()
    {
      this.TextBox = new DesignerTextBox();
    }

    protected override void SetFontForZoomButton()
    {
      base.SetFontForZoomButton();

      // Only suffix-style zoom buttons on forms that are not web clients get a font from studio
      // settings; other cases keep the font set by the base class.
      if (this.ZoomButtonStyle == com.torrimex.util.CtrlButtonTypeGui.BTN_SUFFIX &&
        !this.DesignerComponentPeer.ParentForm.IsWebClient)
      {
        // ZoomButtonFont is 1-based: a value of 3 selects item index 2. A value of 0, or one above
        // the item count, falls back to 8-point Microsoft Sans Serif.
        if (StudioEnvironment.EnvironmentItem.ZoomButtonFont > 0 &&
            StudioEnvironment.EnvironmentItem.ZoomButtonFont <= ApplicationFontTable.Instance.FontSelectionManager.Items.Count)
        {
          var invariantFont = StudioEnvironment.ApplicationFontItemCollection[StudioEnvironment.EnvironmentItem.ZoomButtonFont - 1];
          this.zoomButton.Font = invariantFont.ToFont();
        }
        else
        {
          this.zoomButton.Font = new Font("Microsoft Sans Serif", 8);
        }
      }

      // Forces layout again so the control is arranged for the button's new font.
      this.PerformLayout();
    }

    protected override void OnFontChanged(EventArgs e)
    {
      // The inner peer's handlers are not attached while the base class applies the new font; they
      // are registered again right after.
      this.designerTextBox.DesignerComponentPeer.UnregisterEvents();
      base.OnFontChanged(e);
      this.designerTextBox.DesignerComponentPeer.RegisterEvents();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      this.designerTextBox.DesignerComponentPeer.UnregisterEvents();
      base.OnSizeChanged(e);
      this.designerTextBox.DesignerComponentPeer.RegisterEvents();
    }

    #region ICustomTypeDescriptor: Encapsulate the custom "ToolsOptions" property grid.

    /// <summary>
    /// Attributes come from this outer type, while the other descriptor members forward to the
    /// inner DesignerTextBox, so the property grid shows the inner box's properties.
    /// </summary>
    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this.GetType());
    }

    public string GetClassName()
    {
      return this.designerTextBox.GetClassName();
    }

    public string GetComponentName()
    {
      return this.designerTextBox.GetComponentName();
    }

    public TypeConverter GetConverter()
    {
      return this.designerTextBox.GetConverter();
    }

    public EventDescriptor GetDefaultEvent()
    {
      return this.designerTextBox.GetDefaultEvent();
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return this.designerTextBox.GetDefaultProperty();
    }

    public object GetEditor(Type editorBaseType)
    {
      return this.designerTextBox.GetEditor(editorBaseType);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return this.designerTextBox.GetEvents(attributes);
    }

    public EventDescriptorCollection GetEvents()
    {
      return this.designerTextBox.GetEvents();
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return this.designerTextBox.GetProperties(attributes);
    }

    public PropertyDescriptorCollection GetProperties()
    {
      return this.designerTextBox.GetProperties();
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      // Size is owned by this outer control, so grid edits to Size resize the wrapper; every other
      // property, and a null descriptor, goes to the inner text box.
      if (pd != null && pd.Name.Equals("Size"))
      {
        return this;
      }

      return this.designerTextBox.GetPropertyOwner(pd);
    }

    #endregion ICustomTypeDescriptor: Encapsulate the custom "ToolsOptions" property grid.

    public void SetImage(Image backgroundImage)
    {
      // The image is applied only for the image-button style; for other styles the call does
      // nothing.
      if (this.ZoomButtonStyle == com.torrimex.util.CtrlButtonTypeGui.BTN_IMAGE) //Button embedded in control.
      {
        this.ButtonImage = backgroundImage;
      }
    }
  }
}
