/*
 * Supplies a navigation path whose single step opens the editor of one property, identified by
 * PropType, by calling package.OnZoom. The step acts at once when the package property grid
 * already has a selection. Otherwise it waits for the next selection change and acts only if the
 * newly selected row carries that property type. In both cases the zoom is queued on the
 * dispatcher, so it runs after Execute has returned.
 */
using System;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using Studio.VSIntegration.Dialogs.SecondaryPropertyGrid;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Program.Forms;
using System.Windows.Threading;

namespace TorriMex.Studio.Navigation
{
    public class PropertyEditorNavigationPathFactory
    {
        public static NavigationPath CreatePropertyEditorNavigationPath(StudioPackageBase package, PropType propType)
        {
            NavigationPath navPath = new NavigationPath();
            navPath.Add(new NavigateToPropertyEditor(package, propType));
            return navPath;
        }

        private class NavigateToPropertyEditor : INavigation
        {
            static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            PropType propType;
            StudioPackageBase package;

            public NavigateToPropertyEditor(StudioPackageBase package, PropType propType)
            {
                this.package = package;
                this.propType = propType;
            }

            public object Execute(object precedingNavigationTarget)
            {
                log.Debug("opening editor of property " + propType.ToString());

                if (package.PropertyGrid.SelectedGridItem != null)
                {
                    ExecuteNavigation();
                }
                else
                {
                    package.PropertyGrid.SelectedGridItemChanged += PropertyGrid_SelectedGridItemChanged;
                }

                // The preceding target is passed on unchanged, so following steps act on the same
                // object.
                return precedingNavigationTarget;
            }

            private void PropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
            {
                package.PropertyGrid.SelectedGridItemChanged -= PropertyGrid_SelectedGridItemChanged;

                // The handler is already unsubscribed, so only one selection change is handled; a
                // row with another property type, or without a DesignPropertyDescriptor, ends the
                // step without opening anything.
                DesignPropertyDescriptor descriptor = e.NewSelection.PropertyDescriptor as DesignPropertyDescriptor;
                if (descriptor != null && descriptor.PropType == propType)
                {
                    ExecuteNavigation();
                }
            }

            private void ExecuteNavigation()
            {
                // BeginInvoke at Render priority queues the call and returns immediately.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    package.OnZoom();
                }));
            }
        }
    }
}
