/*
 * Builds the grid column used to pick a font face: a combo box listing every logical font and
 * bound to each row's Data.LogFont. Writes go back on every selection change, so the row's LogFont
 * setter runs at once.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DataGrid = System.Windows.Controls.DataGrid;
using System.Windows.Data;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.Font;

namespace TorriMex.Studio.Environment
{
  /// <summary>
  /// Font Family Column Factory
  /// </summary>
  class FontFamilyColumnFactory : IColumnFactory
  {
    #region Methods

    public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
    {
      ComboBoxColumn cellTemplate = new ComboBoxColumn()
      {
        Binding = new Binding()
        {
          UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
          Path = new PropertyPath("Data.LogFont")
        },
        ItemsSource = LogFontsManager.AllLogicalFonts
      };
      // This sets the row height of the whole owning grid, not just of this column.
      columnOwner.RowHeight = 23.630000000000003;
      cellTemplate.Width = 163.32;
      List<IElementExtender> elementExtenders = cellTemplate.EditingElementExtenders;
      elementExtenders.Add(new FontsExtender() as IElementExtender);
      return cellTemplate;
    }

    #endregion
  }
}
