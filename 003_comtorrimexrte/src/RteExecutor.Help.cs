using com.torrimex.unipaas;
using com.torrimex.util;

namespace com.torrimex.rte
{
	internal partial class RteExecutor
	{
		#region Help

		/// <summary>
		/// Shows a help file: filePath is a logical name or a path, helpCmd a HelpCommand value and
		/// helpKey the topic.
		/// </summary>
		internal void ShowHelp(string filePath, int helpCmd, string helpKey)
		{
			ShowWindowsHelp(filePath, (HelpCommand)helpCmd, helpKey);
		}

		/// <summary>
		/// Shows the topic with the given context number of the application's help file.
		/// </summary>
		internal void ShowHelpByHelpIndex(int helpIndex)
		{
			ShowWindowsHelp(RTEmanager.CoreExecutor.GetHelpFile(), (HelpCommand)Manager.HelpContext, helpIndex.ToString());
		}

		#endregion
	}
}
