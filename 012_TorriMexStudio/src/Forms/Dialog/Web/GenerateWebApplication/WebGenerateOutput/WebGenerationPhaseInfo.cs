/*
 * Describes one generation phase for binding in the output window: its name, phase id and
 * accumulated log, and whether it runs and can show its log. CanExecute, CanViewLog and
 * ViewLogButtonState raise PropertyChanged so bound controls update; Name, Status, Log and
 * GenerationPhase do not.
 */
#region Using Directives

using System.Drawing;
using System.ComponentModel;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;

#endregion

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
	public class WebGenerationPhaseInfo: INotifyPropertyChanged
	{
		#region Private Fields
		/// <summary>
		/// Defaults: a phase runs, its log cannot be viewed, and its button stays disabled until
		/// SetGenerationPhasesViewLogEnability runs after processing.
		/// </summary>
		bool canExecute = true;
		bool canViewLog = false;
		private WebCommonUtil.ViewLogButtonState viewLogButtonState = WebCommonUtil.ViewLogButtonState.Disable;
		#endregion

		#region Public Events
		/// <summary>
		/// Event to notify changes of a property of the instance, as stated in the INotifyPropertyChanged interface.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Public Properties
		/// <summary>
		/// Image sizes are read from the resource bitmaps on each call.
		/// </summary>
		public int PictureBoxImageHeight
		{
			get { return Properties.Resources.Success.Height; }
		}
		
		public int LogButtonImageHeight
		{
			get { return Properties.Resources.LogButtonEnable.Height; }
		}
		public int LogButtonImageWidth
		{
			get { return Properties.Resources.LogButtonEnable.Width; }
		}

		public WebCommonUtil.ViewLogButtonState ViewLogButtonState
		{
			get { return viewLogButtonState; }
			set { viewLogButtonState = value;
			OnPropertyChanged("ViewLogButtonState");
			}
		}
		public string Name { get; set; }
		public Bitmap Status { get; set; }
		/// <summary>
		/// SetOutput appends to this, with a line break after each line. Because it raises no
		/// notification, changes reach the screen only through the view model's ViewDetailLog.
		/// </summary>
		public string Log { get; set; }
		public bool CanExecute { 
			get
			{
				return canExecute;
			}
			set
			{
				canExecute = value;
				OnPropertyChanged("CanExecute");
			}
		}
		public bool CanViewLog { 
			get
			{
				return canViewLog;
			}
			set
			{
				canViewLog = value;
				OnPropertyChanged("CanViewLog");
			}
		}
		public WebCommonUtil.GenerationPhase GenerationPhase { get; set; }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">name of the property</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="eventArgs">the arguments</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			// Does nothing when no handler is attached.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, eventArgs);
			}
		}
		#endregion
	}
}
