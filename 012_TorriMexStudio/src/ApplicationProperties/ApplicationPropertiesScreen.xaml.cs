/*
 * A WPF screen that edits the application properties held by the project's main component, with
 * its DataContext bound to that element. Handlers for text changes and for the null-arithmetic
 * combo are attached only in the Loaded handler, which also begins an edit. Any such change marks
 * the shared manager dirty, and the manager's dirty notifications are forwarded through
 * DirtyIndicationChanged. Saving delegates to ApplicationPropertiesInfo.OnSave and then begins a
 * new edit. RightIdxToName turns a right's display index into its name for bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms;
using Res = TorriMex.Studio.Properties.Resources;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program;


namespace TorriMex.Studio.ApplicationProperties {
	public partial class ApplicationPropertiesScreen : PresenterBase {
		/// <summary>
		/// Refers to the manager owned by the project's main component rather than to a private
		/// copy, so dirty state and edits are shared with it.
		/// </summary>
		ApplicationPropertiesInfo ApplicationPropertiesInfo;

		public event DirtyIndicationChangedDelegate DirtyIndicationChanged;  

		public ApplicationPropertiesScreen() {
			InitializeComponent();
			// Must run before the next two statements, because both the DataContext assignment and
			// RegisterEventHandlers dereference ApplicationPropertiesInfo.
			GetApplicationProperties();
			this.DataContext = ApplicationPropertiesInfo.Element;
			RegisterEventHandlers();
		}
		
		// any text changed - mark as dirty
		private void AnyTextChanged(object sender, TextChangedEventArgs e) {
			this.MarkAsDirty();
		}				

		private void RegisterEventHandlers() {
			this.Loaded += new RoutedEventHandler(ApplicationPropertiesScreen_Loaded);
			ApplicationPropertiesInfo.DirtyIndicationChanged += ApplicationPropertiesInfo_DirtyIndicationChanged;
		}
		/// <summary>
		/// the readonly task repositary will still allow editing hence we need to remove all handlers 
		/// </summary>
        public override void UnregisterEventHandlers()
        {
			base.UnregisterEventHandlers();
            Loaded -= ApplicationPropertiesScreen_Loaded;
            NullArithmeticCombo.SelectionChanged -= ComboBox_SelectionChanged;
			// A new delegate instance still removes the handler, because delegate equality
			// compares the target and the method.
			this.RemoveHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(AnyTextChanged));
			ApplicationPropertiesInfo.DirtyIndicationChanged -= ApplicationPropertiesInfo_DirtyIndicationChanged;
        }

		void ApplicationPropertiesInfo_DirtyIndicationChanged(bool newValue) {
			// With no subscribers the event is null, so the notification is dropped rather than
			// raised.
			if (DirtyIndicationChanged != null)
				DirtyIndicationChanged(newValue);
		}

		// After the application properties is loaded and it's controls have been created, 
		// we can add our event handlers.
		void ApplicationPropertiesScreen_Loaded(object sender, RoutedEventArgs e) {
			NullArithmeticCombo.SelectionChanged += ComboBox_SelectionChanged;
			ApplicationPropertiesInfo.BeginEdit(ApplicationPropertiesInfo.Element);
			// TextChangedEvent bubbles, so this one handler on the screen catches edits in every
			// TextBox inside it.
			this.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(AnyTextChanged));
		}

		protected void GetApplicationProperties() {
			ApplicationPropertiesInfo = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo;
		}

		public override bool IsDocDataDirty() {
			return ApplicationPropertiesInfo.IsDocDataDirty();
		}

		public override void SaveDocData(out int saveCanceled) {
			ApplicationPropertiesInfo.OnSave(out saveCanceled);
			// A new edit begins after every save attempt, including a declined one, so later
			// changes keep being tracked against the element.
			ApplicationPropertiesInfo.BeginEdit(ApplicationPropertiesInfo.Element);
		}

		public override void ReloadDocData(bool isClosing) {
		}

		private void ComboBox_SelectionChanged(Object sender, SelectionChangedEventArgs e) {
			MarkAsDirty();	
		}

		public override void MarkAsDirty() {
			//We do NOT save the ApplicationProperties to the DLL until the user presses the save button, so we need to set the state to dirty
			ApplicationPropertiesInfo.IsDirty = true;
		}

		/// <summary>
		/// Only SelectOpenFile gets dialog data, with an .ico filter followed by the all-files
		/// filter; every other zoom type returns null.
		/// </summary>
		protected override object GetZoomExtraData(ZoomType zoomType) {
			FileDialogData FileDialogData = null;
			if (zoomType == ZoomType.SelectOpenFile)
				FileDialogData = new FileDialogData(Res.IconFiles_s + " (*.ico)|*.ico|" + Res.AllFilesFilter_s, Res.IconFileOpen_s, true, true);

			return FileDialogData;
		}
	}
		
	class RightIdxToName : System.Windows.Data.IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			string rightName = "";
			// The value must be a boxed int. Zero or negative indexes give an empty name. A
			// positive index, for example 3, is mapped to an ISN with DisplayIdx2Isn, and that ISN
			// is then looked up for its Name.
			if ((int)value > 0) {
				int rightIsn = ProjectManager.Instance.MainComponent.RightsRepository.DataElementCollection.DisplayIdx2Isn((int)value);
				rightName = ProjectManager.Instance.MainComponent.RightsRepository.GetByIsn(rightIsn).Name;
			}
			return rightName;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Conversion works in one direction only, so any binding that uses this converter has
			// to be one-way.
			throw new NotSupportedException();
		}
	}
}
