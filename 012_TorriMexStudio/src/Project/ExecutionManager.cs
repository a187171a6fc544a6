/*
 * Starts and stops the native program chosen by ProgramToRun through the StudioDllWrapper
 * singleton and records whether it is running. Disposing stops it.
 */
using TorriMex.Studio.Bridge;
using System;

namespace TorriMex.Studio.Project
{
	public class ExecutionManager : IDisposable
	{
		public int ProgramToRun { get; set; }
		public bool IsProgramRunning {get; private set;}
		public ProjectManager projectManager;

		public ExecutionManager(ProjectManager projectManager)
		{
			this.projectManager = projectManager;
		}

		public void RunProgram()
		{
			StudioDllWrapper.Instance.RunProgram(ProgramToRun);
			// The flag is set only after the wrapper call returns, so an exception thrown there
			// leaves it unchanged.
			IsProgramRunning = true;
		}

		public void StopProgram()
		{
			StudioDllWrapper.Instance.StopProgram();
			IsProgramRunning = false;
		}
		
		public void Dispose()
		{			
			StopProgram();				
		}
	}
}
