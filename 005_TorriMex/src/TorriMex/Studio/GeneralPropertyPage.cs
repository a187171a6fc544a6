using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorriMex.Studio
{
    /// <summary>
    /// The project's general page: the assembly name and root namespace that the project file
    /// holds, read and written through the project node. Exposed to COM under its Guid so the
    /// shell can create the page by class id.
    /// </summary>
    [ComVisible(true)]
    [Guid(Guids.guidGeneralPropertyPageString)]
    public class GeneralPropertyPage : FreeFormPropertyPage
    {
        #region private members

        private const string AssemblyNameProperty = "AssemblyName";
        private const string RootNamespaceProperty = "RootNamespace";

        private readonly TextBox assemblyName = new TextBox();
        private readonly TextBox rootNamespace = new TextBox();

        #endregion

        public GeneralPropertyPage()
        {
            this.Title = "General";
            this.Name = "General Properties";

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.Controls.Add(new Label { Text = "Assembly name:", AutoSize = true }, 0, 0);
            layout.Controls.Add(assemblyName, 1, 0);
            layout.Controls.Add(new Label { Text = "Root namespace:", AutoSize = true }, 0, 1);
            layout.Controls.Add(rootNamespace, 1, 1);
            assemblyName.Dock = rootNamespace.Dock = DockStyle.Fill;
            this.Controls.Add(layout);

            // Editing either box marks the page dirty, so the frame enables Apply.
            assemblyName.TextChanged += OnPropertyChanged;
            rootNamespace.TextChanged += OnPropertyChanged;
        }

        protected override void FillProperties()
        {
            assemblyName.Text = GetProperty(AssemblyNameProperty);
            rootNamespace.Text = GetProperty(RootNamespaceProperty);
            // Filling the boxes is no user change.
            IsDirty = false;
        }

        protected override bool CheckInput()
        {
            return !String.IsNullOrEmpty(assemblyName.Text.Trim());
        }

        protected override void ApplyChanges()
        {
            ProjectMgr.SetProjectProperty(AssemblyNameProperty, assemblyName.Text.Trim());
            ProjectMgr.SetProjectProperty(RootNamespaceProperty, rootNamespace.Text.Trim());
        }
    }
}
