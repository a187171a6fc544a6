/*
 * Holds the project-wide application settings as an editable data element and copies them to and
 * from the native APPLICATION_PROPERTIES structure. ConvertFromDllElement fills the properties
 * from that structure, and ConvertToDllElement writes them back, including the nested
 * webClientSettings block. Properties marked PropertyUsedInHashCode call OnPropertyChanged in
 * their setters, while the web client settings are plain auto-properties that raise no
 * notification. The remote debugger right is kept as a ComponentElementReference whose key is
 * converted in place during both conversions.
 */
using TorriMex.Studio.DataElement;
using System;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using com.torrimex.util;

namespace TorriMex.Studio.ApplicationProperties {
	public class ApplicationProperties : DataElementBase<StudioDllWrapper.APPLICATION_PROPERTIES> {
		private string projectName;
		private string ctlAccessRightKey;
		private string ctlSuperKey;
		private string publicRightKey;
		private string iconFileName;

		/// <summary>
		/// Created once with Property.MagicObjects.Right and never reassigned; both converters read
		/// and write its key in place, and the RemoteDebuggerRight property returns this same
		/// instance.
		/// </summary>
		public ComponentElementReference remoteDebuggerRight = new ComponentElementReference(Property.MagicObjects.Right);
		private NullArithmetic nullArithmetic;

		public string WebProjectName { get; set; }
		public string OutputFolder { get; set; }
		public string SourceImagesFolder { get; set; }
		public bool GenerateMetadataOnly { get; set; }
		public bool MultiLingualSupport { get; set; }
		public string SelectedTheme { get; set; }
		public int StartupProgramISN { get; set; }	
		public bool UseWorkspace { get; set; }
		public string WorkspaceName { get; set; }


		[PropertyUsedInHashCode]
		public string ProjectName {
			get { return projectName; }
			set {
				projectName = value;
				OnPropertyChanged("ProjectName");
			}
		}

		/// <summary>
		/// Replaces only spaces with underscores, for example "My Web App" becomes "My_Web_App";
		/// other characters pass through unchanged. WebProjectName must be non-null when this is
		/// read.
		/// </summary>
		public string GetWebProjectName {
			get {
				return WebProjectName.Replace(' ', '_');
			}
		}

		[PropertyUsedInHashCode]
		public string CtlAccessRightKey {
			get { return ctlAccessRightKey; }
			set {
				ctlAccessRightKey = value;
				OnPropertyChanged("CtlAccessRightKey");
			}
		}

		[PropertyUsedInHashCode]
		public string CtlSuperKey {
			get { return ctlSuperKey; }
			set {
				ctlSuperKey = value;
				OnPropertyChanged("CtlSuperKey");
			}
		}

		[PropertyUsedInHashCode]
		public string PublicRightKey {
			get { return publicRightKey; }
			set {
				publicRightKey = value;
				OnPropertyChanged("PublicRightKey");
			}
		}

		[PropertyUsedInHashCode]
		public string IconFileName {
			get { return iconFileName; }
			set {
				iconFileName = value;
				OnPropertyChanged("IconFileName");
			}
		}

		[PropertyUsedInHashCode]
		public ComponentElementReference RemoteDebuggerRight {
			get { return remoteDebuggerRight; }
		}

		/// <summary>
		/// Looks the right up by ISN in the rights repository of the project manager's main
		/// component.
		/// </summary>
		private Studio.Repositories.Rights.Right GetRightByIsn(int RightIsn) {
			return Project.ProjectManager.Instance.MainComponent.RightsRepository.GetByIsn(RightIsn);
		}

		[PropertyUsedInHashCode]
		public NullArithmetic NullArithmetic {
			get { return nullArithmetic; }
			set {
				nullArithmetic = value;
				OnPropertyChanged("NullArithmetic");
			}
		}
		
		/// <summary>
		/// Copies every setting into the native structure, mapping the managed enum for null
		/// arithmetic to a char code.
		/// </summary>
		protected override void ConvertToDllElement(StudioDllWrapper.APPLICATION_PROPERTIES dllElement) {
			dllElement.ctl_rght_key = CtlAccessRightKey;
			dllElement.ctl_super_key = CtlSuperKey;
			dllElement.iconFileName = IconFileName;
			// NullArithmetic.DB is written as (char)1 and any other value as (char)0. Because
			// reading maps 0 to Default and any nonzero code to DB, a value other than DB or
			// Default comes back as Default after a round trip.
			dllElement.nul_clc = (char)(NullArithmetic == NullArithmetic.DB ? 1 : 0);
			dllElement.projectName = ProjectName;
			dllElement.pub_rght_key = PublicRightKey;

			dllElement.webClientSettings.WebProjectName = WebProjectName;
			dllElement.webClientSettings.OutputFolder = OutputFolder;
			dllElement.webClientSettings.sourceImagesFolder = SourceImagesFolder;
			dllElement.webClientSettings.selectedTheme = SelectedTheme;
			dllElement.webClientSettings.generateMetaData = GenerateMetadataOnly;
			dllElement.webClientSettings.multiLingualSupport = MultiLingualSupport;
			dllElement.webClientSettings.StartupProgramISN = StartupProgramISN;
			dllElement.webClientSettings.UseWorkspace = UseWorkspace;
			dllElement.webClientSettings.WorkspaceName = WorkspaceName;

			// Set Debugger Right
			remoteDebuggerRight.ReferencedElementKey.ConvertToDllElement(ref dllElement.rght_fld_idx);
		}

		/// <summary>
		/// Assigns through the property setters, so each notifying property raises its change event
		/// while loading.
		/// </summary>
		protected override void ConvertFromDllElement(StudioDllWrapper.APPLICATION_PROPERTIES dllElement) {
			CtlAccessRightKey = dllElement.ctl_rght_key;
			CtlSuperKey = dllElement.ctl_super_key;
			IconFileName = dllElement.iconFileName;
			// Any nonzero code, not only 1, is read as DB.
			NullArithmetic = dllElement.nul_clc == 0 ? NullArithmetic.Default : NullArithmetic.DB;
			ProjectName = dllElement.projectName;
			PublicRightKey = dllElement.pub_rght_key;

			WebProjectName = dllElement.webClientSettings.WebProjectName;
			// An empty web project name falls back to the project name. ProjectName must be
			// assigned before this check because the fallback reads the projectName field; moving
			// that assignment below it would copy the previous value.
			if (WebProjectName.Length == 0)
				WebProjectName = projectName;
			OutputFolder = dllElement.webClientSettings.OutputFolder;
			SourceImagesFolder = dllElement.webClientSettings.sourceImagesFolder;
			SelectedTheme = dllElement.webClientSettings.selectedTheme;
			GenerateMetadataOnly = dllElement.webClientSettings.generateMetaData;
			MultiLingualSupport = dllElement.webClientSettings.multiLingualSupport;
			StartupProgramISN = dllElement.webClientSettings.StartupProgramISN;
			UseWorkspace = dllElement.webClientSettings.UseWorkspace;
			WorkspaceName = dllElement.webClientSettings.WorkspaceName;
			// Set Debugger Right 
			remoteDebuggerRight.ReferencedElementKey.ConvertFromDllElement(dllElement.rght_fld_idx);
		}
	}
}
