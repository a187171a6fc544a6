/*
 * Extends a WinForms PropertyGrid with keyboard navigation, a quick expression popup, a filter
 * box, a context menu and memory of which rows are expanded. It reaches into the grid's private
 * PropertyGridView and its edit box through reflection and by replacing their native window
 * procedures. Both intercepted windows feed a shared flat list of visible rows, which the Page,
 * arrow and Ctrl+Home/End handlers use to pick the next selected row. The filter box gives each
 * selected object's IPropertiesFilter a callback that returns the filter text. Expansion state is
 * kept by row label across filter refreshes and selection changes. SetPropertyGrid must run first,
 * because every other member uses the grid, view, edit box and toolbar it wires up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing;
using System.Linq;
using com.torrimex.controls.utils;
using com.torrimex.win32;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using System.Collections;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Common.Utils.Trees;
using TorriMex.Studio.Controls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Program;
using com.torrimex.util;

namespace TorriMex.Studio.Property
{
    public class PropertyGridHelper
    {
        /// <summary>
        /// Signature of the native window procedures installed in place of the grid view's and edit
        /// box's own. Instances must stay referenced while native code holds their function
        /// pointers.
        /// </summary>
        public delegate int WndProcDelegate(IntPtr hwnd, uint msg, uint wParam, int lParam);

        /// <summary>
        /// Walks a GridItem tree from a root, handing the filter predicate to the base enumerator's
        /// Criteria. A null parent counts as having no children, so a grid with no selection gives
        /// an empty walk.
        /// </summary>
        protected class GridItemsEnumerator : TreeEnumeratorBase<GridItem>
        {
            public GridItemsEnumerator(GridItem rootNode, Predicate<GridItem> criteria) : base(rootNode)
            {
                Criteria = criteria;
            }

            protected override int GetChildrenCount(GridItem parent)
            {
                if (parent == null)
                {
                    return 0;
                }
                
                return parent.GridItems.Count;
            }

            protected override GridItem GetChild(GridItem parent, int childIndex)
            {
                return parent.GridItems[childIndex];
            }
        }

        /// <summary>
        /// Colours and font that SetStyle copies onto the grid. They are held in one static
        /// instance shared by every helper.
        /// </summary>
        protected class PropertyGridStyle
        {
            public Color LineColor;
            public Color CategoryForeColor;
            public Color CommandsLinkColor;
            public Color CommandsActiveLinkColor;
            public Color HelpBackColor;
            public Font Font;
        }

        /// <summary>
        /// Static factory for the popup that '=' opens. It is shared by all helpers and must be set
        /// before the popup is used.
        /// </summary>
        public static IQuickExpressionDialogBuilder QuickExpressionDialogBuilder;
        protected PropertyGrid propertyGrid;
        /// <summary>
        /// Objects shown by the previous selection, kept so SameItems can compare with the new
        /// selection and so their filter callbacks can be cleared.
        /// </summary>
        protected object[] selected;

        private const int WM_KEYDOWN = 0x0100;

        private ToolStripFilterTextBox toolStripTextBox;
        /// <summary>
        /// The grid's private view control and its private text box. HookKeyDown fills both by
        /// reflection.
        /// </summary>
        private Control propertyGridView;
        private Control edit;
        /// <summary>
        /// Flat list of visible rows in display order, rebuilt by FindGridItems before every
        /// navigation step.
        /// </summary>
        private List<GridItem> gridItems;
        /// <summary>
        /// Category row that was selected before the current row, kept by the selection-changed
        /// handler. Each key press in the grid view clears it.
        /// </summary>
        private GridItem oldSelectedCatergoryGridItem;
        /// <summary>
        /// Labels of rows that were expanded before a filter refresh, used to restore their state
        /// afterwards. It is emptied on each selection change.
        /// </summary>
        private HashSet<string> expandedGridItems = new HashSet<string>();
        /// <summary>
        /// Labels the user expanded by hand; ExpandInterestingGridItems restores them and
        /// OnSelectionChanged updates them.
        /// </summary>
        public MgHashSet<string> UserExpandedProperties = new MgHashSet<string>();
        /// <summary>
        /// Labels expanded only because their value holds an expression, so that OnSelectionChanged
        /// does not record them as user choices.
        /// </summary>
        private MgHashSet<string> propertiesExpandedDueToExpressionValue = new MgHashSet<string>();
        /// <summary>
        /// Set while the filter box's text change refreshes the grid, so the selection handler does
        /// not move focus from the filter box to the edit box.
        /// </summary>
        private bool senderIsToolStripFilterTextBox;
        private ToolStrip toolStrip;
        private ContextMenuStrip contextMenu;
        private ToolStripButton resetMenuItem;
        private ToolStripButton asDataMenuItem;
        private ToolStripButton breakMenuItem;
        private ToolStripButton resetAllMenuItem;

        protected static PropertyGridStyle style = new PropertyGridStyle();

        /// <summary>
        /// Original window procedures returned by SetWindowLong. Every message the replacement
        /// procedures get is forwarded to them.
        /// </summary>
        private IntPtr origPropertyGridViewWndProc = IntPtr.Zero;
        private WndProcDelegate propertyGridViewWndProc;

        private IntPtr OrigEditWndProc = IntPtr.Zero;
        private WndProcDelegate editWndProc;

        /// <summary>
        /// Keys that open the full value editor through OnZoom; F5 by default. The list is static,
        /// so every helper sees changes to it. A match needs the exact key data including
        /// modifiers, so Shift+F5 does not match F5.
        /// </summary>
        public static List<Keys> ZoomCommandKeys = new List<Keys>() { Keys.F5 };
        private ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Message hook delegate and handle, both set while the edit box has focus and cleared when
        /// it loses focus.
        /// </summary>
        private NativeWindowCommon.WindowsHookProc hookProcDelegate;
        private int hHook;

        /// <summary>
        /// Finds the private view among the grid's child controls by comparing full type names,
        /// ignoring case. It throws ArgumentException when no child has that type.
        /// </summary>
        public static Control FindPropertyGridView(PropertyGrid propertyGrid)
        {
            foreach (Control ctrl in propertyGrid.Controls)
            {
                if (string.Compare(ctrl.GetType().FullName,
                                   "System.Windows.Forms.PropertyGridInternal.PropertyGridView",
                                   true,
                                   CultureInfo.InvariantCulture) == 0)
                {
                    return ctrl;
                }
            }

            throw new ArgumentException("PropertyGridView control not found!");
        }

        public virtual PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
        }

        /// <summary>
        /// Optional; when set, the quick expression popup and Reset All wrap their changes in a
        /// designer transaction.
        /// </summary>
        public virtual IDesignerHost DesignerHost { get; set; }

        /// <summary>
        /// Wires the helper to a grid. Order matters: the sort is forced before listening for sort
        /// changes, the toolbar and filter box exist before styling, and HookKeyDown runs last
        /// because it reflects into the grid's view and edit box.
        /// </summary>
        public void SetPropertyGrid(PropertyGrid newPropertyGrid)
        {
            propertyGrid = newPropertyGrid;

            // Makes the grid show its commands pane whenever the selected object offers commands.
            propertyGrid.CommandsVisibleIfAvailable = true;

            propertyGrid.SelectedObjectsChanged += propertyGrid_SelectedObjectsChanged;

            SetSortProperty();

            propertyGrid.PropertySortChanged += propertyGrid_PropertySortChanged;

            InitToolbar();

            propertyGrid.ContextMenuStrip = CreateContextMenu();

            propertyGrid.SelectedGridItemChanged += propertyGrid_SelectedGridItemChanged;

            SetPropertyGridServiceProvider();

            SetStyle();

            HookKeyDown();
        }

        /// <summary>
        /// Subclass the propertyGridView window to handle the zoom and navigation keys.
        /// </summary>
        /// <param name="hwnd"></param>
        public void SubClassPropertyGridView(IntPtr hwnd)
        {
            // Subclasses only once. A second call leaves the first replacement in place instead of
            // chaining a procedure onto itself.
            if (this.propertyGridViewWndProc == null)
            {
                // The delegate is kept in a field, so it stays reachable as long as this helper
                // lives and native code can go on calling it.
                propertyGridViewWndProc = SubClassPropertyGridViewWindowProc;
                origPropertyGridViewWndProc =
                    (IntPtr)
                    NativeWindowCommon.SetWindowLong(hwnd,
                        NativeWindowCommon.GWL_WNDPROC,
                        Marshal.GetFunctionPointerForDelegate(propertyGridViewWndProc).ToInt32());
            }
        }

        /// <summary>
        /// Replacement procedure for the grid view. Zoom keys are checked before the original
        /// procedure runs. Focus and navigation fixes run after it, so they act on the state the
        /// grid has just set.
        /// </summary>
        private int SubClassPropertyGridViewWindowProc(IntPtr hwnd,
            uint msg,
            uint wParam,
            int lParam)
        {
            // Adds the current modifier keys to the virtual key code, so Ctrl+End arrives as
            // Keys.End | Keys.Control and matches the cases below.
            Keys keyData = (Keys) (Control.ModifierKeys != Keys.None ? wParam | (uint) Control.ModifierKeys : wParam);
            if ((msg == WM_KEYDOWN) && ZoomCommandKeys.Contains(keyData))
            {
                OnZoom();
            }

            int ret = NativeWindowCommon.CallWindowProc(
                origPropertyGridViewWndProc,
                hwnd,
                msg,
                wParam,
                lParam);

            switch (msg)
            {
                case 0x0007: //WM_SETFOCUS
                    // When the grid view gets focus while the edit box is shown, focus passes to
                    // the edit box with its whole text selected, ready to be typed over.
                    if (edit.Visible)
                    {
                        edit.Select();
                        ((TextBox)edit).SelectAll();
                    }
                    break;
                case WM_KEYDOWN:
                    switch (keyData)
                    {
                        case Keys.Tab:
                        case Keys.Return:
                            // Tab and Enter in the grid view move into the edit box and select its
                            // text.
                            edit.Select();
                            ((TextBox)edit).SelectAll();
                            break;
                        case Keys.Prior:
                        case Keys.Next:
                            // The row list is rebuilt first, because expansion may have changed
                            // since the last key press.
                            FindGridItems();
                            HandleKeyPageUpDown(keyData, GetSelectedRowIndex(), GetVisibleRows());
                            break;
                        case Keys.Home | Keys.Control:
                        case Keys.End | Keys.Control:
                            FindGridItems();
                            HandleKeyControlHomeEnd(keyData);
                            break;
                    }
                    // Runs for every key press, whether or not one of the cases above matched.
                    oldSelectedCatergoryGridItem = null; // invalid it after navigation
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Subclass the Edit control window to handle the navigation keys.
        /// </summary>
        /// <param name="hwnd"></param>
        public void SubClassEditControl(IntPtr hwnd)
        {
            // Same one-time guard as for the grid view, with its own delegate field kept alive for
            // the same reason.
            if (editWndProc == null)
            {
                editWndProc = SubClassEditWindowProc;

                OrigEditWndProc =
                    (IntPtr)
                    NativeWindowCommon.SetWindowLong(hwnd,
                        NativeWindowCommon.GWL_WNDPROC,
                        Marshal.GetFunctionPointerForDelegate(editWndProc).ToInt32());
            }
        }

        /// <summary>
        /// Replacement procedure for the edit box. It commits text before navigation keys, keeps a
        /// message hook installed while focused, and shows a tooltip for expression numbers. After
        /// the original procedure runs it moves the selection itself.
        /// </summary>
        private int SubClassEditWindowProc(IntPtr hwnd,
            uint msg,
            uint wParam,
            int lParam)
        {
            // Same key and modifier combination as in the grid view procedure.
            Keys keyData = (Keys)(Control.ModifierKeys != Keys.None ? wParam | (uint)Control.ModifierKeys : wParam);

            switch (msg)
            {
                case 0x0007: //WM_SETFOCUS
                    // The hook is installed for as long as the edit box has focus and removed when
                    // focus leaves.
                    HookKeyboardMessage();
                    break;
                case 0x0008: //WM_KILLFOCUS
                    UnhookKeyboardMessage();
                    break;
                case WM_KEYDOWN:
                    switch (keyData)
                    {
                        case Keys.Prior: //Page-Up
                        case Keys.Next: //Page-Down
                        case Keys.Up:
                        case Keys.Down:
                        case Keys.End | Keys.Control: //Ctrl+End
                        // Keys.MButton | Keys.Space has the same value as Keys.Home, so this case
                        // is Ctrl+Home.
                        case Keys.MButton | Keys.Space | Keys.Control: //Ctrl+Home
                            // Commits the typed text before leaving the row. If Commit returns
                            // false, the message never reaches the original procedure and no
                            // navigation happens, so the edit box keeps its text.
                            if (!Commit())
                            {
                                return 0;
                            }
                            break;
                    }
                    break;
                case 0x02A1: //WM_MOUSEHOVER
                    // On hover, a number typed into an expression property is looked up by display
                    // index and its description is shown. For example, "3" with five expressions
                    // shows the third one's description, while "0", "7" or "abc" clear the
                    // tooltip.
                    var prop = propertyGrid.SelectedGridItem.PropertyDescriptor as ExpressionPropDescriptor;
                    
                    if (prop != null)
                    {
                        var task = GetTask();
                        int res;

                        if (int.TryParse(edit.Text, out res) && res > 0 && res <= task.ExpressionsCollection.Items.Count)
                        {
                            var expOccur = (Expression) task.ExpressionsCollection.ByDisplayIndex(res);

                            toolTip.SetToolTip(edit, expOccur.Description);
                        }
                        else
                        {
                            toolTip.SetToolTip(edit, null);
                        }
                    }
                    else
                    {
                        toolTip.SetToolTip(edit, null);
                    }
                    break;
            }

            // Every message, including the ones handled above, still goes to the original edit
            // procedure, except navigation keys whose commit failed.
            int ret = NativeWindowCommon.CallWindowProc(
                OrigEditWndProc,
                hwnd,
                msg,
                wParam,
                lParam);

            // Navigation runs after the original procedure has handled the key.
            if (msg == WM_KEYDOWN)
            {
                FindGridItems();

                switch (keyData)
                {
                    case Keys.Prior: //Page-Up
                    case Keys.Next: //Page-Down
                        HandleKeyPageUpDown(keyData, GetSelectedRowIndex(), GetVisibleRows());
                        break;
                    case Keys.Up:
                    case Keys.Down:
                        HandleKeyUpDown(keyData, GetSelectedRowIndex());
                        break;
                    case Keys.Tab | Keys.Shift:
                        // Shift+Tab leaves the edit box for the grid's toolbar.
                        toolStrip.Focus();
                        break;
                    case Keys.End | Keys.Control: //Ctrl+End
                    case Keys.MButton | Keys.Space | Keys.Control: //Ctrl+Home
                        HandleKeyControlHomeEnd(keyData);
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// This method will register for keyboard messages and then unregister, in order to be notified on all
        /// keyboard messages (even the shortcut ones).
        /// </summary>
        private void HookKeyboardMessage()
        {                        
            hookProcDelegate = KeyboardMessageCallback;

            // Installs a WH_GETMESSAGE hook on the current thread only, with hookProcDelegate kept
            // alive in a field while the hook is active.
            hHook = (int)NativeWindowCommon.SetWindowsHookEx(NativeWindowCommon.WH_GETMESSAGE, hookProcDelegate, IntPtr.Zero, NativeWindowCommon.GetCurrentThreadId());
        }

        private void UnhookKeyboardMessage()
        {
            // Removes the hook and resets the handle and delegate. The WM_KILLFOCUS handling pairs
            // this call with each install.
            NativeWindowCommon.UnhookWindowsHookEx((IntPtr)hHook);

            hHook = 0;
            hookProcDelegate = null;
        }

        /// <summary>
        /// Acts only when nCode is 0 and the top bit of lParam is clear, then checks wParam for
        /// Escape, or for Insert while Shift alone is held. Returning 1 without calling
        /// CallNextHookEx keeps later hooks from seeing the handled key.
        /// </summary>
        private int KeyboardMessageCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // If Esc Key was pressed - for some reason, the WndProc doesn't get it. So we'll blow him using our callback.
            if (nCode == 0 && (lParam.ToInt64() & 0x80000000) == 0 && wParam == (IntPtr)(int)Keys.Escape)
            {
                // Escape is sent on to the grid's own window.
                com.torrimex.controls.utils.Utils.SendKey(propertyGrid.Handle, (int)Keys.Escape, true);
                
                return 1;
            }
            else if (nCode == 0 && (lParam.ToInt64() & 0x80000000) == 0 && Control.ModifierKeys == Keys.Shift && wParam == (IntPtr)(int)Keys.Insert)
            {
                // Shift+Insert is replaced by Ctrl+V, so it pastes as Ctrl+V does.
                SendKeys.Send("^v");

                return 1;
            }
            else
            {
                // Any other message passes on to the next hook.
                return NativeWindowCommon.CallNextHookEx((IntPtr)hHook, nCode, wParam, lParam);
            }
        }

        /// <summary>
        /// Takes the view and its edit box from the grid through private members, then replaces the
        /// edit box's KeyDown handlers with this helper's own. It hooks the dialog buttons and
        /// finally subclasses both windows.
        /// </summary>
        private void HookKeyDown()
        {            
            propertyGridView = FindPropertyGridView(propertyGrid);

            FieldInfo fieldInfo = propertyGridView.GetType().GetField("edit", BindingFlags.Instance | BindingFlags.NonPublic);
            edit = (Control)fieldInfo.GetValue(propertyGridView);

            // Reads the static key under which Control stores KeyDown handlers, then removes the
            // handler list stored under that key from the edit box's event list. After this only
            // KeyDownHandler, added below, is left.
            object eventKeyDown = typeof(Control).GetField("EventKeyDown", BindingFlags.Static | BindingFlags.NonPublic).GetValue(edit);
            EventHandlerList events = ((EventHandlerList)edit.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edit, null));
            events.RemoveHandler(eventKeyDown, events[eventKeyDown]);
            edit.KeyPress += edit_KeyPress;
            edit.KeyDown += KeyDownHandler;

            // The dialog button returned by the view's DialogButton property also gets the zoom
            // and key forwarding handler.
            PropertyInfo propertyInfo = propertyGridView.GetType().GetProperty("DialogButton", BindingFlags.Instance | BindingFlags.NonPublic);
            Button dialogButton = (Button)propertyInfo.GetValue(propertyGridView, null);
            dialogButton.KeyDown += KeyDownHandler;

            // The button held in the private btnDialog field gets only the arrow and Page key
            // navigation.
            FieldInfo btnDialogField = propertyGridView.GetType().GetField("btnDialog", BindingFlags.Instance | BindingFlags.NonPublic);
            Button btnDialog = (Button)btnDialogField.GetValue(propertyGridView);
            btnDialog.KeyDown += new KeyEventHandler(btnDialog_KeyDown);
            
            // Subclassing comes last, because it needs the window handles of controls found above.
            SubClassPropertyGridView(propertyGridView.Handle);
            SubClassEditControl(edit.Handle);
        }

        /// <summary>
        /// Zoom keys open the editor and stop there. Every other key goes to the view's private
        /// OnKeyDown, which stands in for the handlers removed in HookKeyDown.
        /// </summary>
        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if (ZoomCommandKeys.Contains(e.KeyData))
            {
                OnZoom();
                return;
            }
            OnKeyDown(sender, e);
        }

        /// <summary>
        /// Moves the selection from the dialog button with the arrow and Page keys. Keys.PageUp and
        /// Keys.PageDown have the same values as the Prior and Next cases matched elsewhere.
        /// </summary>
        private void btnDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
               || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                FindGridItems();

                int selectedRowIndex = GetSelectedRowIndex();

                switch (e.KeyCode)
                {
                    case Keys.PageUp:
                    case Keys.PageDown:
                        HandleKeyPageUpDown(e.KeyCode, selectedRowIndex, GetVisibleRows());
                        break;
                    case Keys.Up:
                    case Keys.Down:
                        HandleKeyUpDown(e.KeyCode, selectedRowIndex);
                        break;
                }
            }
        }

        /// <summary>
        /// Moves one screen less one row, clamped to the list ends. With 10 visible rows and row 3
        /// selected, PageUp gives 3 - 9 = -6, so row 0. PageDown gives 12, which becomes the last
        /// row when there are only 8 rows.
        /// </summary>
        private void HandleKeyPageUpDown(Keys keyCode, int selectedRowIndex, int visibleRows)
        {
            if (gridItems.Count > 0)
            {
                switch (keyCode)
                {
                    case Keys.PageUp:
                        // Keeping one row of overlap means the row that was at the edge stays on
                        // screen after the jump.
                        selectedRowIndex -= (visibleRows - 1);
                        propertyGrid.SelectedGridItem = (selectedRowIndex >= 0) ? gridItems[selectedRowIndex] : gridItems[0];
                        break;
                    case Keys.PageDown:
                        selectedRowIndex += (visibleRows - 1);
                        propertyGrid.SelectedGridItem = (selectedRowIndex < gridItems.Count) ? gridItems[selectedRowIndex] : gridItems[gridItems.Count - 1];
                        break;
                }
            }
        }

        /// <summary>
        /// Ctrl+Home selects the first listed row and Ctrl+End the last. Nothing happens when the
        /// list is empty.
        /// </summary>
        private void HandleKeyControlHomeEnd(Keys keyCode)
        {
            if (gridItems.Count > 0)
            {
                switch (keyCode)
                {
                    case Keys.End | Keys.Control:
                        propertyGrid.SelectedGridItem = gridItems[gridItems.Count - 1];
                        break;
                    case Keys.Home | Keys.Control:
                        propertyGrid.SelectedGridItem = gridItems[0];
                        break;
                }
            }
        }

        /// <summary>
        /// Steps one row, staying on the first or last row at the ends. An index of -1 (no match)
        /// selects row 0 in either direction.
        /// </summary>
        private void HandleKeyUpDown(Keys keyCode, int selectedRowIndex)
        {
            if (gridItems.Count > 0)
            {
                switch (keyCode)
                {
                    case Keys.Up:
                        propertyGrid.SelectedGridItem = (selectedRowIndex > 0) ? gridItems[selectedRowIndex - 1] : gridItems[0];
                        break;
                    case Keys.Down:
                        propertyGrid.SelectedGridItem = (selectedRowIndex < gridItems.Count - 1) ? gridItems[selectedRowIndex + 1] : gridItems[gridItems.Count - 1];
                        break;
                }
            }
        }

        /// <summary>
        /// Invokes the view's private OnKeyDown(object, KeyEventArgs), found by reflection each
        /// time, so keys this helper does not handle still get the grid's default behaviour.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            MethodInfo methodInfo = propertyGridView.GetType().GetMethod( "OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(object), typeof(KeyEventArgs) }, null);
            object[] args = new object[] { sender, e };
            methodInfo.Invoke(propertyGridView, args);
        }

        /// <summary>
        /// Reads the view's private visibleRows count, the page size used by PageUp and PageDown.
        /// </summary>
        private int GetVisibleRows()
        {
            FieldInfo fieldInfo = propertyGridView.GetType().GetField("visibleRows", BindingFlags.Instance | BindingFlags.NonPublic);
            return (int)fieldInfo.GetValue(propertyGridView);
        }
        
        /// <summary>
        /// Finds the selected row in gridItems by label. The result is 0 when nothing is selected
        /// and -1 when no listed property has that label.
        /// </summary>
        private int GetSelectedRowIndex()
        {
            if (propertyGrid.SelectedGridItem == null)
            {
                return 0;
            }

            if (propertyGrid.SelectedGridItem != null)
            {                
                int index;

                // Rows are matched by label and property type, so a category with the same label
                // is never matched.
                if (propertyGrid.SelectedGridItem.Label != Properties.Resources.Expression_s)
                {                    
                     index = gridItems.FindIndex(gridItem => gridItem.Label == propertyGrid.SelectedGridItem.Label && gridItem.GridItemType == GridItemType.Property);                    
                }
                else
                {                    
                     // A row labelled with the Expression resource is matched through its parent's
                     // row plus one, which puts it just under the parent. If the parent is not
                     // found this gives -1 + 1 = 0.
                     index = gridItems.FindIndex(gridItem => gridItem.Label == propertyGrid.SelectedGridItem.Parent.Label)+1;
                }
                 
                return index;
            }
            else
            {
                if (oldSelectedCatergoryGridItem != null)
                {
                    return gridItems.FindIndex(gridItem => gridItem.Label == oldSelectedCatergoryGridItem.Label);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// invoke private property grid method "Commit" that  
        /// forcing any text in the edit control to commit.
        /// </summary>
        /// <returns></returns>
        private bool Commit()
        {
            // Invokes the view's private Commit through reflection and returns its boolean result.
            MethodInfo methodInfo = propertyGridView.GetType()
                                                    .GetMethod("Commit", BindingFlags.Instance | BindingFlags.NonPublic);

            return (bool)methodInfo.Invoke(propertyGridView, null);
        }

        /// <summary>
        /// Rebuilds the row list from the root of the current selection. With no selection the root
        /// is null and the list comes back empty.
        /// </summary>
        private void FindGridItems()
        {
            GridItem root = GetRootGridItem();
            gridItems = new List<GridItem>();

            FindItems(root, gridItems);
        }

        /// <summary>
        /// Flattens the tree in display order. Properties are added, followed by their children
        /// only when expanded. Categories are added and always walked. The root itself is walked
        /// but not added, so the list matches the rows a user can see and step through.
        /// </summary>
        private void FindItems(GridItem item, List<GridItem> gridItems)
        {
            if (item != null)
            {
                switch (item.GridItemType)
                {
                    case GridItemType.Property:
                        {
                            gridItems.Add(item);

                            if (item.Expanded)
                            {
                                foreach (GridItem childItem in item.GridItems)
                                {
                                    FindItems(childItem, gridItems);
                                }
                            }
                        }
                        break;
                    case GridItemType.Category:
                    case GridItemType.Root:
                        {
                            if (item.GridItemType == GridItemType.Category)
                            {
                                gridItems.Add(item);
                            }

                            foreach (GridItem childItem in item.GridItems)
                            {
                                FindItems(childItem, gridItems);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Typing '=' in an editable expression property opens the quick expression popup. Setting
        /// Handled keeps the '=' out of the text.
        /// </summary>
        private void edit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '=')
            {
                DesignPropertyDescriptor prop = propertyGrid.SelectedGridItem.PropertyDescriptor as DesignPropertyDescriptor;
                if(prop == null)
                { 
                    // With several objects selected, the descriptor may be a wrapper, so the inner
                    // descriptor is tried.
                    prop = FindPropertyDescriptorForMultiSelection();
                }
                if (prop is ExpressionPropDescriptor && !prop.IsReadOnly && !ProjectManager.Instance.IsReadOnly && !ProjectManager.Instance.IsSelectedItemsReadOnly)
                {
                    OpenQuickExpressionEditorPopup(sender as Control);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Shows the quick expression dialog for the selected row and writes the chosen expression
        /// number to every selected object inside one designer transaction. The transaction is
        /// cancelled when no expression is chosen or when the selected row's label changed while
        /// the dialog was open.
        /// </summary>
        private void OpenQuickExpressionEditorPopup(Control sender)
        {
            var task = GetTask();
            // The popup is positioned under the edit control from CalculatePopupCoordinates.
            IQuickExpressionDialog quickExp = QuickExpressionDialogBuilder.Build(propertyGrid.Handle, task, CalculatePopupCoordinates(sender));
            GridItem currentGridItem = propertyGrid.SelectedGridItem;

            DesignerTransaction transaction = null;

            if (DesignerHost != null)
            {
                transaction = DesignerHost.CreateTransaction("OpenQuickExpression");
            }

            // Grid validation is switched off only while the dialog is open.
            PropertyGridHook.DisableValidation = true;
            quickExp.ShowQuickExpressionDialog();
            PropertyGridHook.DisableValidation = false;

            // An expression number of 0 means nothing was chosen.
            if (quickExp.NewExpressionIsn != 0)
            {
                // The value is written only if the grid still shows a row with the label that was
                // selected when the dialog opened.
                if (propertyGrid.SelectedGridItem.Label == currentGridItem.Label)
                {
                    propertyGrid.SelectedGridItem = currentGridItem;
                    propertyGrid.SelectedGridItem.PropertyDescriptor.SetValue(propertyGrid.SelectedObjects, quickExp.NewExpressionIsn);
                    propertyGrid.Refresh();

                    // An expression the dialog reports as invalid opens the full editor through
                    // OnZoom. Any exception from it is discarded, so the transaction is still
                    // committed.
                    if (!quickExp.IsNewExpressionValid)
                    {
                        try
                        {
                            OnZoom();
                        }
                        catch
                        {
                        }
                    }

                    if (transaction != null)
                    {
                        transaction.Commit();
                    }
                }
                else if (transaction != null)
                {
                    transaction.Cancel();
                }
            }
            else if (transaction != null)
            {
                transaction.Cancel();
            }

            // The dialog is disposed only when it implements IDisposable.
            if (quickExp is IDisposable)
            {
                ((IDisposable)quickExp).Dispose();
            }
        }

        /// <summary>
        /// Finds the task of the selected object by checking, in order, for a designer component, a
        /// properties presenter or a task element. For any other object it returns null.
        /// </summary>
        private Task GetTask()
        {
            if (propertyGrid.SelectedObject is IDesignerComponent)
            {
                return ((IDesignerComponent)propertyGrid.SelectedObject).DesignerComponentPeer.ParentForm.Task;
            }

            if (propertyGrid.SelectedObject is PropertiesPresenter)
            {
                return ((PropertiesPresenter)propertyGrid.SelectedObject).Container.PropertiesViewModel.Task;
            }

            if (propertyGrid.SelectedObject is ITaskElement)
            {
                return ((ITaskElement) propertyGrid.SelectedObject).Task;
            }
            
            return null;
        }

        /// <summary>
        /// Gives the popup's screen rectangle: its top at the sender's bottom edge, its left 20
        /// pixels into the grid, 100 high, and as wide as the grid less 20 and the scroll bar
        /// width. The result is then scaled to 96 DPI.
        /// </summary>
        private Rectangle CalculatePopupCoordinates(Control sender)
        {
            Rectangle r = new Rectangle();
            Point pointToScreen;

            pointToScreen = new Point(0, sender.Height - 1);
            
            pointToScreen = sender.PointToScreen(pointToScreen);
            r.Y = pointToScreen.Y;

            pointToScreen = new Point(propertyGrid.Left, 0);
            pointToScreen = propertyGrid.PointToScreen(pointToScreen);
            r.X = pointToScreen.X + 20;
            r.Height = 100;
            // At a 300-wide grid with a 17-pixel scroll bar, the width is 263.
            r.Width = propertyGrid.Width - 20 - SystemInformation.VerticalScrollBarWidth;


            /* the SetWindowPos use the real resolution rather than the reported resolution
             * which means that each control should recalculate its position according
             * to the following formula: reported_resolution*control_coordiante = 96*treal_cordinate
             */

            float dpiX;
            float dpiY;

            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
                graphics.Dispose();
            }

            // Each value is multiplied by 96 over the screen DPI. At 144 DPI an X of 1500 becomes
            // 1000 and the height of 100 becomes 66.
            r.X = (int)(96f / dpiX * r.Left); 
            r.Y = (int)(96f / dpiY * r.Top);
            r.Width = (int)(96f / dpiX * r.Width);
            r.Height = (int)(96f / dpiY * r.Height);

            return r;
        }

        /// <summary>
        /// Sub class (MagicProperties class in ide) can overrid it
        /// for special style
        /// </summary>
        protected virtual void SetStyle()
        {
            propertyGrid.LineColor = style.LineColor; 
            propertyGrid.CategoryForeColor = style.CategoryForeColor;
            propertyGrid.CommandsLinkColor = style.CommandsLinkColor;
            propertyGrid.CommandsActiveLinkColor = style.CommandsActiveLinkColor;
            propertyGrid.HelpBackColor = style.HelpBackColor;
            
            propertyGrid.Font = style.Font;
        }

        /// <summary>
        /// Registers PropertyUIHandler, so every row's value can get extra UI icons.
        /// </summary>
        public virtual void SetPropertyGridServiceProvider()
        {
            UIService.SetPropertyGridServiceProvider(propertyGrid, PropertyUIHandler);
        }

        /// <summary>
        /// Marks the old row's descriptor as not selected and the new one as selected. It remembers
        /// whether a category was left, moves focus into the edit box for property rows, and then
        /// redraws the grid.
        /// </summary>
        private void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (e.OldSelection != null)
            {
                IMgPropertyDescriptor mgPropDesc = e.OldSelection.PropertyDescriptor as IMgPropertyDescriptor;
                if (mgPropDesc == null && e.OldSelection.PropertyDescriptor != null)
                {
                    // this is because complex property on multiselect is wrapped inside complex descriptor    
                    ICustomTypeDescriptor customTypeDescriptor = PropertyGrid.SelectedObjects[0] as ICustomTypeDescriptor;
                    // The matching descriptor is looked up by display name on the first selected
                    // object only.
                    mgPropDesc = GetMatchingPropertyDescriptor(customTypeDescriptor, e.OldSelection.PropertyDescriptor.DisplayName);
                }
               
                if (mgPropDesc != null)
                {
                    mgPropDesc.IsSelected = false;
                }

                if (e.OldSelection.GridItemType == GridItemType.Category)
                {
                    oldSelectedCatergoryGridItem = e.OldSelection;
                }
                else
                {
                    oldSelectedCatergoryGridItem = null;
                }
            }

            if (e.NewSelection != null)
            {
                IMgPropertyDescriptor mgPropDesc = e.NewSelection.PropertyDescriptor as IMgPropertyDescriptor;
                if (mgPropDesc == null && e.NewSelection.PropertyDescriptor != null)
                {
                    // this is because complex property on multiselect is wrapped inside complex descriptor    
                    ICustomTypeDescriptor customTypeDescriptor = PropertyGrid.SelectedObjects[0] as ICustomTypeDescriptor;
                    mgPropDesc = GetMatchingPropertyDescriptor(customTypeDescriptor, e.NewSelection.PropertyDescriptor.DisplayName);
                }

                if (mgPropDesc != null)
                {
                    mgPropDesc.IsSelected = true;    
                }

                // Skipped while the filter box is being typed in, so the filter refresh does not
                // take focus from it.
                if (!this.senderIsToolStripFilterTextBox && this.propertyGrid.SelectedGridItem.GridItemType == GridItemType.Property)
                {
                    edit.Select();
                    ((TextBox)edit).SelectAll();
                }
            }

            this.propertyGrid.Refresh();
        }

        /// <summary>
        /// Returns the first descriptor whose display name equals propertyName. It returns null
        /// when none matches or when the match is not a DesignPropertyDescriptor.
        /// </summary>
        protected static DesignPropertyDescriptor GetMatchingPropertyDescriptor(ICustomTypeDescriptor customTypeDescriptor, string propertyName)
        {
            DesignPropertyDescriptor matchingPropertyDescriptor = null;
            foreach (PropertyDescriptor propertyDescriptor in customTypeDescriptor.GetProperties())
            {
                if (propertyDescriptor.DisplayName == propertyName)
                {
                    matchingPropertyDescriptor = propertyDescriptor as DesignPropertyDescriptor;
                    break;
                }
            }
            return matchingPropertyDescriptor;
        }

        /// <summary>
        /// Builds the Inherit, Inherit All, As Data and Break entries. contextMenu_Opening sets
        /// whether each is enabled and visible when the menu opens.
        /// </summary>
        private ContextMenuStrip CreateContextMenu()
        {
            contextMenu = new ContextMenuStrip();

            contextMenu.Opening += contextMenu_Opening;

            resetMenuItem = new ToolStripButton(Properties.Resources.Inherit_s, null, ResetMenuItem_Click);
            contextMenu.Items.Add(resetMenuItem);

            resetAllMenuItem = new ToolStripButton(Properties.Resources.InheritAll_s, null, ResetAllMenuItem_Click);
            contextMenu.Items.Add(resetAllMenuItem);

            asDataMenuItem = new ToolStripButton(Properties.Resources.AsData_s, null, AsDataMenuItem_Click);
            contextMenu.Items.Add(asDataMenuItem);

            breakMenuItem = new ToolStripButton(Properties.Resources.Break_s, null, BreakMenuItem_Click);
            contextMenu.Items.Add(breakMenuItem);
            
            return contextMenu;
        }

        /// <summary>
        /// The menu opens only for an IMgPropertyDescriptor row that is not forced read-only. Each
        /// entry's state then comes from the descriptor.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (propertyGrid.SelectedGridItem == null || !(propertyGrid.SelectedGridItem.PropertyDescriptor is IMgPropertyDescriptor))
            {
                e.Cancel = true;
            }
            else
            {
                IMgPropertyDescriptor mgPropDesc = (IMgPropertyDescriptor)propertyGrid.SelectedGridItem.PropertyDescriptor;

                if (mgPropDesc.ForceReadOnly)
                {
                    e.Cancel = true;
                }
                else
                {
                    resetMenuItem.Enabled = mgPropDesc.CanResetPropertyValue();
                    asDataMenuItem.Enabled = mgPropDesc.CanSetAsData();
                    asDataMenuItem.Visible = mgPropDesc.IsAsDataCommandSupported();
                    breakMenuItem.Enabled = mgPropDesc.CanBreak();
                    resetAllMenuItem.Enabled = propertyGrid.SelectedObject is IDesignerComponent;
                    // Inherit All is shown only on the property named "Model", and can be used
                    // only when a designer component is selected.
                    resetAllMenuItem.Visible = propertyGrid.SelectedGridItem.PropertyDescriptor.Name.Equals("Model");
                }
            }
        }

        /// <summary>
        /// Leaves the reset to the grid, which resets the selected property through its descriptor.
        /// </summary>
        private void ResetMenuItem_Click(object sender, EventArgs e)
        {
            propertyGrid.ResetSelectedProperty();
        }

        private void ResetAllMenuItem_Click(object sender, EventArgs e)
        {
            //start a transaction. the handlers for all the properties that are changed will be the handlers for this action, 
            // which will not result in executing them (supported by the framework) and will be called once with SetProperties. 
            // after its commit these interceptions will not take place anymore.
            DesignerTransaction transaction = null;
            if (DesignerHost != null)
            {
                transaction = DesignerHost.CreateTransaction("Reset all");
            }

            ((IMgPropertyDescriptor)propertyGrid.SelectedGridItem.PropertyDescriptor).ResetAll(propertyGrid.SelectedObject);

            if (transaction != null)
            {
                transaction.Commit();
            }
        }

        /// <summary>
        /// Applies the descriptor's As Data action to the single selected object, then redraws so
        /// the new value shows.
        /// </summary>
        private void AsDataMenuItem_Click(object sender, EventArgs e)
        {
            ((IMgPropertyDescriptor)propertyGrid.SelectedGridItem.PropertyDescriptor).SetAsData(propertyGrid.SelectedObject);

            propertyGrid.Refresh();
        }

        /// <summary>
        /// Breaks the property through its descriptor, then redraws.
        /// </summary>
        private void BreakMenuItem_Click(object sender, EventArgs e)
        {
            ((IMgPropertyDescriptor)propertyGrid.SelectedGridItem.PropertyDescriptor).BreakProperty();

            propertyGrid.Refresh();
        }

        /// <summary>
        /// Runs SetSortProperty again after every sort change, so CategorizedAlphabetical cannot
        /// stay in effect.
        /// </summary>
        private void propertyGrid_PropertySortChanged(object sender, EventArgs e)
        {
            SetSortProperty();
        }
        
        /// <summary> Set to categorized always 
        /// As when sort is CategorizedAlphabetical the subcategories are not hidden correctl,
        /// for example by default Task: Properties dialog/task properties are shown on categorized
        /// when selecting alphabetical, the internal categories are shown 
        /// </summary>
        private void SetSortProperty()
        {
            if (propertyGrid.PropertySort == PropertySort.CategorizedAlphabetical)
            {
                propertyGrid.PropertySort = PropertySort.Categorized;
            }
        }

        /// <summary>
        /// True when the new selection has as many objects as the last one, and each pair is a
        /// properties provider with the same filterer instance. The filter text is kept only in
        /// that case.
        /// </summary>
        private bool SameItems()
        {
            if (selected == null || selected.Length != propertyGrid.SelectedObjects.Length)
                return false;

            for (int i = 0; i < selected.Length; i++)
            {
                // Objects that are not providers never count as the same, so the filter box is
                // reset for them.
                if (!IsPropertiesProvider(selected[i]) || !IsPropertiesProvider(propertyGrid.SelectedObjects[i]))
                    return false;

                IPropertiesFilter filter1 = GetPropertiesFilterer(selected[i]);
                IPropertiesFilter filter2 = GetPropertiesFilterer(propertyGrid.SelectedObjects[i]);
                if (filter1 != filter2)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The watermark shows the box is empty, so the filter is an empty string. Otherwise it is
        /// the typed text in lower case.
        /// </summary>
        private string GetPropertiesFilterString() => this.toolStripTextBox.WaterMark ? "" : this.toolStripTextBox.InnerTextBox.Text.ToLower();
        /// <summary>
        /// Handles a new selection. SameItems runs before selected is replaced. Filter callbacks
        /// move from the old objects to the new ones, the filter box is reset unless the filterers
        /// are unchanged, and the interesting rows are expanded.
        /// </summary>
        protected virtual void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            var sameItems = SameItems();
            // Must run while selected still holds the old objects, so their callbacks are cleared.
            UnsetUnselectedObjectsHandlers();
            selected = propertyGrid.SelectedObjects;

            if (!sameItems)
            {
                // TextChanged is detached while the watermark is set, so resetting the box does
                // not run a filter refresh.
                toolStripTextBox.InnerTextBox.TextChanged -= new System.EventHandler(textBox_TextChanged);
                toolStripTextBox.WaterMark = true;
                toolStripTextBox.InnerTextBox.TextChanged += new System.EventHandler(textBox_TextChanged);
                // Filtering is offered only when the single selected object is a properties
                // provider.
                toolStripTextBox.InnerTextBox.Enabled = IsPropertiesProvider(propertyGrid.SelectedObject);
            }

            SetSelectedObjectsHandlers();

            propertyGrid.Refresh();

            // A second refresh is made when the newly selected row is forced read-only.
            if (propertyGrid.SelectedGridItem != null && propertyGrid.SelectedGridItem.PropertyDescriptor is DesignPropertyDescriptor && ((DesignPropertyDescriptor)propertyGrid.SelectedGridItem.PropertyDescriptor).ForceReadOnly)
            {
                propertyGrid.Refresh();
            }

            // Runs after the refresh, so the rows exist before their expansion is set.
            ExpandInterestingGridItems();

            // Labels kept from filtering the previous selection do not carry over to the new one.
            this.expandedGridItems.Clear();
            
        }

        /// <summary>
        /// For each editable complex-value row, expands it when its value holds an expression and
        /// records it as expanded for that reason. Otherwise the user's own expanded state is
        /// restored.
        /// </summary>
        private void ExpandInterestingGridItems()
        {
            GridItemsEnumerator gridItemsEnumerator = GetGridItemEnumerator();

            while (gridItemsEnumerator.MoveNext())
            {                
                if (!gridItemsEnumerator.Current.PropertyDescriptor.IsReadOnly)
                {
                    ComplexValue value = (gridItemsEnumerator.Current.Value as ComplexValue);
                    if (value != null)
                    {
                        if (value.Expression != 0)
                        {
                            gridItemsEnumerator.Current.Expanded = true;

                            propertiesExpandedDueToExpressionValue.Add(gridItemsEnumerator.Current.Label);
                        }
                        else
                        {
                            gridItemsEnumerator.Current.Expanded = UserExpandedProperties.Contains(gridItemsEnumerator.Current.Label);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up from the selected row to the top of the tree, or returns null when nothing is
        /// selected.
        /// </summary>
        protected GridItem GetRootGridItem()
        {
            /// taken from QC 89378
            /// when changing tabs in property grid the selected grid item
            /// may be nulled, we have to resolves this issue in case the 
            /// root grid item is not bounded.
            /// 
            GridItem root = propertyGrid.SelectedGridItem;
            if (root != null)
            {
                while (root.Parent != null)
                {
                    root = root.Parent;
                }                
            }
            
            return root;
        }

        /// <summary>
        /// Takes the grid's toolbar as its fourth child control, sets its colour, and adds a
        /// separator and the filter box to it.
        /// </summary>
        private void InitToolbar()
        {
            toolStrip = (ToolStrip)propertyGrid.Controls[3];
            SetToolbarColor(toolStrip);
            toolStripTextBox = new ToolStripFilterTextBox();
            toolStripTextBox.InnerTextBox.TextChanged += new System.EventHandler(textBox_TextChanged);
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(toolStripTextBox);
            // Caps the filter text box's height at the height of the host item.
            toolStripTextBox.InnerTextBox.MaximumSize = new Size(int.MaxValue, toolStripTextBox.Height);
        }

        protected virtual void SetToolbarColor(ToolStrip toolStrip)
        {
            toolStrip.BackColor = Color.FromArgb(188, 199, 216); //default PropertyGrid toolbar color
        }

        /// <summary>
        /// Selects len characters starting at offet in the first TextBox child of the grid view,
        /// then focuses it.
        /// </summary>
        public virtual void MarkTextOnSelectedItem(int offet, int len)
        {
            TextBox textBox = null;
            for (var i = 0; i < propertyGridView.Controls.Count && textBox == null; i++)
            {
                var control = propertyGridView.Controls[i];
                if (control is TextBox)
                {
                    textBox = control as TextBox;
                }
            }
            textBox.Select(offet, len);
            textBox.Focus();
        }
        
        /// <summary>
        /// Re-filters when the user types. The steps run in order: set the callbacks, record which
        /// rows are expanded, refresh, and restore expansion by label.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (!toolStripTextBox.WaterMark)
            {
                // Held true only across the refresh, so the selection handler leaves focus in the
                // filter box.
                senderIsToolStripFilterTextBox = true;

                SetSelectedObjectsHandlers();
                UpdateExpandedList();                
                propertyGrid.Refresh();
                RestoreExpandedItemsState();

                senderIsToolStripFilterTextBox = false;
            }
        }

        /// <summary>
        /// Gives each selected object's filterer the callback that returns the current filter text.
        /// </summary>
        protected virtual void SetSelectedObjectsHandlers()
        {
            if (selected != null)
            {
                foreach (object o in selected)
                {
                    IPropertiesFilter filterer = GetPropertiesFilterer(o);

                    if (filterer != null)
                    {
                        filterer.GetPropertyGridFilterString = GetPropertiesFilterString;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the callback from the previously selected objects' filterers.
        /// </summary>
        protected virtual void UnsetUnselectedObjectsHandlers()
        {
            if (selected != null)
            {
                foreach (object o in selected)
                {
                    IPropertiesFilter filterer = GetPropertiesFilterer(o);

                    if (filterer != null)
                    {
                        filterer.GetPropertyGridFilterString = null;
                    }
                }
            }
        }
        

        /// <summary>
        /// Adds or removes each complex-value row's label according to whether it is expanded. Rows
        /// are keyed by label, so rows with equal labels share one entry.
        /// </summary>
        private void UpdateExpandedList()
        {
            GridItemsEnumerator gridItemsEnumerator = GetGridItemEnumerator();

            while (gridItemsEnumerator.MoveNext())
            {
                if (gridItemsEnumerator.Current.Expanded)
                {
                    expandedGridItems.Add(gridItemsEnumerator.Current.Label);
                }
                else
                {
                    expandedGridItems.Remove(gridItemsEnumerator.Current.Label);
                }
            }
        }


        /// <summary>
        /// Turns the current expansion of complex-value rows into user choices, then clears the
        /// expression-expanded set. A collapsed row is dropped from the user set unless it was
        /// expanded for its expression and its value still holds one. An expanded row is added only
        /// if the expression did not expand it.
        /// </summary>
        public void OnSelectionChanged()
        {
            GridItemsEnumerator gridItemsEnumerator = GetGridItemEnumerator();
            while (gridItemsEnumerator.MoveNext())
            {
                ComplexValue complexValue = gridItemsEnumerator.Current.Value as ComplexValue;
                if (!gridItemsEnumerator.Current.Expanded)
                {
                    if(!propertiesExpandedDueToExpressionValue.Contains(gridItemsEnumerator.Current.Label) || complexValue.Expression == 0)                    
                    {
                        UserExpandedProperties.Remove(gridItemsEnumerator.Current.Label);
                    }
                }
                else
                {
                    if (!propertiesExpandedDueToExpressionValue.Contains(gridItemsEnumerator.Current.Label))
                    {
                        UserExpandedProperties.Add(gridItemsEnumerator.Current.Label);
                    }
                }
            }
            propertiesExpandedDueToExpressionValue.Clear();
        }

        /// <summary>
        /// Sets each complex-value row's expansion from whether its label was recorded before the
        /// refresh.
        /// </summary>
        private void RestoreExpandedItemsState()
        {
            GridItemsEnumerator gridItemsEnumerator = GetGridItemEnumerator();

            while (gridItemsEnumerator.MoveNext())
            {
                gridItemsEnumerator.Current.Expanded = expandedGridItems.Contains(gridItemsEnumerator.Current.Label);
            }
        }
       
        /// <summary>
        /// Collect all special UI services for properties.
        /// </summary>
        private void PropertyUIHandler(ITypeDescriptorContext context, PropertyDescriptor propDesc, ArrayList valueUIItemList)
        {
            // Properties inherited from data get a plus icon with the As Data text. Clicking it
            // runs SerializablePropUiHandler, which does nothing.
            IMgPropertyDescriptor mgPropDesc = propDesc as IMgPropertyDescriptor;
            if (mgPropDesc != null && mgPropDesc.IsPropertyInheritedFromData())
            {
                Image asDataPlusImage = Properties.Resources.plus;
                string asData = Properties.Resources.AsData_s;
                PropertyValueUIItem service = new PropertyValueUIItem(asDataPlusImage, SerializablePropUiHandler, asData);
                valueUIItemList.Add(service);
            }
        }

        private void SerializablePropUiHandler(ITypeDescriptorContext context, PropertyDescriptor propDesc, PropertyValueUIItem invokedItem)
        {            
        }


        /// <summary>
        /// Finds the filterer of an object: a presenter's container, a designer component's
        /// presenter container, or the object itself if it filters. Otherwise it returns null.
        /// </summary>
        private IPropertiesFilter GetPropertiesFilterer(object o)
        {
            if (o is PropertiesPresenter)
            {
                return ((PropertiesPresenter)o).Container;
            }
            else if (o is IDesignerComponent)
            {
                return ((IDesignerComponent)o).DesignerComponentPeer.PropertiesPresenter.Container;
            }
            else if (o is IPropertiesFilter)
            {
                return (IPropertiesFilter)o;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Properties providers are presenters or objects that describe their own properties.
        /// </summary>
        private bool IsPropertiesProvider(object o)
        {
            return (o is PropertiesPresenter || o is ICustomTypeDescriptor);
        }

        /// <summary>
        /// Opens the full value editor for the selected editable row. It commits pending text, then
        /// calls EditPropertyValue on the grid entry of the view's private selected row, all with
        /// validation switched off.
        /// </summary>
        public void OnZoom()
        {
            GridItem selected = PropertyGrid.SelectedGridItem;
            if (selected != null && selected.PropertyDescriptor != null && !selected.PropertyDescriptor.IsReadOnly)
            {
                PropertyGridHook.DisableValidation = true;
                MethodInfo methodInfo = propertyGridView.GetType().GetMethod("Commit", BindingFlags.Instance | BindingFlags.NonPublic);
                methodInfo.Invoke(propertyGridView, null);

                FieldInfo selectedRowFieldInfo = propertyGridView.GetType().GetField("selectedRow", BindingFlags.NonPublic | BindingFlags.Instance);
                object selectedRowValue = selectedRowFieldInfo.GetValue(propertyGridView);

                // Turns the private selectedRow value into its grid entry through the view's
                // GetGridEntryFromRow.
                object gridEntry = propertyGridView.GetType().GetMethod("GetGridEntryFromRow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(propertyGridView, new object[] { selectedRowValue });
                gridEntry.GetType().GetMethod("EditPropertyValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gridEntry, new object[] { propertyGridView });
                
                PropertyGridHook.DisableValidation = false;
            }
        }

        /// <summary>
        /// Enumerates only property rows whose descriptor is a ComplexValuePropDescriptor, starting
        /// from the root of the current selection.
        /// </summary>
        protected virtual GridItemsEnumerator GetGridItemEnumerator()
        {
            Predicate<GridItem> criteria = delegate(GridItem g) { return g != null && g.GridItemType == GridItemType.Property && g.PropertyDescriptor is ComplexValuePropDescriptor; };
            return new GridItemsEnumerator(GetRootGridItem(), criteria);
        }

        /// <summary>
        /// Returns the inner descriptor of an IMgPropertyDescriptor wrapper when it is a
        /// DesignPropertyDescriptor, and null otherwise.
        /// </summary>
        protected DesignPropertyDescriptor FindPropertyDescriptorForMultiSelection()
        {
            return (PropertyGrid.SelectedGridItem.PropertyDescriptor is IMgPropertyDescriptor)? ((IMgPropertyDescriptor)(PropertyGrid.SelectedGridItem.PropertyDescriptor)).GetInnerPropertyDescriptor() as DesignPropertyDescriptor : null;
        }
    }
}
