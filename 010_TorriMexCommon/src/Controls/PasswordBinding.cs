/*
 * Connects a PasswordBox to a string property reached through a path from an item, with an
 * explicit commit. The constructor resolves the path and loads its end value, and the attached
 * property hooks the instance to a PasswordBox. Typing updates only the in-memory value, and
 * CommitValue writes it back. Each object along the path that raises PropertyChanged is listened
 * to weakly for the property it contributes; any such change re-resolves the whole path and
 * reloads Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls {
  public class PasswordBinding : INotifyPropertyChanged, IWeakEventListener {
    #region Dependency properties

    public static readonly DependencyProperty PasswordBindingProperty =
                                                           DependencyProperty.RegisterAttached("PasswordBinding",
                                                           typeof(PasswordBinding),
                                                           typeof(PasswordBinding),
                                                           new UIPropertyMetadata(null, OnPasswordBindingChanged));

    public static PasswordBinding GetPasswordBinding(DependencyObject obj) {
      return (PasswordBinding)obj.GetValue(PasswordBindingProperty);
    }

    public static void SetPasswordBinding(
      DependencyObject obj, PasswordBinding value) {
      obj.SetValue(PasswordBindingProperty, value);
    }

    #endregion

    #region Instance pseudo-constructor

    public PasswordBinding(object item, string propertyPath) {
      this.item = item;
      this.propertyPath = propertyPath;

      // Must come before RestoreOriginalValue, which reads through ResolvedPath; the setter also
      // starts the property listeners.
      ResolvedPath = new ResolvedPropertyPath(item, propertyPath);

      RestoreOriginalValue();
    }

    #endregion

    #region Public members

    public event PropertyChangedEventHandler PropertyChanged;



    public void AttachToPasswordBox(PasswordBox passwordBox) {
      passwordBox.PasswordChanged += OnPasswordChanged;
      // The box is filled when attached, so it starts with the loaded or last typed text.
      passwordBox.Password = currentValue;
    }

    public void DetachFromPasswordBox(PasswordBox passwordBox) {
      passwordBox.PasswordChanged -= OnPasswordChanged;
    }

    private ResolvedPropertyPath ResolvedPath {
      get { return resolvedPath; }
      set {
        if (Equals(resolvedPath, value)) {
          return;
        }

        // Listeners on the old path are removed before it is replaced, so owners that left the
        // path stop notifying this instance.
        if (resolvedPath != null) {
          UnregisterPropertyChangedEvents();
        }

        resolvedPath = value;

        if (resolvedPath != null) {
          RegisterPropertyChangedEvents();
        }

        OnPropretyChanged("ResolvedPath");
      }
    }

    #endregion

    #region Implementation

	  /// <summary>
	  /// Only the in-memory value changes; the source property is untouched until CommitValue.
	  /// </summary>
	  private void OnPasswordChanged(object sender, EventArgs args) {
      PasswordBox passwordBox = sender as PasswordBox;

      currentValue = passwordBox.Password;
    }


    private void RegisterPropertyChangedEvents() {
      foreach (ResolvedProperty prop in resolvedPath) {
        INotifyPropertyChanged propOwner = prop.PropertyOwner as INotifyPropertyChanged;

        if (propOwner != null) {
          PropertyChangedEventManager.AddListener(propOwner, this, prop.Property.Name);
        }
      }
    }

    private void UnregisterPropertyChangedEvents() {
      foreach (ResolvedProperty prop in resolvedPath) {
        INotifyPropertyChanged propOwner = prop.PropertyOwner as INotifyPropertyChanged;

        if (propOwner != null) {
          PropertyChangedEventManager.RemoveListener(propOwner, this, prop.Property.Name);
        }
      }
    }

    #region Dependency property changed event handling

	  /// <summary>
	  /// Any object that is not a PasswordBox is ignored. When bindings are swapped, the old one's
	  /// handler is detached before the new one attaches and fills the box.
	  /// </summary>
	  private static void OnPasswordBindingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      var passwordBox = obj as PasswordBox;

      if (passwordBox != null) {
        var oldValue = args.OldValue as PasswordBinding;

        if (oldValue != null) {
          oldValue.DetachFromPasswordBox(passwordBox);
        }

        var newValue = args.NewValue as PasswordBinding;

        if (newValue != null) {
          newValue.AttachToPasswordBox(passwordBox);
        }
      }
    }

    #endregion

    #region Weak event handling member

    /// <summary>
    /// A change anywhere along the path may replace intermediate objects, so the path is rebuilt,
    /// moving the listeners, before the end value is read; the cast expects a string. Returning
    /// true reports the event as handled to the weak event manager.
    /// </summary>
    public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
      ResolvedPath = new ResolvedPropertyPath(item, propertyPath);
      Value = (string)ResolvedPath.GetEndValue();

      return true;
    }

    #endregion

    #region Binded properties

    public string Value {
      get { return currentValue; }
      set {
        currentValue = value;
        OnPropretyChanged("Value");
      }
    }

    #endregion

    #region Commit and cancel logic

    public void CommitValue() {
      ResolvedPath.TrySetEndValue(currentValue);
    }

    /// <summary>
    /// When the end value cannot be read, currentValue keeps what it had, which right after
    /// construction is null.
    /// </summary>
    public void RestoreOriginalValue() {
      object originalValue;
      if (ResolvedPath.TryGetEndValue(out originalValue)) {
        currentValue = (string)originalValue;
      }
    }

    #endregion

    #endregion

    #region Framework INotifyPropertyChanged

    private void OnPropretyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region Member variables (static and instance)

    private object item;
    private string propertyPath;
    private string currentValue;
	  private ResolvedPropertyPath resolvedPath;

    #endregion
  }
}
