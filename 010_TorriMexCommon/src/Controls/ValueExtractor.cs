  /*
   * Reads the path string of a binding, and evaluates a property path on any object by binding a
   * private dependency object to it, so WPF's own path resolution produces the value.
   */
  using System;
  using System.Windows;
  using System.Windows.Data;
  
  namespace TorriMex.Common.Controls
  {
      public static class ValueExtractor
      {
          /// <summary>
          /// A null binding, a null path or a null path string each give null.
          /// </summary>
          public static string GetBindingPath(this Binding binding)
          {
              if (binding == null || binding.Path == null || binding.Path.Path == null)
                  return null;
              return binding.Path.Path;
          }
          public static string GetBindingPath(this BindingExpression bindingExpression)
          {
              if (bindingExpression == null)
                  return null;
              return bindingExpression.ParentBinding.GetBindingPath();
          }
  
          /// <summary>
          /// A path that doesn't resolve leaves Value null, so the result is default(TReturn)
          /// rather than an exception; a resolved value of another type throws
          /// InvalidCastException.
          /// </summary>
          public static TReturn ExtractValue<TReturn>(this object container, string property)
          {
              var binding = new System.Windows.Data.Binding(property) { Source = container };
  
              var converterDO = new DummyDependencyObject();
              BindingOperations.SetBinding(converterDO, DummyDependencyObject.ValueProperty, binding);
  
              if (converterDO.Value == null)
              {
                  return default(TReturn);
              }
  
              if (!(converterDO.Value is TReturn))
              {
                  string actualClass = converterDO.Value.GetType().FullName;
                  string expectedClass = typeof(TReturn).FullName;
  
                  throw new InvalidCastException(string.Format("object of type {0} can't be converted to a {1}.", actualClass, expectedClass));
              }
  
              return (TReturn)converterDO.Value;
          }
  
          /// <summary>
          /// Exists only as a binding target whose Value property receives the evaluated path.
          /// </summary>
          class DummyDependencyObject : DependencyObject
          {
              public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(DummyDependencyObject), new UIPropertyMetadata(null));
  
              public object Value { get { return this.GetValue(ValueProperty); } set { this.SetValue(ValueProperty, value); } }
          }
      }
  }
