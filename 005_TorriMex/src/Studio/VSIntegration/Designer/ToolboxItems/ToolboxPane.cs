/*
 * Visual Studio tool window whose content is a ToolboxHost; the constructor sets the host's list
 * font and the window caption, and a method shows or hides the item list.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Controls;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Environment;
using TorriMex.Common.Utils;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
	/// <summary>
	/// Represents a tool window in the Visual Studio environment.
	/// </summary>
	public class ToolboxPane : ToolWindowPane
	{
		#region Members

		protected ToolboxHost ToolboxHost;

		/// <summary>
		/// The same font settings as the host's row font, assigned as the list box's Font.
		/// </summary>
		static Font defaultFont = new Font(CommonEnvironment.GetDefaultFontName(true), 12.0f, FontStyle.Regular, GraphicsUnit.World);

		public override System.Windows.Forms.IWin32Window Window
		{
			get { return ToolboxHost; }
		}

		#endregion Members

		#region Constructor

		public ToolboxPane(string caption)
		{
			ToolboxHost = new ToolboxHost();
			ToolboxHost.ItemsListBox.Font = defaultFont;
			Caption = caption;
		}
		#endregion Constructor

        #region SetListboxVisibility

        /// <summary>
        /// Only the list box is hidden; the host control stays in the pane.
        /// </summary>
        public void SetListboxVisibility(bool visible)
        {
            ToolboxHost.ItemsListBox.Visible = visible;
        }
        #endregion SetListboxVisibility

	}
}
