/*
 * Lets the user pick a .NET assembly for a component header through the project's add-reference
 * flow. SelectComponent stores the header and passes itself as the IVsComponentUser to
 * AddProjectReference. It then reports whether AddComponent had set the selected flag by the time
 * that call returned. AddComponent checks each picked file, stops at the first invalid one, and
 * copies the file path and assembly name into the header.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using static TorriMex.Studio.Project.ProjectManager;
using TorriMex.Studio.Repositories.CRR;

namespace TorriMex.Studio.NodeTypes.Repository {
	
	internal class DotNetComponentSelector : IComponentSelector, IVsComponentUser {

		GartaniaProjectNode projectNode;
		ComponentHeader editedHeader;
		bool isComponentSelected;

		public DotNetComponentSelector(GartaniaProjectNode projectNode) {
			this.projectNode = projectNode;
		}

		public bool SelectComponent(ComponentHeader componentHeader) {
			// The flag is reset on each call, so a null project node or a picker that never calls
			// AddComponent yields false.
			isComponentSelected = false;
			if (projectNode != null) {
				editedHeader = componentHeader;
				projectNode.AddProjectReference(this);
			}
			return isComponentSelected;
		}

		public int AddComponent(VSADDCOMPOPERATION dwAddCompOperation,
		                      uint cComponents, IntPtr[] rgpcsdComponents, IntPtr hwndPickerDlg,
		                      VSADDCOMPRESULT[] pResult) {

			// Null arrays fail with E_FAIL. Otherwise the outcome is reported through pResult[0],
			// and S_OK is returned even when the outcome is a failure.
			if (rgpcsdComponents == null || pResult == null) {
				return VSConstants.E_FAIL;
			}
			
			pResult[0] = VSADDCOMPRESULT.ADDCOMPRESULT_Success;
			for (int i = 0; i < cComponents; i++) {
				VSCOMPONENTSELECTORDATA selectorData = new VSCOMPONENTSELECTORDATA();
				selectorData = (VSCOMPONENTSELECTORDATA)Marshal.PtrToStructure(rgpcsdComponents[i], typeof(VSCOMPONENTSELECTORDATA));

				if (!TorriMex.Studio.Project.ProjectManager.SeldaNex.IsValidAssembly(selectorData.bstrFile)) {
					MessageBox.Show(TorriMex.Studio.Properties.Resources.InvalidAssemblyError_s);
					pResult[0] = VSADDCOMPRESULT.ADDCOMPRESULT_Failure;
					return VSConstants.S_OK;
				}
				// When several components are picked, each one overwrites the header, so the last
				// valid file wins.
				editedHeader.FilePath = selectorData.bstrFile;
				AssemblyName assemblyName = AssemblyName.GetAssemblyName(editedHeader.FilePath);
				editedHeader.Name = assemblyName.Name;
				editedHeader.Description = assemblyName.Name;
				isComponentSelected = true;
				
			}
            return VSConstants.S_OK;
		}
	}
}
