/*
 * Handles a command and answers whether it can run or is visible.
 */
namespace TorriMex.Studio.Forms
{
	public interface ICommandHandler
	{
		void HandleCommand(CommandType command);
		bool CanExec(CommandType command, IUIContext context);

		bool IsCommandVisible(CommandType command);
	}
}
