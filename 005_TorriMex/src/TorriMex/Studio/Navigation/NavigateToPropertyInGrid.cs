/*
 * Selects one property, identified by PropType, in a property grid as a navigation step. Execute
 * picks the grid passed on by the previous step or the package grid. It then navigates at once,
 * or, when nothing is selected yet, waits for the first selection change. ExecuteNavigation climbs
 * to the root item and searches the tree through the package's PropertyGridHelper with
 * ItemMatchesValidationId. It then selects the match or, for expressions, its first child.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Validation;
using Studio.VSIntegration.Dialogs.SecondaryPropertyGrid;
using TorriMex.Studio.Property.PropertiesPresenters;
using System.Windows.Threading;
using System.Threading;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Navigation
{
    class NavigateToPropertyInGrid : INavigation
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private PropertyValidationId propertyId;
        private StudioPackageBase package;

        public NavigateToPropertyInGrid(StudioPackageBase package, IValidationId propertyId) 
        {
            this.package = package;
            // Any id that is not a PropertyValidationId makes this cast throw
            // InvalidCastException. ProgramToRunWhen is stored as ProgramToRunWhenNotAttached, so
            // the grid search compares against that type instead.
            this.propertyId = (PropertyValidationId)propertyId;
            if(this.propertyId.PropType == PropType.ProgramToRunWhen)
            {
                this.propertyId.PropType = PropType.ProgramToRunWhenNotAttached;
            }
        }

        public object Execute(object precedingNavigationTarget)
        {
            // Assigned inside the dispatcher block; Invoke waits for that block at ContextIdle
            // priority, so the value returned below is the grid that was actually used.
            PropertyGrid currentPropertyGrid = null;

            log.Debug("Navigating to property in grid " + propertyId);

            // Out-source the navigation because the propertygrid is somewhat busy at the beginning
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                System.Threading.Thread.Sleep(20);
                // A PropertyGrid from the previous step, such as a secondary grid, takes
                // precedence; anything else, including the window frame returned by
                // NavigateToPropertyGrid, falls back to the package grid.
                currentPropertyGrid = precedingNavigationTarget as PropertyGrid;
                if (currentPropertyGrid == null)
                {
                    currentPropertyGrid = package.PropertyGrid;
                }

                GridItem currentItem = currentPropertyGrid.SelectedGridItem;
                if (currentItem == null)
                {
                    // The handler variable is declared first so the lambda can unsubscribe itself;
                    // the navigation then runs only on the first selection change, and the grid is
                    // refreshed after it.
                    SelectedGridItemChangedEventHandler handler = null;
                    handler = new SelectedGridItemChangedEventHandler((object s, SelectedGridItemChangedEventArgs a) =>
                    {
                        currentPropertyGrid.SelectedGridItemChanged -= handler;
                        currentItem = currentPropertyGrid.SelectedGridItem;
                        ExecuteNavigation(currentItem, currentPropertyGrid);
                        currentPropertyGrid.Refresh();
                    });

                    currentPropertyGrid.SelectedGridItemChanged += handler;
                }
                else
                {
                    ExecuteNavigation(currentItem, currentPropertyGrid);
                    currentPropertyGrid.Refresh();
                }
            }));

            return currentPropertyGrid;
        }

        private void ExecuteNavigation(GridItem currentItem, PropertyGrid currentPropertyGrid)
        {
            log.Debug("Executing navigation to property in grid " + propertyId);
            // Reached with null only when a selection change left the grid with no selected item.
            if (currentItem == null)
            {
                throw new InvalidOperationException("Failed accessing property grid items.");
            }
            var editor = package.GetLastFocusedEditor();
            // The search starts from the top-level item, whichever item happened to be selected.
            while (currentItem.Parent != null)
            {
                currentItem = currentItem.Parent;
            }
            editor = package.GetLastFocusedEditor();
            var targetGridItem = package.PropertyGridHelper.FindGridItem(currentItem, 
                gi => ItemMatchesValidationId(gi));

            if (targetGridItem == null)
            {
                throw new InvalidOperationException("Failed finding property " + propertyId.PropType + " in property grid.");
            }

            // For an expression the property row is expanded and its first child selected;
            // non-expandable rows or non-expression ids select the row itself.
            if (targetGridItem != null && targetGridItem.Expandable && propertyId.IsForExpression)
            {
                targetGridItem.Expanded = true;
                // select the first child (for expressions this will navigate to the expression)
                currentPropertyGrid.SelectedGridItem = targetGridItem.GridItems[0];
            }
            else
            {
                currentPropertyGrid.SelectedGridItem = targetGridItem;
            }
            editor = package.GetLastFocusedEditor();
        }

        private bool ItemMatchesValidationId(GridItem gi)
        {
            // Only rows backed by a DesignPropertyDescriptor can match; rows without one, such as
            // category rows with no descriptor, return false.
            var desc = gi.PropertyDescriptor as DesignPropertyDescriptor;
            if(desc != null)
            {
                log.Debug("Comparing descriptor with prop type " + desc.PropType);
                return desc.PropType == propertyId.PropType;
            }
            return false;
        }
    }
}
