/*
 * Replaces the right-click menu of an IDE tool window by subclassing the first child window it
 * finds under it. A right-button release is turned into a synthetic left click, so that the item
 * under the cursor becomes selected. Then a menu is built listing the models available for that
 * toolbox item's ModelType, with the current ModelIsn checked. Choosing an entry sets or clears
 * the item's ModelIsn. SetToolBoxContextMenu must run for any of this to take effect.
 * ResetSelectedModels separately clears the ModelIsn of every model item in one toolbox category.
 */
using Microsoft.VisualStudio;
using TorriMex.Studio.Project;
using Studio.VSIntegration.Designer.ModelsToolbox;
using Studio.VSIntegration.Designer.ToolboxItems;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Microsoft.VisualStudio.Shell;
using System.Windows.Forms;
using EnvDTE;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using com.torrimex.win32;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using VSLangProj;

namespace TorriMex.Studio.Helpers
{

    public class ToolBoxHelper
    {
        private StudioPackageBase package;

        public delegate int HybridWndProc(IntPtr hwnd, uint msg, uint wParam, int lParam);
        /// <summary>
        /// Held in a field because native code keeps the function pointer made from it; a delegate
        /// held only locally could be garbage collected while the window still calls it.
        /// </summary>
        private HybridWndProc toolboxWindowProc = null;

        /// <summary>
        /// The window procedure that was in place before subclassing; every message that
        /// ToolBoxWindowProc does not consume is forwarded to it.
        /// </summary>
        private IntPtr origWndProc = IntPtr.Zero;
        private ContextMenuStrip toolBoxContextMenuStrip;
        /// <summary>
        /// Stays 0 until SetToolBoxContextMenu runs; the Closed handler repaints only when it is
        /// positive.
        /// </summary>
        private int toolBoxHwnd = 0;

        private const int GWLP_WNDPROC = -4;
        private const uint WM_CONTEXTMENU = 0x007B;
        private const uint WM_LBUTTONDOWN = 0x0201;
        private const uint WM_LBUTTONUP = 0x0202;
        private const uint WM_RBUTTONUP = 0x0204;

        public ToolBoxHelper(StudioPackageBase package)
        {
            this.package = package;
        }

        #region toolbox change
        public static List<IntPtr> GetChildWindows(IntPtr parent)
        {
            List<IntPtr> list = new List<IntPtr>();
            // The list is passed through the native callback as an IntPtr via a GCHandle, which is
            // freed in the finally block even if enumeration throws.
            GCHandle gch = GCHandle.Alloc(list);

            try
            {
                NativeWindowCommon.EnumWindowProc filter = new NativeWindowCommon.EnumWindowProc(EnumWindow);
                // EnumChildWindows calls EnumWindow synchronously for each descendant window, so
                // the local delegate lives long enough; the list may come back empty.
                NativeWindowCommon.EnumChildWindows(parent, filter, GCHandle.ToIntPtr(gch));
            }
            finally
            {
                if (gch.IsAllocated)
                    gch.Free();
            }

            return list;
        }

        private void OnClick(object sender, EventArgs e)
        {

            if (sender is ToolboxToolStripMenuItem)
            {
                var item = (sender as ToolboxToolStripMenuItem);
                ModelToolboxItem mitem = GetClickedToolBoxItem();

                if (mitem != null)
                {
                    // An Isn of -1 marks the None entry built in BuildToolBoxContextMenu; choosing
                    // it clears the item's model instead of assigning one.
                    if (item.ModelIsn.Isn != -1)
                    {
                        mitem.ModelIsn = item.ModelIsn;
                    }
                    else
                    {
                        mitem.ModelIsn = null;
                    }
                }
            }
        }

        private ModelToolboxItem GetClickedToolBoxItem()
        {
            ModelToolboxItem retVal = null;

            IToolboxService tbs = (IToolboxService)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IToolboxService));
            retVal = tbs.GetSelectedToolboxItem() as ModelToolboxItem;

