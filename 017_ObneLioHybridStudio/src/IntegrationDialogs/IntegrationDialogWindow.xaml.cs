namespace ObneLio.HybridStudio.IntegrationDialogs
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.InteropServices;
  using System.Windows;
  using System.Windows.Interop;

  using TorriMex.Studio;
  using TorriMex.Studio.Bridge;
  using TorriMex.Studio.DataElement;
  using TorriMex.Studio.Forms;
  using TorriMex.Studio.Program;
  using TorriMex.Studio.Project;

  using Microsoft.VisualStudio.Shell;


  using com.torrimex.win32;

  /// <summary>
  /// Window that hosts a native integration dialog of the studio.
  /// </summary>
  public class IntegrationDialogWindow : Window
  {
    /// <summary>
    /// Border width of the Integration Dialog. Needs to be fixed due to problems using
    /// resource files while using Visual Studio and debugging extensibility. (Instead of using
    /// the System Caption_Height)
    /// </summary>
    public const int DialogBorderWidth = 16;

    /// <summary>
    /// Caption Height of the Integration Dialog. Needs to be fixed due to problems using
    /// resource files while using Visual Studio and debugging extensibility. (Instead of using
    /// the System Caption_Height)
    /// </summary>
    public const int DialogCaptionHeight = 38;

    /// <summary>
    /// Queue action asking the Hybrid Dll whether the dialog can be closed.
    /// </summary>
    private const int mOP_HYBRID_VS_IS_DIALOG_CAN_CLOSE = 14;

    /// <summary>
    /// Queue action opening an integration dialog.
    /// </summary>
    private const int mOP_ST_OPEN_INTEGRATION_DIALOG = 219;

    /// <summary>
    /// WndProc Callback delegate for SetWindowLong. Needs to be defined as field in order not to
    /// be GCed.
    /// </summary>
    private WndProcDelegate integrationDialogWndProc;

    /// <summary>
    /// Gets or sets the child window identifier. This corresponds to the end dialog window
    /// handle. We need to use this as the Dialog windows is not being flagged correctly, thus
    /// trying to do it over the window created by DMG.
    /// </summary>
    /// <value>
    /// The child window identifier.
    /// </value>
    public int childWindowHwnd { get;  set;}
    /// <summary>
    /// Gets or sets the package.
    /// </summary>
    /// <value>
    /// The package.
    /// </value>
    public HybridStudioPackage package { get; set; }


    /// <summary>
    /// Will store the pointer reference for our subclassed WndProcMethod
    /// </summary>
    private IntPtr origintegrationDialogWndProc = IntPtr.Zero;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntegrationDialogWindow"/> class.
    /// </summary>
    /// <param name="package">The package.</param>
    /// <param name="childWindowHwnd">The child window HWND.</param>
    public IntegrationDialogWindow(HybridStudioPackage package, int childWindowHwnd)
    {
      // The child handle must be set before sizing, since the window size is taken from the
      // child's current rectangle.
      this.package = package;
      this.childWindowHwnd = childWindowHwnd;
      // Set size accordingly
      this.SetSizeAndLocationOfDialogAccoringToChild();
      Loaded += new RoutedEventHandler(this.IntegrationDialog_Loaded);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.IntegrationDialog_Closing);
      this.Activated += this.IntegrationDialogWindow_Activated;
      // The owner is set on the interop helper before any HWND exists, so it applies when the
      // window is created; CenterOwner then centres on the IDE main window.
      this.SetDialogOwner();
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
    }

    /// <summary>
    /// handles Action after activating the Dialog Window.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void IntegrationDialogWindow_Activated(object sender, System.EventArgs e)
    {
      // Only when the current window is the open integration dialog is the native child pushed to
      // the foreground, so focus lands on the real dialog rather than on its empty host.
      if ((IntPtr)MainWindowHelper.CurrentWindowHwnd == MainWindowHelper.HWNDIntegrationDialogOpended)
      {
        NativeWindowCommon.SetForegroundWindow((IntPtr)childWindowHwnd);
      }
    }

    /// <summary>
    /// Sets the size and location of dialog accoring to child.
    /// </summary>
    private void SetSizeAndLocationOfDialogAccoringToChild()
    {
      this.ResizeMode = ResizeMode.NoResize;
      ShowInTaskbar = false;

      NativeWindowCommon.RECT windowRect;
      // The return value is not checked; if the handle is stale, windowRect is left as the call
      // filled it and the size below follows from that.
      NativeWindowCommon.GetWindowRect((IntPtr)this.childWindowHwnd, out windowRect);

      // Example: a child at left 100, right 500, top 50, bottom 350 gives 400 by 300, and the host
      // becomes 416 by 338.
      var windowWidth = windowRect.right - windowRect.left;
      var windowHeight = windowRect.bottom - windowRect.top;

      // Set Width
      this.Width = windowWidth + DialogBorderWidth;

      // Set Heigth, + windows caption (we need to use a hardcoded value instead of the system,
      // since this dll is loaded dinamically of the resource system. (for some reason the functions
      // are not found)
      this.Height = windowHeight + DialogCaptionHeight;

      //Move original child window to origin
      NativeWindowCommon.MoveWindow((IntPtr)this.childWindowHwnd, 0, 0, windowWidth, windowHeight, true);
    }

    /// <summary>
    /// Sets the dialog owner. This is needed in order to keep showing the Dialogs in front of the
    /// Visual Studio native window.
    /// </summary>
    private void SetDialogOwner()
    {
      WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this);
      // Without an owner the host can fall behind the IDE main window.
      windowInteropHelper.Owner = (IntPtr)ProjectManager.VsMainWindow;
    }

    /// <summary>
    /// Handles the Loaded event of the IntegrationDialog control.
    /// This actually sets the child window as a child of this parent one
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
    private void IntegrationDialog_Loaded(object sender, RoutedEventArgs e)
    {
      // The handle only exists from Loaded onwards, so reparenting and subclassing cannot move
      // into the constructor.
      if (sender is IntegrationDialogWindow)
      {
        WindowInteropHelper windowInteropHelper = new WindowInteropHelper(this);

        //Store the hwnd for the new Integration Dialog Window.
        MainWindowHelper.HWNDIntegrationDialogOpended = windowInteropHelper.Handle;
        // The handle is stored before SetParent so that Activated, which compares against it,
        // already sees this window as the open dialog.
        NativeWindowCommon.SetParent((IntPtr)this.childWindowHwnd, MainWindowHelper.HWNDIntegrationDialogOpended);

        //Set Box Title
        this.Title = MainWindowHelper.GetWindowText((IntPtr)this.childWindowHwnd);

        //Subclass Dialog
        this.SubClassIntegrationDialog(windowInteropHelper.Handle);
      }
    }

    /// <summary>
    /// Handles the Closing event of the IntegrationDialog control
    /// This event is cancelled, because we need to go back to the Hybrid Dll to check if
    /// this event is just a property destruction or if it was really needed to are cancel
    /// some of the properties. In the case that we really want to cancel the property, it will
    /// be key pressed on the child window.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
    private void IntegrationDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The window never closes here; closing only happens through HybridStudioAskToCloseWindow
      // once the native side has answered the queued query.
      e.Cancel = true;

      //Go back to the Dll to check what is the exact event that was executed
      StudioDllWrapper.Instance.PutActionToQueue(mOP_HYBRID_VS_IS_DIALOG_CAN_CLOSE, 0);
    }

    /// <summary>
    /// This method is called when the Hybrid Dll realizes that the Dialog can be closed. In our
    /// case the way of doing this, is to call the methods that are invoked when a cancel event
    /// is going to be executed, to emulate that it is a regular dialog.
    /// </summary>
    public void HybridStudioAskToCloseWindow()
    {
      // Close set event handlers to avoid infinite closing and closing again
      this.Closing -= new System.ComponentModel.CancelEventHandler(this.IntegrationDialog_Closing);

      //Close current window
      this.Close();

      // Set the window to null and bring Focus
      MainWindowHelper.HWNDIntegrationDialogOpended = System.IntPtr.Zero;
      // The open dialog handle is cleared first, so Activated no longer redirects focus to the
      // closed child.
      MainWindowHelper.BringToForeground();

      EditorPaneBase currentEditorPane;
      // The pane may come back null, which the check below allows for.
      this.package.GetEditorPane(typeof(EditorPaneBase), out currentEditorPane);

      // If the editor is a form or RDD editor, refocus it
      if ((currentEditorPane != null) && (currentEditorPane.EditorControl is PresenterBase))
      {
        ((PresenterBase)currentEditorPane.EditorControl).Activate();
      }
    }

    /// <summary>
    /// WndProc delegate for our SetWindowLong callback.
    /// </summary>
    /// <param name="hwnd">The HWND.</param>
    /// <param name="msg">The MSG.</param>
    /// <param name="wParam">The w param.</param>
    /// <param name="lParam">The l param.</param>
    /// <returns>
    /// The result of the message processing
    /// </returns>
    public delegate int WndProcDelegate(IntPtr hwnd, uint msg, uint wParam, int lParam);

    /// <summary>
    /// Subclasses the integration dialog.
    /// </summary>
    /// <param name="hwnd">The HWND.</param>
    public void SubClassIntegrationDialog(IntPtr hwnd)
    {
      // The guard keeps a second Loaded from chaining the procedure to itself, which would make
      // CallWindowProc loop forever.
      if (this.integrationDialogWndProc == null)
      {
        // Need to Subclass the Dialog, to handle the clicks on its close button
        this.integrationDialogWndProc = new WndProcDelegate(this.SubClassIntegrationDialogWindowProc);

        // We want to replace the message Pump function in order to intercept arbitrary window messages
        this.origintegrationDialogWndProc = (IntPtr)NativeWindowCommon.SetWindowLong(
            hwnd,
            NativeWindowCommon.GWLP_WNDPROC,
            Marshal.GetFunctionPointerForDelegate(this.integrationDialogWndProc).ToInt32());
      }
    }

    /// <summary>
    /// WndProc of our subclassed window
    /// </summary>
    /// <param name="hwnd">The HWND.</param>
    /// <param name="msg">The MSG.</param>
    /// <param name="wParam">The w param.</param>
    /// <param name="lParam">The l param.</param>
    /// <returns>
    /// The result of the message processing
    /// </returns>
    private int SubClassIntegrationDialogWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam)
    {
      const uint WmMouseActivate = 0x21;
      const int HtClose = 20;
      const int WmLButtonDown = 0x201;
      const int WmClose = 0x10;

      // For WM_MOUSEACTIVATE, the low word of lParam is the hit-test code and the high word is the
      // mouse message that caused activation.
      if (msg == WmMouseActivate)
      {
        int hitTest = NativeWindowCommon.LoWord(lParam);
        int mouseMessage = NativeWindowCommon.HiWord(lParam);

        // A left click on the close button of the dialog closes it
        if ((hitTest == HtClose) && (mouseMessage == WmLButtonDown))
        {
          // WM_CLOSE raises Closing, which cancels and asks the native side, so a close button
          // click goes through the same path as any other close.
          NativeWindowCommon.SendMessage(hwnd, WmClose, 0, 0);

          // It returns 0 if an application processes the message, or nonzero otherwise.
          return 0;
        }
      }

      //Call Original Message Pump
      return NativeWindowCommon.CallWindowProc(this.origintegrationDialogWndProc, hwnd, msg, wParam, lParam);
    }

    /// <summary>
    /// Opens the integration dialog for a task.
    /// </summary>
    /// <param name="currentTask">The current task.</param>
    /// <param name="integrationDialogWindowId">The integration dialog window identifier.</param>
    public static void OpenTaskIntegrationDialog(Task currentTask, IntegrationDialogWindowId integrationDialogWindowId)
    {
      // The task is made active before the open action is queued, so the dialog opens for that
      // task.
      StudioDllWrapper.Instance.SetCurrentTaskAsActive(((ElementManager)currentTask).Handle);
      OpenIntegrationDialog(integrationDialogWindowId);
    }

    /// <summary>
    /// Opens the integration dialog.
    /// </summary>
    /// <param name="integrationDialogWindowId">The integration dialog window identifier.</param>
    public static void OpenIntegrationDialog(IntegrationDialogWindowId integrationDialogWindowId)
    {
      StudioDllWrapper.Instance.PutActionToQueue(mOP_ST_OPEN_INTEGRATION_DIALOG, (int)integrationDialogWindowId);
    }

    /// <summary>
    /// Opens the integration dialog window.
    /// </summary>
    /// <param name="dispatcher">The dispatcher.</param>
    /// <param name="currentTask">The current task.</param>
    /// <param name="integrationDialogWindowId">The integration dialog window identifier.</param>
    public static void OpenIntegrationDialogWindow(System.Windows.Threading.Dispatcher dispatcher, Task currentTask, IntegrationDialogWindowId integrationDialogWindowId)
    {
      // Send is the highest dispatcher priority, and Invoke blocks the caller until the task is
      // activated and the action is queued.
      dispatcher.Invoke(() =>
      {
        OpenTaskIntegrationDialog(currentTask, integrationDialogWindowId);
      }, System.Windows.Threading.DispatcherPriority.Send);
    }
  }
}
