/*
 * Hosts a WPF MobilePreviewPresenter inside an ElementHost as a tool window. The first FormData
 * assignment builds the presenter from device, orientation, fit-to-pane and zoom values read from
 * the current user's registry key, and OnClose writes the presenter's current values back under
 * the same key. OnToolWindowCreated stores the DTE window, which Refresh reads to skip work while
 * the pane is hidden. So it must run before Refresh, and FormData must be set before Refresh casts
 * the hosted child. Refresh shows the preview only for a mobile design form whose task editor pane
 * has a form designer host, and collapses it for other forms.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Environment;
using System.Drawing.Design;
using System.Windows;

namespace Studio.VSIntegration.Designer.MobilePreview
{
	[Guid("F3E890F2-DAD9-411A-A2B4-258E24893561")]
	public class MobilePreviewPane : ToolWindowPane
	{
		/// <summary>
		/// Created with the presenter and updated in OnClose, so the values saved are the ones the
		/// presenter ended with.
		/// </summary>
		MobilePreviewPersistentData persistentData;
		private FormData formData;
		protected System.Windows.Forms.Integration.ElementHost ElementHost;
		protected EnvDTE.Window window;
		
		/// <summary>
		/// Setting FormData creates the presenter only when the host has no child yet; later sets
		/// just replace the stored form.
		/// </summary>
		public FormData FormData 
		{
			get
			{
				return this.formData;
			}
			set 
			{
				// Initialize once
				if (this.ElementHost.Child == null)
				{
					// Get persistentData from registry when creating mobilePreviewPresenter
					string deviceName = MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_NAME) != null ? MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_NAME).ToString() : string.Empty;
					// A missing registry value becomes an empty string rather than null, so the
					// parsing below never sees null.
					string orientation = MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_ORIENTATION) != null ? MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_ORIENTATION).ToString() : string.Empty;
					string isFitToPane = MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_FIT_TO_PANE_CHECKED) != null ? MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_FIT_TO_PANE_CHECKED).ToString() : string.Empty;
					string zoom = MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_PREVIEW_ZOOM_PERCENTAGE) != null ? MgRegistry.Instance.GetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_PREVIEW_ZOOM_PERCENTAGE).ToString() : string.Empty;

					// TryParse leaves false when the text is empty or not a boolean; "True" from
					// an earlier close parses to true.
					bool isZoomChecked;
					bool.TryParse(isFitToPane, out isZoomChecked);

					// An empty or non-numeric zoom leaves 0; a saved "150" gives 150.
					int previewZoomPrecentage;
					int.TryParse(zoom, out previewZoomPrecentage);
					persistentData = new MobilePreviewPersistentData(deviceName, orientation, isZoomChecked, previewZoomPrecentage);

					ElementHost.Child = new MobilePreviewPresenter(persistentData);
				}
				// The form is stored on every set, including the first, after the presenter
				// exists.
				this.formData = value;
			}
		}

		public string MAGIC_REG_KEY_MOBILE_PREVIEW_PANE
		{
			// The pane's subkey is appended to the environment's registry key, giving a path that
			// ends in \MobilePreviewPane\.
			get { return StudioEnvironment.EnvironmentItem.MagicRegistryKey + MAGIC_REG_MOBILE_PREVIEW_PANE_KEY; }
		}

		private const string MAGIC_REG_MOBILE_PREVIEW_PANE_KEY = @"\MobilePreviewPane\";

		private const string MAGIC_REG_MOBILE_DEVICE_NAME = "MobileDeviceName";
		private const string MAGIC_REG_MOBILE_DEVICE_ORIENTATION = "MobileDeviceOrientation";
		private const string MAGIC_REG_FIT_TO_PANE_CHECKED = "FitToPaneChecked";
		private const string MAGIC_REG_PREVIEW_ZOOM_PERCENTAGE = "PreviewZoomPercentage";

		public MobilePreviewPane()
			: base(null)
		{						
			this.Caption = Resources.MobileFormPreview_s;

			// The host starts with no child; the presenter is added by the first FormData
			// assignment.
			ElementHost = new System.Windows.Forms.Integration.ElementHost();
			
		}

		public override IWin32Window Window
		{
			// The shell shows the ElementHost as this pane's window content.
			get { return ElementHost; }
		}

		public override void OnToolWindowCreated()
		{
			object dteObj;
			((Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame)this.Frame).GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_ExtWindowObject, out dteObj);
			// Kept so Refresh can check whether the tool window is visible.
			window = (EnvDTE.Window) dteObj;
		}

		protected override void OnClose()
		{
			// Nothing is saved if no form was ever assigned, because then no presenter exists to
			// read from.
			if (this.ElementHost.Child != null) 
			{
				// Update persistentData upon closing
				persistentData.DeviceName = ((MobilePreviewData)((MobilePreviewPresenter)this.ElementHost.Child).DataContext).Device.Name;
				persistentData.Orientation = ((MobilePreviewData)((MobilePreviewPresenter)this.ElementHost.Child).DataContext).Orientation.ToString();
				persistentData.IsFitToPane = ((MobilePreviewData)((MobilePreviewPresenter)this.ElementHost.Child).DataContext).IsFitToPane;
				persistentData.PreviewZoomPercentage = ((MobilePreviewData)((MobilePreviewPresenter)this.ElementHost.Child).DataContext).PreviewZoomPercentage;

				// Set registry user key value
				MgRegistry.Instance.SetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_NAME, persistentData.DeviceName);
				MgRegistry.Instance.SetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_MOBILE_DEVICE_ORIENTATION, persistentData.Orientation);
				// Stored as bool.ToString ("True"/"False"), which bool.TryParse in the FormData
				// setter reads back.
				MgRegistry.Instance.SetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_FIT_TO_PANE_CHECKED, persistentData.IsFitToPane.ToString());
				MgRegistry.Instance.SetCurrentUserKeyValue(MAGIC_REG_KEY_MOBILE_PREVIEW_PANE, MAGIC_REG_PREVIEW_ZOOM_PERCENTAGE, persistentData.PreviewZoomPercentage.ToString());
			}
		}

		public virtual void Refresh(bool forceRefresh)
		{
			// A hidden pane is refreshed only when forceRefresh is true.
			if (window.Visible || forceRefresh)
			{
				var task = GetTask();
				var formData = GetFormData();

				// With no task, for example before FormData is set, the preview keeps whatever it
				// last showed.
				if (task != null)
				{
					if (formData != null && formData.IsMobileDesignForm())
					{
						// The designer's components are passed so the presenter rebuilds its
						// layout from the live form.
						var designerHost = GetDesignerHost();
						//Recreate the layout to make sure no residue remains from the last time
						if (designerHost != null)
						{
							((MobilePreviewPresenter)(this.ElementHost.Child)).Refresh(formData, designerHost.Container.Components);
							ShowContent(true); 
						}
					}
					else
					{
						// Forms that are not mobile design forms collapse the preview instead of
						// showing stale content.
						ShowContent(false); 
					}
				}
				
			}
		}

		/// <summary>
		/// Collapsed is used to hide, so the hidden presenter takes up no layout space.
		/// </summary>
		public void ShowContent(bool show)
		{
			//No content to show or to hide
			if (this.ElementHost.Child == null)
				return;

			if (show)
			{
				((MobilePreviewPresenter)(this.ElementHost.Child)).Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				((MobilePreviewPresenter)(this.ElementHost.Child)).Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Gets the active Task
		/// </summary>
		/// <returns></returns>
		protected virtual TorriMex.Studio.Program.Task GetTask()
		{
			// The task comes from the stored form, so it is null until FormData has been set.
			if (this.FormData != null)
			{
				return this.FormData.Task;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Virtual along with GetTask, so a derived pane can supply its own form and task.
		/// </summary>
		protected virtual TorriMex.Studio.Program.Forms.FormData GetFormData()
		{
			return this.FormData;
		}

		public IDesignerHost GetDesignerHost()
		{
			IDesignerHost designerHost = null;
			var task = GetTask();
			// The task editor pane is looked up by the task's display name; if none is found, null
			// is returned.
			var taskEditorPane = ((TorriMex.Studio.StudioPackageBase)Package).GetTaskEditorPane(task.DisplayName);			
			if (taskEditorPane != null)
			{
				designerHost = taskEditorPane.GetFormDesignerHost();
			}
			return designerHost;
		}
	}
}
