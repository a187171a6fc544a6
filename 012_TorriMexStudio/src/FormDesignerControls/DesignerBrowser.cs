/*
 * Stands in for a browser control on the design surface: a user control whose only content is a
 * centred text label. Descriptor queries about attributes, names, converter, events, editor and
 * properties are forwarded to a DesignerBrowserControlPeer built in the constructor. The property
 * owner for every descriptor is the control itself. BrowserInfoText is the only member that
 * changes what the label shows.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using log4net;

using TorriMex.Studio.FormDesignerControls.ControlDesigners;

#endregion // Using Directives


namespace TorriMex.Studio.FormDesignerControls
{
  [ToolboxBitmap(typeof(WebBrowser))]
  [ToolboxItem("DesignerBrowser")]
  class DesignerBrowser : UserControl, IDesignerComponent
  {
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private Label browserInfoLabel;
    /// <summary>
    /// Assigned once in the constructor before anything else, so every descriptor method below can
    /// dereference it.
    /// </summary>
    private DesignerControlPeer controlPeer;

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    public string BrowserInfoText
    {
      get
      {
        return browserInfoLabel.Text;
      }

      set
      {
        // Assigns only when the text differs, so setting the current value again leaves the label
        // untouched.
        if (browserInfoLabel.Text != value)
          browserInfoLabel.Text = value;
      }
    }

    public DesignerBrowser()
    {
      this.controlPeer = new DesignerBrowserControlPeer(this);
      browserInfoLabel = new Label();
      browserInfoLabel.Text = String.Empty;
      // Fill docking plus MiddleCenter alignment keeps the text in the middle whatever size the
      // control is given.
      browserInfoLabel.Dock = DockStyle.Fill;
      browserInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // The background comes from the shared designer colour, while the label keeps the system
      // ControlText colour for its text.
      this.BackColor = FormDesignerUtils.ControlBackGroundColor;
      browserInfoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Controls.Add(browserInfoLabel);
    }

    #region ICustomTypeDescriptor Members

    public AttributeCollection GetAttributes()
    {
      return controlPeer.GetControlAttributes();
    }

    public string GetClassName()
    {
      return controlPeer.GetControlClassName();
    }

    public string GetComponentName()
    {
      return controlPeer.GetControlComponentName();
    }

    public TypeConverter GetConverter()
    {
      return controlPeer.GetControlConverter();
    }

    public EventDescriptor GetDefaultEvent()
    {
      return controlPeer.GetControlDefaultEvent();
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return controlPeer.GetControlDefaultProperty();
    }

    public object GetEditor(Type editorBaseType)
    {
      return controlPeer.GetControlEditor(editorBaseType);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return controlPeer.GetControlEvents(attributes);
    }

    public EventDescriptorCollection GetEvents()
    {
      return controlPeer.GetControlEvents();
    }


    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return controlPeer.GetControlProperties(attributes);
    }

    public PropertyDescriptorCollection GetProperties()
    {
      // Passes a null attribute filter, so what an unfiltered request returns is decided by the
      // peer's GetControlProperties.
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      // Ignores the descriptor passed in, so every property is reported as owned by this control.
      return this;
    }
    
    #endregion
  }
}
