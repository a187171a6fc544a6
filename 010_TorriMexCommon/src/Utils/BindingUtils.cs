/*
 * Extension helpers for WPF bindings. They copy a Binding or MultiBinding into a new instance,
 * wrap a binding in an adapter chosen by its concrete type, and walk a nested binding tree to
 * visit each leaf Binding. The copies share converter, parameter, string format, mode and update
 * trigger with the source, but get a freshly built PropertyPath. MultiBinding copies send each
 * child back through the BindingBase overload, so the dispatch by type happens at every level.
 */
namespace TorriMex.Common.Utils
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    public static class BindingUtils
    {
        /// <summary>
        /// Dispatches on runtime type. Anything that is not a Binding is cast to MultiBinding, so a
        /// PriorityBinding throws InvalidCastException. A null argument fails the Binding test and
        /// casts to null, so CloneMultiBinding returns null.
        /// </summary>
        public static BindingBase CloneBinding(this BindingBase bindingBase)
        {
            if (bindingBase is Binding)
            {
                return CloneBinding(((Binding)bindingBase));
            }
            else
            {
                return CloneMultiBinding((MultiBinding)bindingBase);
            }
        }

        public static Binding CloneBinding(this Binding binding)
        {
            if (binding == null)
            {
                return null;
            }

            System.Windows.PropertyPath bindingPath = null;
            if (binding.Path != null)
            {
                // The new PropertyPath gets the path string and a copy of its parameters, so the
                // clone does not share the source's path object. Only the settings listed below
                // carry over; others such as FallbackValue keep their defaults.
                bindingPath = new System.Windows.PropertyPath(binding.Path.Path, binding.Path.PathParameters.ToArray());
            }

            var newBinding = new Binding
            {
                Path = bindingPath,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                StringFormat = binding.StringFormat,
                Mode = binding.Mode,
                UpdateSourceTrigger = binding.UpdateSourceTrigger
            };

            // Source, RelativeSource and ElementName are each assigned only when non-null, leaving
            // the others at their defaults on the new binding.
            if (binding.Source != null)
            {
                newBinding.Source = binding.Source;
            }

            if (binding.RelativeSource != null)
            {
                newBinding.RelativeSource = binding.RelativeSource;
            }

            if (binding.ElementName != null)
            {
                newBinding.ElementName = binding.ElementName;
            }

            return newBinding;
        }

        public static MultiBinding CloneMultiBinding(MultiBinding multiBinding)
        {
            if (multiBinding == null)
            {
                return null;
            }
            MultiBinding cloned = new MultiBinding();
            cloned.Converter = multiBinding.Converter;
            cloned.ConverterParameter = multiBinding.ConverterParameter;
            cloned.StringFormat = multiBinding.StringFormat;
            cloned.Mode = multiBinding.Mode;
            cloned.UpdateSourceTrigger = multiBinding.UpdateSourceTrigger;
            foreach (var childBinding in multiBinding.Bindings)
            {
                // Each child goes through the BindingBase overload, so nested MultiBindings are
                // copied recursively.
                cloned.Bindings.Add(CloneBinding(childBinding));
            }

            return cloned;
        }

        /// <summary>
        /// Picks the adapter by concrete type. A PriorityBinding or any other BindingBase subtype
        /// throws ArgumentException.
        /// </summary>
        public static IBindingAdapter GetBindingAdapter(this BindingBase bindingBase)
        {
            if (bindingBase is Binding)
            {
                return new BindingAdapter(bindingBase);
            }
            else if (bindingBase is MultiBinding)
            {
                return new MultiBindingAdapter(bindingBase);
            }
            else
            {
                throw new ArgumentException("Can't create an adapter for binding of type " + bindingBase.GetType().FullName);
            }
        }

        /// <summary>
        /// Recursively. Executes the action for each Binding object in the complex binding hierarchy.
        /// </summary>
        /// <param name="rootBinding">Can be a simple System.Windows.Data.Binding, System.Windows.Data.MultiBinding or System.Windows.Data.PriorityBinding.</param>
        /// <param name="action"></param>
        public static void ForEachBinding(this BindingBase rootBinding, Action<Binding> action)
        {
            if (rootBinding == null)
            {
                throw new ArgumentNullException("rootBinding");
            }
            // Leaf Bindings get the action directly. MultiBinding and PriorityBinding children are
            // visited in collection order, recursing into nested containers, so MultiBinding[A,
            // MultiBinding[B, C]] calls the action on A, then B, then C. Any other BindingBase
            // type throws ArgumentException.
            var binding = rootBinding as Binding;
            if (binding != null)
            {
                action(binding);
                return;
            }
            var multiBinding = rootBinding as MultiBinding;
            if (multiBinding != null)
            {
                foreach (BindingBase binding2 in multiBinding.Bindings)
                {
                    ForEachBinding(binding2, action);
                }
                return;
            }
            var priorityBinding = rootBinding as PriorityBinding;
            if (priorityBinding != null)
            {
                foreach (BindingBase binding3 in priorityBinding.Bindings)
                {
                    ForEachBinding(binding3, action);
                }
                return;
            }
            throw new ArgumentException("Don't know how to handle binding of type " + rootBinding.GetType());
        }
    }
}
