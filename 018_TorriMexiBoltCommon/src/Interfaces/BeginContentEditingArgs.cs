/*
 * Carries editing information for a cancelable begin-editing event; handlers set Cancel to stop
 * the edit.
 */
using System.ComponentModel;

namespace Torrimex.iBolt.Common.Interfaces
{
	public class BeginContentEditingArgs : CancelEventArgs
	{
		public object EditingInformation { get; private set; }

		public BeginContentEditingArgs(object editInformation)
		{
			EditingInformation = editInformation;
		}
	}
}
