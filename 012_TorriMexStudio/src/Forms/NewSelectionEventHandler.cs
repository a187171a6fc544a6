/*
 * Event signature for NewSelection, passing the sender and NewSelectionEventArgs.
 */
using System.ComponentModel.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;

namespace TorriMex.Studio.Forms
{
	public delegate void NewSelectionEventHandler(object sender, NewSelectionEventArgs eventArgs);
}
