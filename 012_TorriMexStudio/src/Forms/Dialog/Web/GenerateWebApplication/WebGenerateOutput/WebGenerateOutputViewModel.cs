/*
 * Serves as the data context of the generation output window: a fixed list of five phase entries
 * and the text of the log panel. The list is built once in the constructor in the order project,
 * route map, images, module, component. HandleException in the presenter relies on that order to
 * disable every phase after a failed one. Only ViewDetailLog raises PropertyChanged; the image
 * size properties read the resource bitmaps on each call.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;

#endregion

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication.WebGenerateOutput
{
	public class WebGenerateOutputViewModel: INotifyPropertyChanged
	{
		#region Public Events
		/// <summary>
		/// Event to notify changes of a property of the instance, as stated in the INotifyPropertyChanged interface.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Public Properties
		
		/// <summary>
		/// Set once in the constructor. It is a plain List, so adding or removing items later
		/// raises no change notification.
		/// </summary>
		public List<WebGenerationPhaseInfo> ListWebGenerationPhase { get; private set; }

		private string viewDetailLog;
		/// <summary>
		/// Holds either the combined log or one phase's log, depending on which one the presenter
		/// assigned last.
		/// </summary>
		public string ViewDetailLog 
		{ 
			get
			{
				return viewDetailLog;
			}
			set
			{
				viewDetailLog = value;
				OnPropertyChanged("ViewDetailLog");
			}
		}

		public int PictureBoxImageHeight
		{
			get { return Properties.Resources.Success.Height; }
		}

		public int PictureBoxImageWidth
		{
			get { return Properties.Resources.Success.Width; }
		}

		public int TitleImageWidth
		{
			get { return Properties.Resources.TitleBackground.Width; }
		}

		public int TitleImageHeight
		{
			get { return Properties.Resources.TitleBackground.Height; }
		}

		public int LogPanelBackgroundImageWidth
		{
			get { return Properties.Resources.LogPanelBackground.Width; }
		}

		public int LogPanelBackgroundImageHeight
		{
			get { return Properties.Resources.LogPanelBackground.Height; }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Each entry starts with an empty log. CanExecute keeps its default of true until the
		/// presenter applies the generation options.
		/// </summary>
		public WebGenerateOutputViewModel()
		{
			ListWebGenerationPhase = new List<WebGenerationPhaseInfo>();
			ListWebGenerationPhase.Add(new WebGenerationPhaseInfo
	   		{      
	   			Name = Properties.Resources.GeneratingNewProject_s,
   				Log = string.Empty,		
   				GenerationPhase = WebCommonUtil.GenerationPhase.GenerateProject
	   		});
			ListWebGenerationPhase.Add(new WebGenerationPhaseInfo
	   		{      
	   			Name = Properties.Resources.GeneratingRouteMap_s,
	   			Log = string.Empty,		
	   			GenerationPhase = WebCommonUtil.GenerationPhase.GenerateRouteMap
	   		});
			ListWebGenerationPhase.Add(new WebGenerationPhaseInfo
	   		{      
	   			Name = Properties.Resources.CopyingImages_s,
	   			Log = string.Empty,		
	   			GenerationPhase = WebCommonUtil.GenerationPhase.CopyingImages
	   		});
			ListWebGenerationPhase.Add(new WebGenerationPhaseInfo
	   		{      
	   			Name = Properties.Resources.GeneratingModule_s,
	   			Log = string.Empty,		
	   			GenerationPhase = WebCommonUtil.GenerationPhase.GenerateModule
	   		});
			ListWebGenerationPhase.Add(new WebGenerationPhaseInfo
	   		{      
	   			Name = Properties.Resources.GeneratingComponet_s,
	   			Log = string.Empty,		
	   			GenerationPhase = WebCommonUtil.GenerationPhase.GenerateComponent
	   		});
		}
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
