// Stand-in for the Visual Studio project framework: the VSLangProj.VSProject object of a project.
using System;
using System.Runtime.InteropServices;
using EnvDTE;
using VSLangProj;

namespace Microsoft.VisualStudio.Project.Automation
{
    /// <summary>
    /// VSLangProj.VSProject over a ProjectNode. Members the project's callers don't reach throw
    /// NotImplementedException.
    /// </summary>
    [ComVisible(true)]
    public class OAVSProject : VSProject
    {
        private readonly ProjectNode project;

        public OAVSProject(ProjectNode project)
        {
            this.project = project;
        }

        public EnvDTE.Project Project
        {
            get { return (EnvDTE.Project)project.GetAutomationObject(); }
        }

        public DTE DTE
        {
            get { return (DTE)project.Site.GetService(typeof(DTE)); }
        }

        public References References { get { throw new NotImplementedException(); } }
        public BuildManager BuildManager { get { throw new NotImplementedException(); } }
        public string TemplatePath { get { throw new NotImplementedException(); } }
        public ProjectItem WebReferencesFolder { get { throw new NotImplementedException(); } }
        public Imports Imports { get { throw new NotImplementedException(); } }
        public VSProjectEvents Events { get { throw new NotImplementedException(); } }
        public bool WorkOffline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public ProjectItem CreateWebReferencesFolder() { throw new NotImplementedException(); }
        public ProjectItem AddWebReference(string bstrUrl) { throw new NotImplementedException(); }
        public void Refresh() { throw new NotImplementedException(); }
        public void CopyProject(string bstrDestFolder, string bstrDestUNCPath, prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) { throw new NotImplementedException(); }
        public void Exec(prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotImplementedException(); }
        public void GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile = "0") { throw new NotImplementedException(); }
        public string GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotImplementedException(); }
    }
}
