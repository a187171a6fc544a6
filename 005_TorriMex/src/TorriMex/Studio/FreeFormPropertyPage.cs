using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.VSHelp;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;

namespace TorriMex.Studio
{
	/// <summary>
	/// This class implements the IPropertyPage interface. The class is derived from UserControl to facilitate
	/// easier creation of the form.
	/// </summary>
	[ComVisible(true)]
	public class FreeFormPropertyPage : UserControl, IPropertyPage
	{
		#region Fields
		/// <summary>
		/// Associated project manager.
		/// </summary>
		private ProjectNode _projectMgr;
		/// <summary>
		/// Project configurations.
		/// </summary>
		private ProjectConfig[] _projectConfigs;
		/// <summary>
		/// The property page site.
		/// </summary>
		private IPropertyPageSite _site;
		/// <summary>
		/// Whether any changes have been made.
		/// </summary>
		private bool _dirty;
		/// <summary>
		/// The property page title.
		/// </summary>
		private string _title;
		/// <summary>
		/// The help keyword.
		/// </summary>
		private string _helpKeyword;
		/// <summary>
		/// Menu command service to handle ctrl+A
		/// </summary>
		protected IMenuCommandService mcs;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FreeFormPropertyPage()
		{
			// All fields start empty; the frame supplies the project and configurations later
			// through SetObjects and the site through SetPageSite.
			_projectMgr = null;
			_projectConfigs = null;
			_site = null;
			_dirty = false;
			_title = string.Empty;
			_helpKeyword = string.Empty;

		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the Page Title.
		/// </summary>
		/// <returns>An empty string.</returns>
		protected virtual string Title
		{
			get
			{
				// A derived page may assign null, so the getter turns it back into an empty string
				// for GetPageInfo and Help.
				if(_title == null)
				{
					_title = string.Empty;
				}
				
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		/// <summary>
		/// Gets or sets the Help Keyword.
		/// </summary>
		/// <returns>An empty string.</returns>
		protected virtual string HelpKeyword
		{
			get
			{
				if(_helpKeyword == null)
				{
					_helpKeyword = String.Empty;
				}
				
				return _helpKeyword;
			}
			set
			{
				_helpKeyword = value;
			}
		}

		/// <summary>
		/// Returns whether any status changed.
		/// </summary>
		protected bool IsDirty
		{
			get
			{
				return _dirty;
			}
			set
			{
				// The site is told only when the state actually flips, so repeated edits send one
				// Dirty notice and a successful Apply sends one Clean notice.
				if(_dirty != value)
				{
					_dirty = value;
					// Before SetPageSite has run there is no site, so the flag changes silently.
					if(_site != null)
					{
						_site.OnStatusChange((uint)(_dirty ? PropPageStatus.Dirty : PropPageStatus.Clean));
					}
				}
			}
		}

		/// <summary>
		/// Return the ProjectManager attached to this object.
		/// </summary>
		protected GartaniaProjectNode ProjectMgr
		{
			get
			{
				// This cast throws if the project node is not a GartaniaProjectNode, so pages
				// built on this class only work in that project type.
				return (GartaniaProjectNode)_projectMgr;
				}
		}

		/// <summary>
		/// Gets the ProjectConfig representing all selected configurations.
		/// </summary>
		protected ProjectConfig[] ProjectConfigs
		{
			get
			{
				return _projectConfigs;
			}
		}

		#endregion Properties

		#region Overridden methods

		/// <summary>
		/// Update the controls with the values of attached properties.
		/// </summary>
		protected virtual void FillProperties()
		{
		}

		/// <summary>
		/// Updates the properties of attached objects with new values.
		/// </summary>
		protected virtual void ApplyChanges()
		{
		}

		/// <summary>
		/// Called when the property page is being initialized.
		/// </summary>
		protected virtual void Initialize()
		{
		}

		/// <summary>
		/// Called when the page is about to be applied to determine if the property page can be applied.
		/// </summary>
		/// <returns></returns>
		protected virtual bool CheckInput()
		{
			return true;
		}

		/// <summary>
		/// Refresh the state of controls used in this page.
		/// </summary>
		/// <remarks>Usually called after a property page attached
		/// to multiple objects updates its member variables and
		/// needs to refresh the state of its controls.</remarks>
		protected virtual void RefreshControlState(object sender, EventArgs e)
		{
		}
		#endregion Overridden methods

		#region Protected methods

		/// <summary>
		/// Event handler called when a widget value changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnPropertyChanged(object sender, EventArgs e)
		{
			// The page is marked dirty before the refresh, so RefreshControlState already sees
			// IsDirty as true.
			MarkPageChanged();
			RefreshControlState(sender, e);
		}

		/// <summary>
		/// Set IsDirty to true.
		/// </summary>
		protected void MarkPageChanged()
		{
			IsDirty = true;
		}

		/// <summary>
		/// Gets the project property having the specified property name.
		/// </summary>
		/// <param name="propertyName">The property name of the value to be gotten.</param>
		/// <returns></returns>
		protected string GetProperty(string propertyName)
		{
			// The true argument is passed through unchanged to GetProjectProperty for every read
			// on this page.
			return ProjectMgr.GetProjectProperty(propertyName, true);
		}
		/// <summary>
		/// Gets the project property having the specified property name.
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		protected string GetProperty(VSLangProj.ProjectProperties property)
		{
			return ProjectMgr.GetProjectProperty(property.ToString(), true);
		}

		/// <summary>
		/// Sets the project property having the specified property name.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="value"></param>
		protected void SetProperty(VSLangProj.ProjectProperties property, string value)
		{
			ProjectMgr.SetProjectProperty(property.ToString(),value);
		}


		/// <summary>
		/// Applies the value of a text box to the project property having the specified property name.
		/// </summary>
		/// <param name="acceptor">The text box from where to get the new value for the project property.</param>
		/// <param name="property">The project property to set.</param>
		protected void Apply(TextBox acceptor, VSLangProj.ProjectProperties property)
		{
			// Surrounding whitespace is dropped, so "  Debug " is saved as "Debug".
			SetProperty(property, acceptor.Text.Trim());
		}

		/// <summary>
		/// Applies the value of a combo box to the project property having the specified property name.
		/// </summary>
		/// <param name="acceptor">The combo box from where to get the new value for the project property.</param>
		/// <param name="property">The project property to set.</param>
		protected void Apply(ComboBox acceptor, VSLangProj.ProjectProperties property)
		{
			SetProperty(property, GetComboValue(acceptor));
		}


		/// <summary>
		/// Applies the value of a check box to the project property having the specified property name.
		/// </summary>
		/// <param name="acceptor">The check box from where to get the new value for the project property.</param>
		/// <param name="property">The project property to set.</param>
		protected void Apply(CheckBox acceptor, VSLangProj.ProjectProperties property)
		{
			// This stores "True" or "False", which ParseBoolean reads back when the page is
			// filled.
			SetProperty(property, acceptor.Checked.ToString());
		}

		/// <summary>
		/// Fills the specified control with the project property value of the project property
		/// having the specified property name.
		/// </summary>
		/// <param name="acceptor">Control to be filled.</param>
		/// <param name="property">Project property name.</param>
		protected void Fill(TextBox acceptor, VSLangProj.ProjectProperties property)
		{
			acceptor.Text = GetProperty(property);
		}

		/// <summary>
		/// Fills the specified control with the project property value of the project property
		/// having the specified property name.
		/// </summary>
		/// <param name="acceptor">Control to be filled.</param>
		/// <param name="property">Project property name.</param>
		protected void Fill(CheckBox acceptor, VSLangProj.ProjectProperties property)
		{
			// If the stored value is missing or not a boolean, the check box keeps its current
			// state instead of being reset.
			acceptor.Checked = ParseBoolean(GetProperty(property), acceptor.Checked);
		}

		/// <summary>
		/// Fills the specified control with the project property value of the project property
		/// having the specified property name.
		/// </summary>
		/// <param name="acceptor">Control to be filled.</param>
		/// <param name="property">Project property name.</param>
		protected void Fill(ComboBox acceptor, VSLangProj.ProjectProperties property)
		{
			string setValue = GetProperty(property);

			// Only string items are compared; when no item matches, the selection is left as it
			// was.
			for (int i = 0; i < acceptor.Items.Count; i++)
			{
				if ((acceptor.Items[i] as string) == setValue)
				{
					acceptor.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Gets the current string value of a ComboBox.
		/// </summary>
		/// <param name="comboBox"></param>
		/// <returns></returns>
		protected static string GetComboValue(ComboBox comboBox)
		{
			string value = comboBox.SelectedItem as string;

			if (value != null)
			{
				return value;
			}

			// An empty or non-string selection is saved as an empty string, never as null.
			return String.Empty;
		}

		/// <summary>
		/// Adds the specified items to a combo box.
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="items"></param>
		protected static void AddComboBoxItems(ComboBox comboBox, params string[] items)
		{
			foreach(string item in items)
			{
				comboBox.Items.Add(item);
			}
		}

		/// <summary>
		/// Handles setting boolean values. If parsing the value fails, it returns the default value passed into the method.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		private static bool ParseBoolean(string value, bool defaultValue)
		{
			bool result;

			if(bool.TryParse(value, out result))
			{
				return result;
			}

			return defaultValue;
		}


		#endregion Protected methods

		#region IPropertyPage Members

		/// <summary>
		/// Allows sites (or Frame) to inform the property page what site it was assigned.
		/// This method simply stores the information in private variable(s).
		/// </summary>
		/// <param name="site">IPropertyPageSite interface of the site to use.</param>
		void IPropertyPage.SetPageSite(IPropertyPageSite site)
		{
			_site = site;

		}

		/// <summary>
		/// This method is called when the debugger or app designer actually creates the controls to be displayed.
		/// </summary>
		/// <param name="hWndParent">An integer containing the window handle for the property page.</param>
		/// <param name="rect">An array with connects co-ordinates x1, y1, x2, y2 that determine the
		/// bounding rectangle of the property page.</param>
		/// <param name="modal">A bool determining whether the property page is modal (true) or modeless(false).</param>
		void IPropertyPage.Activate(IntPtr hWndParent, RECT[] rect, int modal)
		{
			// Create the property page window
			this.CreateControl();
			// Initialize runs after the control exists but before the values are loaded, so it can
			// add items that FillProperties then selects.
			this.Initialize();

			// Make sure that the values are filled in
			NativeMethods.SetParent(this.Handle, hWndParent);
			FillProperties();
		}

		/// <summary>
		/// This method is called to destroy the property page window created in Activate.
		/// </summary>
		void IPropertyPage.Deactivate()
		{
			// Handlers are removed before Dispose so that control changes during teardown do not
			// reach OnPropertyChanged on a disposed page.
			UnregisterEventHandlers();
			this.Dispose();
		}
		
		/// <summary>
		/// This overrideable method is called to let the page
		/// unregister its event handlers.
		/// </summary>
		public virtual void UnregisterEventHandlers()
		{
			return;
		}

		/// <summary>
		/// This method is called when the CPropertyPageSite::EditProperty is called 
		/// or when the user clicks the '...' button or twice click on the actual property value.
		/// </summary>
		/// <param name="pPageInfo">Array of one PROPPAGEINFO structure that holds information about the property page.</param>
		void IPropertyPage.GetPageInfo(PROPPAGEINFO[] pPageInfo)
		{
			PROPPAGEINFO info = new PROPPAGEINFO();
			// COM callers use cb to check the structure size, so it must be the marshalled size of
			// PROPPAGEINFO.
			info.cb = (uint)Marshal.SizeOf(typeof(PROPPAGEINFO));
			info.dwHelpContext = 0;
			info.pszDocString = null;
			info.pszHelpFile = null;
			info.pszTitle = Title;
			// The page asks for its current designer size; the frame may still resize it through
			// Move.
			info.SIZE.cx = this.Width;
			info.SIZE.cy = this.Height;
			pPageInfo[0] = info;

		}

		/// <summary>
		/// Allows the Frame to set properties on a property page object before it is activated.
		/// </summary>
		/// <param name="count"></param>
		/// <param name="punk"></param>
		void IPropertyPage.SetObjects(uint count, object[] punk)
		{
			// A zero count means the frame is detaching the page, which clears the project
			// reference below.
			if(count > 0)
			{
				// The type of the first object decides the path, and every entry is then cast to
				// that same type; mixed arrays throw.
				if(punk[0] is ProjectConfig)
				{
					ArrayList configs = new ArrayList();
					for(int i = 0; i < count; i++)
					{
						ProjectConfig config = (ProjectConfig)punk[i];
						// The first configuration's project wins; later ones are assumed to belong
						// to the same project.
						if(_projectMgr == null)
						{
							_projectMgr = config.ProjectMgr;
						}
						configs.Add(config);
					}
					
					this._projectConfigs = (ProjectConfig[])configs.ToArray(typeof(ProjectConfig));
				}
				else if (punk[0] is NodeProperties)
				{
					if(_projectMgr == null)
					{
						_projectMgr = (punk[0] as NodeProperties).Node.ProjectMgr;
					}
					Dictionary<string, ProjectConfig> configs = new Dictionary<string, ProjectConfig>();

					// Combine configurations across flavors and platforms
					for(int i = 0; i < count; i++)
					{
						IVsCfgProvider provider;
						ErrorHandler.ThrowOnFailure(((NodeProperties)punk[i]).Node.ProjectMgr.GetCfgProvider(out provider));
						uint[] countConfigs = new uint[1];
						// The first call only asks for the number of configurations so the array
						// can be sized for the second call.
						ErrorHandler.ThrowOnFailure(provider.GetCfgs(0, null, countConfigs, null));
						if (countConfigs[0] > 0)
						{
							ProjectConfig[] outConfigs = new ProjectConfig[countConfigs[0]];
							uint[] actual = new uint[1];
							provider.GetCfgs(countConfigs[0], outConfigs, actual, null);
							foreach (ProjectConfig config in outConfigs)
							{
								// Configurations are keyed by name, so the same name from several
								// entries or platforms is kept once, the first one seen.
								if (!configs.ContainsKey(config.ConfigName))
								{
									configs.Add(config.ConfigName, config);
								}
							}
						}
					}

					if(configs.Count > 0)
					{
						// The array is allocated when none exists or its length differs from the
						// new count; an existing array of the same length is reused.
						if(_projectConfigs == null || _projectConfigs.Length != configs.Count)
						{
							_projectConfigs = new ProjectConfig[configs.Keys.Count];
						}
						configs.Values.CopyTo(_projectConfigs, 0);
					}
				}
				
				// The command service is fetched on every non-empty SetObjects so that derived
				// pages can handle ctrl+A.
				mcs = ((StudioPackageBase)_projectMgr.Package).GetService(typeof(IMenuCommandService)) as IMenuCommandService;
				return;
			}
			_projectMgr = null;
		}


		/// <summary>
		/// This method is called when the property page frame actually wants your page to be displayed.
		/// </summary>
		/// <param name="cmdShow">An integer value that specifies how the window is to be shown.
		/// See Microsoft help for valid values that can be passed in nCmdShow.
		/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/showwindow.asp
		/// </param>
		void IPropertyPage.Show(uint cmdShow)
		{
			// Make the property page visible.
			this.Visible = true;
			this.Show();
		}

		/// <summary>
		/// This method is called when the property page frame wants the property page window to be sized and positioned.
		/// </summary>
		/// <param name="rect">The array of COM request for a rectangle with co-ords.</param>
		/// <remarks>The page should be physically moved to the rectangle (and its contained controls resized appropriately).</remarks>
		void IPropertyPage.Move(RECT[] rect)
		{
			RECT r = rect[0];
			this.Location = new Point(r.left, r.top);
			// The frame gives corners, so width and height are right minus left and bottom minus
			// top, for example 10..410 gives 400.
			this.Size = new Size(r.right - r.left, r.bottom - r.top);
		}


		/// <summary>
		/// Called to determine whether the property page page has changed.
		/// </summary>
		/// <returns>S_OK if the page is dirty otherwise S_FALSE.</returns>
		public int IsPageDirty()
		{
			if(IsDirty)
			{
				return VSConstants.S_OK;
			}
			else
			{
				return VSConstants.S_FALSE;
			}
		}

		/// <summary>
		/// This method is called when the pages should update their member variables.
		/// </summary>
		/// <returns>Returns S_OK if applying changes was successful, S_FALSE if the input is not valid,
		/// or E_INVALIDARG if no project is attached.</returns>
		public virtual int Apply()
		{
			// A clean page reports success without touching the project.
			if(!IsDirty)
			{
				return VSConstants.S_OK;
			}

			// Check that the project mgr is active.
			if(this.ProjectMgr == null)
			{
				// E_INVALIDARG signals that no objects were set, since SetObjects with zero count
				// clears the project.
				return VSConstants.E_INVALIDARG;
			}

			// We validate and store the values in the public properties
			if(CheckInput())
			{
				ApplyChanges();
				// The dirty flag is cleared only after changes are written; failed validation
				// keeps it set so the frame can ask again.
				IsDirty = false;
			}
			else
			{
				return VSConstants.S_FALSE;
			}

			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method is called when the Microsoft Windows Properties window Help button is pressed.
		/// Allows the Help system to bring up the proper window depending on the function chosen in
		/// the Properties window.
		/// </summary>
		/// <param name="helpDirectory">The path to the help directory.</param>
		void IPropertyPage.Help(string helpDirectory)
		{
			System.IServiceProvider serviceProvider = _site as System.IServiceProvider ;

			if(serviceProvider != null)
			{
				Microsoft.VisualStudio.VSHelp.Help help = serviceProvider.GetService(typeof(Microsoft.VisualStudio.VSHelp.Help)) as Microsoft.VisualStudio.VSHelp.Help;

				if(help != null)
				{
					help.DisplayTopicFromF1Keyword(this.HelpKeyword);
				}
			}

			return;
		}

		/// <summary>
		/// Allows the Frame to check with the page if it wants the message or not.
		/// </summary>
		/// <param name="pMsg">The msg.</param>
		/// <returns></returns>
		/// <remarks>See the Dev Studio Property pages or VS .Net Extensibility for a return implementation.</remarks>
		int IPropertyPage.TranslateAccelerator(MSG[] pMsg)
		{
			MSG message = pMsg[0];

			// Only keyboard and mouse messages are offered to the dialog manager, which handles
			// tab and arrow navigation between controls.
			if((message.message >= NativeMethods.WM_KEYFIRST && message.message <= NativeMethods.WM_KEYLAST) ||
				(message.message >= NativeMethods.WM_MOUSEFIRST && message.message <= NativeMethods.WM_MOUSELAST))
			{
				if(NativeMethods.IsDialogMessageA(this.Handle, ref message))
				{
					// S_OK tells the frame the message was consumed; S_FALSE lets it process the
					// message itself.
					return VSConstants.S_OK;
				}
			}

			return VSConstants.S_FALSE;
		}

		#endregion IPropertyPage Members

	}
}
