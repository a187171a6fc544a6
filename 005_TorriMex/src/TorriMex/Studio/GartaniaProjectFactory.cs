/*
 * Opens Visual Studio projects of this type; a ".edp" file is turned into a sibling ".xpaproj"
 * project first, and that file is opened instead. The parameterless CreateProject builds and sites
 * a GartaniaProjectNode and keeps it in the projectNode field. CreateStudioProjectFromEDP relies
 * on that field already holding a node when it saves, copies and closes the project. The generated
 * project is built in a temp folder, copied next to the ".edp" file, and the temp folder is then
 * deleted.
 */
using Thread = System.Threading.Thread;
using System;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using IServiceProvider = System.IServiceProvider;
using System.Threading;
using System.IO;

namespace TorriMex.Studio
{
    [ComVisible(true)]
    public class OAGartaniaProject : OAProject
    {
        public OAGartaniaProject(ProjectNode project)
            : base(project)
        {
        }
    }

    [ComVisible(true), Guid(Guids.guidProjectFileItemString)]
    public class OAGartaniaProjectFileItem : OAFileItem
    {
        public OAGartaniaProjectFileItem(OAProject project, FileNode node)
            : base(project, node)
        {
        }
    }

    [Guid(Guids.guidProjectFactoryString)]
    public class GartaniaProjectFactory : ProjectFactory
    {
        StudioPackageBase package;
        /// <summary>
        /// Holds the most recently created node, which CreateStudioProjectFromEDP saves and closes.
        /// </summary>
        private GartaniaProjectNode projectNode;
        public GartaniaProjectFactory(StudioPackageBase package)
            : base(package) {
            this.package = package;
           
        }
        protected override ProjectNode CreateProject() {
            projectNode = new GartaniaProjectNode(package);
            // The package is asked for its OLE service provider through System.IServiceProvider,
            // and the node is sited with it.
            projectNode.SetSite((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)((IServiceProvider)package).GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)));
            return projectNode;
        }

        protected override void CreateProject(string fileName, string location, string name, uint flags, ref Guid projectGuid, out IntPtr project, out int canceled)
        {
            // Strips the last extension, e.g. "C:\a\App.edp" gives "C:\a\App"; a name without a
            // dot makes LastIndexOf return -1 and Substring throw.
            string ExtensionLess  = fileName.Substring(0, fileName.LastIndexOf('.'));
            if(System.IO.Path.GetExtension(fileName).Equals(".edp") )
            {
                   // An existing ".xpaproj" is reused rather than regenerated.
                   if  ( ! (System.IO.File.Exists(ExtensionLess + ".xpaproj"))) {
                         CreateStudioProjectFromEDP(fileName, flags, ref projectGuid, out project);
                    }
                  
                   // The extension check is case-sensitive, so ".EDP" skips this branch and the
                   // original file is opened as is.
                   fileName = ExtensionLess + ".xpaproj";
            }
            base.CreateProject(fileName ,location , name, flags ,ref projectGuid ,out project ,out canceled);
          
        }

        private void CreateStudioProjectFromEDP(string fileName, uint flags, ref Guid projectGuid, out IntPtr project)
        {

            // For "C:\a\App.edp" this gives "App.xpaproj" and a temp folder "<temp>\App".
            string ProjectName = System.IO.Path.GetFileNameWithoutExtension(fileName) + ".xpaproj";
            string folderAlreadyExist = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(fileName);

            string templateStudio = (((_DTE)this.package.DTE).Solution as Solution2).GetProjectTemplate("MgxpaProject.zip", "Gartania Project");

            // The project file is taken from one level above the path returned for the template.
            templateStudio = Path.Combine(templateStudio, @"..\Application.xpaproj");
            string guid = ProjectTypeGuids(templateStudio);


            // The HRESULT is only checked after the destination paths below are computed.
            int hr = ((IVsCreateAggregateProject)this.Site.GetService(typeof(SVsCreateAggregateProject))).CreateAggregateProject(guid, templateStudio, folderAlreadyExist, ProjectName, (uint)1, ref projectGuid, out project);
            string studioFileName = System.IO.Path.Combine(folderAlreadyExist , ProjectName);
            // The destination is the ".edp" file's own directory, found by the last backslash.
            string destFile = System.IO.Path.Combine(fileName.Substring(0, fileName.LastIndexOf('\\')), ProjectName);


            ErrorHandler.ThrowOnFailure(hr);
            projectNode.Save(System.IO.Path.Combine(folderAlreadyExist, ProjectName), 0, 0);

            // Copied once saved, before the temp folder is deleted; File.Copy throws if the
            // destination already exists.
            System.IO.File.Copy(studioFileName, destFile);
            projectNode.Close();
            try
            {
                // Waits briefly before deleting the temp folder; any failure is shown in a message
                // box instead of being thrown.
                Thread.Sleep(80);
                if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(fileName)))
                {
                    System.IO.Directory.Delete(System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(fileName), true);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
           
        }

     
    }
}
