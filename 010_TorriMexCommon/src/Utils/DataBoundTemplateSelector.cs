namespace TorriMex.Common.Utils
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Reflection;
    using log4net;

    /// <summary>
    /// A data template selector that uses a given property of the object in question
    /// </summary>
    public class DataBoundTemplateSelector : DataTemplateSelector
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The bound property
        /// </summary>
        public string BoundProperty { get; set; }

        /// <summary>
        /// Selects the data template based on the bound property
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                // If item or the property value is null, the base selector is used, which returns
                // null.
                object toStr = PropertyUtils.GetPropertyValue(item, BoundProperty);
                if (toStr != null)
                {
                    // Lookup in container
                    DataTemplate dt = ((FrameworkElement)container).TryFindResource(toStr.ToString()) as DataTemplate;
                    if (dt != null)
                    {
                        return dt;
                    }
                    else
                    {
                        // A missing template is logged and falls back to the base selector instead
                        // of throwing.
                        log.WarnFormat("Could not find a data template based on the value {0} of property path {1}.", toStr, BoundProperty);
                    }
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
