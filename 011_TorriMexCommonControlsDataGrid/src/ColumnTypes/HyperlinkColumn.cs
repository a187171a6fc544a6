/*
 * Shows the bound value as a hyperlink in display cells and as a plain text editor in editing
 * cells. In display mode the SimpleHyperlinkCellTemplate content becomes the cell's container
 * directly. OnApplyRegularBinding binds a Hyperlink and its inline content inside that content.
 * Editing uses the base container, child lookup and the SimpleTextEditingCellTemplate resource.
 */
using TorriMex.Common.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Navigation;


namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    public class HyperlinkColumn : DataGridTemplateBaseColumn
    {
        protected internal override DependencyProperty EditingTargetBindingDP
        {
            get { return TextBox.TextProperty; }
        }

        protected internal override DependencyProperty RegularTargetBindingDP
        {
            get { return TextBlock.TextProperty; }
        }

        protected internal override bool BindRegularAutomatically
        {
            // False so the base does not bind TextBlock.Text itself; OnApplyRegularBinding binds
            // the hyperlink parts instead.
            get { return false; }
        }

        protected internal override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            // The template must contain a TextBlock named "txt" whose first inline is a Hyperlink,
            // whose own first inline is an InlineUIContainer; any other shape fails on these
            // casts.
            Hyperlink l = (templateRoot.FindName("txt") as TextBlock).Inlines.FirstInline as Hyperlink;
            ApplyBinding(l, Hyperlink.NavigateUriProperty, UpdateSourceTrigger.Explicit);
            l.RequestNavigate += link_RequestNavigate;
            UIElement el = (l.Inlines.FirstInline as InlineUIContainer).Child;
            // The same column binding feeds both NavigateUri and the displayed content.
            ApplyBinding(el, ContentPresenter.ContentProperty, UpdateSourceTrigger.Explicit);
        }

        public sealed override FrameworkElement GetTrueChild(FrameworkElement container, bool isEditing)
        {
            if (isEditing)
            {
                return base.GetTrueChild(container, isEditing);
            }
            // Display cells have no wrapper, because GetContainerForTemplate returned the template
            // root itself.
            return container;
        }

        protected internal override FrameworkElement GetContainerForTemplate(DataTemplate dataTemplate, bool isEditing)
        {
            if (isEditing)
            {
                return base.GetContainerForTemplate(dataTemplate, isEditing);
            }

            // Each call loads a fresh copy of the template's tree.
            return dataTemplate.LoadContent() as FrameworkElement;

        }

        private static void link_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {

        }

        protected internal override string CellTemplateName { get { return "SimpleHyperlinkCellTemplate"; } }

        protected internal override string CellEditingTemplateName { get { return "SimpleTextEditingCellTemplate"; } }
    }
}
