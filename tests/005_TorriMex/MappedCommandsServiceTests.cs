using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Studio.VSIntegration.CommandHandling;
using TorriMex.Studio.Forms;
using Xunit;

namespace Enterprise.Tests.VSIntegration
{
    /// <summary>
    /// 005's map from the shell's OLE commands to the Studio commands of the active presenter.
    /// </summary>
    public class MappedCommandsServiceTests
    {
        private static readonly Guid group = Guid.NewGuid();
        private const uint cutId = 16;

        private class Handler : ICommandHandler
        {
            public bool Allowed;
            public readonly List<StudioCommand> Handled = new List<StudioCommand>();

            public void HandleCommand(CommandType command) { Handled.Add(command.ID); }
            public bool CanExec(CommandType command, IUIContext context) { return Allowed; }
            public bool IsCommandVisible(CommandType command) { return true; }
        }

        [Fact]
        public void ExecRunsTheMappedStudioCommandOnlyWhileTheTargetAllowsIt()
        {
            var handler = new Handler { Allowed = true };
            var service = new MappedCommandsService { MappedCommandsTarget = handler };
            int raised = 0;
            service.CommandHandled += (s, e) => raised++;
            service.SetCommandMapping(group, cutId, StudioCommand.Cut);
            Guid commandGroup = group;

            service.Exec(ref commandGroup, cutId, 0, IntPtr.Zero, IntPtr.Zero);
            handler.Allowed = false;
            service.Exec(ref commandGroup, cutId, 0, IntPtr.Zero, IntPtr.Zero);
            service.RemoveCommandMapping(group, cutId);
            handler.Allowed = true;
            service.Exec(ref commandGroup, cutId, 0, IntPtr.Zero, IntPtr.Zero);

            Assert.Equal(new List<StudioCommand> { StudioCommand.Cut }, handler.Handled);
            // the refused run is reported too; the removed mapping is not
            Assert.Equal(2, raised);
        }

        [Fact]
        public void QueryStatusEnablesMappedCommandsAndDisablesUnknownGroups()
        {
            var handler = new Handler { Allowed = true };
            var service = new MappedCommandsService { MappedCommandsTarget = handler };
            service.SetCommandMapping(group, cutId, StudioCommand.Cut);
            var cmds = new[] { new OLECMD { cmdID = cutId }, new OLECMD { cmdID = cutId + 1, cmdf = 7 } };
            Guid commandGroup = group;
            Guid other = Guid.NewGuid();

            Assert.Equal(VSConstants.S_OK, service.QueryStatus(ref commandGroup, 2, cmds, IntPtr.Zero));
            Assert.Equal((uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED), cmds[0].cmdf);
            Assert.Equal(7u, cmds[1].cmdf);
            Assert.Equal((int)Constants.OLECMDERR_E_DISABLED, service.QueryStatus(ref other, 2, cmds, IntPtr.Zero));
        }
    }
}
