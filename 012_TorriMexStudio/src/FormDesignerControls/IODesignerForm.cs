using System.Reflection;
using System.Windows.Forms;
using log4net;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

namespace TorriMex.Studio.FormDesignerControls
{
	/// <summary>
	/// this class represents the designer specific class of magic form
	/// </summary>
	public class IODesignerForm : DesignerForm
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Null when the peer's container is not FormData.
		/// </summary>
		public FormData FormData { get { return DesignerComponentPeer.PropertyListContainer as FormData; } }

		/// <summary>
		/// constructor
		/// </summary>
		public IODesignerForm()
		{
			// Double buffering reduces flicker while the form is repainted in the designer.
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// creates the needed type of designer control peer 
		/// </summary>
		/// <returns>designer control peer</returns>
		public override DesignerControlPeer CreateDesingerControlPeer()
		{
			// Called from the DesignerForm constructor, before this class's constructor body has
			// run.
			return new DesignerIOFormPeer(this);
		}

		internal int GetMinimumWidth()
		{
			// Assumes the form sits exactly three parents below a DesignerEnhancedSplitContainer.
			// Any other nesting makes the cast throw.
			return ((DesignerEnhancedSplitContainer)Parent.Parent.Parent).GetMinimumWidth();
		}

		internal int GetMinimumHeight()
		{
			return ((DesignerEnhancedSplitContainer)Parent.Parent.Parent).GetMinimumHeight(this);
		}
	}// end of class IODesignerForm : DesignerForm
}// end of namespace TorriMex.Studio.FormDesignerControls
