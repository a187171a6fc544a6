/*
 * A data grid time column that uses its own editing template and carries a PerformValidation flag,
 * false by default, into each editor it builds. The first template request merges a theme resource
 * dictionary into the owning grid so the template named by CellEditingTemplateName can be
 * resolved. Each editing element then gets the flag copied onto the inner element returned by
 * GetTrueChild.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;

#pragma warning disable 1591

namespace Torrimex.iBolt.Common.Controls.ColumnTypes
{
	public class SpecialTimeColumn : TimeColumn
	{

		public static readonly DependencyProperty PerformValidationProperty = DependencyProperty.Register("PerformValidation", typeof(bool), typeof(SpecialTimeColumn), new PropertyMetadata(false));

		public bool PerformValidation
		{
			get { return (bool)GetValue(PerformValidationProperty); }
			set { SetValue(PerformValidationProperty, value); }
		}

		/// <summary>
		/// Cleared after the first ChooseCellTemplate call, so later calls on the same column skip
		/// the merge and the dictionary is added only once per column instance.
		/// </summary>
		private bool firstTime = true;

		protected override string CellEditingTemplateName
		{
			get { return "SpecialTimeTextEditingCellTemplate"; }
		}

		protected override DataTemplate ChooseCellTemplate(bool isEditing)
		{
			if (firstTime)
			{
				this.DataGridOwner.Resources.MergedDictionaries.Add(new ResourceDictionary()
				{ Source = new System.Uri("pack://application:,,,/iBolt.Common;component/Themes/DialogThemes/DataGridColumnTemplates.xaml") });
			}

			firstTime = false;
			return base.ChooseCellTemplate(isEditing);
		}

        protected override System.Windows.FrameworkElement GenerateEditingElement(System.Windows.Controls.DataGridCell cell, object dataItem)
        {
            FrameworkElement element = base.GenerateEditingElement(cell, dataItem);
            FrameworkElement child = GetTrueChild(element, false);
            this.TransferValue(PerformValidationProperty, SpecialTimeTextBox.PerformValidationProperty, child, false);               
            return element;
        }




	}
}
