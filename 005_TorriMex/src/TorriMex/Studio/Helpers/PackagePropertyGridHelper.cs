/*
 * Binds the IDE's shared property browser to this designer. The PropertyGrid getter reaches the
 * browser's internal grid through non-public members and caches it, and the cache is dropped and
 * rebuilt after color, accessibility or locale preference changes. The designer host is pushed
 * into the browser both when DesignerHost is set and whenever the grid's selection changes.
 * Selected objects get HandlePropertiesRefreshEvent attached, and a refresh requested while the
 * host is in a transaction waits until its last transaction closes. The other methods read, write,
 * replace, or open help and editors for the selected grid item, most of them refreshing the
 * browser first.
 */
using DesignPropertyDescriptor = TorriMex.Studio.Property.PropertiesPresenters.DesignPropertyDescriptor;
using System;
using System.Windows.Forms;
using TorriMex.Studio.Property;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Reflection;
using Microsoft.VisualStudio.Designer.Interfaces;
using TorriMex.Studio.Bridge;
using System.ComponentModel.Design;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.FormDesignerControls;
using System.Windows.Forms.ComponentModel.Com2Interop;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using System.ComponentModel.Design.Serialization;
using TorriMex.Studio.Property.ComplexValues;
using EnvDTE;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using Microsoft.Win32;


namespace TorriMex.Studio.Helpers
{
    using Action = System.Action;

    public class PackagePropertyGridHelper : PropertyGridHelper
    {
        private StudioPackageBase package;
        /// <summary>
        /// Set by HandlePropertiesRefreshEvent when a refresh arrives during an open transaction,
        /// and consumed by designerHost_TransactionClosed once the outermost transaction ends.
        /// </summary>
        private bool refreshDeferred = false;

        /// <summary>
        /// True only when the IDE's active window exists and its ObjectKind matches the property
        /// browser kind string exactly, using an ordinal, case-sensitive comparison.
        /// </summary>
        public bool IsPropertyGridActive =>
            package.DTE.ActiveWindow != null && string.Equals(package.DTE.ActiveWindow.ObjectKind, Guids.PropertyBrowserObjectKindString);

        private IDesignerHost designerHost;

        public override IDesignerHost DesignerHost
        {
            get => designerHost;
            set
            {
                // Nothing happens when the same host is assigned again, so the TransactionClosed
                // handler is never attached twice.
                if (designerHost != value)
                {
                    // Detaches from the previous host first so that its transactions no longer
                    // trigger refreshes or status bar updates.
                    if (designerHost != null)
                        designerHost.TransactionClosed -= designerHost_TransactionClosed;

                    designerHost = value;

                    // Runs on every change, including a change to null, which clears the host in
                    // the browser as well.
                    UpdateCurrentDesignerHost(designerHost);

                    if (designerHost != null)
                        designerHost.TransactionClosed += designerHost_TransactionClosed;
                }
            }
        }

        private void designerHost_TransactionClosed(object sender, DesignerTransactionCloseEventArgs e)
        {
            // Nested transactions closing do nothing; only the outermost close flushes a deferred
            // refresh and updates the status bar coordinates.
            if (e.LastTransaction)
            {
                if (this.refreshDeferred)
                {
                    this.RefreshPropertyGrid();
                    // Cleared after the refresh, so several refresh requests made during one
                    // transaction produce a single refresh.
                    refreshDeferred = false;
                }

                package.StatusBarHelper.UpdateStatusBarCoordinates();
            }
        }

