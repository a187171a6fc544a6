/*
 * Presents rich text on the design surface with scroll bars off, and pushes a font description
 * into the rich edit window as native character formatting. Setting FontDescription stores the
 * value and then calls SetCharFormat. That method converts the LOGFONT into a CHARFORMAT, copies
 * it into unmanaged memory and sends EM_SETCHARFORMAT for all of the text. Descriptor queries go
 * to a DesignerRichTextControlPeer, and the property owner is always this control.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using log4net;

using TorriMex.Studio.Property;
using com.torrimex.win32;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.FormDesignerControls.ControlDesigners;
using Controls.com.torrimex.support;
using com.torrimex.controls;
#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [Designer(typeof(EditableTextDesigner))] 
  [ToolboxBitmap(typeof(RichTextResourceFinder), "TorriMex.Studio.Resources.RichText16x16.ico")]
  public class DesignerRichText : com.torrimex.controls.MgRichTextBox, IDesignerComponent, IFontDescriptionProperty
  {
    private DesignerControlPeer controlPeer;
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    public DesignerRichText()
      : base()
    {
      this.controlPeer = new DesignerRichTextControlPeer(this);
      this.ScrollBars = RichTextBoxScrollBars.None;
    }

    #region ICustomTypeDescriptor Members

    public FontDescription FontDescription
    {
      get
      {
        return fontDescription;
      }
      set
      {
        // The field must be assigned before SetCharFormat runs, because that method reads the font
        // back through this property.
        fontDescription = value;
        SetCharFormat();
      }
    }

    private FontDescription fontDescription;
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
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }
    #endregion

    #region SetCharFormat

    /// <summary>
    /// A SendMessage declaration with a pointer lParam, used to pass the marshalled CHARFORMAT
    /// block.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern IntPtr SendMessagePtr(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Applies the current font description to the whole text as its character format.
    /// </summary>
    private void SetCharFormat()
    {
      NativeWindowCommon.CHARFORMAT cf = new NativeWindowCommon.CHARFORMAT();
      NativeWindowCommon.LOGFONT logFont = this.FontDescription.LogFont;
      // cbSize carries the marshalled size of the structure, which is how the message tells which
      // CHARFORMAT layout it received.
      cf.cbSize = Marshal.SizeOf(cf);
      // Bold and italic are always in the mask while the effects start empty, so each call clears
      // them unless the LOGFONT turns them on.
      cf.dwMask = NativeWindowCommon.CFM.BOLD | NativeWindowCommon.CFM.ITALIC;
      cf.dwEffects = NativeWindowCommon.CFE.NONE;

      // Only a weight exactly equal to FontWeight.BOLD sets bold; any other weight gives normal
      // text.
      if (logFont.lfWeight == Convert.ToInt32(NativeWindowCommon.FontWeight.BOLD))
        cf.dwEffects |= NativeWindowCommon.CFE.BOLD;

      if (logFont.lfItalic == 1)
        cf.dwEffects |= NativeWindowCommon.CFE.ITALIC;

      cf.yHeight = PaintHelper.LogFontHeightToFontSize(logFont, this);
      cf.dwMask |= NativeWindowCommon.CFM.SIZE;
      cf.szFaceName = new byte[32];
      byte[] faceNameBytes = Encoding.Default.GetBytes(logFont.lfFaceName);
      // At most 31 of the 32 bytes are filled, so a terminating zero always fits. A 40-byte name
      // is cut to 31 bytes with the zero at index 31, while a 6-byte name gets its zero at index
      // 6.
      int k = Math.Min(31, faceNameBytes.Length);
      Array.Copy(faceNameBytes, cf.szFaceName, k);
      cf.szFaceName[k] = 0;
      cf.dwMask |= NativeWindowCommon.CFM.FACE;

      // Underline and strikeout are also masked unconditionally, so a font without them removes
      // them from the text.
      cf.dwMask |= NativeWindowCommon.CFM.UNDERLINE;

      if (logFont.lfUnderline == 1)
        cf.dwEffects |= NativeWindowCommon.CFE.UNDERLINE;

      cf.dwMask |= NativeWindowCommon.CFM.STRIKEOUT;
      if (logFont.lfStrikeOut == 1)
        cf.dwEffects |= NativeWindowCommon.CFE.STRIKEOUT;

      cf.bPitchAndFamily = logFont.lfPitchAndFamily;
      cf.bCharSet = logFont.lfCharSet;

      IntPtr cfPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
      // fDeleteOld is false because the block was just allocated and holds no earlier structure.
      Marshal.StructureToPtr(cf, cfPtr, false);
      // SCF_ALL applies the format to all text in the control. Reading Handle creates the window
      // if it does not exist yet.
      SendMessagePtr(Handle, com.torrimex.util.Constants.EM_SETCHARFORMAT, new IntPtr(NativeWindowCommon.SCF_ALL), cfPtr);
      // SendMessage returns only after the window has handled the message, so the block can be
      // freed right after the call.
      Marshal.FreeCoTaskMem(cfPtr);
    }

    #endregion // SetCharFormat

  }
}
