using log4net;
using System.Windows;
using System.Collections;
using System.Reflection;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// This class hosts any extensions that can be applied on a XAML declaritive mode.
    /// </summary>
    public class ElementExtensions
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The extenders property attached to a dependency property
        /// </summary>
        public static readonly DependencyProperty ExtendersProperty = DependencyProperty.RegisterAttached("Extenders", typeof(IList), typeof(ElementExtensions), new UIPropertyMetadata(null, OnExtendersChanged));
 
        #region Accessors
        /// <summary>
        /// Gets the extender based on class type
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IList GetExtenders(DependencyObject obj)
        {
            return (IList)obj.GetValue(ExtendersProperty);
        }

        /// <summary>
        /// Sets the extender type.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetExtenders(DependencyObject obj, IList value)
        {
            obj.SetValue(ExtendersProperty, value);
        }

        #endregion
        
        #region Event handlers
        /// <summary>
        /// Property change handler for Extenders DP.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void OnExtendersChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            //Add to Loaded event, need to wait until we are sure target has been loaded. 
            FrameworkElement element = (FrameworkElement)obj;

            //Detach old extenders
            IList oldExtenders = (IList)args.OldValue;
            // Old extenders are detached at once; new ones attach only when the element raises
            // Loaded.
            if (oldExtenders != null)
            {
                foreach (IElementExtender extender in oldExtenders)
                {
                    extender.Detach();
                }
            }

            // Each change adds another Loaded subscription. Repeated attaches to the same element
            // return early in ElementExtenderBase.
            element.Loaded += Element_Loaded;
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            //Attach new extenders
            var element = (FrameworkElement)sender;
            // Reads the value current at load time, which may differ from the value set when the
            // property changed.
            var extenders = GetExtenders(element);
            if (extenders != null)
            {
                // Every entry must be an IElementExtender, because the cast in foreach throws
                // outside the try block.
                foreach (IElementExtender extender in extenders)
                {
                    try
                    {
                        // A failing extender, such as one on an element without a proxy, is logged
                        // and does not stop the others.
                        extender.AttachTo(element);
                    }
                    catch (System.Exception ex)
                    {
                        log.Warn("Failed attaching extender " + extender + " to " + element, ex);
                    }
                }
            }
        }

        #endregion
    }
}
