/*
 * Lets a button's color fall back to its default. Positive values go through the base color
 * setter, while zero or negative values reset the underlying MgButtonBase.
 */
#region Using Directives

using com.torrimex.controls;

#endregion


namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerButtonPeer : DesignerButtonBasePeer
  {
    public DesignerButtonPeer(IDesignerComponent control)
      : base(control)
    {
    }

    /// <summary>
    /// Sets the color property.
    /// </summary>
    /// <param name="value">The value.</param>
    protected override void SetColorProperty(object value)
    {
      // The value arrives boxed as a long, so it is unboxed as long before it is narrowed to int.
      int intVal = (int)(long)value;
      if (intVal > 0)
      {
        base.SetColorProperty(value);
      }
      else
      {
        MgButtonBase button = (MgButtonBase)Control;
        button.SetDefaultColor();
      }

    }
  }
}
