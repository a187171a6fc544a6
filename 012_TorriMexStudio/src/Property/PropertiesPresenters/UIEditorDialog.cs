/*
 * Base class for modal property editors that open a selection dialog instead of an inline control.
 * EditValue gets a dialog from CreateSelectionDialog and shows it. On a true result it takes
 * GetSelectedValue, checks it with ValidateSelectedValue and returns it. In every other case it
 * clears PropertyGridHook.DisableValidation and returns GetOriginalReturnValue, which by default
 * keeps the current value. DialogClosed reports which path ran, and CleanUp runs in every case
 * through finally. IsElementSelectable lets subclasses filter picker entries by converting and
 * validating each candidate against the same rules.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation;
using System.Windows.Forms;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public abstract class UIEditorDialog : UITypeEditor
    {
        protected readonly IPropertyListContainer container;
        protected readonly object propType;

        public UIEditorDialog(IPropertyListContainer container, object propType)
        {
            this.container = container;
            this.propType = propType;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            object returnValue = 0;

            try
            {
                // Without a context, a provider or an editor service, no dialog is shown and the
                // original-value path below runs.
                if (context != null && provider != null && ((IWindowsFormsEditorService)(provider.GetService(typeof(IWindowsFormsEditorService)))) != null)
                {

                    Common.Forms.ISelectionDialog selectionDialog = CreateSelectionDialog(context, provider, value);
                    bool dialogCompleted = false;

                    if (selectionDialog != null)
                    {
                        // A null or false result counts as cancel.
                        bool? dialogResult = selectionDialog.ShowDialog();

                        if (dialogResult.HasValue && dialogResult.Value == true)
                        {
                            dialogCompleted = true;
                            returnValue = GetSelectedValue(selectionDialog);
                            // A value that fails validation throws here, so DialogClosed(true) and
                            // the dispose below are skipped, but CleanUp still runs.
                            ValidateSelectedValue(returnValue);
                            DialogClosed(true);
                        }
                    }

                    // Dispose and garbage collect the selection dialog
                    if (selectionDialog is IDisposable)
                    {
                        ((IDisposable)selectionDialog).Dispose();
                    }
                    selectionDialog = null;
                    GC.Collect();

                    // Selection changed
                    if (dialogCompleted)
                    {
                        return returnValue;
                    }
                }


                // This point is reached after a cancel, a null dialog, or a missing editor
                // service.
                PropertyGridHook.DisableValidation = false;

                returnValue = GetOriginalReturnValue(context, provider, value);
                DialogClosed(false);
            }
            // Bubble exceptions
            catch (Exception e) { throw e; }
            finally
            {
                CleanUp();
            }

            return returnValue;
        }

        protected virtual void CleanUp()
        {
        }

        protected virtual object GetOriginalReturnValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // The base UITypeEditor.EditValue returns the value it was given, so the property
            // keeps its current value.
            return base.EditValue(context, provider, value);
        }

        #region IEditorService Members

        public virtual void ValidateSelectedValue(object value)
        {
            // The container must implement IValidatable and propType must be a PropType, or the
            // casts here throw.
            Validator validator = new Validator(((IValidatable)container).ValidationRulesSet);
            ValidationResult validationResult = validator.Validate(new Validation.PropertiesValidation.PropertyValidationId() { PropType = (PropType)propType }, value);
            if (!validationResult.IsValid)
            {
                throw new PropertyValidationException(validationResult);
            }
        }

        public virtual void DialogClosed(bool wasChanged)
        {
        }

        public virtual object GetSelectedValue(Common.Forms.ISelectionDialog selectionDialog)
        {
            return selectionDialog.SelectedItem;
        }

        public abstract Common.Forms.ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, System.IServiceProvider provider, object value);
        #endregion

        #region El picker's filter

        protected virtual TypeConverter GetConverter()
        {
            return container.PropertiesViewModel.GetValueTypeConverter(propType);
        }

        protected virtual bool IsElementSelectable(object element)
        {
            var result = new ValidationResult();
            var converter = GetConverter();
            // The last constructor argument is false and IsforPicklist is true, unlike the grid's
            // converter, which is built with true.
            var validationConverter = new PropertiesViewModels.DisplayConverters.ValidationDisplayConverter(container, new Validation.PropertiesValidation.PropertyValidationId() { PropType = (PropType)propType }, converter, false) { IsforPicklist = true };
            if (validationConverter.CanConvertFrom(element.GetType()))
            {
                try
                {
                    // A failed conversion is ignored, and the unconverted element is validated
                    // instead.
                    element = validationConverter.ConvertFrom(element);
                }
                catch (Exception)
                {
                }
                Validator validator = new Validator(((IValidatable)container).ValidationRulesSet);
                result = validator.Validate(new Validation.PropertiesValidation.PropertyValidationId() { PropType = (PropType)propType }, element);
            }
            else
            {
                // An element whose type the converter cannot accept is never selectable.
                result.IsValid = false;
            }
            return result.IsValid;
        }
        #endregion
    }
}
