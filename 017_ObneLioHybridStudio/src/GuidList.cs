/*
 * Holds package command-set GUIDs twice: as constant strings, usable where constants are required,
 * and as parsed Guid values.
 */
using System;

namespace ObneLio.HybridStudio
{
	/// <summary>
	/// Contains all package guids as static readonly's.
	/// </summary>

	static class GuidList
	{
		public const string guidHybridStudioCmdSetString = "ec7388f6-e36b-48d5-8c5e-cb6056c7a11d";
		public const string guidMagicToolbarsString = "EA882683-F7D3-4CB8-972F-F6643BF67F5E";

		/// <summary>
		/// Each Guid is parsed once from its string when the class is first used.
		/// </summary>
		public static readonly Guid guidHybridStudioCmdSet = new Guid(guidHybridStudioCmdSetString);
		public static readonly Guid guidMagicToolbars = new Guid(guidMagicToolbarsString);
	}
}
