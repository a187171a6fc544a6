using System;
using System.Windows;
using System.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls
{
	/// <summary>
	/// A container of InputField objects that sets their <see cref="LabelWidth">label widths</see> and
	/// optionally arranges the <see cref="AssumedFieldsCount">fields sizes</see> according to the biggest (the largest width and the height of the largest each).
	/// </summary>
	[TemplatePart(Name = "PART_Panel", Type = typeof(StackPanel))]
	public class InputFieldsGroup : HeaderedItemsControl
	{
		#region Data

		/// <summary>
		/// Identifies the <see cref="LabelWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelWidthProperty =
			InputField.LabelWidthProperty.AddOwner(
				typeof(InputFieldsGroup),
				new FrameworkPropertyMetadata(GridLength.Auto, FrameworkPropertyMetadataOptions.AffectsArrange));

		/// <summary>
		/// Identifies the <see cref="AlignLabels"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AlignLabelsProperty =
			DependencyProperty.Register("AlignLabels", typeof(Boolean), typeof(InputFieldsGroup),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));

		/// <summary>
		/// Identifies the <see cref="AssumedFieldsCount"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AssumedFieldsCountProperty =
			DependencyProperty.Register("AssumedFieldsCount", typeof(int), typeof(InputFieldsGroup), new UIPropertyMetadata(0));
		#endregion


		#region Construction

		static InputFieldsGroup()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(InputFieldsGroup), new FrameworkPropertyMetadata(typeof(InputFieldsGroup)));
		}
		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the width of the labels of all the InputField objects in the item's collection.
		/// This is the length of the InputField's left-most trait of the for "(label|value)".
		/// </summary>
		public GridLength LabelWidth
		{
			get { return (GridLength)GetValue(LabelWidthProperty); }
			set { SetValue(LabelWidthProperty, value); }
		}

		/// <summary>
		/// Specifies whether the all labels of all the InputField objects in the item's collection are of the same width (the width of the widest).
		/// </summary>
		public bool AlignLabels
		{
			get { return (bool)GetValue(AlignLabelsProperty); }
			set { SetValue(AlignLabelsProperty, value); }
		}

		/// <summary>
		/// Set this to define the expected number of input field items to be arranged in the width of the item's collection.
		/// If set greater than 0 then the desired-widths of all fields will be aligned accoring the FieldsWidthOption and
		/// extra space will be required according to the value of this property.
		/// </summary>
		public int AssumedFieldsCount
		{
			get { return (int)GetValue(AssumedFieldsCountProperty); }
			set { SetValue(AssumedFieldsCountProperty, value); }
		}

		#endregion


		#region Presentation

		/// <summary>
		/// to be overridden
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			// The first pass lets every InputField report its natural ActualLabelWidth before any
			// common width is chosen.
			Size ret = base.ArrangeOverride(arrangeBounds);

			if (AlignLabels)
			{ // set the prefered width of all the labels to be the maximal width popssible
				// Only InputField items count toward the widest label, and with none of them the
				// group width becomes zero.
				double width = 0.0;
				foreach (object item in Items)
				{
					InputField inputField = item as InputField;
					if (inputField != null && inputField.ActualLabelWidth > width)
						width = inputField.ActualLabelWidth;
				}
				// Setting LabelWidth here also marks arrange dirty through AffectsArrange, so the
				// fields must pick up the shared width before the second pass.
				LabelWidth = new GridLength(width);
				// The second pass lays the fields out again with the shared label width, and the
				// value from this pass is the one returned.
				ret = base.ArrangeOverride(arrangeBounds); // rearrange again
			}
			return ret;
		}

		/// <summary>
		/// to be overridden
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
		{
			Size size = base.MeasureOverride(constraint);
			// At zero or less the base measure is returned unchanged.
			if (AssumedFieldsCount > 0)
			{
				double height = 0;
				foreach (object item in Items)
				{
					InputField inputField = item as InputField;
					if (inputField != null && inputField.DesiredSize.Height > height)
						height = inputField.DesiredSize.Height;
				}
				// The height is the tallest field times the assumed count plus vertical padding,
				// for example a 24 high field with a count of 3 and padding 4 and 4 gives 80.
				size.Height = height * AssumedFieldsCount + Padding.Top + (double)Padding.Bottom;
			}
			return size;

		}

		#endregion
	}
}
