using System;

namespace TorriMex.Common.Forms
{
	/// <summary>
	///   Specifies the position of a character field relative to the edit element
	/// </summary>
	public enum DockSide
	{
		/// <summary>
		///   left - Char position 1 means one character to the left of the edit element
		/// </summary>
		Left = 0,

		/// <summary>
		///   right - Char position 1 means one character to the right of the edit element
		/// </summary>
		Right = 1,
	}
}
