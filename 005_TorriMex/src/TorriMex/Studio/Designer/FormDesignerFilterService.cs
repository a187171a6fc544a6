/*
 * Wraps the previous type descriptor filter service. Attribute and event filtering pass through
 * unchanged. Property filtering runs the previous service first. It then hides Left and Top when a
 * multi-selection spans different parents, and makes a fixed set of designer properties
 * non-browsable. Location and Size are added as hidden descriptors when they are missing. The
 * previous service's return value is returned as is.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;



namespace TorriMex.Studio.Designer
{
    public class FormDesignerFilterService : ITypeDescriptorFilterService
    {
        /// <summary>
        /// The service being replaced; each filter call delegates to it before any change is made
        /// here.
        /// </summary>
        public ITypeDescriptorFilterService oldService;

        public FormDesignerFilterService(ITypeDescriptorFilterService oldService_)
        {
            oldService = oldService_;
        }

        public bool FilterAttributes(IComponent component, IDictionary attributes)
        {
            return oldService.FilterAttributes(component, attributes);
        }

        public bool FilterEvents(IComponent component, IDictionary events)
        {
            return oldService.FilterEvents(component, events);
        }

        /// <summary>
        /// Only Controls report a parent; any other component gives null, so all non-control
        /// components count as siblings of each other.
        /// </summary>
        public Component GetParent(Component component)
        {
            if (component is Control)
                return ((Control) component).Parent;
            else
                return null;
        }

        /// <summary>
        /// Compares every item's parent with the first item's parent. Assumes at least one item,
        /// which holds because the caller runs it only for more than one selected component.
        /// </summary>
        bool ItemsAreSiblings(ICollection selectedItems)
        {
            Component[] items = new Component[selectedItems.Count];
            selectedItems.CopyTo(items, 0);

            Component parent = GetParent(items[0]);

            foreach (Component item in items)
            {
                if (GetParent(item) != parent)
                {
                    return false;
                }
            }

            return true;
        }

        public bool FilterProperties(IComponent component, IDictionary properties)
        {
            bool ret = oldService.FilterProperties(component, properties);
            if (component.Site != null)
            {
                var selectionService = (ISelectionService) component.Site.GetService(typeof(ISelectionService));

                if (selectionService.SelectionCount > 1)
                {
                    if (!ItemsAreSiblings(selectionService.GetSelectedComponents()))
                    {
                        // With selected controls under different parents, Left and Top are dropped
                        // from the grid altogether rather than hidden.
                        properties.Remove("Left");
                        properties.Remove("Top");
                    }
                }
            }

            // Each of these names ends up hidden. A missing name is left absent, except Location
            // and Size, which are created as hidden descriptors.
            string[] itemsToRemove = new string[] { "DoubleBuffered", "Size", "Location", "Locked", "DrawGrid", "GridSize", "SnapToGrid" };
            foreach(string item in itemsToRemove)
            {
                if (properties[item] == null)
                {
                    switch (item)
                    {
                        case "Location":
                            // Location is declared against ControlDesigner, while Size below is
                            // declared against Control.
                            properties[item] = TypeDescriptor.CreateProperty(typeof(ControlDesigner), item, typeof(Point), BrowsableAttribute.No);
                            break;
                        case "Size":
                            properties[item] = TypeDescriptor.CreateProperty(typeof(Control), item, typeof(Size), BrowsableAttribute.No);
                            break;
                    }
                    continue;
                }
                var oldProperty = (PropertyDescriptor)properties[item];
                // Only browsable descriptors are replaced, each by a copy carrying
                // BrowsableAttribute.No; descriptors already hidden are kept.
                if (oldProperty.IsBrowsable)
                {
                    properties[item] = TypeDescriptor.CreateProperty(oldProperty.ComponentType, oldProperty, BrowsableAttribute.No);
                }
            }

            return ret;
        }
    }
}
