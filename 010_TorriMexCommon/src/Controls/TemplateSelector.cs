using System;
using System.Windows.Controls;
using System.Windows;
using TorriMex.Common.ViewModel;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Chooses a cell template by asking the provider for a resource key from the row's Data and
    /// resolving it against the owner element's resources. One instance can serve both display and
    /// editing, since a key ending in "Edit" is trimmed for display.
    /// </summary>
    public class TemplateSelector : DataTemplateSelector
    {
        private FrameworkElement ownerElement;
        private ITemplateResourceNameProvider templateResourceNameProvider;
        private bool isEditingTemplate;

        /// <summary>
        /// Constructor for the template selector
        /// </summary>
        /// <param name="templateResourceNameProvider">the template resource name provider that will return the resource name based on its data item</param>
        /// <param name="ownerElement">the owner element that is using the template and should have access to the resource names returned buy the provider</param>
        /// <param name="isEditingTemplate">flag of whether we are looking for an editing template or not</param>
        public TemplateSelector(ITemplateResourceNameProvider templateResourceNameProvider, FrameworkElement ownerElement, bool isEditingTemplate = true)
        {
            this.ownerElement = ownerElement;
            this.templateResourceNameProvider = templateResourceNameProvider;
            this.isEditingTemplate = isEditingTemplate;
        }

        /// <summary>
        /// Returns the data template based on the data provided using data template resources found in the provided owner element.
        /// </summary>
        /// <param name="item">The item for which the template name should be returned</param>
        /// <param name="container">The owner element that is using the template and should have access to the resource names returned buy the provider</param>
        /// <returns>The data template, or null if none could be found.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A safe cast, so an item that is not a HierarchyItemView, or a null item,
            // skips to the base selector.
            HierarchyItemView hierarchyItem = item as HierarchyItemView;
            DataTemplate template = null;
            if (hierarchyItem != null)
            {
                object templateResource = templateResourceNameProvider.GetTemplateResourceKey(hierarchyItem.Data);
                if (templateResource != null)
                {
                    if (!this.isEditingTemplate)
                    {
                        //if the resource name ends with "Edit", try to find the non-editing resource name.
                        string templateName = templateResource.ToString();
                        // For a display template, "OrderEdit" looks up "Order" first. A key that
                        // does not end in "Edit", or whose trimmed name has no DataTemplate, falls
                        // through to the key as given.
                        if (templateName.EndsWith("Edit"))
                        {
                            string actualTemplateName = templateName.Substring(0, templateName.Length - "Edit".Length);
                            template = ownerElement.TryFindResource(actualTemplateName) as DataTemplate;
                        }
                    }

                    //if we didn't find the non-editing resource, use the resource.
                    if (template == null)
                    {
                        // Also reached for editing templates, and for display when no trimmed
                        // variant exists, so a display cell can end up showing the editing
                        // template.
                        template = ownerElement.TryFindResource(templateResource) as DataTemplate;
                    }
                }
            }

            if (template != null)
            {
                return template;
            }
            else
            {
                // Returns the base result when no DataTemplate resource matched, including a null
                // item or a null key.
                return base.SelectTemplate(item, container);
            }
        }
    }
}