            return retVal;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "EnvDTE.Windows.Item(System.Object)")]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "EnvDTE.Window.Object")]
        public void SetToolBoxContextMenu()
        {
            DTE dte = package.DTE as DTE;
            // Looks up the window by its fixed identifier and subclasses the first child window
            // that enumeration returns.
            EnvDTE.Window toolBoxWindow = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
            toolBoxHwnd = (int)toolBoxWindow.HWnd;
            if (toolBoxWindow != null && toolBoxHwnd > 0)
            {
                // subclass the child window
                List<IntPtr> childHwnds = GetChildWindows(new IntPtr(toolBoxHwnd));
                HookToolboxWindow(childHwnds[0]);
            }
        }

        private void BuildToolBoxContextMenu()
        {
            // The strip is created once and reused; its items are rebuilt on every right click to
            // match the toolbox item selected at that moment.
            if (toolBoxContextMenuStrip == null)
            {
                toolBoxContextMenuStrip = new ContextMenuStrip();
            }
            toolBoxContextMenuStrip.Items.Clear();
            toolBoxContextMenuStrip.Closed += ToolBoxContextMenuStrip_Closed;

            ModelToolboxItem mitem = GetClickedToolBoxItem();
            if (mitem != null)
            {
                var items = ProjectManager.Instance.GetModelsForControlType(mitem.ModelType);
                foreach (Model i in items)
                {
                    // Each menu entry carries a ComplexIsn built from the model's Isn and
                    // ComponentGlobalIsn, which OnClick copies into the toolbox item.
                    ComplexIsn modelIsn = new ComplexIsn(Studio.Property.MagicObjects.Model, i.Isn, i.ComponentGlobalIsn);
                    ToolboxToolStripMenuItem temp = new ToolboxToolStripMenuItem(modelIsn, i.Name, null, new EventHandler(this.OnClick));

                    if (mitem.ModelIsn == modelIsn)
                    {
                        temp.Checked = true;
                    }

                    toolBoxContextMenuStrip.Items.Add(temp);
                }

                // The separator and None entry appear only when at least one model exists; with no
                // models the menu stays empty and is not shown.
                if (items.Count > 0)
                {
                    toolBoxContextMenuStrip.Items.Add(new ToolStripSeparator());

                    // Uses -1 for both parts of the ComplexIsn so that OnClick recognises it as
                    // the entry that clears the model.
                    ToolboxToolStripMenuItem item2 = new ToolboxToolStripMenuItem(new ComplexIsn(Studio.Property.MagicObjects.Model, -1, -1), Resources.None_s, null, new EventHandler(this.OnClick));

                    if (mitem.ModelIsn == null)
                    {
                        item2.Checked = true;
                    }

                    toolBoxContextMenuStrip.Items.Add(item2);
                }

            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "TorriMex.Studio.NativeMethods.#UpdateWindow(System.IntPtr)"), SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "TorriMex.Studio.NativeMethods.#GetParent(System.IntPtr)")]
        private void ToolBoxContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Repaints the subclassed window and its parent after the menu closes.
            if (toolBoxHwnd > 0)
            {
                NativeWindowCommon.UpdateWindow(new IntPtr(toolBoxHwnd));
                IntPtr parent = NativeWindowCommon.GetParent(new IntPtr(toolBoxHwnd));
                if (parent != IntPtr.Zero)
                {
                    NativeWindowCommon.UpdateWindow(parent);
                }
            }
        }

        public void HookToolboxWindow(IntPtr hWnd)
        {
            // Installs the hook only once per helper; later calls do nothing, even when given a
            // different window.
            if (toolboxWindowProc == null)
            {
                toolboxWindowProc = new HybridWndProc(ToolBoxWindowProc);
                origWndProc = new IntPtr(NativeWindowCommon.SetWindowLong(hWnd,
                               GWLP_WNDPROC,
                               Marshal.GetFunctionPointerForDelegate(toolboxWindowProc).ToInt32()));
            }
        }

        private int ToolBoxWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam)
        {
            switch (msg)
            {
                // Returns 1 without forwarding, so the window's default context menu never
                // appears.
                case WM_CONTEXTMENU:
                    return 1;
                case WM_RBUTTONUP:
                    // fake a left click so the item under the cursor gets selected
                    NativeWindowCommon.CallWindowProc(origWndProc, hwnd, WM_LBUTTONDOWN, wParam, lParam);
                    NativeWindowCommon.CallWindowProc(origWndProc, hwnd, WM_LBUTTONUP, wParam, lParam);

                    // Releases the mouse capture taken by the synthetic button-down so that the
                    // context menu can take input.
                    NativeWindowCommon.ReleaseCapture();

                    BuildToolBoxContextMenu();

                    if (toolBoxContextMenuStrip.Items.Count > 0)
                    {
                        toolBoxContextMenuStrip.Show(Control.MousePosition);
                    }
                    // The real right-button release is consumed and not passed to the original
                    // procedure.
                    return 1;
            }
            return NativeWindowCommon.CallWindowProc(origWndProc, hwnd, msg, wParam, lParam);
        }

        private static bool EnumWindow(IntPtr handle, IntPtr pointer)
        {
            // Recovers the list from the handle passed to EnumChildWindows; returning true tells
            // the enumeration to go on to the next window.
            GCHandle gch = GCHandle.FromIntPtr(pointer);
            List<IntPtr> list = gch.Target as List<IntPtr>;

            if (list == null)
                throw new InvalidCastException("GCHandle Target could not be cast as List<IntPtr>");

            list.Add(handle);

            return true;
        }

        public void ResetSelectedModels()
        {
            IToolboxService tbs = (IToolboxService)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IToolboxService));

            if (tbs != null)
            {
                // Refreshes the service before reading items from the category named by the
                // resource string; only ModelToolboxItem entries that have a model are reset.
                tbs.Refresh();

                ToolboxItemCollection tic = tbs.GetToolboxItems(Resources.GartaniaControls_s);
                for (int i = 0; i < tic.Count; i++)
                {
                    ModelToolboxItem mitem = tic[i] as ModelToolboxItem;

                    if (mitem != null)
                    {
                        if (mitem.ModelIsn != null)
                        {
                            mitem.ModelIsn = null;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
