/*
 * Event arguments holding the old and new width and height in pixels, each freely settable and
 * unchecked.
 */
using System;

namespace TorriMex.Studio.FormDesignerControls
{
	public class DesignerFormSizeChangedEventArgs : EventArgs
	{
		public int OldHeightPixels { get; set; }
		public int OldWidthPixels { get; set; }
		public int NewWidthPixels { get; set; }
		public int NewHeightPixels { get; set; }
	}
}
