/*
 * Drives the WPF mobile preview pane. The constructor makes a MobilePreviewData the DataContext,
 * resolves the persisted device and orientation, and computes the device's DPI and its size in
 * Windows pixels. It then builds the UI, hosts a MobilePreviewControl, wires commands and event
 * handlers, and restores fit-to-pane or zoom. Afterwards, changes to the data object reach
 * MobilePreviewPresenter_PropertyChanged: orientation and device changes recompute sizes, zoom and
 * a new rendering, while fit-to-pane and zoom changes only reposition. Refresh supplies the form
 * to draw, caches it for later re-renders and applies the form's orientation lock.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Frame;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using TorriMex.Common;
using Expression = System.Linq.Expressions.Expression;
using System.Windows.Controls;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox;
using TorriMex.Studio.Properties;
using System.Linq;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using Property = TorriMex.Studio.Property;
using System.Windows.Media;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton;

namespace TorriMex.Studio.Program.MobilePreview
{
	public partial class MobilePreviewPresenter : PresenterBase
	{
		public MobilePreviewControl MobilePreviewControl { get; private set; }

		/// <summary>
		/// Cached by Refresh and reused when orientation or device changes re-render. Null until
		/// Refresh has run.
		/// </summary>
		private ComponentCollection designerComponentCollection;

		/// <summary>
		/// Device resolution converted from device DPI to screen DPI. Set by
		/// CalculateDeviceSizeOnWindows, with the axes swapped for landscape.
		/// </summary>
		private int deviceWidthOnWindows;

		private int deviceHeightOnWindows;

		/// <summary>
		/// Device pixels per inch: the diagonal in pixels divided by the diagonal in inches.
		/// Example: 640 x 1136 at 4 inches gives sqrt(1700096) / 4 = 325.97, rounded up to 326.
		/// </summary>
		private int deviceDPI;

		private FormData formData;

		#region Initialization

		public MobilePreviewPresenter(MobilePreviewPersistentData persistentData)
		{
			DataContext = new MobilePreviewData(); //note: must be assigned before InitComponent() because the XAML depends on it
			// Runs before RegisterEventHandlers, so the Orientation and Device changes made here
			// raise events nobody handles yet. Sizes are therefore computed directly.
			InitializeDeviceInformation(persistentData.DeviceName, persistentData.Orientation);

			InitializeComponent();
			// Needs the buttons created by InitializeComponent, so it cannot move above it.
			UpdateButtonState(((MobilePreviewData)DataContext).Orientation);
			PreviewArea.Child = MobilePreviewControl = new MobilePreviewControl();
			AddCommandBindings();
			RegisterEventHandlers();

			((MobilePreviewData)DataContext).IsFitToPane = persistentData.IsFitToPane;

			// A stored zoom is restored only outside fit-to-pane mode, since fit mode derives the
			// zoom from the grid size. A stored value of zero or less falls back to the slider's
			// center value.
			if(!((MobilePreviewData)DataContext).IsFitToPane)
			{
				if (persistentData.PreviewZoomPercentage > 0)
					((MobilePreviewData)DataContext).PreviewZoomPercentage = persistentData.PreviewZoomPercentage;
				else
					((MobilePreviewData)DataContext).PreviewZoomPercentage = (int)zoomSlider.SliderCenterValue;
			}
		}

		private void InitializeDeviceInformation(string deviceName, string orientation)
		{
			var mobilePreviewData = (MobilePreviewData)DataContext;
			SetDevice(deviceName, orientation);
			// Same diagonal DPI formula as the Device branch of the property-changed handler. Both
			// must stay in step.
			deviceDPI = (int)Math.Ceiling(Math.Sqrt(Math.Pow(mobilePreviewData.Device.XResolution, 2) + Math.Pow(mobilePreviewData.Device.YResolution, 2)) / mobilePreviewData.Device.SizeInInches);
			CalculateDeviceSizeOnWindows(mobilePreviewData.Orientation);
		}

		private void SetDevice(string deviceName, string orientation)
		{
			var mobilePreviewData = (MobilePreviewData)DataContext;
			// An unknown name falls back to the first entry of MobileDeviceCollection, which is
			// DefaultDevice when the environment has no devices.
			MobileDeviceItem mobileDeviceItem = StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemByName(deviceName);

			if (mobileDeviceItem == null)
				mobileDeviceItem = (MobileDeviceItem)(mobilePreviewData.MobileDeviceCollection[0]);

			// The string is matched against the enum names. An empty or unmatched value leaves the
			// current orientation unchanged.
			if (! string.IsNullOrEmpty(orientation))
			{
				if (orientation == MobilePreviewOrientation.Portrait.ToString())
					mobilePreviewData.Orientation = MobilePreviewOrientation.Portrait;
				else if (orientation == MobilePreviewOrientation.Landscape.ToString())
					mobilePreviewData.Orientation = MobilePreviewOrientation.Landscape;
			}

			mobilePreviewData.Device = mobileDeviceItem;
		}

		#endregion Initialization

		#region Event Handling

		/// <summary>
		/// Routed commands bound in AddCommandBindings. Executing one sets the orientation on the
		/// data object, and the property-changed handler does the rest.
		/// </summary>
		public static readonly RoutedCommand PortraitCommand = new RoutedCommand("Portrait", typeof(MobilePreviewPresenter));
		public static readonly RoutedCommand LandscapeCommand = new RoutedCommand("Landscape", typeof(MobilePreviewPresenter));

		private void AddCommandBindings()
		{
			CommandBindings.Add(new CommandBinding(PortraitCommand, CommandExecute, QueryCommandExecute));
			CommandBindings.Add(new CommandBinding(LandscapeCommand, CommandExecute, QueryCommandExecute));
		}

		private void QueryCommandExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Both orientation commands are always executable here. Locking is done in Refresh by
			// disabling the buttons instead.
			if ((e.Command == PortraitCommand) || (e.Command == LandscapeCommand))
				e.CanExecute = true;
		}

		private void CommandExecute(object sender, ExecutedRoutedEventArgs args)
		{
			if (args.Command == PortraitCommand)
				((MobilePreviewData)DataContext).Orientation = MobilePreviewOrientation.Portrait;
			else if (args.Command == LandscapeCommand)
				((MobilePreviewData)DataContext).Orientation = MobilePreviewOrientation.Landscape;
		}

		private void UpdateButtonState(MobilePreviewOrientation orientation)
		{
			// Any value other than Portrait checks the landscape button.
			if (orientation == MobilePreviewOrientation.Portrait)
				PortraitButton.IsChecked = true;
			else
				LandscapeButton.IsChecked = true;
		}

		private void RegisterEventHandlers()
		{
			PreviewGrid.SizeChanged += PreviewGrid_SizeChanged;
			((MobilePreviewData)DataContext).PropertyChanged += MobilePreviewPresenter_PropertyChanged;
			zoomSlider.SliderValueChanged += zoomSlider_SliderValueChanged;
			zoomSlider.IsFitToPaneChanged += zoomSlider_IsFitToPaneChanged;		
		}

		#endregion Event Handling

		#region Updates

		/// <summary>
		/// formData and designerComponentCollection are stored first, because the Device and
		/// Orientation assignments below can raise handlers that re-render with these fields.
		/// </summary>
		public void Refresh(FormData formData, ComponentCollection designerComponentCollection)
		{
			this.designerComponentCollection = designerComponentCollection;
			this.formData = formData;
			var mobilePreviewData = (MobilePreviewData)DataContext;
			string deviceName = mobilePreviewData.Device.Name;
			// The device is looked up again by name, so an edited environment entry replaces the
			// held instance. The assignment raises a Device change only when a different non-null
			// item comes back.
			mobilePreviewData.Device = StudioEnvironment.MobileDeviceItemCollection.MobileDeviceItemByName(deviceName);

			if (mobilePreviewData.Device == null)
				mobilePreviewData.Device = ((MobileDeviceItem)(mobilePreviewData.MobileDeviceCollection[0]));

			// An orientation lock forces that orientation, which re-renders through the handler,
			// and disables the other button. Without a lock, both buttons are enabled.
			if(formData.PropList.OrientationLock == OrientationLock.Landscape)
			{
				((MobilePreviewData)DataContext).Orientation = MobilePreviewOrientation.Landscape;
				LandscapeButton.IsEnabled = true;
				PortraitButton.IsEnabled = false;
			}
			else if (formData.PropList.OrientationLock == OrientationLock.Portrait)
			{
				((MobilePreviewData)DataContext).Orientation = MobilePreviewOrientation.Portrait;
				LandscapeButton.IsEnabled = false;
				PortraitButton.IsEnabled = true;
			}
			else
			{
				LandscapeButton.IsEnabled = true;
				PortraitButton.IsEnabled = true;
			}
			// Renders once more, even when no property handler fired above.
			MobilePreviewControl.Refresh(formData, deviceWidthOnWindows, deviceHeightOnWindows, mobilePreviewData.Device.MobileDeviceOS, designerComponentCollection);
		}

		/// <summary>
		/// Converts device pixels to Windows pixels as pixels * screenDPI / deviceDPI, in integer
		/// arithmetic. Example: 640 x 1136 at 326 DPI on a 96 DPI screen gives 61440 / 326 = 188
		/// and 109056 / 326 = 334.
		/// </summary>
		private void CalculateDeviceSizeOnWindows(MobilePreviewOrientation orientation)
		{
			int xDevicePixels, yDevicePixels;

			if(orientation == MobilePreviewOrientation.Portrait)
			{
				xDevicePixels = ((MobilePreviewData)DataContext).Device.XResolution;
				yDevicePixels = ((MobilePreviewData)DataContext).Device.YResolution;

			}
			else
			{
				xDevicePixels = ((MobilePreviewData)DataContext).Device.YResolution;
				yDevicePixels = ((MobilePreviewData)DataContext).Device.XResolution;
			}

			// With a DPI of zero, the previous width and height are kept.
			if (deviceDPI > 0)
			{
				float dpiX, dpiY;

				// A Graphics for the desktop window supplies the screen DPI. It is disposed as
				// soon as the two values are read.
				using (Graphics gr = Graphics.FromHwnd(IntPtr.Zero))
				{
					dpiX = gr.DpiX;
					dpiY = gr.DpiY;
				}

				deviceWidthOnWindows = xDevicePixels * (int)dpiX / deviceDPI;
				deviceHeightOnWindows = yDevicePixels * (int)dpiY / deviceDPI;
			}
		}

		/// <summary>
		/// In fit mode the zoom becomes the largest scale at which the whole frame fits the grid.
		/// Example: a 400 x 600 grid and a 300 x 700 frame give min(1.33, 0.857), stored as 85.
		/// </summary>
		private void CalculateAndUpdateSliderValue(double gridWidth, double gridHeight)
		{
			if (((MobilePreviewData)DataContext).IsFitToPane)
			{
				// The PreviewZoomPercentage handler pushes the value into the slider, so the
				// slider's value handler is detached while the fitted value is stored.
				zoomSlider.SliderValueChanged -= zoomSlider_SliderValueChanged;

				((MobilePreviewData)DataContext).PreviewZoomPercentage = (int)(CalculateScalingFactorForImage(gridWidth, gridHeight, CalculateFrameSize(deviceWidthOnWindows, deviceHeightOnWindows)) * 100);

				zoomSlider.SliderValueChanged += zoomSlider_SliderValueChanged;
			}

			// Runs in both modes, so the preview is re-centred after every grid, device or
			// orientation change.
			UpdatePreviewControlInfoForSlider(gridWidth, gridHeight);
		}
		#endregion
		
        /// <summary>
        /// Builds a throwaway frame configurator for the current OS, tablet flag and orientation,
        /// only to read the frame size for the given device size.
        /// </summary>
        private System.Drawing.Size CalculateFrameSize(int deviceWidthOnWindows, int deviceHeightOnWindows)
		{
			var mobilePreviewData = (MobilePreviewData)DataContext;
			MobilePhoneImageBuilder phoneImageContructor = MobilePhoneImageBuilder.CreateFrameConfigurator(mobilePreviewData.Device.MobileDeviceOS, mobilePreviewData.Device.IsTablet, mobilePreviewData.Orientation);
			phoneImageContructor.DeviceSize = new System.Drawing.Size(deviceWidthOnWindows, deviceHeightOnWindows);

			return phoneImageContructor.FrameSize;
		}        
        private double CalculateScalingFactorForImage(double gridWidth, double gridHeight, System.Drawing.Size frameSize)
		{
			double scalingFactor = 0;

			// Returns 0 while the device size is unknown, which yields a zoom of 0 in fit mode.
			if (deviceHeightOnWindows > 0 && deviceWidthOnWindows > 0)
			{
				double previewAreaWidth = gridWidth;
				double previewAreaHeight = gridHeight;

				scalingFactor = Math.Min(previewAreaWidth / frameSize.Width, previewAreaHeight / frameSize.Height);
			}

			return scalingFactor;
		}

		/// <summary>
		/// Centres the frame, scaled by the current zoom, in the grid and passes scale, builder and
		/// bounds to the preview control. On an axis where the frame is larger than the grid, the
		/// offset is 0 so scrolling starts at the frame's edge. Example: a 400-wide grid and a
		/// 300-wide frame at 100% give X = 50.
		/// </summary>
		private void UpdatePreviewControlInfoForSlider(double gridWidth, double gridHeight)
		{
			double scalingFactor = ((MobilePreviewData)DataContext).PreviewZoomPercentage / 100.0;
			MobilePhoneImageBuilder phoneImageContructor = MobilePhoneImageBuilder.CreateFrameConfigurator(((MobilePreviewData)DataContext).Device.MobileDeviceOS, ((MobilePreviewData)DataContext).Device.IsTablet, ((MobilePreviewData)DataContext).Orientation);
			phoneImageContructor.DeviceSize = new System.Drawing.Size(deviceWidthOnWindows, deviceHeightOnWindows);
			System.Drawing.Size frameSize = phoneImageContructor.FrameSize;

			System.Drawing.Rectangle drawingBounds = Rectangle.Empty;
			drawingBounds.Width = (int)Math.Ceiling(frameSize.Width * scalingFactor);
			drawingBounds.Height = (int)Math.Ceiling(frameSize.Height * scalingFactor);

			if (gridWidth > drawingBounds.Width)
				drawingBounds.X = (int)Math.Ceiling((gridWidth - drawingBounds.Width) / 2.0);
			else
				drawingBounds.X = 0;

			if (gridHeight > drawingBounds.Height)
				drawingBounds.Y = (int)Math.Ceiling((gridHeight - drawingBounds.Height) / 2.0);
			else
				drawingBounds.Y = 0;

			// position
			drawingBounds.X = drawingBounds.X + this.MobilePreviewControl.AutoScrollPosition.X;
			// AutoScrollPosition is zero or negative once scrolled, so adding it shifts the bounds
			// with the scroll offset.
			drawingBounds.Y = drawingBounds.Y + this.MobilePreviewControl.AutoScrollPosition.Y;

			this.MobilePreviewControl.Configure(scalingFactor, phoneImageContructor, drawingBounds);
		}
        
        #region Event Handlers

        private void PreviewGrid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// A grid resize refits the zoom in fit mode and always re-centres.
			CalculateAndUpdateSliderValue(e.NewSize.Width, e.NewSize.Height);			
		}

		private void MobilePreviewPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only events carrying values are acted on. MobilePreviewData's setters always send
			// this type.
			PropertyValueEventArgs valueEventArgs = e as PropertyValueEventArgs;

			if(valueEventArgs != null)
			{
				if (valueEventArgs.PropertyName == "Orientation")
				{
					UpdateButtonState(((MobilePreviewData)DataContext).Orientation);
					// Uses the orientation from the event, since the device size must follow the
					// new axes before the zoom and rendering.
					CalculateDeviceSizeOnWindows((MobilePreviewOrientation)valueEventArgs.NewValue);					
					CalculateAndUpdateSliderValue(PreviewGrid.RenderSize.Width, PreviewGrid.RenderSize.Height);
					MobilePreviewControl.Invalidate();
					MobilePreviewControl.Refresh(formData, deviceWidthOnWindows, deviceHeightOnWindows, ((MobilePreviewData)DataContext).Device.MobileDeviceOS, designerComponentCollection);
				}
				else if (valueEventArgs.PropertyName == "Device")
				{
					// A new device changes DPI and resolution, so DPI, device size, zoom and
					// rendering are redone in that order.
					deviceDPI = (int)Math.Ceiling(Math.Sqrt(Math.Pow(((MobilePreviewData)DataContext).Device.XResolution, 2) + Math.Pow(((MobilePreviewData)DataContext).Device.YResolution, 2)) / ((MobilePreviewData)DataContext).Device.SizeInInches);
					CalculateDeviceSizeOnWindows(((MobilePreviewData)DataContext).Orientation);
					CalculateAndUpdateSliderValue(PreviewGrid.RenderSize.Width, PreviewGrid.RenderSize.Height);
					MobilePreviewControl.Invalidate();
					MobilePreviewControl.Refresh(formData, deviceWidthOnWindows, deviceHeightOnWindows, ((MobilePreviewData)DataContext).Device.MobileDeviceOS, designerComponentCollection);
				}
				else if (valueEventArgs.PropertyName == "IsFitToPane")
				{
					// Keeps the slider's own flag in step when the change came from code, such as
					// the constructor.
					zoomSlider.IsFitToPane = (bool)valueEventArgs.NewValue;
					CalculateAndUpdateSliderValue(PreviewGrid.RenderSize.Width, PreviewGrid.RenderSize.Height);
					MobilePreviewControl.Invalidate(true);
				}
				else if (valueEventArgs.PropertyName == "PreviewZoomPercentage")
				{
					// Mirrors the zoom into the slider, then only re-centres and repaints. No new
					// form bitmap is rendered for a zoom change.
					zoomSlider.SliderZoomValue = (int)valueEventArgs.NewValue;
					UpdatePreviewControlInfoForSlider(PreviewGrid.RenderSize.Width, PreviewGrid.RenderSize.Height);
					MobilePreviewControl.Invalidate(true);
				}
			}
		}

		private void mobileDeviceCombo_DropDownOpened(object sender, EventArgs e)
		{
			// The current device equals DefaultDevice only through the fallback paths, so the
			// error is shown when the environment offered no matching device.
			if (((MobilePreviewData)DataContext).Device == ((MobilePreviewData)DataContext).DefaultDevice)
				MgMessageBox.ErrorBox(Properties.Resources.MobileDeviceItemListEmptyErrMsg_s);

			((TorriMex.Studio.Controls.CaptureNotifyingComboBox)sender).NotifyDropDownClosed();
		}

		/// <summary>
		/// Slider changes flow into the data object, whose property-changed handler performs the
		/// update.
		/// </summary>
		private void zoomSlider_IsFitToPaneChanged(object sender, RoutedEventArgs e)
		{
			((MobilePreviewData)DataContext).IsFitToPane = zoomSlider.IsFitToPane;
		}

		private void zoomSlider_SliderValueChanged(object sender, EventArgs e)
		{
			((MobilePreviewData)DataContext).PreviewZoomPercentage = zoomSlider.SliderZoomValue;
		}

		#endregion
	}
}
