/*
 * Wraps a SliderControl with a fit-to-pane flag: each change of IsFitToPane raises the bubbling
 * IsFitToPaneChanged routed event, and each slider change reported by the inner control clears the
 * flag before forwarding SliderValueChanged. SliderZoomValue lets code set the zoom without
 * clearing the flag by detaching its own handler around the assignment, then raising
 * SliderValueChanged itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Common.Controls
{
	public partial class SliderWithFitToPaneButton : ContentControl
	{
		public static readonly DependencyProperty IsFitToPaneProperty = DependencyProperty.Register(
			"IsFitToPane",
			typeof(bool),
			typeof(SliderWithFitToPaneButton),
			new UIPropertyMetadata(
				false, 
				new PropertyChangedCallback(FitToPanePopertyChanged)
			)
		);

		public static readonly RoutedEvent IsFitToPaneChangedEvent = EventManager.RegisterRoutedEvent(
			"IsFitToPaneChanged", 
			RoutingStrategy.Bubble, 
			typeof(RoutedEventHandler), 
			typeof(SliderWithFitToPaneButton)
		);

		public event RoutedEventHandler IsFitToPaneChanged
		{
			add { AddHandler(IsFitToPaneChangedEvent, value); }
			remove { RemoveHandler(IsFitToPaneChangedEvent, value); }
		}

		public static readonly DependencyProperty SliderMaxValueProperty = DependencyProperty.Register("SliderMaxValue", typeof(double), typeof(SliderWithFitToPaneButton), new UIPropertyMetadata(default(double)));
		public double SliderMaxValue
		{
			get { return (double)GetValue(SliderMaxValueProperty); }
			set { SetValue(SliderMaxValueProperty, value); }
		}

		public static readonly DependencyProperty SliderMinValueProperty = DependencyProperty.Register("SliderMinValue", typeof(double), typeof(SliderWithFitToPaneButton), new UIPropertyMetadata(default(double)));
		public double SliderMinValue
		{
			get { return (double)GetValue(SliderMinValueProperty); }
			set { SetValue(SliderMinValueProperty, value); }
		}

		public static readonly DependencyProperty SliderCenterValueProperty = DependencyProperty.Register("SliderCenterValue", typeof(double), typeof(SliderWithFitToPaneButton), new UIPropertyMetadata(default(double)));
		public double SliderCenterValue
		{
			get { return (double)GetValue(SliderCenterValueProperty); }
			set { SetValue(SliderCenterValueProperty, value); }
		}

		public bool IsFitToPane
		{
			get { return (bool)GetValue(IsFitToPaneProperty); }
			set { SetValue(IsFitToPaneProperty, value); }
		}

		/// <summary>
		/// Exposes the inner slider's value as a whole number; the getter truncates, so 149.9 reads
		/// as 149.
		/// </summary>
		public Int32 SliderZoomValue
		{
			get
			{
				return (Int32)sliderControl.SliderValue;
			}
			set
			{
				if (sliderControl.SliderValue != (double)value)
				{
					// Detaching first keeps sliderControl_SliderValueChanged from running during
					// this assignment, so setting the zoom from code does not end fit-to-pane
					// mode; the value still passes through SliderControl's clamping setter.
					sliderControl.SliderValueChanged -= sliderControl_SliderValueChanged;
					sliderControl.SliderValue = value;
					sliderControl.SliderValueChanged += sliderControl_SliderValueChanged;
					OnSliderValueChanged();
				}
			}
		}

		public event EventHandler SliderValueChanged;

		/// <summary>
		/// Fires on every change of IsFitToPane, including changes made from code, with this
		/// control as the source.
		/// </summary>
		private static void FitToPanePopertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			((UIElement)sender).RaiseEvent(new RoutedEventArgs(IsFitToPaneChangedEvent, sender));
		}

		public SliderWithFitToPaneButton()
		{
			this.InitializeComponent();

			sliderControl.SliderValueChanged += sliderControl_SliderValueChanged;
		}

		private void sliderControl_SliderValueChanged(Object sender, EventArgs e)
		{
			// A slider change ends fit-to-pane mode; setting the flag to false raises
			// IsFitToPaneChanged through the property callback.
			if (this.IsFitToPane)
			{
				this.IsFitToPane = false;
			}

			this.OnSliderValueChanged();
		}

		protected void OnSliderValueChanged()
		{
			if (SliderValueChanged != null)
			{
				SliderValueChanged(this, EventArgs.Empty);
			}
		}
	}
}
