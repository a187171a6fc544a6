/*
 * Event data for the end of an edit, recording whether it was canceled.
 */
using System;

namespace Torrimex.iBolt.Common.Interfaces
{
	public class EndContentEditingArgs : EventArgs
	{
		public bool Canceled { get; private set; }

		public EndContentEditingArgs(bool canceled)
		{
			Canceled = canceled;
		}
	}
}
