/*
 * Hosts a native window obtained from StudioDllWrapper inside a Visual Studio tool window and
 * keeps the DLL's activation state in step with the frame. Each pane registers itself in a static
 * table by WindowID and identifies itself to the DLL by its hash code. AttacheChild reparents the
 * native window into the fill-docked panel and resizes it on every panel size change, and
 * DetachChild releases it. OnShow turns frame events into activate and deactivate calls, and the
 * executeActivateOnOldStudio flag lets Show(false) reveal the frame without activating the DLL
 * side.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;

namespace Studio.VSIntegration.IntegrationScreens
{
    [Guid("C7825E0C-0CBF-4424-8C8B-F8A64E1ADEBB")]
    public abstract class IntegrationPane : ToolWindowPane, IVsWindowFrameNotify
    {
        /// <summary>
        /// Visual Studio shows this panel as the tool window content, and the native child window
        /// is reparented into it and sized to fit it.
        /// </summary>
        private System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Fill, BackColor = System.Drawing.Color.White};

        /// <summary>
        /// Handle of the native window reparented into the panel; IntPtr.Zero means no child is
        /// attached.
        /// </summary>
        private IntPtr ChildWindowHandle { get; set; }

        public bool IsChildAlreadyAttachedToVs { get { return !ChildWindowHandle.Equals(System.IntPtr.Zero); } }
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return panel; }
        }
        
        /// <summary>
        /// Only Show(false) clears this, around ShowNoActivate, so the TabActivated event raised
        /// then skips ActivateIntegrationPane; both Show and OnShow set it back to true.
        /// </summary>
        public bool executeActivateOnOldStudio = true;

        /// <summary>
        /// Holds one pane per WindowID: Add in the constructor throws ArgumentException if a second
        /// pane with the same WindowID is created.
        /// </summary>
        public static Dictionary<DllObjectType, IntegrationPane> integrationPanes = new Dictionary<DllObjectType, IntegrationPane>();        

        #region CTOR
        public IntegrationPane()
        {
            InitZeroToMembers();
            panel.SizeChanged += new EventHandler(panel_SizeChanged);
            // The DLL keys each pane by this object's hash code, so Open must run before
            // SetCaption, which asks the DLL for the caption under that key.
            StudioDllWrapper.Instance.Open(this.GetHashCode(), (int)WindowID);
            IntegrationPane.integrationPanes.Add(WindowID, this);
            SetCaption();
        }

        protected virtual void SetCaption()
        {
            this.Caption = StudioDllWrapper.Instance.GetCaptionOfIntegrationPane(this.GetHashCode());
        }

        #endregion CTOR

        #region PROPERTIES
        public abstract DllObjectType WindowID { get; }
        #endregion PROPERTIES

        #region METHODS
        private void InitZeroToMembers()
        {
            ChildWindowHandle = System.IntPtr.Zero;
        }

        private void panel_SizeChanged(object sender, EventArgs e)
        {
            SetSizeAndLocationOfChildWindow();
        }

        /// <summary>
        /// Reparents the native child first, then passes the frame to the package's AddFrame.
        /// </summary>
        public void AttacheIntegrationPanesToVS()
        {
            AttacheChild();
            ((TorriMex.Studio.StudioPackageBase)Package).AddFrame(this.Frame as IVsWindowFrame);
        }

        public void AttacheChild()
        {
            if (!IsChildAlreadyAttachedToVs)
            {
                // Fetch the DLL's native window, give the DLL the panel's handle, then make that
                // window a child of the panel and fit it to the panel.
                ChildWindowHandle = (System.IntPtr)StudioDllWrapper.Instance.GethWndChildOfIntegrationPane(this.GetHashCode());
                StudioDllWrapper.Instance.SetDummyhWndChildOfIntegrationPane(this.GetHashCode(), (int)panel.Handle);
                com.torrimex.win32.NativeWindowCommon.SetParent(ChildWindowHandle, panel.Handle);
                SetSizeAndLocationOfChildWindow();
                com.torrimex.win32.NativeWindowCommon.UpdateWindow(ChildWindowHandle);
                com.torrimex.win32.NativeWindowCommon.UpdateWindow(panel.Handle);
            }
        }

        private void SetSizeAndLocationOfChildWindow()
        {
            com.torrimex.win32.NativeWindowCommon.RECT panelRect;
            com.torrimex.win32.NativeWindowCommon.GetWindowRect(panel.Handle, out panelRect);
            // GetWindowRect gives screen coordinates, so only differences are used: for left 100,
            // right 400, top 50, bottom 250 the child is moved to 0,0 at 300 by 200.
            int panelWidth = panelRect.right - panelRect.left;
            int panelHeight = panelRect.bottom - panelRect.top;
            com.torrimex.win32.NativeWindowCommon.MoveWindow(ChildWindowHandle, 0, 0, panelWidth, panelHeight, true);
        }

        public void DetachChild()
        {
            if (IsChildAlreadyAttachedToVs)
            {
                // Clearing the handle makes a later AttacheChild fetch and reparent the native
                // window again.
                StudioDllWrapper.Instance.SetDummyhWndChildOfIntegrationPane(this.GetHashCode(), 0);
                ChildWindowHandle = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Linear search of the registry; returns null when no pane owns the frame.
        /// </summary>
        public static IntegrationPane GetIntegerationPane(IVsWindowFrame frame)
        {
            IntegrationPane pane = null;
            foreach (var windowPane in IntegrationPane.integrationPanes)
            {
                if (frame.Equals(windowPane.Value.Frame))
                {
                    pane = windowPane.Value;
                    break;
                }                
            }
            return pane;
        }
        public void Show(bool withActive)
        {            
            AttacheIntegrationPanesToVS();
            IVsWindowFrame frame = this.Frame as IVsWindowFrame;
            if (withActive)
            {
                ErrorHandler.ThrowOnFailure(frame.Show());
            }
            else
            {
                object extWindowObject;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out extWindowObject);
                EnvDTE.Window myWindow = (EnvDTE.Window)extWindowObject;
                
                // The frame is shown without activation only when the DTE window is not already
                // visible.
                if (!myWindow.Visible)
                {
                    executeActivateOnOldStudio = false;
                    ErrorHandler.ThrowOnFailure(frame.ShowNoActivate());
                    executeActivateOnOldStudio = true;
                }
            }

        }

        public static void SyncIntegrationPaneAndShowNoActive(IntegrationPane pane)
        {
            pane.Show(false);
        }

        public static void Hide(IntegrationPane pane)
        {
            ErrorHandler.ThrowOnFailure((pane.Frame as IVsWindowFrame).Hide());
        }

        public static void SyncIntegrationPaneWhileOpenVS(IntegrationPane pane)
        {
            // The DLL's visibility state decides whether the frame is shown without activation or
            // hidden, after the child is attached.
            var visible = StudioDllWrapper.Instance.IsIntegrationPaneVisible(pane.GetHashCode());
            pane.AttacheIntegrationPanesToVS();
            if (visible)
            {
                SyncIntegrationPaneAndShowNoActive(pane);
            }
            else
            {
                Hide(pane);
            }
        }

        public static void SyncIntegrationPanesWhileCloseVS()
        {
            // Every child is detached before the DLL deactivates all panes.
            foreach (var windowPane in IntegrationPane.integrationPanes)
            {
                windowPane.Value.DetachChild();
            }

            StudioDllWrapper.Instance.DeactivateAllIntegrationPanes();

        }        
        #endregion METHODS

        #region IVsWindowFrameNotify Members

        public int OnDockableChange(int fDockable)
        {
            return 0;
        }

        public int OnMove()
        {
            return 0;
        }

        public int OnShow(int fShow)
        {
            // Hidden, tab-deactivated and closed frames deactivate the pane in the DLL, a shown
            // window needs no action, and returning 0 reports success.
            switch ((__FRAMESHOW)fShow)
            {
                case __FRAMESHOW.FRAMESHOW_WinHidden:
                case __FRAMESHOW.FRAMESHOW_TabDeactivated:
                case __FRAMESHOW.FRAMESHOW_WinClosed:
                    StudioDllWrapper.Instance.DeactivateIntegrationPane(this.GetHashCode());
                    break;
                case __FRAMESHOW.FRAMESHOW_TabActivated:
                    if (executeActivateOnOldStudio)
                    {
                        StudioDllWrapper.Instance.ActivateIntegrationPane(this.GetHashCode());
                    }
                    else
                    {
                        executeActivateOnOldStudio = true;
                    }
                    break;
                case __FRAMESHOW.FRAMESHOW_WinShown:
                    break;
            }
            return 0;
        }

        
        public int OnSize()
        {
            return 0;
        }

        #endregion
        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
