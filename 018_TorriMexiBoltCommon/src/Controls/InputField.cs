using System.Windows;
using System.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls
{
    /// <summary>
    /// One "label | value" row of an InputFieldsGroup; the group reads ActualLabelWidth to line up
    /// the labels and sets LabelWidth on its fields.
    /// </summary>
    public class InputField : HeaderedContentControl
    {
        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.Register("LabelWidth", typeof(GridLength), typeof(InputField),
            new FrameworkPropertyMetadata(GridLength.Auto, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.Inherits));

        public GridLength LabelWidth
        {
            get { return (GridLength)GetValue(LabelWidthProperty); }
            set { SetValue(LabelWidthProperty, value); }
        }

        /// <summary>
        /// The width the header takes when drawn at its natural size.
        /// </summary>
        public double ActualLabelWidth
        {
            get
            {
                var label = Header as UIElement;
                return label == null ? 0 : label.DesiredSize.Width;
            }
        }
    }
}
