/*
 * A text column for color names. Its display and edit cell templates are looked up by the key
 * names below, in a XAML dictionary that the column merges into its owning grid's resources the
 * first time it is asked for a template.
 */
using System.Windows;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;

namespace TorriMex.Studio.Forms.Dialog.Color
{
    class ColorNameColumn : TextColumn
    {
        /// <summary>
        /// This flag is per instance, so each new column merges the dictionary once.
        /// </summary>
        private bool firstTime = true;
        protected override DataTemplate ChooseCellTemplate(bool isEditing)
        {
            if (firstTime)
            {
                DataGridOwner.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/TorriMex.Studio;component/Forms/Dialog/Color/ColorColumnsTemplates.xaml") });
            }
            firstTime = false;
            return base.ChooseCellTemplate(isEditing);
        }


        protected override string CellEditingTemplateName
        {
            get
            {
                return "ColorNameEditableCellTemplate";
            }
        }

        protected override string CellTemplateName
        {
            get
            {
                return "ColorNameROCellTemplate";
            }
        }
    }
}
