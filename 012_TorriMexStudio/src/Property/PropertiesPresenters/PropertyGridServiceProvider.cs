/*
 * Installs a custom IServiceProvider in the property grid's view, so the grid and the editors
 * loaded into it get this UIService for IUIService and a PropertyValueUIService for
 * IPropertyValueUIService, while other requests go to the grid's original provider.
 * SetPropertyGridServiceProvider swaps the view's private serviceProvider field by reflection once
 * per view and registers the given value-UI handler. UIService forwards most calls to the
 * IUIService it wraps. ShowDialog intercepts the grid's internal error dialog: it pulses
 * PropertyGridIValidation and shows ValidationErrorMessageBox instead, mapping the WPF
 * MessageBoxResult to a Windows Forms DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using TorriMex.Studio.Property.PropertiesPresenters;
using System.Drawing.Design;
using System.Windows.Forms;
using TorriMex.Studio.Project;
using System.Collections;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.Reflection;

namespace TorriMex.Studio.Property.PropertiesPresenters
{
    public class UIService : IUIService
    {
        private PropertyGrid propertyGrid;
        private IDictionary styles;
        private IUIService defaultService;

        internal UIService(PropertyGrid grid, IUIService defaultService)
            : base()
        {
            this.propertyGrid = grid;
            this.styles = new Hashtable();
            this.defaultService = defaultService;
            // Creating the service hooks the grid, so DisableValidation starts tracking the
            // current dialog button.
            PropertyGridHook.HookPropertyGrid(grid);
        }

        public bool CanShowComponentEditor(object component)
        {
            // This returns false when no default service was found.
            return this.defaultService != null && this.defaultService.CanShowComponentEditor(component);
        }

        public IWin32Window GetDialogOwnerWindow()
        {
            // Dialogs and editors opened through this service are owned by the grid control.
            return this.propertyGrid;
        }

        public void SetUIDirty()
        {
            if (this.defaultService != null)
            {
                this.defaultService.SetUIDirty();
                return;
            }

            throw new NotImplementedException();
        }

        public bool ShowComponentEditor(object component, IWin32Window parent)
        {
            if (this.defaultService != null)
            {
                return this.defaultService.ShowComponentEditor(component, parent);
            }

            throw new NotImplementedException();
        }

        public DialogResult ShowDialog(Form form)
        {
            if (form != null)
            {
                // The comparison uses the full type name of the grid's internal error dialog,
                // ignoring case and culture.
                if (string.Compare(form.GetType().FullName, "System.Windows.Forms.PropertyGridInternal.GridErrorDlg", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    // The error text is read from the dialog's non-public details TextBox, and the
                    // dialog itself is never shown.
                    TextBox errorDetailsTextBox = form.GetType().GetField("details", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as TextBox;

                    MainWindowHelper.BringToForeground();

                    // The main window is brought forward and flagged as showing a message box
                    // before waiting threads are woken.
                    MainWindowHelper.IsMessageBoxOpended = true;
                    // Monitor.Pulse must be called while holding the lock on the same object; it
                    // wakes one thread, if any, that is waiting on PropertyGridIValidation.
                    lock (PropertyGridIValidation)
                    {
                        System.Threading.Monitor.Pulse(PropertyGridIValidation);
                    }
                    // The user's answer becomes the grid's DialogResult; for example, OK maps to
                    // DialogResult.OK.
                    return MessageBoxResult2DialogResult(ValidationErrorMessageBox.Show(errorDetailsTextBox.Text));
                }
                else
                {
                    return form.ShowDialog(this.propertyGrid);
                }
            }

            // A null form is not shown, and the result is Cancel.
            return DialogResult.Cancel;
        }

        /// <summary>
        /// This is a static lock and signal object, shared by every UIService instance.
        /// </summary>
        public static object PropertyGridIValidation = new object();

        static DialogResult MessageBoxResult2DialogResult(System.Windows.MessageBoxResult result)
        {
            switch (result)
            {
                case System.Windows.MessageBoxResult.Cancel:
                    return DialogResult.Cancel;

                case System.Windows.MessageBoxResult.No:
                    return DialogResult.No;

                case System.Windows.MessageBoxResult.None:
                    return DialogResult.None;

                case System.Windows.MessageBoxResult.OK:
                    return DialogResult.OK;

                case System.Windows.MessageBoxResult.Yes:
                    return DialogResult.Yes;

                // Any MessageBoxResult not listed above maps to None.
                default:
                    return DialogResult.None;
            }
        }

        public void ShowError(Exception ex, string message)
        {
            if (this.defaultService != null)
            {
                this.defaultService.ShowError(ex, message);
                return;
            }

            throw new NotImplementedException();
        }

        public void ShowError(Exception ex)
        {
            if (this.defaultService != null)
            {
                this.defaultService.ShowError(ex);
                return;
            }

            // Without a default service, the exception message is shown in the studio's own error
            // box with a single OK button.
            MgMessageBox.Show(ex.Message, Properties.Resources.Studio_s, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxResult.OK);
        }

        public void ShowError(string message)
        {
            if (this.defaultService != null)
            {
                this.defaultService.ShowError(message);
                return;
            }

            throw new NotImplementedException();
        }

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            if (this.defaultService != null)
            {
                return this.defaultService.ShowMessage(message, caption, buttons);
            }

            throw new NotImplementedException();
        }

        public void ShowMessage(string message, string caption)
        {
            if (this.defaultService != null)
            {
                this.defaultService.ShowMessage(message, caption);
                return;
            }

            throw new NotImplementedException();
        }

        public void ShowMessage(string message)
        {
            if (this.defaultService != null)
            {
                this.defaultService.ShowMessage(message);
                return;
            }

            throw new NotImplementedException();
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            if (this.defaultService != null)
            {
                return this.defaultService.ShowToolWindow(toolWindow);
            }

            throw new NotImplementedException();
        }

        public IDictionary Styles
        {
            // This starts as an empty Hashtable, and nothing here adds any entries.
            get { return this.styles; }
        }

        public static void SetPropertyGridServiceProvider(PropertyGrid propertyGrid, PropertyValueUIHandler newHandler)
        {
            Control view = PropertyGridHelper.FindPropertyGridView(propertyGrid);
            // The original provider sits in the grid view's non-public serviceProvider field.
            var helper = view.GetType().GetField("serviceProvider", BindingFlags.Instance | BindingFlags.NonPublic);
            System.IServiceProvider serviceProvider = (System.IServiceProvider)helper.GetValue(view);

            // A view that already holds a PropertyGridServiceProvider is left alone, so a handler
            // passed on a later call for the same view is not added.
            if (!(serviceProvider is PropertyGridServiceProvider))
            {
                serviceProvider = new PropertyGridServiceProvider(propertyGrid, serviceProvider);
                helper.SetValue(view, serviceProvider);
                ((IPropertyValueUIService)serviceProvider.GetService(typeof(IPropertyValueUIService))).AddPropertyValueUIHandler(newHandler);
            }
        }
    }

    ///<summary>This class implements IServiceProvider and will return a UIService for IUIService. This class allows us to
    ///hook up a IUIService to the PropertyGrid as well as any property editors that are loaded into the PropertyGrid</summary>
    internal class PropertyGridServiceProvider : IServiceProvider
    {
        private UIService uiService;
        private IServiceProvider defaultServiceProvider;
        private IPropertyValueUIService propertyValueUIService;

        ///<summary>Creates a new PropertyGridServiceProvider</summary>
        ///<param name="grid">Grid we are providing services for</param>
        ///<param name="defaultServiceProvider">This will be used to fetch any service that we do not
        ///recognize - This parameter can be <c>null</c></param>
        internal PropertyGridServiceProvider(PropertyGrid grid, IServiceProvider defaultServiceProvider)
            : base()
        {
            IUIService defaultService = null;
            this.defaultServiceProvider = defaultServiceProvider;
            if (defaultServiceProvider != null)
            {
                // This stays null when the original provider has no IUIService, and UIService then
                // falls back as described above.
                defaultService = (IUIService)defaultServiceProvider.GetService(typeof(IUIService));
            }
            this.uiService = new UIService(grid, defaultService);
            // Each provider gets a fresh PropertyValueUIService, so handlers are per view.
            this.propertyValueUIService = new PropertyValueUIService();
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IUIService))
            {
                return this.uiService;
            }

            if (serviceType == typeof(IPropertyValueUIService))
            {
                return this.propertyValueUIService;
            }

            if (this.defaultServiceProvider != null)
            {
                return this.defaultServiceProvider.GetService(serviceType);
            }
            // This returns null for unrecognized services when there was no original provider.
            return null;
        }
    }
}
