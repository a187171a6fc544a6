using Microsoft.VisualStudio;
using TorriMex.Common.Utils;
using TorriMex.Common.VisualStudio.CommandHandling;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using TorriMex.Studio.Utils;
using log4net;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using EnvDTE80;

namespace Studio.VSIntegration.CommandHandling
{
	public class OleCommandHandledEventArgs : EventArgs
	{
		private Guid pguidCmdGroup;
		private uint nCmdID;
		private bool executed;

		public OleCommandHandledEventArgs(Guid pguidCmdGroup, uint nCmdID, bool executed)
		{
			this.pguidCmdGroup = pguidCmdGroup;
			this.nCmdID = nCmdID;
			this.executed = executed;
		}
	}

	public class MappedCommandsService : IOleCommandTarget
	{
		/// <summary>
		/// Standard OLE "command disabled" HRESULT, returned to the shell for groups with no
		/// mappings.
		/// </summary>
		private const int OLECMDERR_E_DISABLED = unchecked((int)0x80040101);

		private struct CommandInfo
		{
			public ICommand Command;
			public object CommandParameter;
			/// <summary>
			/// When <code>true</code>, events are not raised on successful execution of the mapped command.
			/// </summary>
			public bool SuppressHandledEvent;
		}

		public event EventHandler<OleCommandHandledEventArgs> CommandHandled;

		/// <summary>
		/// Two-level map: command group GUID, then command ID, to the CLR command; an ID only has
		/// meaning within its group.
		/// </summary>
		private Dictionary<Guid, Dictionary<uint, CommandInfo>> mappedCommands = new Dictionary<Guid, Dictionary<uint, CommandInfo>>();

		public TorriMex.Studio.Forms.ICommandHandler MappedCommandsTarget { get; set; }

		#region IOleCommandTarget Members

		public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			// Nothing to do?
			if (this.MappedCommandsTarget == null)
				return VSConstants.S_OK;

			// No command mappings for this command group? Get out...
			Dictionary<uint, CommandInfo> commandMappingGroup;
			if (!mappedCommands.TryGetValue(pguidCmdGroup, out commandMappingGroup))
				return VSConstants.S_OK;

			// Unmapped IDs in a known group still return S_OK, so the shell treats them as
			// handled.
			if (commandMappingGroup.ContainsKey(nCmdID))
			{
				// Handle only if CLR Command also supports it
				ICommand command = commandMappingGroup[nCmdID].Command;

				if (command.CanExecute(commandMappingGroup[nCmdID].CommandParameter))
				{
					command.Execute(commandMappingGroup[nCmdID].CommandParameter);

					if (!commandMappingGroup[nCmdID].SuppressHandledEvent)
						RaiseOleCommandHandledEvent(ref pguidCmdGroup, nCmdID, true);
				}
				else
				{
					// A refused command raises the event with executed false, whatever
					// SuppressHandledEvent says.
					RaiseOleCommandHandledEvent(ref pguidCmdGroup, nCmdID, false);
				}
			}

			return VSConstants.S_OK;
		}

		public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Nothing to do?
			if (this.MappedCommandsTarget == null)
				return VSConstants.S_OK;

			// No command mappings for this command group? Get out...
			Dictionary<uint, CommandInfo> commandMappingGroup;
			if (!mappedCommands.TryGetValue(pguidCmdGroup, out commandMappingGroup))
				return OLECMDERR_E_DISABLED;

			for (int i = 0; i < cCmds; i++)
			{
				// Which command of this command group are we looking at?
				var cmd = prgCmds[i];

				// If this is one of our command mappings and the CLR Command allows the command, enable it
				if (commandMappingGroup.ContainsKey(cmd.cmdID) && commandMappingGroup[cmd.cmdID].Command.CanExecute(commandMappingGroup[cmd.cmdID].CommandParameter))
				{
					// Commands that are not mapped or cannot execute keep the flags the caller
					// passed in.
					prgCmds[i].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (uint)OLECMDF.OLECMDF_ENABLED;
				}
			}

