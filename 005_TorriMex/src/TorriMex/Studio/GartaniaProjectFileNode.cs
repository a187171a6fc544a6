/*
 * File node for this project type that creates its automation object once and can hand it out as
 * the EnvDTE.ProjectItem service through a service creator callback.
 */
using System;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio
{
    public class GartaniaProjectFileNode : FileNode
    {
        OAGartaniaProjectFileItem automationObject;
        internal GartaniaProjectFileNode(ProjectNode root, ProjectElement e)
            : base(root, e)
        {
        }

        public override object GetAutomationObject()
        {
            // The parent's automation object is cast with "as", so a non-OAProject yields a null
            // project argument.
            if (this.automationObject == null)
                this.automationObject = new OAGartaniaProjectFileItem(this.ProjectMgr.GetAutomationObject() as OAProject, this);
            return automationObject;
        }

        internal Microsoft.VisualStudio.Project.OleServiceProvider.ServiceCreatorCallback ServiceCreator {
            get {
                // Each read returns a new delegate bound to this node.
                return new Microsoft.VisualStudio.Project.OleServiceProvider.ServiceCreatorCallback(this.CreateServices);
            }
        }

        private object CreateServices(Type serviceType) {
            var service = (object)null;
            if (typeof(EnvDTE.ProjectItem) == serviceType)
                service = GetAutomationObject();

            // Null for every service type other than EnvDTE.ProjectItem.
            return service;
        }
    }
}
