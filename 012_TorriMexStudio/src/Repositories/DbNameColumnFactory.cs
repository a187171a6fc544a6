/*
 * Builds the grid column for a database name: a zoomable text box bound to the row's property
 * under Data. Its zoom opens a file picker, enabled only for file-based databases. The column's
 * maximum width is sized from the MaxLength in the property's ColumnProperties attribute.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Repositories
{
  class DbNameColumnFactory : IColumnFactory
  {
    double layoutWeight;
    int maxTextLength;
    public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
    {
      DataGridColumn dbNameColumn = new ZoomableTextBoxColumn();
      // This must run before the width is computed. Without the attribute, the fields keep
      // whatever an earlier call on this factory left, or zero.
      ReadFactoryParams(propertyInfo);

      Binding binding = new Binding("Data." + propertyInfo.Name);
      // Edits reach the source only when the cell loses focus, and SourceUpdated fires so
      // listeners see them.
      binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
      binding.NotifyOnSourceUpdated = true;
      ((DataGridBoundColumn)dbNameColumn).Binding = binding;
      ((ZoomableTextBoxColumn)dbNameColumn).ZoomType = ZoomType.SelectOpenFile;

      var zoomEnabledBinding = new Binding();
      zoomEnabledBinding.Path = new PropertyPath("Data.IsFileBasedDb");
      BindingOperations.SetBinding(dbNameColumn, ZoomableTextBoxColumn.IsZoomEnabledProperty, zoomEnabledBinding);

      var zoomButtonVisibilityBinding = UIUtils.GetZoomButtonVisibilityBinding();
      ((MultiBinding)zoomButtonVisibilityBinding).Bindings.Add(zoomEnabledBinding);
      BindingOperations.SetBinding(dbNameColumn, ZoomableTextBoxColumn.ZoomButtonVisibilityProperty, zoomButtonVisibilityBinding);
      // The width is measured on MaxLength + 3 wide 'W' characters in the grid's font; for
      // MaxLength 10 that is 13 characters.
      dbNameColumn.MaxWidth = UIUtils.GetTextRenderWidth(new String('W', maxTextLength + 3), new ControlFontInfoAdapter(columnOwner), new Control());

      return dbNameColumn;
    }
    protected void ReadFactoryParams(PropertyInfo propertyInfo)
    {
      object[] columnProperties = propertyInfo.GetCustomAttributes(typeof(ColumnPropertiesAttribute), false);
      if (columnProperties != null && columnProperties.Length > 0)
      {
        ColumnPropertiesAttribute columnFactoryParams = columnProperties[0] as ColumnPropertiesAttribute;
        layoutWeight = columnFactoryParams.LayoutWeight;
        maxTextLength = columnFactoryParams.MaxLength;
      }
    }
  }
}