			return VSConstants.S_OK;
		}

		#endregion

		#region API

		/// <summary>
		/// Sets up a mapping between a StudioCommand exposed by a CLR ICommandHandler interface and VS OLE command GUID and ID.
		/// </summary>
		/// <param name="commandGroupGuid"></param>
		/// <param name="fromCommandId"></param>
		/// <param name="toCommand"></param>
		public void SetCommandMapping(Guid commandGroupGuid, uint fromCommandId, StudioCommand toCommand, bool suppressHandledEvent = false)
		{
			// The wrapper reads MappedCommandsTarget on each call, so it must be set before any
			// command is queried or run.
			SetCommandMapping(commandGroupGuid, fromCommandId, new StudioCommandWrapper(this, toCommand), null, suppressHandledEvent);
		}

		/// <summary>
		/// Sets up a mapping between a command exposed by a CLR service and VS OLE command GUID and ID.
		/// </summary>
		/// <param name="commandGroupGuid"></param>
		/// <param name="fromCommandId"></param>
		/// <param name="toCommand"></param>
		/// <param name="suppressHandledEvent"></param>
		public void SetCommandMapping(Guid commandGroupGuid, uint fromCommandId, ICommand toCommand, object commandParameter = null, bool suppressHandledEvent = false)
		{
			Dictionary<uint, CommandInfo> commandMappingGroup;
			// Check if this is the first time we're setting up a command mapping for this command group...
			if (!mappedCommands.TryGetValue(commandGroupGuid, out commandMappingGroup))
			{
				// ...if so, set up the dictionary
				commandMappingGroup = new Dictionary<uint, CommandInfo>();
				mappedCommands.Add(commandGroupGuid, commandMappingGroup);
			}

			// In any case, we (re)set the mapping, so update it
			CommandInfo commandInfo = new CommandInfo()
			{
                Command = toCommand,
				SuppressHandledEvent = suppressHandledEvent,
				CommandParameter = commandParameter
			};
			// Indexer assignment replaces an existing mapping for the same ID instead of throwing
			// as Add would.
			commandMappingGroup[fromCommandId] = commandInfo;
		}

		/// <summary>
		/// Removes a command mapping
		/// </summary>
		/// <param name="commandGroupGuid"></param>
		/// <param name="fromCommandId"></param>
		public void RemoveCommandMapping(Guid commandGroupGuid, uint fromCommandId)
		{
			Dictionary<uint, CommandInfo> commandMappingGroup;
			if (mappedCommands.TryGetValue(commandGroupGuid, out commandMappingGroup))
			{
				// Removing leaves an empty group dictionary in place, so QueryStatus still finds
				// the group and stops returning the disabled code.
				if(commandMappingGroup.ContainsKey(fromCommandId))
					commandMappingGroup.Remove(fromCommandId);
			}
		}

		private void RaiseOleCommandHandledEvent(ref Guid pguidCmdGroup, uint nCmdID, bool executed)
		{
			// Copies nothing; checks then invokes the handler, so subscribers must not detach from
			// another thread between the two steps.
			if (this.CommandHandled != null)
			{
				this.CommandHandled(this, new OleCommandHandledEventArgs(pguidCmdGroup, nCmdID, executed));
			}
		}

		#endregion API

		#region Adapter class

		private class StudioCommandWrapper : ICommand
		{
			private CommandType studioCommand;
			private MappedCommandsService owner;

			public event EventHandler CanExecuteChanged;

			public StudioCommandWrapper(MappedCommandsService owner, StudioCommand studioCommand)
			{
				this.owner = owner;
				// The command parameter is ignored; the StudioCommand is wrapped once, with a null
				// argument.
				this.studioCommand = new CommandType(studioCommand, null);
			}

			public bool CanExecute(object parameter)
			{
				return this.owner.MappedCommandsTarget.CanExec(studioCommand, null);
			}

			public void Execute(object parameter)
			{
				this.owner.MappedCommandsTarget.HandleCommand(studioCommand);
			}
		}

		#endregion
	}
}
