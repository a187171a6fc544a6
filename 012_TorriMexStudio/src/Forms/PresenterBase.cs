/*
 * Gives studio presenter controls a shared base. It tracks activation, read-only mode and dirty
 * marking, raises a bubbling selection event, and routes zoom requests from contained Zoomable
 * controls to a zoom strategy. A presenter becomes active when keyboard focus first enters it or
 * when Activate is called. Activate re-announces the current selection only after IsActive is set.
 * Zoom events caught in the tree go through Zoomable_Zoom, which builds a property filter, keeps
 * the zoomed property name in zoomPropertyName for the length of the call, and hands off to Zoom.
 * Most document, selection and edit members are virtual defaults for subclasses to override, and a
 * small IValueConverter adapts a TypeConverter for bindings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using TorriMex.Common.Controls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System.Windows.Data;
using log4net;
using log4net.Core;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Navigation;
using System.Windows.Markup;
using System.Globalization;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms.ZoomStrategy;
using TorriMex.Studio.Forms.Dialog.Web.WebGenerationSettings;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Base presenter that implements the command, document-data, selection, presenter and checker
    /// interfaces with default behaviour. Subclasses replace the virtual members they need.
    /// </summary>
    public class PresenterBase : UserControl, ICommandHandler, IPersistDocData, INotifyNewSelection, IPresenter, ICheckerExecutor
    {
        // public events
        public event NewSelectionEventHandler NewSelection
        {
            // The CLR event wraps the routed NewSelectionEvent, so handlers attached here also
            // receive the event when it bubbles up from nested presenters.
            add { AddHandler(NewSelectionEvent, value); }
            remove { RemoveHandler(NewSelectionEvent, value); }
        }

        /// <summary>
        /// Bubbling routed event that OnSelectionChanged raises with the new selection list, and
        /// only while the presenter is active.
        /// </summary>
        public static RoutedEvent NewSelectionEvent = EventManager.RegisterRoutedEvent("NewSelectionEvent", RoutingStrategy.Bubble, typeof(NewSelectionEventHandler), typeof(PresenterBase));
        /// <summary>
        /// Raised by OnPresenterDataChanged with the presenter as sender.
        /// </summary>
        public event EventHandler<DataChangeEventArgs> PresenterDataChanged;

        /// <summary>
        /// Attached zoom type used for Control elements. GetZoomType consults it only when the
        /// Zoomable zoom type is missing or Undefined.
        /// </summary>
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.RegisterAttached("ZoomType", typeof(ZoomType), typeof(PresenterBase));

        // protected members
        protected string zoomPropertyName;

        // private members
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Constructor
        public PresenterBase()
        {
            // A presenter starts inactive. It becomes active when keyboard focus first enters it
            // (see OnIsKeyboardFocusWithinChanged) or when Activate is called.
            this.IsActive = false;
            this.IsStretched = true;
            // Zoom handling is wired at construction, so any Zoomable inside the presenter can
            // raise a zoom request as soon as it is in the tree.
            RegisterZoomHandlers();
            
            // Register event handlers
            this.Loaded += new RoutedEventHandler(ItemsPresenter_Loaded);
            // Each of the Loaded and Unloaded handlers removes itself when it first runs, so
            // HandleLoadedEvent and HandleUnLoadedEvent run at most once per instance.
            this.Unloaded += new RoutedEventHandler(ItemsPresenter_UnLoaded);
            // SelectionChanged bubbles from any Selector in the tree, so every nested ComboBox,
            // ListBox or DataGrid reaches this handler. HandleComboBoxSelectionChanged then
            // filters for combo boxes.
            this.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(ComboBoxSelectionChangedEvent));

            // The read-only state is read once from the project manager at construction.
            // ApplyReadOnlyMode must be called later to push it onto the controls.
            this.IsInReadOnlyMode = ProjectManager.Instance.IsReadOnly || ProjectManager.Instance.IsSelectedItemsReadOnly;
            this.ShouldCommitOnDeactivation = true;
        }
        
        private void ComboBoxSelectionChangedEvent(object sender, SelectionChangedEventArgs e)
        {
            this.HandleComboBoxSelectionChanged(sender, e);
        }

        /// <summary>
        /// Presenters that do not manage keyboard focus always report true. The others report
        /// whether focus is anywhere inside them.
        /// </summary>
        public bool HasKeyboardFocus
        {
            get
            {
                if (!ManagesKeyboardFocus)
                {
                    return true;
                }
                return IsKeyboardFocusWithin;
            }
        }

        public bool IsActive { get; set; }
        public bool IsInReadOnlyMode { get; set; }
        public bool IsStretched { get; set; }
        public bool ShouldCommitOnDeactivation { get; set; }
        protected virtual bool ManagesKeyboardFocus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Marks the presenter dirty only for a ComboBox change that adds an item while its
        /// drop-down is open. A selection change made while the drop-down is closed does not mark
        /// it dirty.
        /// </summary>
        protected virtual void HandleComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource is ComboBox)
            {
                ComboBox cbSender = (ComboBox)e.OriginalSource;
                if (e.AddedItems.Count > 0 && cbSender.IsDropDownOpen)
                {
                    MarkAsDirty();
                }
            }
        }

        protected virtual void HandleLoadedEvent()
        {

        }

        protected virtual void HandleUnLoadedEvent()
        {

        }

        /// <summary>
        /// Returns only the last segment of the binding path on the control's editable property.
        /// For example, the path "Data.Customer.Name" gives "Name". It returns null for a null
        /// control, a missing binding or a missing path.
        /// </summary>
        private string GetPropertyName(FrameworkElement control)
        {
            string propertyName = null;

            if (control != null)
            {
                DependencyProperty dp = UIUtils.GetEditableProperty(control);
                FrameworkElement elementToBind = control;
                // A control inside a TextBox template carries no binding itself, so the binding is
                // read from the templated TextBox.
                if (control.TemplatedParent != null && control.TemplatedParent is TextBox)
                    elementToBind = (FrameworkElement)control.TemplatedParent;
                BindingExpression be = elementToBind.GetBindingExpression(dp);
                if (be != null)
                {
                    PropertyPath path = be.ParentBinding.Path;
                    if (path != null)
                    {
                        var parts = path.Path.Split('.');
                        propertyName = parts[parts.Length - 1];
                    }
                }
            }

            return propertyName;
        }

        /// <summary>
        /// Unlike GetPropertyName, this keeps the full path. Values recorded by the styler are used
        /// first, and the binding is read only when they are absent.
        /// </summary>
        private string GetZoomablePropertyName(FrameworkElement control)
        {
            string propertyName = null;

            // Try to extract info from extra values set by the styler
            object editedValue;
            UIUtils.GetEditedValueInfo(control, out propertyName, out editedValue);

            // Extra values not set (owning presenter was not in edit mode) - try binding
            if (String.IsNullOrEmpty(propertyName))
            {
                DependencyProperty dp = UIUtils.GetEditableProperty(control);
                FrameworkElement elementToBind = control;
                if (control.TemplatedParent != null && control.TemplatedParent is TextBox)
                    elementToBind = (FrameworkElement)control.TemplatedParent;
                BindingExpression be = elementToBind.GetBindingExpression(dp);
                if (be != null)
                {
                    PropertyPath path = be.ParentBinding.Path;
                    if (path != null)
                    {
                        propertyName = path.Path;
                    }
                }
            }


             //In some case (for example zooming from window name) the path that we get is with a Data prefix
            if (propertyName != null && propertyName.StartsWith("Data."))
            {
                // For example, "Data.Customer.Name" becomes "Customer.Name". A path without the
                // prefix is returned unchanged.
                propertyName = propertyName.Substring("Data.".Length);
            }

            return propertyName;
        }

        private void ItemsPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(ItemsPresenter_Loaded);
            this.HandleLoadedEvent();

        }

        private void ItemsPresenter_UnLoaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= new RoutedEventHandler(ItemsPresenter_UnLoaded);
            this.HandleUnLoadedEvent();
        }

        private static bool DefaultFilter(object obj)
        {
            return true;
        }

        /// <summary>
        /// Control elements store the zoom type in this class's attached property. Any other
        /// element is cast to UIElement and stored through Zoomable.
        /// </summary>
        public static void SetZoomType(DependencyObject element, ZoomType value)
        {
            if (element is Control)
            {
                element.SetValue(ZoomTypeProperty, value);
            }
            else
            {
                Zoomable.SetZoomType(((UIElement)element), value);
            }
        }

        /// <summary>
        /// The Zoomable value wins unless it is null or Undefined. In that case the value falls
        /// back to ZoomTypeProperty.
        /// </summary>
        public static ZoomType GetZoomType(DependencyObject element)
        {
            if (Zoomable.GetZoomType(element) != null)
            {
                var result = (ZoomType)Zoomable.GetZoomType(element);
                if (result != ZoomType.Undefined)
                {
                    return result;
                }
            }

            return (ZoomType)element.GetValue(ZoomTypeProperty);
        }

        /// <summary>
        /// True only for a TextBox that is not read-only. Any other object, including a ComboBox or
        /// null, gives false.
        /// </summary>
        public static bool isEditableText(object obj)
        {
            TextBox tbx = obj as TextBox;
            // combobox caused the "remove padding" function to crash the studio
            if (tbx is TextBox && !tbx.IsReadOnly)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// IsActive is set before OnSelectionChanged because that method raises NewSelection only
        /// for an active presenter. Reversing the two lines would silence the announcement.
        /// </summary>
        public virtual bool Activate()
        {
            log.DebugFormat("Activating {0}", this);
            this.IsActive = true;
            this.OnSelectionChanged(this.SelectedItems);
            return true;    
        }

        public virtual void RefreshSelectedItemBeforeActivate()
        {

        }

        public void ApplyDefaultMargin()
        {
            this.Margin = new Thickness(8);
        }

        /// <summary>
        /// Only switches controls to read-only. It never clears read-only mode when
        /// IsInReadOnlyMode is false.
        /// </summary>
        public virtual void ApplyReadOnlyMode()
        {
            if (this.IsInReadOnlyMode)
            {
                this.SetReadOnlyMode(true);
            }
        }

        /// <summary>
        /// Walks every FrameworkElement below this presenter. TextBoxes use IsReadOnly, CheckBoxes
        /// and ComboBoxes are made non-hit-testable and non-focusable, and other controls are left
        /// unchanged.
        /// </summary>
        public void SetReadOnlyMode(bool setAsReadOnly)
        {
            //descendants
            VisualTreeEnumerator enumerator = VisualTreeHelpers.GetVisualTreeEnumerator(this as Visual, element => element is FrameworkElement, FocusNavigationDirection.Next);
            while (enumerator.MoveNext())
            {
                Control cntrl = enumerator.Current as Control;

                if (cntrl is TextBox)
                {
                    ((TextBox)cntrl).IsReadOnly = setAsReadOnly;
                }
                else if (cntrl is CheckBox)
                {
                    // Switch to use IsHitTestVisible and Focusable because regular IsReadOnly doesn't work for CheckBox and ComboBox.
                    ((CheckBox)cntrl).IsHitTestVisible = !setAsReadOnly;
                    ((CheckBox)cntrl).Focusable        = !setAsReadOnly;
                }
                else if (cntrl is ComboBox)
                {
                    ((ComboBox)cntrl).IsHitTestVisible = !setAsReadOnly;
                    ((ComboBox)cntrl).Focusable        = !setAsReadOnly;
                }
            }
        }

        public virtual bool CommitCurrentEdit()
        {
            return true;
        }

        public virtual bool BeginEditOnCurrentEdit()
        {
            return true;
        }

        /// <summary>
        /// An edit is committed only when one is in progress and ShouldCommitOnDeactivation is
        /// true. If the commit fails, the method returns false and the presenter stays active.
        /// </summary>
        public virtual bool Deactivate()
        {
            log.DebugFormat("Deactivating {0}", this);
            if (this.IsEditing && this.ShouldCommitOnDeactivation)
            {
                if (!this.CommitCurrentEdit())
                {
                    log.DebugFormat("Failed committing current edit in {0}", this);
                    return false;
                }
            }
            this.IsActive = false;
            return true;
        }

        public virtual void OnClosing()
        {
        }

        public virtual void OnPresenterDataChanged(DataChangeEventArgs eventArgs)
        {
            if (PresenterDataChanged != null)
            {
                PresenterDataChanged(this, eventArgs);
            }    
        }

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Only collection changes trigger a refresh. The refresh starts from the first visual
        /// child and updates binding targets beneath it.
        /// </summary>
        public virtual void RefreshDisplayBindings(DataChangeEventArgs e)
        {            
            log.DebugFormat("PresenterBase: Refreshing binding expressions, presenter: {0}", this);
            if (!(e is CollectionDataChangeEventArgs))
                return;
            Visual descendant = null;

            if (VisualTreeHelper.GetChildrenCount(this) > 0)
            {
                descendant = GetVisualChild(0);
            }

            if (descendant != null)
            {
                UIUtils.UpdateBindingTargets(descendant, null);
            }
        }

        /// <summary>
        /// Zoomable.ZoomEvent is caught here from any descendant and handled by Zoomable_Zoom.
        /// </summary>
        public virtual void RegisterZoomHandlers()
        {
            AddHandler(Zoomable.ZoomEvent, new RoutedEventHandler(Zoomable_Zoom));
        }

        /// <summary>
        /// Marks the document dirty only once, when it is not already dirty, for Backspace, Delete
        /// or Space typed into an editable TextBox.
        /// </summary>
        public void SetDirtyForSpecialKeys(Key key, object originalSource)
        {
            if (!this.IsDocDataDirty())
            {
                if (PresenterBase.isEditableText(originalSource))
                {
                    switch (key)
                    {
                        case Key.Back:
                        case Key.Delete:
                        case Key.Space:
                            {
                                this.MarkAsDirty();
                                break;
                            }
                    }
                }
            }
        }

        public virtual void StopEdit(bool forceUpdate)
        { 
        }

        public virtual void UnregisterEventHandlers()
        {
            this.UnregisterZoomHandlers();
        }

        public virtual void UnregisterZoomHandlers()
        {
            // A fresh delegate for the same instance method compares equal, so this removes the
            // handler added in RegisterZoomHandlers.
            this.RemoveHandler(Zoomable.ZoomEvent, new RoutedEventHandler(Zoomable_Zoom));
        }

        public virtual void Update(object dataObject)
        {
        }

        /// <summary>
        /// Called after a filter instance is created for a specific property,
        /// but before zooming begins. The purpose of this method is to give
        /// an opportunity to override and customize property filtering for
        /// each individual property and its type.
        /// </summary>
        /// <param name="propertyName">Name of property being zoomed on</param>
        /// <returns>a filter function that returns whether an item can be picked up</returns>
        protected virtual Predicate<object> GetFilter(string propertyName)
        {
            // Stores the last-segment name for use by isItemSelectable. Zoomable_Zoom overwrites
            // it with the full path right after this call returns.
            zoomPropertyName = propertyName;
            return new Predicate<object>(this.isItemSelectable);
        }

        /// <summary>
        /// Called before zooming with the specified type to allow subclasses
        /// to prepare for zoom appropriately.
        /// </summary>
        /// <param name="control">the control being zoomed</param>
        /// <param name="zoomType">zoom type of the event</param>        
        protected virtual void BeforeZoom(FrameworkElement control, ZoomType zoomType) { }

        /// <summary>
        /// Called after zooming with the specified type so subclasses can
        /// perform cleanup.
        /// </summary>
        /// <param name="control">the control being zoomed</param>
        /// <param name="zoomType">zoom type of the event</param>
        protected virtual void AfterZoom(FrameworkElement control, ZoomType zoomType) { }

        /// <summary>
        /// Checks if the specified zoom related item is selectable.
        /// </summary>
        /// <param name="item">The item to test</param>
        /// <returns>True if the item can be picked up zoom, false otherwise</returns>
        protected virtual bool isItemSelectable(object item)
        {
            return true;
        }

        protected virtual object GetZoomExtraData(ZoomType zoomType)
        {
            return null;
        }

        /// <summary>
        /// Besides logging, this activates the presenter only on a change of focus-within from
        /// false to true while the presenter is inactive.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue)
            {
                log.LogMessage(Level.Finer, "Presenter {0} got keyboard focus within.", this);
                log.LogStackTrace(Level.Finest);
            }
            if (!IsActive && (bool)e.NewValue && !(bool)e.OldValue)
            {
                this.Activate();
            }
        }

        public virtual HelpWindowId HelpWindowId
        {
            get
            {
                return HelpWindowId.None;
            }
        }

        /// <summary>
        /// Only Zoom and Help can run here. Zoom depends on the focused control, Help is always
        /// allowed, and every other command is refused.
        /// </summary>
        public virtual bool CanExec(CommandType command, IUIContext context)
        {
            switch (command.ID)
            {
                case StudioCommand.Zoom:
                    {
                        return this.CanExecuteZoomCommand();
                    }
                case StudioCommand.Help:
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Any command other than Help throws. Help opens the direct help window only when a
        /// subclass supplies a HelpWindowId other than None.
        /// </summary>
        public virtual void HandleCommand(CommandType command)
        {
            StudioCommand cid = command.ID;
            if (cid != StudioCommand.Help) {
                throw new InvalidOperationException("Don't know how to handle command " + command.ToString());
            }
            else if (HelpWindowId != HelpWindowId.None)
            {
                StudioDllWrapper.Instance.OpenDirectHelpWindow((int)HelpWindowId, true, 0);
            }

        }

        public virtual bool IsCommandVisible(CommandType command)
        {
            return false;
        }

        /// <summary>
        /// Finds the Zoomable tied to the focused element and asks the zoom command whether it can
        /// run on it. With no focus or no Zoomable found, the answer is false.
        /// </summary>
        protected virtual bool CanExecuteZoomCommand()
        {
            var focusedElement = FocusManager.GetFocusedElement(this);
            if (focusedElement != null)
            {
                var zoomable = default(Zoomable);
                // For a DataGrid, the Zoomable is looked up in the current cell, either as the
                // cell content itself or as a visual child of the enclosing DataGridCell.
                if (focusedElement is DataGrid && ((DataGrid)focusedElement).CurrentCell.Column != null)
                {
                    var currentColumn = ((DataGrid)focusedElement).CurrentCell.Column;
                    var cellContent = currentColumn.GetCellContent(((DataGrid)focusedElement).CurrentCell.Item);
                    if (cellContent != null) // control may be virtualized
                    {
                        var containerCell = (DataGridCell)cellContent.Parent;
                        zoomable = cellContent is Zoomable ? (Zoomable)cellContent : containerCell.GetVisualChild<Zoomable>();
                    }
                }
                else
                {
                    // For any other focused element, the nearest Zoomable ancestor is used. The
                    // focused element must be a FrameworkElement for this cast.
                    zoomable = ((FrameworkElement)focusedElement).GetAncestor<Zoomable>();
                }
                if (zoomable != null)
                {
                    return CommonCommands.ZoomCommand.CanExecute(null, zoomable);
                }
            }
            return false;
        }

        protected virtual void OnZoomSelectedItemChanged(ZoomType zoomType)
        {

        }
        /// <summary>
        /// Performs zooming on the specified control using the specified zoom type, filter and param.
        /// </summary>
        /// <param name="zoomedControl">control to zoom on</param>
        /// <param name="zoomType">type of zoom</param>
        /// <param name="filter">a Predicate delegate to filter eventually zoomed data by</param>
        /// <param name="param">parameter to the zoom.  This is used to give zoom opportunity to perform special operations. Normally would be null.</param>
        protected virtual void Zoom(FrameworkElement zoomedControl, ZoomType zoomType, Predicate<object> filter, object param)
        {
            object extraData = GetZoomExtraData(zoomType);
            log.InfoFormat("Zooming on control {0}. Extra data: {1}. parameter is {2}", zoomedControl, extraData, param);

            BeforeZoom(zoomedControl, zoomType);

            // Create the appropriate zoom strategy
            ZoomStrategyBase zoomStrategy;
            // The strategy is chosen in order. A QuickExpression parameter wins over any zoom
            // type, then Arguments, then the two folder-selection types, and anything else gets
            // the general strategy. For example, QuickExpression with Arguments uses
            // QuickExressionZoomStrategy.
            if ((param is ZoomParameter) && ((ZoomParameter)param == ZoomParameter.QuickExpression))
            {
                zoomStrategy = new QuickExressionZoomStrategy();
            }
            else if (zoomType == ZoomType.Arguments)
            {
                zoomStrategy = new ArgumentsZoomStrategy();
            }
            else if (zoomType == ZoomType.SelectOpenImageFolder || zoomType == ZoomType.SelectOpenRootFolder)
            {
                zoomStrategy = new WebGenerationSettingsZoomStrategy();
            }
            else
            {
                zoomStrategy = new GeneralZoomStrategy();
            }

            // Execute zoom
            zoomStrategy.MarkAsDirty = () => this.MarkAsDirty();
            zoomStrategy.Execute(zoomedControl, zoomType, extraData, filter);

            AfterZoom(zoomedControl, zoomType);
        }

        /// <summary>
        /// Builds the filter, sets zoomPropertyName, zooms, then clears zoomPropertyName. The event
        /// is marked handled so it stops bubbling to outer presenters.
        /// </summary>
        protected void Zoomable_Zoom(object sender, RoutedEventArgs e)
        {
            FrameworkElement control = e.OriginalSource as FrameworkElement;
            log.InfoFormat("Handling Zoom event raised by {0} from {1}", sender, e.OriginalSource);

            // DefaultFilter accepts every item. It stays in use when the control has no bound
            // property name.
            Predicate<object> filter = new Predicate<object>(PresenterBase.DefaultFilter);
            string propertyName = this.GetPropertyName(control);
            if (propertyName != null) filter = this.GetFilter(propertyName);

            // During Zoom, zoomPropertyName holds the full path with any "Data." prefix removed,
            // not the last segment that GetFilter stored.
            zoomPropertyName = GetZoomablePropertyName(control);

            // Only ZoomRoutedEventArgs carry a parameter. Plain routed events zoom with a null
            // parameter.
            object param = (e is ZoomRoutedEventArgs) ? ((ZoomRoutedEventArgs)e).Param : null;    
            this.Zoom(control, PresenterBase.GetZoomType(control), filter, param);
            
            zoomPropertyName = null;
            e.Handled = true;
        }

        public virtual bool IsDocDataDirty()
        {
            return false;
        }

        public virtual void MarkAsDirty()
        {
        }

        public virtual void ReloadDocData(bool isClosing)
        {
            throw new NotImplementedException("Reload doc data was not implemented for presenter " + this.ToString());
        }

        public virtual void SaveDocData(out int saveCanceled)
        {
            throw new NotImplementedException("Saving was not implemented for presenter " + this.ToString());
        }

        public virtual bool IsSelectionSupported
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsEditing { get { return false; } }

        /// <summary>
        /// The default selection is an empty array, so Activate announces an empty selection unless
        /// a subclass overrides this.
        /// </summary>
        public virtual IList SelectedItems
        {
            get
            {
                return new object[0];
            }
        }

        public virtual IList SelectedItemsForMultiSelection
        {
            get
            {
                return new object[0];
            }
        }

        protected virtual void OnSelectionChanged(IList newSelection)
        {
            if (this.IsActive)
            {
                this.RaiseEvent(new NewSelectionEventArgs(NewSelectionEvent, newSelection));
            }
        }

        public virtual IPresenter PresenterContent
        {
            get
            {
                return this;
            }
        }

        public virtual IPresenter RealPresenter
        {
            get
            {
                return this;
            }
        }

        public virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints, bool checkToEnd)
        {
            throw new NotImplementedException();
        }

        public virtual void Init()
        { }

        /// <summary>
        /// Used in the log messages. It gives the element Name when one is set, otherwise the
        /// runtime type name.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Name))
            {
                return Name;
            }
            else
            {
                return GetType().Name;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            log.LogMessage(Level.Finer, "Element {0} got keyboard focus from {1} in presenter {2}", e.NewFocus, e.OldFocus, this);
            log.LogStackTrace(Level.Finest, 10, 1);
            base.OnGotKeyboardFocus(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            log.LogMessage(Level.Finer, "Element {0} lost keyboard focus to {1} in presenter {2}", e.OldFocus, e.NewFocus, this);
            log.LogStackTrace(Level.Finest, 10, 1);
            base.OnLostKeyboardFocus(e);
        }

        public virtual bool ClearBindings() { return true; }
    }

    /// <summary>
    /// Lets a TypeConverter serve as a binding IValueConverter. The converter is looked up for the
    /// source type once at construction.
    /// </summary>
    internal class TypeConverterAsValueConverter : IValueConverter
    {
        private TypeConverter sourceTypeConverter;

        public TypeConverterAsValueConverter(Type sourceType)
        {
            sourceTypeConverter = TypeDescriptor.GetConverter(sourceType);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converts from the source type to whatever type the binding target asks for.
            return sourceTypeConverter.ConvertTo(value, targetType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Parses back into the source type through the same converter.
                return sourceTypeConverter.ConvertFrom(value);
            }
            catch
            {
                // On any conversion failure, a value-type target gets its default instance, for
                // example 0 for int, and a reference type gets null.
                if (targetType.IsValueType)
                {
                    return Activator.CreateInstance(targetType);
                }
                return null;
            }
        }
    }

}
