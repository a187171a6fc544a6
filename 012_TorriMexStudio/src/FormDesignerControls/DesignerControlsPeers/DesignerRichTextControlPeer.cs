#region Using Directives

using System;

using com.torrimex.controls;
using com.torrimex.util;

using TorriMex.Studio.Program;
using TorriMex.Studio.Property;

#endregion


namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerRichTextControlPeer : DesignerControlPeer
  {
    public DesignerRichTextControlPeer(IDesignerComponent control)
      : base(control)
    {
    }

    /// <summary>
    /// Sets the new-style property for the newly added control
    /// </summary>
    /// <param name="value">value</param>
    public override void SetStyle3DProperty(object value)
    {
      // The value must be a ControlStyle; it is unboxed before the style rule is applied.
      ControlStyle val = (ControlStyle)value;
      // For the rich-text gui control we do not have regular style, only new-style.
      if (ControlData.PropList.IsGui1RichTextControl() && (val == ControlStyle.REGULAR))
      {
        // The GUI rich-text control has no regular style, so regular becomes new style 3.
        val = ControlStyle.NEW_STYLE_TYPE_3; // default value.
      }
      base.SetStyle3DProperty(val);
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    /// <param name="value">The value.</param>
    protected override void SetText(object value)
    {
      string text = value as string;
      // The text may include RTF codes if the user dragged and dropped 
      // text from Wordpad into the field
      if (text.StartsWith("{\\rtf1"))
      {
        ((DesignerRichText)Control).Rtf = text;
      }
      else
      {
        // If the user entered plain text do not treat it as RTF
        Control.Text = text;
      }
    }

    /// <summary>
    /// Sets the right to left property.
    /// </summary>
    /// <param name="value">The value.</param>
    protected override void SetRightToLeftProperty(object value)
    {
      base.SetRightToLeftProperty(value);
      // Changing text alignment does nothing when control is empty. Need to reappend the text.
      ApplyProperty(PropType.Text);
    }

    /// <summary>
    /// Sets the font property.
    /// </summary>
    /// <param name="value">The value.</param>
    protected override void SetFontProperty(object value)
    {
      base.SetFontProperty(value);
      // Changing the font does nothing when control is empty. Need to reappend the text.
      ApplyProperty(PropType.Text);
    }

    /// <summary>
    /// Sets the color property.
    /// </summary>
    /// <param name="value">The value.</param>
    protected override void SetColorProperty(object value)
    {
      base.SetColorProperty(value);
      // Changing the color does nothing when control is empty. Need to reappend the text.
      ApplyProperty(PropType.Text);
    }
  }
}
