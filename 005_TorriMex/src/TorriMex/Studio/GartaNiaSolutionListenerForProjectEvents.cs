/*
 * Reacts to projects being opened in the solution by running the File.SaveAll command through the
 * DTE automation object, then passing the event on to the base listener. The service provider
 * given at construction is stored so that the DTE can be looked up when the event arrives.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using EnvDTE;
using System.IO;
using TorriMex.Studio;
using TorriMex.Common.VisualStudio;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio
{
	internal class GartaNiaSolutionListenerForProjectEvents : SolutionListener
	{

		#region fields
		/// <summary>
		/// Represents the backend.
		/// </summary>
		private IServiceProvider serviceProvider;
		#endregion

		public GartaNiaSolutionListenerForProjectEvents(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{

			/* javadoc:
			 * <param name="serviceProvider">Service provider.</param>
			 * <summary>
			 * Initializes a new instance of the GartaNiaSolutionListenerForProjectEvents class.
			 * </summary>
			 */

			this.serviceProvider = serviceProvider;

		}

		public override int OnAfterOpenProject(IVsHierarchy hierarchy, int added)
		{
            ((DTE)serviceProvider.GetService(typeof(DTE))).ExecuteCommand("File.SaveAll");
			// The save runs first, and the base handler's result is what gets returned.
			return base.OnAfterOpenProject(hierarchy, added);

		}


	}
}
