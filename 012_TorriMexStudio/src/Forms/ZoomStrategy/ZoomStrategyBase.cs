/*
 * Runs the common flow of a zoom button: read the zoomed control's current value, let a subclass
 * build and show a dialog, and write the chosen item back. Execute calls CreateDialog, ShowDialog,
 * GetSelectedItem and ShouldSetValue in that order, sharing the dialog through dialogObject, and
 * calls AfterCompletion last. The value takes one of three routes: directly on the binding source
 * when the enclosing Zoomable says so, through the control's property and the binding converter,
 * or through UpdateSelection for subclasses without a bound current value. The bound data element
 * stays locked while the dialog is open.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace TorriMex.Studio.Forms.ZoomStrategy
{
    public abstract class ZoomStrategyBase
    {
        /// <summary>
        /// Called only after a value has been written, never on cancel or when ShouldSetValue
        /// refuses.
        /// </summary>
        public Action MarkAsDirty { get; set; }
        /// <summary>
        /// Set by CreateDialog and read by the other overrides during one Execute.
        /// </summary>
        protected object dialogObject;

        /// <summary>
        /// When false, no value is read from the control, and the result goes to UpdateSelection
        /// instead of the control.
        /// </summary>
        protected virtual bool HasBindingToCurrentValue { get { return true; } }

        protected abstract void CreateDialog(FrameworkElement zoomedControl, object currentValue, ZoomType zoomType, object extraData, Predicate<object> filter);

        protected abstract bool? ShowDialog();

        protected abstract object GetSelectedItem();

        protected virtual void UpdateSelection(object selectedItem, object extraData)
        {
        }

        protected abstract bool ShouldSetValue(object currentValue, object selectedItem, FrameworkElement zoomedControl, ZoomType zoomType);

        public void Execute(FrameworkElement zoomedControl, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
            // Get the current value of the zoomed control.            
            DependencyProperty editableProperty = UIUtils.GetEditableProperty(zoomedControl);
            BindingExpression zoomedControlBinding = zoomedControl.GetBindingExpression(editableProperty);

            object currentValue = "";
            Binding parentBinding = null;
            IValueConverter converter = null;

            // The Zoomable is looked for from the control first and then from its templated
            // parent, which covers controls built inside a template.
            Zoomable zoomable = UIUtils.GetAncestor<Zoomable>(zoomedControl);
            if (zoomable == null && zoomedControl.TemplatedParent != null)
            {
                zoomable = UIUtils.GetAncestor<Zoomable>((FrameworkElement)zoomedControl.TemplatedParent);
            }

            if (zoomable != null && zoomable.ZoomDirectlyOnSource)
            {
                currentValue = zoomedControlBinding.GetBoundSourcePropertyValue();
            }
            else if (HasBindingToCurrentValue)
            {
                // Read from the control and converted back to the source type, so the dialog sees
                // the value as stored in the source rather than as displayed.
                currentValue = zoomedControl.GetValue(editableProperty);
                parentBinding = zoomedControlBinding.ParentBinding;
                converter = parentBinding.Converter;

                Type sourceType = null;
                if (converter == null)
                {
                    sourceType = Zoomable.GetZoomValueType(zoomedControl);
                }
                if (sourceType == null)
                {
                    sourceType = zoomedControlBinding.GetBoundSourcePropertyType();
                }

                // Without a binding converter, a type converter bridges the source type and the
                // property type when they differ; when they match, the value passes unconverted.
                if (converter == null && sourceType != editableProperty.PropertyType)
                {
                    converter = new TypeConverterAsValueConverter(sourceType);
                }
                if (converter != null)
                {
                    currentValue = converter.ConvertBack(currentValue, sourceType, parentBinding.ConverterParameter, CultureInfo.CurrentUICulture);
                }
            }

            CreateDialog(zoomedControl, currentValue, zoomType, extraData, filter);

            // Before makeing the selection, check if the value is DataElement and lock it.
            // We don't want it to be invalidatad while we are changing it.
            // If the value to be edited is not a DataElement, it is a property of one,
            // thus we need to get the parent element.
            PropertyInfo prop;
            object dataElement;
            // Locks the object that holds the bound property; dataElement is checked again after
            // the dialog to unlock it.
            if (zoomedControlBinding.ResolveBoundSourceProperty(out prop, out dataElement))
            {
                if (dataElement is ILockable)
                {
                    ((ILockable)dataElement).Lock();
                }
            }

            // Show the dialog.
            bool? dialogResult = ShowDialog();

            if (dialogResult == true)
            {
                // Fetched again so the write uses the binding expression present after the dialog
                // closes.
                zoomedControlBinding = zoomedControl.GetBindingExpression(editableProperty);

                object selectedValue = GetSelectedItem();

                if (ShouldSetValue(currentValue, selectedValue, zoomedControl, zoomType))
                {
                    // And set the selected value in the proper place.
                    if (zoomable != null && zoomable.ZoomDirectlyOnSource)
                    {
                        zoomedControlBinding.SetBoundSourcePropertyValue(selectedValue);
                    }
                    else if (!HasBindingToCurrentValue)
                    {
                        UpdateSelection(selectedValue, extraData);
                    }
                    else
                    {
                        // Converts forward to the property's type, the reverse of the ConvertBack
                        // done when reading.
                        if (converter != null)
                        {
                            // We need to provide the property target type, since this is how the binding does it.                    
                            selectedValue = converter.Convert(selectedValue, editableProperty.PropertyType, parentBinding.ConverterParameter, CultureInfo.CurrentCulture);
                        }

                        zoomedControl.SetValue(editableProperty, selectedValue);

                        if (zoomedControlBinding.ParentBinding.Mode != BindingMode.OneWay)
                        {
                            // We need to call UpdateSource here, even when the zoomed control
                            // is explicitly updating its source on changing the editable value.
                            zoomedControlBinding.UpdateSource();
                        }
                    }

                    if (MarkAsDirty != null)
                    {
                        MarkAsDirty();
                    }
                }
            }

            // Unlock the DataElement we have previously locked.
            if (dataElement is ILockable)
            {
                ((ILockable)dataElement).Unlock();
            }

            // Focus moves into the control at ContextIdle priority, so it happens only after
            // Execute, including AfterCompletion, has returned.
            zoomedControl.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                zoomedControl.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }));
            AfterCompletion(zoomedControl, zoomType, extraData, filter);
        }

        protected virtual void AfterCompletion(FrameworkElement zoomedControl, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
        }
    }
}
