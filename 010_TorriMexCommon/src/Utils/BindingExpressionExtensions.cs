/*
 * Extension methods that reach through a WPF BindingExpression to the source object and property
 * it is bound to, push pending values of a BindingGroup while leaving chosen elements alone, and
 * write binding diagnostics to log4net. The get, set and type helpers all rely on
 * ResolveBoundSourceProperty, which walks the dotted binding path by reflection from DataItem to
 * the owner of the last segment. UpdateBindingGroup first gathers the bindings set on the excluded
 * elements through GetBindings and GetDependencyProperties, then updates the rest. The Log
 * overloads recurse: a group logs each of its expressions, and multi and priority expressions log
 * their children inside an indented scope.
 */
using log4net;
using log4net.Core;

using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup.Primitives;

namespace TorriMex.Common.Utils
{
    public static class BindingExpressionExtensions
    {
        /// <summary>
        /// Returns the value of the last property on the path, or null when the path cannot be
        /// resolved; a resolved property whose value is null also gives null, so the caller cannot
        /// tell the two apart.
        /// </summary>
        public static object GetBoundSourcePropertyValue(this BindingExpression expression)
        {
            PropertyInfo property = null;
            object item = null;
            if (expression.ResolveBoundSourceProperty(out property, out item))
            {
                item = property.GetValue(item, null);
            }

            return item;
        }

        /// <summary>
        /// Does nothing when a path segment names no property or an intermediate value is null.
        /// </summary>
        public static void SetBoundSourcePropertyValue(this BindingExpression expression, object newValue)
        {
            PropertyInfo property = null;
            object item = null;
            expression.ResolveBoundSourceProperty(out property, out item);

            // Both checks are needed because, when an intermediate value is null, the resolver
            // leaves property set to the segment that produced the null while item is null.
            if (property != null && item != null)
            {
                property.SetValue(item, newValue, null);
            }
        }

        /// <summary>
        /// Calls UpdateSource on every expression in the group except plain BindingExpressions
        /// whose Binding is also set on one of the excluded elements; multi, priority and other
        /// expression kinds skip the check and are always updated, and passing no elements updates
        /// all of them.
        /// </summary>
        public static void UpdateBindingGroup(this BindingGroup bindingGroup, params DependencyObject[] excludedElements)
        {
            List<BindingBase> excludedBindings = new List<BindingBase>();
            foreach (DependencyObject element in excludedElements)
            {
                // Matching below uses List.IndexOf on the Binding objects, so a Binding object set
                // on an excluded element is skipped wherever else it is used in the group.
                excludedBindings.AddRange(GetBindings(element));
            }

            var bindingExpressions = bindingGroup.BindingExpressions;
            for (int ind = bindingExpressions.Count - 1; ind >= 0; --ind)
            {
                BindingExpression be = bindingExpressions[ind] as BindingExpression;
                if (be != null && excludedBindings != null)
                {
                    BindingBase bb = be.ParentBinding;
                    if (excludedBindings.IndexOf(bb) != -1)
                    {
                        continue;
                    }
                }

                bindingExpressions[ind].UpdateSource();
            }
        }

        /// <summary>
        /// Falls back to typeof(object) when the path cannot be resolved, including when an
        /// intermediate value on the path is null at the time of the call.
        /// </summary>
        public static System.Type GetBoundSourcePropertyType(this BindingExpression expression)
        {
            PropertyInfo property = null;
            object item = null;
            if (expression.ResolveBoundSourceProperty(out property, out item))
            {
                return property.PropertyType;
            }

            return typeof(object);
        }

        public static void Log(this BindingGroup bindingGroup, ILog log)
        {
            if (!log.Logger.IsEnabledFor(Level.Finer)) { return; }

            if (bindingGroup == null)
            {
                log.LogMessage(Level.Finer, "No binding group");
                return;
            }

            log.LogMessage(Level.Finer, "BindingGroup: {0} binding expressions:", bindingGroup.BindingExpressions.Count);
            LogBindingExpressionsCollection(bindingGroup.BindingExpressions, log);
        }

        /// <summary>
        /// Dispatches on the runtime type; any other BindingExpressionBase, or a null one, logs
        /// nothing, which is also what happens when a priority binding has no active expression.
        /// </summary>
        public static void Log(this BindingExpressionBase beb, ILog log)
        {
            if (!log.Logger.IsEnabledFor(Level.Finer)) { return; }

            if (beb is BindingExpression)
            {
                LogBindingExpression((beb as BindingExpression), log);
            }
            else if (beb is MultiBindingExpression)
            {
                LogMultiBindingExpression((beb as MultiBindingExpression), log);
            }
            else if (beb is PriorityBindingExpression)
            {
                LogPriorityBindingExpression((beb as PriorityBindingExpression), log);
            }
        }

