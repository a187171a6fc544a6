/*
 * Provides a zoom slider with plus and minus buttons that step SliderValue to multiples of
 * LargeChange, clamped between MinValue and MaxValue. Holding a button down starts a
 * DispatcherTimer that repeats the step every 170 ms until the matching mouse-up stops it.
 * SliderValueChanged is raised only from Zoomer's ValueChanged handler, not from the SliderValue
 * setter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace TorriMex.Common.Controls
{
	public partial class SliderControl : ContentControl
	{
		public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(SliderControl), new UIPropertyMetadata(default(double)));
		public double MaxValue
		{
			get { return (double)GetValue(MaxValueProperty); }
			set { SetValue(MaxValueProperty, value); }
		}

		public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(SliderControl), new UIPropertyMetadata(default(double)));
		public double MinValue
		{
			get { return (double)GetValue(MinValueProperty); }
			set { SetValue(MinValueProperty, value); }
		}

		public static readonly DependencyProperty CenterValueProperty = DependencyProperty.Register("CenterValue", typeof(double), typeof(SliderControl), new UIPropertyMetadata(default(double)));
		public double CenterValue
		{
			get { return (double)GetValue(CenterValueProperty); }
			set { SetValue(CenterValueProperty, value); }
		}

		public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register("SliderValue", typeof(double), typeof(SliderControl), new UIPropertyMetadata(default(double)));
		/// <summary>
		/// Clamping happens only in this CLR setter; a binding or a direct SetValue on
		/// SliderValueProperty bypasses it.
		/// </summary>
		public double SliderValue
		{
			get { return (double)GetValue(SliderValueProperty); }
			set
			{
				if (value > MaxValue)
				{
					value = MaxValue;
				}
				else if (value < MinValue)
				{
					value = MinValue;
				}

				SetValue(SliderValueProperty, value);
			}
		}

		/// <summary>
		/// Step size for the buttons and the grid that stepped values snap to.
		/// </summary>
		private const Int32 LargeChange = 10;

		/// <summary>
		/// Each press creates a new timer in these fields, and the mouse-up handlers stop whichever
		/// timer the field holds at that moment.
		/// </summary>
		private DispatcherTimer dispatcherZoomPlusTimer;
		private DispatcherTimer dispatcherZoomMinusTimer;

		public event EventHandler SliderValueChanged;

		public SliderControl()
		{
			this.InitializeComponent();
			// Runs after InitializeComponent, since Zoomer exists only once the markup is loaded.
			this.Zoomer.Value = 100;
		}

		/// <summary>
		/// Rounds down to the multiple of LargeChange below and adds one step: 95 becomes 95 - 5 +
		/// 10 = 100, and 100 becomes 110, before the setter clamps at MaxValue.
		/// </summary>
		private void IncreaseSliderValue()
		{
			// Ensure we are performing zoom in percentages according to PRD.
			this.SliderValue = this.SliderValue - (this.SliderValue % LargeChange) + LargeChange;
		}

		/// <summary>
		/// A value off the grid snaps down to the multiple below it (95 to 90); a value on the grid
		/// drops a full step (90 to 80); the setter then clamps at MinValue.
		/// </summary>
		private void DecreaseSliderValue()
		{
			// Ensure we are performing zoom in percentages according to PRD.
			if (this.SliderValue % LargeChange > 0)
			{
				this.SliderValue -= this.SliderValue % LargeChange;
			}
			else
			{
				this.SliderValue -= LargeChange;
			}
		}

		private void Zoomer_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			this.OnSliderValueChanged();
		}

		private void ZoomPlus_Click(object sender, RoutedEventArgs e)
		{
			this.IncreaseSliderValue();
		}

		private void ZoomMinus_Click(object sender, RoutedEventArgs e)
		{
			this.DecreaseSliderValue();
		}

		/// <summary>
		/// The event carries no data, so a handler that needs the value has to read SliderValue.
		/// </summary>
		protected void OnSliderValueChanged()
		{
			if (SliderValueChanged != null)
			{
				SliderValueChanged(this, EventArgs.Empty);
			}
		}

		private void ZoomMinus_MouseDown(object sender, MouseButtonEventArgs e)
		{
			dispatcherZoomMinusTimer = new DispatcherTimer();
			dispatcherZoomMinusTimer.Tick += new EventHandler(dispatcherTimerMinus_Tick);
			// Repeats the decrease every 170 ms until ZoomMinus_PreviewMouseUp stops the timer.
			dispatcherZoomMinusTimer.Interval = new TimeSpan(0, 0, 0, 0, 170);
			dispatcherZoomMinusTimer.Start();
		}

		private void dispatcherTimerMinus_Tick(object sender, EventArgs e)
		{
			DecreaseSliderValue();
		}

		private void ZoomPlus_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			dispatcherZoomPlusTimer = new DispatcherTimer();
			dispatcherZoomPlusTimer.Tick += new EventHandler(dispatcherTimerPlus_Tick);
			dispatcherZoomPlusTimer.Interval = new TimeSpan(0, 0, 0, 0, 170);
			dispatcherZoomPlusTimer.Start();
		}

		private void dispatcherTimerPlus_Tick(object sender, EventArgs e)
		{
			IncreaseSliderValue();
		}

		/// <summary>
		/// The null check covers a mouse-up that arrives with no timer having been created for this
		/// button.
		/// </summary>
		private void ZoomPlus_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (dispatcherZoomPlusTimer != null)
			{
				dispatcherZoomPlusTimer.Stop();
			}
		}

		private void ZoomMinus_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (dispatcherZoomMinusTimer != null)
			{
				dispatcherZoomMinusTimer.Stop();
			}
		}
	}
}
