using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TorriMex.Common.VisualStudio.CommandHandling;
using TorriMex.Studio.Helpers;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Process = System.Diagnostics.Process;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;
using OLECMD = Microsoft.VisualStudio.OLE.Interop.OLECMD;

namespace Studio.VSIntegration.Dialogs.SecondaryPropertyGrid
{
  public class PropertiesDialog : Form, IPreProcessMessage, IOleCommandTarget
  {
    public static PropertiesDialog CurrentPropertiesDialog = null;
    public static object DialogCreatedObject = new object();
    private PropertyGridHelper propertyGridHelper = new PropertyGridHelper();

    public PropertiesDialog(ITypeDescriptorContext context, SecondaryPropertiesContainer secondaryPropListContainer)
    {
      InitializeComponent();

      if (context.Container is System.ComponentModel.Design.IDesignerHost)
      {
        propertyGrid.Site = ((System.ComponentModel.Design.IDesignerHost)context.Container).RootComponent.Site;
        propertyGridHelper.DesignerHost = (System.ComponentModel.Design.IDesignerHost)context.Container;
      }

      propertyGridHelper.SetPropertyGrid(propertyGrid);
      propertyGrid.SelectedObject = secondaryPropListContainer.Properties;
      Load += new System.EventHandler(this.PropertiesDialog_Load);
      Text = secondaryPropListContainer.Title;
    }

    private void PropertiesDialog_Load(object sender, System.EventArgs e)
    {
      Load -= new System.EventHandler(this.PropertiesDialog_Load);
      CurrentPropertiesDialog = this;
      MainWindowHelper.IsPropertiesDialogOpended = true;

      propertyGrid.Focus();
      lock (DialogCreatedObject)
      {
        Monitor.Pulse(DialogCreatedObject);
      }
    }

    protected override void OnClosed(System.EventArgs e)
    {
      base.OnClosed(e);
      CurrentPropertiesDialog = null;
      MainWindowHelper.IsPropertiesDialogOpended = false;
    }

    #region IPreProcessMessage Members

    public TorriMex.Common.VisualStudio.CommandHandling.PreProcessMessageDelegate ExternalPreProcessMessage
    {
      get;
      set;
    }

    public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
    {
      if (ExternalPreProcessMessage != null && ExternalPreProcessMessage(ref msg))
        return true;

      return base.PreProcessMessage(ref msg);
    }

    #endregion

    #region Overrides
    protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
    {
      if (ExternalPreProcessMessage != null && ExternalPreProcessMessage(ref m))
      {
        return true;
      }

      if (m.Msg == 0x100 && (int)m.WParam == (int)Keys.Escape) // WM_KEYDOWN with ESC key
      {
        Close();
      }

      return base.ProcessKeyPreview(ref m);
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing(e);
      if (!PackagePropertyGridHelper.EnsurePendingChangesCommitted(propertyGrid))
      {
        e.Cancel = true;
      }
      else
      {
        e.Cancel = MainWindowHelper.IsMessageBoxOpended;
      }
    }
    #endregion

    #region IOleCommandTarget Members

    public int Exec(ref System.Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, System.IntPtr pvaIn, System.IntPtr pvaOut)
    {
      return VSConstants.S_OK; // no execution is called
    }

    public int QueryStatus(ref System.Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, System.IntPtr pCmdText)
    {
      prgCmds[0].cmdf = 0; // no actions on query status
      return VSConstants.S_OK;
    }

    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.propertyGrid = new System.Windows.Forms.PropertyGrid();
      this.SuspendLayout();
      // 
      // propertyGrid
      // 
      this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGrid.Location = new System.Drawing.Point(0, 0);
      this.propertyGrid.Name = "propertyGrid";
      this.propertyGrid.Size = new System.Drawing.Size(284, 662);
      this.propertyGrid.TabIndex = 0;
      // 
      // PropertiesDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 662);
      this.Controls.Add(this.propertyGrid);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PropertiesDialog";
      this.ShowInTaskbar = false;
      this.Text = "Properties:";
      this.ResumeLayout(false);

    }

    #endregion
    internal System.Windows.Forms.PropertyGrid propertyGrid;
    private IContainer components;
  }
}
