/*
 * Builds the Trigger column of the user event grid as a VariantColumn that picks a cell editor
 * from each row's TriggerType. System and internal events get zoomable read-only text, timers get
 * an editable interval, expressions get an element reference column, and no event gets a hidden
 * cell. The column's minimum width is raised to the widest variation, and the column gets a
 * proportional layout rule.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using com.torrimex.util;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Utils.Converters;
using DataGrid = System.Windows.Controls.DataGrid;

namespace TorriMex.Studio.Program.UserEvents
{
    class UserEventTriggerColumnFactory : IColumnFactory
    {
        public DataGridColumn CreateColumn(DataGrid columnOwner, PropertyInfo propertyInfo)
        {
            var column = new VariantColumn {Binding = new Binding("Data.TriggerType")};

            column.ColumnVariations.Add(TriggerType.SYSTEM_EVENT, CreateSystemEventTriggerColumn());
            column.ColumnVariations.Add(TriggerType.TIMER_EVENT, CreateTimerEventTriggerColumn());
            column.ColumnVariations.Add(TriggerType.INTERNAL_EVENT, CreateInternalEventTriggerColumn());
            column.ColumnVariations.Add(TriggerType.EXPRESSION_EVENT, CreateExpressionEventTriggerColumn(columnOwner));
            column.ColumnVariations.Add(TriggerType.NO_EVENT, CreateNoEventTriggerColumn());

            // Fix the width of the column according to the variations
            var newWidth = column.MinWidth;
            // Example: a column MinWidth of 60 and variations with 40, 120 and 80 give 120, so the
            // column is at least as wide as any variation asks for.
            foreach (System.Collections.DictionaryEntry variation in column.ColumnVariations)
            {
                var variationColumn = (DataGridColumn)variation.Value;
                if (variationColumn.MinWidth > newWidth)
                    newWidth = variationColumn.MinWidth;
            }
            column.MinWidth = newWidth;

            // Weight 1.0 for proportional width distribution.
            var layoutRule = new ProportionalColumnLayoutRule(1.0);
            ProportionalColumnDistribution.SetColumnLayoutRule(column, layoutRule);
            return column;
        }


        private DataGridTemplateBaseColumn CreateNoEventTriggerColumn()
        {
            // Rows with no event show no trigger cell.
            return new NonEditableTextColumn { IsCellVisible = false };
        }

        private DataGridTemplateBaseColumn CreateTimerEventTriggerColumn()
        {
            // Two-way and committed on lost focus, so the interval is written back when the cell
            // loses focus. TriggerValueConverter gets "Timer" as its parameter, and the returned
            // column caps input at 8 characters.
            var binding = new Binding("Data.Trigger.TimerInterval")
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                Converter = new TriggerValueConverter(),
                ConverterParameter = "Timer"
            };

            return new TextColumn { Binding = binding, MaxLength = 8 };
        }

        private DataGridTemplateBaseColumn CreateExpressionEventTriggerColumn(DataGrid columnOwner)
        {
            // Reuses the element reference column factory on TriggerClass.Expression, with
            // "Trigger" as the property path prefix.
            var factory = new ElementReferenceZoomableColumnFactory { PropertyPathPrefix = "Trigger" };
            var ti = typeof(TriggerClass).GetProperty("Expression");
            return (DataGridTemplateBaseColumn)factory.CreateColumn(columnOwner, ti);
        }


        private DataGridTemplateBaseColumn CreateInternalEventTriggerColumn()
        {
            // Events.None is shown as an empty string instead of its enum name.
            var converter = new EnumToStringConverter(typeof(Events));
            converter.AddSpecialValueTranslation(Events.None, "");

            // One-way, and the column below is not editable, so the code is only displayed here.
            // The column's zoom type is SelectInternalEvent.
            var binding = new Binding("Data.Trigger.InternalEventCode")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                Mode = BindingMode.OneWay,
                Converter = converter
            };

            return CreateZoomableColumn(binding, false, ZoomType.SelectInternalEvent);
        }

        private DataGridTemplateBaseColumn CreateSystemEventTriggerColumn()
        {
            // Shows the key combination through KeyboardValueConverter, one-way and not editable
            // in the cell, with SelectSystemEvent as its zoom type.
            var binding = new Binding("Data.Trigger.SystemKeyCombination")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new KeyboardValueConverter(),
                Mode = BindingMode.OneWay,
            };

            return CreateZoomableColumn(binding, false, ZoomType.SelectSystemEvent);
        }

        /// <summary>
        /// isEditable decides whether the cell accepts typing. The zoom button's visibility is
        /// bound through the shared UI helper with true.
        /// </summary>
        private ZoomableTextColumn CreateZoomableColumn(Binding binding, bool isEditable, ZoomType zoomType)
        {
            var column = new ZoomableTextColumn { IsEditable = isEditable };
            column.Binding = binding;
            column.ZoomType = zoomType;
            BindingOperations.SetBinding(column, ZoomableTextColumn.ZoomButtonVisibilityProperty, TorriMex.Common.Controls.UIUtils.GetZoomButtonVisibilityBinding(true));

            return column;
        }
    }
}
