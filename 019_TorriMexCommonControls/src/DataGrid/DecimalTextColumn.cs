/*
 * Text column for decimal values that caps input length on its editing TextBox and names the
 * template used when a cell is edited.
 */
using System.Windows.Controls;
using System.Windows;

namespace TorriMex.Common.Controls.DataGrid
{
	public class DecimalTextColumn : BaseTextColumn
	{
		#region Dependency properties

		public static readonly DependencyProperty MaxLengthProperty =
			DependencyProperty.Register("MaxLength", typeof(int), typeof(DecimalTextColumn), new UIPropertyMetadata(0));

		#endregion

		#region Public properties

		public int MaxLength
		{
			get { return (int)GetValue(MaxLengthProperty); }
			set { SetValue(MaxLengthProperty, value); }
		}

		#endregion

		#region Overridden methods

		protected override void ApplyExtendedProperties(TextBox txt)
		{
			// Zero, the registered default, and negative values leave the TextBox's own MaxLength
			// unchanged, so no cap is added.
			if (MaxLength > 0)
			{
				txt.MaxLength = MaxLength;
			}
		}

		protected internal override string CellEditingTemplateName
		{
			get
			{
				return "DecimalTextEditingCellTemplate";
			}
		}

		#endregion
	}
}
