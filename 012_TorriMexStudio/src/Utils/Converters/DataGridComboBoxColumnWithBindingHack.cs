/*
 * A DataGridComboBoxColumn that gives both the display element and the editing element of each
 * cell an items source. When SourcePath is set, the list is read per row by reflection from the
 * row's HierarchyItemView.Data. Otherwise the column's own ItemsSource binding is copied onto the
 * element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.ViewModel;
using System.Reflection;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    public class DataGridComboBoxColumnWithBindingHack : DataGridComboBoxColumn
    {
        public PropertyPath SourcePath { get; set; }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement comboBox = base.GenerateEditingElement(cell, dataItem);
            SetItemsSourceObject(dataItem, comboBox);
            return comboBox;
        }


        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement textBlock = base.GenerateElement(cell, dataItem);
            SetItemsSourceObject(dataItem, textBlock);
            return textBlock;
        }

        private void SetItemsSourceObject(object dataItem, FrameworkElement element)
        {
            if (SourcePath != null)
            {
                string path = SourcePath.Path;
                // Only the last path segment is used: "Data.Options" gives "Options". A path
                // without a dot is used whole, since LastIndexOf returns -1.
                string prop = path.Substring(path.LastIndexOf('.') + 1);

                HierarchyItemView item = (HierarchyItemView)dataItem;
                // The list is assigned once rather than bound, so a later change to that property
                // does not reach an element already generated.
                PropertyInfo pi = item.Data.GetType().GetProperty(prop);
                ((ItemsControl)element).ItemsSource = (System.Collections.IEnumerable)pi.GetValue(item.Data, null);
            }
            else
                CopyItemsSource(element);
        }

        private void CopyItemsSource(FrameworkElement element)
        {
            BindingOperations.SetBinding(element, ItemsControl.ItemsSourceProperty, BindingOperations.GetBinding(this, ItemsControl.ItemsSourceProperty));
        }

    }
}