        private static void LogBindingExpressionsCollection(ICollection<BindingExpressionBase> bindingExpressions, ILog log)
        {
            using (LoggingExtensions.Indent())
            {
                foreach (BindingExpressionBase be in bindingExpressions)
                {
                    be.Log(log);
                }
            }
        }

        private static void LogPriorityBindingExpression(PriorityBindingExpression priorityBindingExpression, ILog log)
        {
            log.LogMessage(Level.Finer, "PriorityBindingExpression: status = {0}", priorityBindingExpression.Status);

            using (LoggingExtensions.Indent())
            {
                log.LogMessage(Level.Finer, "Active expression:");
                priorityBindingExpression.ActiveBindingExpression.Log(log);

                log.LogMessage(Level.Finer, "Expressions collection:");
                LogBindingExpressionsCollection(priorityBindingExpression.BindingExpressions, log);
            }
        }

        private static void LogMultiBindingExpression(MultiBindingExpression multiBindingExpression, ILog log)
        {
            log.LogMessage(Level.Finer, "MultiBindingExpression: status = {0}", multiBindingExpression.Status);
            LogBindingExpressionsCollection(multiBindingExpression.BindingExpressions, log);
        }

        private static void LogBindingExpression(BindingExpression bindingExpression, ILog log)
        {
            // Path?.Path passes null rather than throwing when the binding has no path.
            log.LogMessage(Level.Finer, "BindingExpression: item = {0}, binding path = {1}, status = {2}",
                                        bindingExpression.DataItem,
                                        bindingExpression.ParentBinding.Path?.Path,
                                        bindingExpression.Status);
        }


        /// <summary>
        /// Resolve the property this expression is bound to. If the property is a path instead
        /// of a property, then resolve the last property in the path.
        /// </summary>
        /// <param name="expression">The binding expression.</param>
        /// <returns>True if the object owning the bound property was resolved.</returns>
        public static bool ResolveBoundSourceProperty(this BindingExpression expression, out PropertyInfo property, out object currentObject)
        {
            currentObject = null;
            property = null;

            // Without a DataItem or a path there is nothing to walk, so both outputs stay null.
            if (expression == null || expression.DataItem == null || expression.ParentBinding.Path == null)
            {
                return false;
            }

            // Some bindings are bound to a path (name.first), others to a property ('title'), so we need to
            // split the path apart and resolve objects along the way.
            string[] path = expression.ParentBinding.Path.Path.Split('.');

            // Example: for the path Name.First, the first pass finds Name on DataItem and moves to
            // its value; the second finds First on that value and stops, giving that value as
            // currentObject and First as property. A single segment such as Title gives DataItem
            // itself as the owner.
            currentObject = expression.DataItem;
            for (int i = 0; i < path.Length; i++)
            {
                // GetProperty matches a public property by exact name; segments such as Items[0]
                // or (Grid.Row) are not parsed and resolve to no property.
                property = currentObject.GetType().GetProperty(path[i]);
                if (property == null)
                {
                    currentObject = null;
                    break;
                }

                // Stop before reading the last property, so currentObject is its owner rather than
                // its value.
                if (i == path.Length - 1) break;
                currentObject = property.GetValue(currentObject, null);
                // A null intermediate value ends the walk with property still set to the segment
                // that produced it and a false result.
                if (currentObject == null) break;
            }

            return currentObject != null;
        }


        /// <summary>
        /// Collects the Binding, MultiBinding or PriorityBinding set on each dependency property
        /// that the markup object reports for the element.
        /// </summary>
        private static List<BindingBase> GetBindings(object element)
        {
            List<BindingBase> result = new List<BindingBase>();

            List<DependencyProperty> allProperties = new List<DependencyProperty>();
            allProperties.AddRange(GetDependencyProperties(element));

            foreach (DependencyProperty dp in allProperties)
            {
                BindingBase bb = BindingOperations.GetBindingBase(element as DependencyObject, dp);
                if (bb != null)
                {
                    result.Add(bb);
                }
            }

            return result;
        }

        private static List<DependencyProperty> GetDependencyProperties(object element)
        {
            List<DependencyProperty> result = new List<DependencyProperty>();

            // MarkupWriter lists the properties it would write out for the element; only entries
            // backed by a dependency property are kept.
            MarkupObject markupObject = MarkupWriter.GetMarkupObjectFor(element);
            if (markupObject != null)
            {
                foreach (MarkupProperty mp in markupObject.Properties)
                {
                    if (mp.DependencyProperty != null)
                    {
                        result.Add(mp.DependencyProperty);
                    }
                }
            }

            return result;
        }
    }
}
