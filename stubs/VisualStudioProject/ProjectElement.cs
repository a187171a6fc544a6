// Stand-in for the Visual Studio project framework: a node's item in the MSBuild project file.
using Microsoft.Build.Evaluation;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// An MSBuild item of the project, or a virtual one (no item) for nodes the file doesn't hold.
    /// </summary>
    public class ProjectElement
    {
        private readonly ProjectNode project;
        private string virtualInclude;

        /// <summary>
        /// Adds an item of the given type to the project file; an empty path makes a virtual
        /// element.
        /// </summary>
        public ProjectElement(ProjectNode project, string itemPath, string itemType)
        {
            this.project = project;
            if (string.IsNullOrEmpty(itemPath) || project.BuildProject == null)
            {
                virtualInclude = itemPath ?? string.Empty;
            }
            else
            {
                Item = project.BuildProject.AddItem(itemType, ProjectCollection.Escape(itemPath))[0];
            }
        }

        internal ProjectElement(ProjectNode project, ProjectItem item)
        {
            this.project = project;
            Item = item;
        }

        internal static ProjectElement Virtual(ProjectNode project, string include)
        {
            ProjectElement element = new ProjectElement(project, (ProjectItem)null);
            element.virtualInclude = include;
            return element;
        }

        public ProjectItem Item { get; private set; }

        public string Include
        {
            get { return Item != null ? Item.EvaluatedInclude : virtualInclude; }
        }

        internal void RemoveFromProjectFile()
        {
            if (Item != null)
            {
                project.BuildProject.RemoveItem(Item);
                Item = null;
            }
        }
    }
}
