/*
 * Renders each cell through a DataTemplate or DataTemplateSelector set on the column, not through
 * named template resources. LoadTemplateContent picks the editing or regular template, with
 * fallback to the regular one. It wraps that template in a ContentPresenter bound to the row item
 * and stores validation info in its Tag. It then binds the element found by GetTrueChild. The four
 * template properties share a change callback. When the changed property is the one a cell uses,
 * RefreshCellContent rebuilds that cell's content. Base members tied to named templates or
 * automatic binding throw NotSupportedException, because this column never takes that path.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Controls.DataGrid.Converters;
using TorriMex.Common.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class CustomCellTemplateColumn : DataGridTemplateBaseColumn
    {
        /// <summary>
        /// The registered names must stay equal to the strings RefreshCellContent compares, such as
        /// "CellTemplate", or a changed template will not rebuild the cells that use it.
        /// </summary>
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(CustomCellTemplateColumn),
          new FrameworkPropertyMetadata((DataTemplate)null, new PropertyChangedCallback(NotifyPropertyChangeForRefreshContent)));
        public static readonly DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(CustomCellTemplateColumn),
         new FrameworkPropertyMetadata((DataTemplateSelector)null, new PropertyChangedCallback(NotifyPropertyChangeForRefreshContent)));
        public static readonly DependencyProperty CellEditingTemplateProperty = DependencyProperty.Register("CellEditingTemplate", typeof(DataTemplate), typeof(CustomCellTemplateColumn),
          new FrameworkPropertyMetadata(null, new PropertyChangedCallback(NotifyPropertyChangeForRefreshContent)));
        public static readonly DependencyProperty CellEditingTemplateSelectorProperty = DependencyProperty.Register("CellEditingTemplateSelector", typeof(DataTemplateSelector), typeof(CustomCellTemplateColumn),
         new FrameworkPropertyMetadata((DataTemplateSelector)null, new PropertyChangedCallback(NotifyPropertyChangeForRefreshContent)));

        /// <summary>
        /// When true, ApplyBinding also attaches a tooltip that shows the bound value; the
        /// constructor sets it to false.
        /// </summary>
        public bool ShowLongTextToolTip { get; set; }
        /// <summary>
        /// Set by the second constructor and returned by BindingTargetName; stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private string bindingTargetName;

        public CustomCellTemplateColumn()
        {
            ShowLongTextToolTip = false;
        }

        public CustomCellTemplateColumn(string bindingTargetName) : this()
        {
            this.bindingTargetName = bindingTargetName;
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        public DataTemplateSelector CellTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); }
            set { SetValue(CellTemplateSelectorProperty, value); }
        }

        public DataTemplate CellEditingTemplate
        {
            get { return (DataTemplate)GetValue(CellEditingTemplateProperty); }
            set { SetValue(CellEditingTemplateProperty, value); }
        }

        public DataTemplateSelector CellEditingTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(CellEditingTemplateSelectorProperty); }
            set { SetValue(CellEditingTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Editing prefers CellEditingTemplate and falls back to CellTemplate; outside editing only
        /// CellTemplate is used. Example: isEditing true with CellEditingTemplate null returns
        /// CellTemplate.
        /// </summary>
        protected override DataTemplate ChooseCellTemplate(bool isEditing)
        {
            DataTemplate dataTemplate = null;
            if (isEditing)
            {
                dataTemplate = this.CellEditingTemplate;
            }
            if (dataTemplate == null)
            {
                dataTemplate = this.CellTemplate;
            }
            return dataTemplate;
        }

        /// <summary>
        /// Same fallback as ChooseCellTemplate but for selectors, so LoadTemplateContent can end up
        /// with a template and a selector taken from different levels.
        /// </summary>
        private DataTemplateSelector ChooseCellTemplateSelector(bool isEditing)
        {
            DataTemplateSelector dataTemplateSelector = null;
            if (isEditing)
            {
                dataTemplateSelector = this.CellEditingTemplateSelector;
            }
            if (dataTemplateSelector == null)
            {
                dataTemplateSelector = this.CellTemplateSelector;
            }
            return dataTemplateSelector;
        }

        protected override void RefreshCellContent(FrameworkElement element, string propertyName)
        {
            DataGridCell cell = element as DataGridCell;
            if (cell != null)
            {
                bool isEditing = cell.IsEditing;
                // Rebuild only when the changed property is one the cell currently uses. For a
                // display cell that is CellTemplate. For an editing cell it is either editing
                // property. CellTemplateSelector counts in both states, because it is also the
                // editing fallback. A CellTemplate change on an editing cell, or any element that
                // is not a DataGridCell, goes to the base method.
                if ((!isEditing && propertyName == "CellTemplate") ||
                    (propertyName == "CellTemplateSelector") ||
                    (isEditing && ((propertyName == "CellEditingTemplate") || (propertyName == "CellEditingTemplateSelector"))))
                {
                    this.RebuildCellVisualTree(cell);
                    // Returning here keeps the base refresh from running on a cell that was just
                    // regenerated.
                    return;
                }
            }
            base.RefreshCellContent(element, propertyName);
        }

        internal void RebuildCellVisualTree(DataGridCell cell)
        {
            // Cells with their own ContentTemplate or selector are left alone. Editing cells get
            // the editing element, other cells the regular element.
            if (cell.ContentTemplate == null && cell.ContentTemplateSelector == null)
            {
                if (cell.IsEditing)
                {
                    cell.Content = this.GenerateEditingElement(cell, cell.DataContext);
                }
                else
                {
                    cell.Content = this.GenerateElement(cell, cell.DataContext);
                }
            }
        }

        /// <summary>
        /// Returns null when the current mode has neither a template nor a selector; otherwise
        /// returns a new ContentPresenter that the caller places in the cell.
        /// </summary>
        internal override FrameworkElement LoadTemplateContent(bool isEditing, object dataItem, DataGridCell cell)
        {
            DataTemplate dataTemplate = this.ChooseCellTemplate(isEditing);
            DataTemplateSelector selector = this.ChooseCellTemplateSelector(isEditing);
            if (dataTemplate != null || selector != null)
            {

                ContentPresenter container = new ContentPresenter();
                // A Binding with no path makes Content the presenter's DataContext itself, so the
                // template receives the whole row item rather than one property.
                BindingOperations.SetBinding(container, ContentPresenter.ContentProperty, new Binding());
                container.ContentTemplate = dataTemplate;
                container.ContentTemplateSelector = selector;
                IExtendedValidatableObject valObj;
                // Rows wrapped in IDataGridItemView are unwrapped to their Data, so validation
                // looks at the underlying object; valObj is null when neither is an
                // IExtendedValidatableObject.
                var item = dataItem as IDataGridItemView;
                if (item != null)
                {
                    valObj = item.Data as IExtendedValidatableObject;
                }
                else
                {
                    valObj = dataItem as IExtendedValidatableObject;
                }
                // The column's Binding must be a Binding here, since the cast throws for other
                // BindingBase kinds; its path travels with the validatable object in the
                // presenter's Tag.
                container.Tag = new CellDataInfo(valObj, TorriMex.Common.Controls.ValueExtractor.GetBindingPath((Binding)this.Binding));
                // Building the template's tree now gives GetTrueChild an element to search.
                container.ApplyTemplate();
                FrameworkElement child = this.GetTrueChild(container, isEditing);
                if (child != null)
                {
                    // The Text binding uses an Explicit trigger; with ShowLongTextToolTip on, the
                    // override below adds the tooltip bindings first.
                    ApplyBinding(child, TextBlock.TextProperty, UpdateSourceTrigger.Explicit);
                    SetControlProperties(child, dataItem);
                    SetVisibility(child, dataItem, cell);
                }
                // EditElement is assigned even when no child was found, so it can be null
                // afterwards.
                this.EditElement = child;
                return container;
            }
            return null;
        }

        protected internal override UpdateSourceTrigger EditUpdateSourceTrigger
        {
            // Edits made in editing cells are pushed to the source on every property change.
            get { return UpdateSourceTrigger.PropertyChanged; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            // This and the other members that throw NotSupportedException belong to the
            // named-template and automatic-binding path, which LoadTemplateContent here replaces
            // entirely.
            get { throw new NotSupportedException(); }
        }

        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { throw new NotSupportedException(); }
        }

        protected internal override bool BindRegularAutomatically
        {
            get { throw new NotSupportedException(); }
        }

        protected internal override bool BindEditingAutomatically
        {
            get { throw new NotSupportedException(); }
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            throw new NotSupportedException();
        }

        public override System.Windows.Data.BindingExpression GetBindingExpression()
        {
            throw new NotSupportedException();
        }

        protected internal override string BindingTargetName
        {
            get { return this.bindingTargetName; }
        }

        protected internal override string BindingTargetNameForEditing
        {
            get { return null; }
        }

        protected internal override string CellTemplateName
        {
            get { throw new NotSupportedException(); }
        }

        protected internal override string CellEditingTemplateName
        {
            get { throw new NotSupportedException(); }
        }

        protected internal override void ApplyBinding(DependencyObject target, DependencyProperty property, UpdateSourceTrigger? updateSourceTrigger = UpdateSourceTrigger.Explicit)
        {
            if (ShowLongTextToolTip)
            {

                // The path is the dependency property's name, such as "Text" for
                // TextBlock.TextProperty, and the source is the target itself, so the tooltip
                // mirrors the element's own full value.
                Binding b = new Binding(property.Name);
                b.Source = target;

                BindingOperations.SetBinding(target, Control.ToolTipProperty, b);

                // Whether the tooltip is enabled is decided by LongTextToolTipVisibilityConverter
                // from the element's ActualWidth and the element itself, and is re-evaluated when
                // ActualWidth changes.
                MultiBinding mb = new MultiBinding();
                mb.Converter = new LongTextToolTipVisibilityConverter();
                mb.Bindings.Add(new Binding("ActualWidth") { Source = target });
                mb.Bindings.Add(new Binding() { Source = target });
                mb.NotifyOnSourceUpdated = true;
                BindingOperations.SetBinding(target, ToolTipService.IsEnabledProperty, mb);
            }
            // The normal value binding is applied in every case, after any tooltip setup.
            base.ApplyBinding(target, property, updateSourceTrigger);
        }

    }
}