        public PackagePropertyGridHelper(StudioPackageBase package)
        {
            this.package = package;
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Other preference categories leave the cached grid alone.
            if (e.Category == UserPreferenceCategory.Color || e.Category == UserPreferenceCategory.Accessibility || e.Category == UserPreferenceCategory.Locale)
            {
                // Queued at ApplicationIdle priority on the current thread's dispatcher. Clearing
                // the field makes the following PropertyGrid access fetch the grid again through
                // reflection, resubscribe and rerun InitStyle, and the Invalidate call is that
                // access.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    propertyGrid = null;
                    PropertyGrid.Invalidate();
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        public override PropertyGrid PropertyGrid
        {
            get
            {
                if (propertyGrid == null)
                {
                    // Walks the chain by reflection: the IVSMDPropertyBrowser service, then its
                    // non-public instance property PropertyBrowser, then that object's non-public
                    // field propertyGrid.
                    var propBrowser = (IVSMDPropertyBrowser)package.GetService(typeof(IVSMDPropertyBrowser));
                    var innerPropBrowser = propBrowser.GetType().GetProperty("PropertyBrowser",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(propBrowser, null);
                    var propgride = innerPropBrowser.GetType().GetField("propertyGrid",
                        BindingFlags.NonPublic | BindingFlags.Instance);

                    propertyGrid = (PropertyGrid)propgride.GetValue(innerPropBrowser);
                    // Hands the fetched grid to the base helper before the style is read from it.
                    SetPropertyGrid(propertyGrid);

                    // Removing before adding keeps exactly one subscription, even though this
                    // block runs again after every preference-driven reset.
                    SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
                    SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;

                    // Runs last because InitStyle reads colors and font from the propertyGrid
                    // field assigned above.
                    InitStyle();
                }

                return propertyGrid;
            }
        }


        public static bool EnsurePendingChangesCommitted(PropertyGrid newValue)
        {
            // Reaches EnsurePendingChangesCommitted through the IComPropertyBrowser interface that
            // the passed grid is cast to, and returns its result.
            var com2comp = (System.Windows.Forms.ComponentModel.Com2Interop.IComPropertyBrowser)newValue;
            return com2comp.EnsurePendingChangesCommitted();
        }

        public override void SetPropertyGridServiceProvider()
        {
            // Reading PropertyGrid here also performs the lazy fetch, so the base call sees a grid
            // that has already been initialized.
            if (PropertyGrid != null)
            {
                base.SetPropertyGridServiceProvider();
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.InvokeMember(System.String,System.Reflection.BindingFlags,System.Reflection.Binder,System.Object,System.Object[])"), SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.GetProperty(System.String,System.Reflection.BindingFlags)"), SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.GetProperty(System.String,System.Reflection.BindingFlags)")]
        private void UpdateCurrentDesignerHost(IDesignerHost host)
        {
            // Uses the same reflection path as the PropertyGrid getter. It stores the host in the
            // inner browser's private designerHost field and in the grid's non-public
            // ActiveDesigner property, so both agree on which designer owns the selection.
            IVSMDPropertyBrowser propBrowser = (IVSMDPropertyBrowser)package.GetService(typeof(IVSMDPropertyBrowser));
            Object innerPropBrowser = propBrowser.GetType().GetProperty("PropertyBrowser",
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(propBrowser, null);
            innerPropBrowser.GetType().GetField("designerHost",
                BindingFlags.Instance | BindingFlags.NonPublic).SetValue(innerPropBrowser, host);
            // Writes through the propertyGrid field rather than the lazy property, so the grid
            // must already have been fetched.
            typeof(PropertyGrid).GetProperty("ActiveDesigner", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(propertyGrid, host, null);
        }

        public void HandlePropertiesRefreshEvent()
        {
            // While the host is in a transaction, the refresh is only recorded and runs when the
            // last transaction closes; with no host, or outside a transaction, it runs at once.
            if (designerHost != null && designerHost.InTransaction)
            {
                refreshDeferred = true;
                return;
            }

            RefreshPropertyGrid();
        }

        public void RefreshPropertyGrid()
        {
            var vsUIShell = package.GetService(typeof(SVsUIShell)) as IVsUIShell;
            vsUIShell.RefreshPropertyBrowser(0);
        }

        public void ClearCurrentPropList()
        {
            // Does nothing unless the selected object is a PropertiesPresenter whose Container
            // implements IClearPropListProperties.
            var pp = PropertyGrid.SelectedObject as PropertiesPresenter;
            if (pp != null)
            {
                var cp = pp.Container as IClearPropListProperties;
                if (cp != null)
                {
                    cp.ClearPropListProperties();
                }
            }
        }

        protected override void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            IDesignerHost host = null;

            // The base handler runs first; the loop below then reads the selected collection.
            base.propertyGrid_SelectedObjectsChanged(sender, e);

            if (selected != null)
            {
                // The first object that gives a host wins. A browser object with a null
                // DesignerHost is skipped, while a sited component stops the search even if its
                // container is not an IDesignerHost. Example: for a selection of a browser object
                // without a host followed by a sited component, the host comes from the
                // component's site container.
                foreach (var selObj in selected)
                {
                    if (selObj is global::Studio.VSIntegration.Helpers.CommonPropertiesBrowserObject)
                    {
                        host = (selObj as global::Studio.VSIntegration.Helpers.CommonPropertiesBrowserObject).DesignerHost;
                        if (host == null) continue;
                        break;
                    }
                    else if (selObj is IComponent && (selObj as IComponent).Site != null)
                    {
                        host = (selObj as IComponent).Site.Container as IDesignerHost;
                        break;
                    }
                }
            }

            // Called even when no host was found, so a selection without a designer clears the
            // browser's host.
            UpdateCurrentDesignerHost(host);
        }

        protected override void UnsetUnselectedObjectsHandlers()
        {
            if (selected != null)
            {
                foreach (var selObj in selected)
                {
                    // Must mirror SetSelectedObjectsHandlers case by case so that each handler
                    // attached there is removed here. IRefreshable is tested first, so an object
                    // that also implements IDesignerComponent uses only its Refresh event.
                    if (selObj is IRefreshable)
                    {
                        (selObj as IRefreshable).Refresh -= HandlePropertiesRefreshEvent;
                    }
                    else if (selObj is IDesignerComponent)
                    {
                        (selObj as IDesignerComponent).DesignerComponentPeer.PropertiesRefreshed -= HandlePropertiesRefreshEvent;
                    }
                }
            }

            base.UnsetUnselectedObjectsHandlers();
        }

        protected override void SetSelectedObjectsHandlers()
        {
            if (selected != null)
            {
                foreach (var selObj in selected)
                {
                    // IRefreshable takes precedence; only objects that are not IRefreshable
                    // subscribe through their component peer's PropertiesRefreshed event.
                    if (selObj is IRefreshable)
                    {
                        (selObj as IRefreshable).Refresh += HandlePropertiesRefreshEvent;
                    }
                    else if (selObj is IDesignerComponent)
                    {
                        (selObj as IDesignerComponent).DesignerComponentPeer.PropertiesRefreshed += HandlePropertiesRefreshEvent;
                    }
                }
            }

            base.SetSelectedObjectsHandlers();
        }

        internal void OnHelp()
        {
            GridItem selectedItem = PropertyGrid.SelectedGridItem;
            // Reads the cached field after the PropertyGrid getter on the line above has ensured
            // that it is set.
            IDesignerComponent comp = propertyGrid.SelectedObject as IDesignerComponent;
                    
            if (comp != null)
            {
                var propertyList = comp.DesignerComponentPeer.PropertyListContainer.PropList;
                if (selectedItem != null)
                {
                    var table = comp.DesignerComponentPeer.PropertyListContainer as ITableElement;
                    DesignPropertyDescriptor desc = selectedItem.PropertyDescriptor as DesignPropertyDescriptor;

                    // When the item's descriptor is of another type,
                    // FindPropertyDescriptorForMultiSelection supplies the
                    // DesignPropertyDescriptor instead.
                    if (desc == null && selectedItem.PropertyDescriptor != null)
                    {
                        desc = FindPropertyDescriptorForMultiSelection();
                    }

                    // Without a descriptor, help falls back to PropNotInUseSubHandle; a container
                    // that is not an ITableElement passes 0 as the table value.
                    Property.PropType propertyType = desc == null ? Property.PropType.PropNotInUseSubHandle : desc.PropType;
                    int table_isn = table == null ? 0 : table.Isn;

                    Studio.Bridge.StudioDllWrapper.Instance.OpenHelpWindow(propertyList.Handle, table_isn, (int)propertyType, false, IntPtr.Zero);
                }
            }
        }

        public bool OnReplaceObject()
        {
            bool updated = false;

            GridItem selectedItem = PropertyGrid.SelectedGridItem;
            var comp = propertyGrid.SelectedObject as IDesignerComponent;
            if (comp != null && selectedItem != null)
            {
                var propertyList = comp.DesignerComponentPeer.PropertyListContainer;

                DesignPropertyDescriptor desc = selectedItem.PropertyDescriptor as DesignPropertyDescriptor;

                if (desc == null && selectedItem.PropertyDescriptor != null)
                {
                    desc = FindPropertyDescriptorForMultiSelection();
                }

                // Acts only when the converter accepts strings, because the replace index is
                // passed to it as its decimal string form.
                if (desc != null && desc.Converter.CanConvertFrom(typeof(string)))
                {
                    // Validation is off while the replace index is written and turned back on
                    // afterwards, also when an exception is thrown in between.
                    PropertyGridHook.DisableValidation = true;
                    try
                    {
                        var index = Studio.Bridge.StudioDllWrapper.Instance.Hybrid_GetReplaceIndex();
                        var before = desc.GetValue(PropertyGrid.SelectedObject);
                        // Example: an index of 3 goes to the converter as "3", with the selected
                        // grid item as the type descriptor context.
                        var after = desc.Converter.ConvertFrom((ITypeDescriptorContext)propertyGrid.SelectedGridItem, null, index.ToString());

                        // Compares the two values as objects with !=, and only when that holds
                        // does it write the value and report true to the caller.
                        if (after != before)
                        {
                            desc.SetValue(PropertyGrid.SelectedObject, after);
                            updated = true;
                        }
                    }
                    finally
                    {
                        PropertyGridHook.DisableValidation = false;
                    }
                }
            }

            return updated;
        }

        public string GetTextValueOfSelectedItem()
        {
            string propValue = null;
            // Refreshes first so the value read reflects the latest state of the selected object.
            RefreshPropertyGrid();

            GridItem selectedItem = PropertyGrid.SelectedGridItem;
            if (selectedItem != null)
            {
                // Returns null when no grid item is selected. A ComplexValue yields its Value, a
                // plain string is returned as is, and any other value, such as an int, or a
                // descriptor of another type gives an empty string.
                var currValue = (selectedItem.PropertyDescriptor as DesignPropertyDescriptor)?.GetValue(PropertyGrid.SelectedObject);
                var complexProp = currValue as ComplexValue;
                propValue = complexProp != null ? complexProp.Value as string : currValue as string;
                if (propValue == null)
                    propValue = string.Empty;
            }

            return propValue;
        }


        public string GetPropertyNameOfSelectedItem()
        {
            string propName = null;
            RefreshPropertyGrid();

            GridItem selectedItem = PropertyGrid.SelectedGridItem;
            if (selectedItem != null)
            {
                // Stays null when no item is selected or the item's descriptor is not a
                // DesignPropertyDescriptor.
                propName = ((selectedItem.PropertyDescriptor as DesignPropertyDescriptor) as MemberDescriptor)?.DisplayName;
            }

            return propName;
        }

        public void SetTextValueOfSelectedItem(string newStringValue)
        {
            RefreshPropertyGrid();

            GridItem selectedItem = PropertyGrid.SelectedGridItem;
            if (selectedItem != null)
            {
                var desc = selectedItem.PropertyDescriptor as DesignPropertyDescriptor as PropertyDescriptor;
                // Descriptors that are not DesignPropertyDescriptor are left untouched.
                if (desc == null)
                    return;
                var currValue = desc.GetValue(PropertyGrid.SelectedObject);

                object newValue = null;
                // For a ComplexValue, a new instance is written that takes the new text as its
                // Value and keeps the old Expression, so only the text changes.
                if (currValue is ComplexValue)
                {
                    newValue = new ComplexValue();
                    (newValue as ComplexValue).Value = newStringValue;
                    (newValue as ComplexValue).Expression = (currValue as ComplexValue).Expression;
                }
                else
                {
                    newValue = newStringValue;
                }

                desc.SetValue(PropertyGrid.SelectedObject, newValue);

                // Refreshes again so the browser shows the value just written.
                RefreshPropertyGrid();
            }
        }

        public override void MarkTextOnSelectedItem(int offset, int len)
        {
            RefreshPropertyGrid();

            // The base marking runs only when the refreshed grid has a selected item.
            if (PropertyGrid.SelectedGridItem != null)
            {
                base.MarkTextOnSelectedItem(offset, len);
            }
        }

        protected override void SetToolbarColor(ToolStrip toolStrip)
        {
            // Not needed here since the tool strip follows the color theme of the background.
        }

        private void InitStyle()
        {
            // Copies the host grid's own colors and font into style, so the helper matches the IDE
            // grid instead of imposing its own look.
            style.LineColor = propertyGrid.LineColor;
            style.CategoryForeColor = propertyGrid.CategoryForeColor;
            style.CommandsLinkColor = propertyGrid.CommandsLinkColor;
            style.CommandsActiveLinkColor = propertyGrid.CommandsActiveLinkColor;
            style.HelpBackColor = propertyGrid.HelpBackColor;
            style.Font = propertyGrid.Font;
        }

        /// <summary>
        /// Left empty: for the IDE's grid the style is read from it in InitStyle rather than
        /// applied to it.
        /// </summary>
        protected override void SetStyle()
        {
        }

        protected override GridItemsEnumerator GetGridItemEnumerator()
        {
            // Yields only property items whose descriptor is a ComplexValuePropDescriptor or a
            // CompositePropertyDescriptor; categories, the root and other properties are skipped.
            Predicate<GridItem> predicate = (g) => g != null && g.GridItemType == GridItemType.Property && (
                g.PropertyDescriptor as ComplexValuePropDescriptor != null ||
                g.PropertyDescriptor as global::Studio.VSIntegration.Helpers.CompositePropertyDescriptor != null);

            return new GridItemsEnumerator(GetRootGridItem(), predicate);
        }

        /// <summary>
        /// Depth-first search that tests a node before its children and returns the first match, or
        /// null. It descends only into Category and Root items, so the sub-items of an expanded
        /// property are not searched.
        /// </summary>
        public GridItem FindGridItem(GridItem root, Predicate<GridItem> findRule)
        {
            if (findRule.Invoke(root))
                return root;

            if (root.GridItemType == GridItemType.Category ||
                root.GridItemType == GridItemType.Root)
            {
                foreach (GridItem innerItem in root.GridItems)
                {
                    var resultItem = FindGridItem(innerItem, findRule);
                    if (resultItem != null) return resultItem;
                }
            }

            return null;
        }

        public void OpenUIEditor(Property.PropType proptype)
        {
            // The grid is focused first, then the first item whose DesignPropertyDescriptor has
            // the requested PropType is selected, and OnZoom acts on that selection.
            PropertyGrid.Focus();

            var selectedItem = FindGridItem(GetRootGridItem(), x => x != null && x.PropertyDescriptor as DesignPropertyDescriptor != null 
                    && (x.PropertyDescriptor as DesignPropertyDescriptor).PropType == proptype);
            PropertyGrid.SelectedGridItem = selectedItem;

            OnZoom();
        }

    }
}
