using System.Diagnostics;
using System.Text;

namespace TorriMex.Common.Logging
{
	/// <summary>
	///  Specifies an interface for types which help in formatting stack frame information in a useful manner
	/// </summary>
	internal interface IStackFrameFormatter
	{
		/// <summary>
		///  Appends a piece of useful information for a stack frame to a StringBuilder
		/// </summary>
		void FormatFrame(StackFrame frame, StringBuilder formattedMessage);
	}
}
