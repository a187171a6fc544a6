/*
 * Holds the property details of a .NET assembly component and exchanges them with the native layer
 * through DOTNET_COMP_PROP_DETAILS. Reading fills path, name, resolution state and flags, then
 * asks the SeldaNex service for assembly metadata such as culture, version and identity. Writing
 * sends back only Path and SpecificVersion, the two values whose setters raise change
 * notifications. The repository responds to those notifications by reloading the component.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using SeldaNex;

namespace TorriMex.Studio.Repositories.CRR
{
    public class DotNetCompPropDetails : ComponentPropDetailsBase
    {
        #region Fields
        private string path;
        private bool specificVersion;
        /// <summary>
        /// Copied from the native structure on read and never written back.
        /// </summary>
        public bool Modify; 

        #endregion

        #region Properties

        public string Culture { get; set; }

        public string Description { get; set; }

        public string Identity { get; set; }

        public string Path
        {
            get { return this.path; }
            set
            {
                this.path = value;
                // The name "Path" matches a case in ComponentsRepository.ScreenPropertyChanged,
                // which pushes the details and reloads the component.
                OnPropertyChanged("Path", value);
            }
        }

        public string RunTimeVersion { get; set; }

        public string Version { get; set; }

        public bool Resolved { get; set; }

        public bool SpecificVersion
        {
            get { return this.specificVersion; }
            set
            {
                this.specificVersion = value;
                OnPropertyChanged("SpecificVersion", value);
            }
        }

        public bool StrongName { get; set; }

        public string Name { get; set; }

        #endregion

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        public override ModelType PropertyListModel
        {
            get { return ModelType.DotnetComponentProperties; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            // Each read of PropertyFactory builds a new factory bound to this object.
            get { return new DotnetComponentPropertyFactory(this); }
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.COMP_PROP_DETAILS dllElement)
        {
            ConvertFromDllElement(dllElement.propDetails);
        }

        protected override void ConvertToDllElement(StudioDllWrapper.COMP_PROP_DETAILS dllElement)
        {
            this.ConvertToDllElement(ref dllElement.propDetails);
        }

        protected override void ConvertFromDllElement(IntPtr Data)
        {
            var dllElement = new StudioDllWrapper.DOTNET_COMP_PROP_DETAILS();

            // The values are read into a managed copy first. Backing fields are then assigned
            // directly, so loading raises no change notifications.
            Marshal.PtrToStructure(Data, dllElement);

            this.path = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Path);
            this.Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Name);
            Resolved = dllElement.Resolved;
            specificVersion = dllElement.SpecificVersion;
            Modify = dllElement.Modify;

            // Depends on Name having just been set, because the metadata lookup is keyed by it.
            getAssemblyProperties();
        }

        protected override void ConvertToDllElement(ref IntPtr Data)
        {
            var dllElement = new StudioDllWrapper.DOTNET_COMP_PROP_DETAILS();

            // Only Path and SpecificVersion go back to the native layer. The assembly metadata
            // fields are read-only here.
            dllElement.Path = Marshal.StringToCoTaskMemAnsi(Path);
            dllElement.SpecificVersion = SpecificVersion;

            // The structure is copied into COM task memory sized to it, and the pointer is
            // returned through Data.
            Data = Marshal.AllocCoTaskMem(Marshal.SizeOf(dllElement));
            Marshal.StructureToPtr(dllElement, Data, true);
        }

        /// <summary>
        /// Gets DOTNET specific properties of a component. These properties are relevant to DOTNET type components (Assemblies).
        /// </summary>
        private void getAssemblyProperties()
        {
            AssemblyProperties assemblyProp = null;
            // Any exception from the lookup is swallowed and replaced by a default
            // AssemblyProperties. The finally block then copies whichever object resulted into the
            // six metadata properties.
            try
            {
                assemblyProp = ProjectManager.SeldaNex.getAssemblyProperties(Name);
            }
            catch (Exception)
            {
                assemblyProp = new AssemblyProperties();
            }
            finally
            {
                Culture = assemblyProp.culture;
                Description = assemblyProp.description;
                RunTimeVersion = assemblyProp.runtimeVersion;
                Identity = assemblyProp.identity;
                Version = assemblyProp.version;
                StrongName = assemblyProp.strongName;
            }
        }
    }
}
