/*
 * Both project-open phases return IntPtr.Zero; only phase one does any work, calling
 * InitComponentMap on the ProjectManager instance, while the cleanup and close overrides are
 * empty.
 */
using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;

namespace ObneLio.HybridStudio.Bridge
{
	class HybridStudioDllImports : StudioDllImports
	{
		public override IntPtr OpenProjectPhase1(string EdpFileName)
		{
			ProjectManager.Instance.InitComponentMap();
			return IntPtr.Zero;
		}

		public override IntPtr OpenProjectPhase2(string EdpFileName, IntPtr messageInfo)
		{
			return IntPtr.Zero;
		}

		public override void StudioDllClean() { }

		public override void CloseProject() { }
	}
}
