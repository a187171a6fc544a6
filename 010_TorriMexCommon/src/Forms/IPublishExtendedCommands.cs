using System.Windows.Input;

namespace TorriMex.Common.Forms {
	/// <summary>
	///   Defines an interface for providers of extended commands
	/// </summary>
	public interface IPublishExtendedCommands {
		/// <summary>
		///   Gets an array of extended commands.
		/// </summary>
		ICommand[] ExtendedCommands { get; }
	}
}
