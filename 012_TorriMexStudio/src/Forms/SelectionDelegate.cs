/*
 * Receives a new selection plus a flag forcing a refresh.
 */
using System.Collections;

namespace TorriMex.Studio.Forms
{
	public delegate void SelectionDelegate(IList newSelection,  bool forceRefresh);
}
