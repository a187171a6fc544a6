/*
 * Holds the property details of a packaged application module component and exchanges them with
 * the native layer through GARTANIA_COMP_PROP_DETAILS. Reading copies every native field into this
 * object, and writing copies every field back into newly allocated COM task memory. Five settings
 * raise change notifications when set. The repository reloads the component for CabinetFileName
 * and ProjectFileName and only pushes the details for Immediate, HelpFile and HelpKey. The
 * per-section counts, start positions and CtlIdx are not edited here and are carried through
 * unchanged in both directions.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.CRR
{
    /// <summary>
    /// Property details of a packaged application module component, exchanged with the native
    /// engine as GARTANIA_COMP_PROP_DETAILS.
    /// </summary>
    public class GartaniaCompPropDetails : ComponentPropDetailsBase
    {
        #region Fields
        private bool immediate;
        private string helpFile;
        private string helpKey;
		private string cabinetFileName;
        private string projectFileName;
		#endregion

		#region Properties
        /// <summary>
        /// Raises "Immediate", which the repository handles by pushing the details without a
        /// reload.
        /// </summary>
        public bool Immediate
		{
			get { return this.immediate; }
			set
			{
				this.immediate = value;
                OnPropertyChanged("Immediate", value);
			}
		}
		public string HelpFile
		{
			get { return this.helpFile; }
			set
			{
				this.helpFile = value;
                OnPropertyChanged("HelpFile", value);
			}
		}
		public string HelpKey
		{
			get { return this.helpKey; }
			set
			{
				this.helpKey = value;
                OnPropertyChanged("HelpKey", value);
			}
		}
		public string CabinetFile { get; set; }

        public int Modify { get; set; }
		/// <summary>
		/// A change to CabinetFileName is handled by the repository with a details push and a
		/// component reload. CabinetFile, above, raises nothing.
		/// </summary>
		public string CabinetFileName
		{
			get { return this.cabinetFileName; }
			set
			{
				this.cabinetFileName = value;
                OnPropertyChanged("CabinetFileName", value);
			}
		}

        /// <summary>
        /// Like CabinetFileName, a change here pushes the details and reloads the component.
        /// </summary>
        public string ProjectFileName
        {
            get { return this.projectFileName; }
            set
            {
                this.projectFileName = value;
                OnPropertyChanged("ProjectFileName", value);
            }
        }
        
        /// <summary>
        /// The count and start-position pairs are read from the native structure and written back
        /// unchanged, so a write does not lose them.
        /// </summary>
        public int ModelsNum { get; set; }

        public int FilesNum { get; set; }
        
        public int ProgramsNum { get; set; }
        
        public int HelpsNum { get; set; }
        
        public int RightsNum { get; set; }
        
        public int EventsNum { get; set; }

        public int FuncsNum { get; set; }
        
        public int ModelsStartPos { get; set; }

        public int FilesStartPos { get; set; }
        
        public int ProgramsStartPos { get; set; }

        public int HelpsStartPos { get; set; }
        
        public int RightsStartPos { get; set; }
        
        public int EventsStartPos { get; set; }
        
        public int FuncsStartPos { get; set; }
        
        public int CtlIdx { get; set; }
		#endregion

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        public override ModelType PropertyListModel
        {
            // Selects the property list model for this component kind, which differs from the one
            // used by DotNetCompPropDetails.
            get { return ModelType.UnipaasComponentProperties; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get { return new GartaniaComponentPropertyFactory(this); }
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
            var dllElement = new StudioDllWrapper.GARTANIA_COMP_PROP_DETAILS();

            // The native structure's strings are plain string fields, so the marshaler converts
            // them during PtrToStructure.
            Marshal.PtrToStructure(Data, dllElement);
            // Backing fields are assigned directly so loading raises no change notifications and
            // so triggers no repository reload.
            immediate = dllElement.Immediate;
            helpFile = dllElement.HelpFile;
            helpKey = dllElement.HelpKey;
            CabinetFile = dllElement.CabinetFile;
            Modify = dllElement.Modify;
            cabinetFileName = dllElement.CabinetFileName;
            projectFileName = dllElement.ProjectFileName;
            ModelsNum = dllElement.ModelsNum;
            FilesNum = dllElement.FilesNum;
            ProgramsNum = dllElement.ProgramsNum;
            HelpsNum = dllElement.HelpsNum;
            RightsNum = dllElement.RightsNum;
            EventsNum = dllElement.EventsNum;
            FuncsNum = dllElement.FuncsNum;
            ModelsStartPos = dllElement.ModelsStartPos;
            FilesStartPos = dllElement.FilesStartPos;
            ProgramsStartPos = dllElement.ProgramsStartPos;
            HelpsStartPos = dllElement.HelpsStartPos;
            RightsStartPos = dllElement.RightsStartPos;
            EventsStartPos = dllElement.EventsStartPos;
            FuncsStartPos = dllElement.FuncsStartPos;
            CtlIdx = dllElement.CtlIdx;

        }
        
        protected override void ConvertToDllElement(ref IntPtr Data)
        {
            var dllElement = new StudioDllWrapper.GARTANIA_COMP_PROP_DETAILS();

            // Every field is copied back, including the counts and positions, so the native side
            // receives the full structure it supplied.
            dllElement.Immediate = Immediate;
            dllElement.HelpFile = HelpFile;
            dllElement.HelpKey = HelpKey;
            dllElement.CabinetFile = CabinetFile;
            dllElement.Modify = Modify;
            dllElement.CabinetFileName = CabinetFileName;
            dllElement.ProjectFileName = ProjectFileName;
            dllElement.ModelsNum = ModelsNum;
            dllElement.FilesNum = FilesNum;
            dllElement.ProgramsNum = ProgramsNum;
            dllElement.HelpsNum = HelpsNum;
            dllElement.RightsNum = RightsNum;
            dllElement.EventsNum = EventsNum;
            dllElement.FuncsNum = FuncsNum;
            dllElement.ModelsStartPos = ModelsStartPos;
            dllElement.FilesStartPos = FilesStartPos;
            dllElement.ProgramsStartPos = ProgramsStartPos;
            dllElement.HelpsStartPos = HelpsStartPos;
            dllElement.RightsStartPos = RightsStartPos;
            dllElement.EventsStartPos = EventsStartPos;
            dllElement.FuncsStartPos = FuncsStartPos;
            dllElement.CtlIdx = CtlIdx;
            // fDeleteOld is false because the memory was just allocated and holds no earlier
            // structure whose fields would need freeing.
            Data = Marshal.AllocCoTaskMem(Marshal.SizeOf(dllElement));
            Marshal.StructureToPtr(dllElement, Data, false);

        }

    }
}
