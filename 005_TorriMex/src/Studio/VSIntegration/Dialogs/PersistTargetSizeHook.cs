/*
 * Saves and restores where dialog windows sit, how big they are and how their splitters are
 * divided, reading the values as a window opens and writing them as it closes. AttachToTarget
 * picks a worker by target type. A DialogWindow gets a worker that applies stored splitter
 * proportions and, on Closing, writes proportions for its root split presenter and every nested
 * one plus the window rectangle. A WinForms Form gets a worker that applies its stored rectangle
 * once its handle exists and saves it on FormClosing. Both workers store through the
 * FormStateManager singleton under the static WindowLocationRegistryUtils.registryKey, which is
 * shared by all windows, so each worker rebuilds that key right before it reads or writes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;

namespace Studio.VSIntegration.Dialogs
{
  internal class PersistTargetSizeHook : HookBase
  {
    private string registryKey = string.Empty;

    /// <summary>
    /// Shared base for both workers: stores splitter proportions as text of space-separated
    /// numbers, and by default Dispose does nothing.
    /// </summary>
    private abstract class WindowPositioningPersistencyWorker : IDisposable
    {
      #region IDisposable Members

      public virtual void Dispose()
      {
      }
      #endregion

      /// <summary>
      /// Returns null when nothing is stored or the stored value is not a string, so callers must
      /// check for null before applying it.
      /// </summary>
      protected List<double> ReadSplitterProp(string key)
      {
        object splitterFromRegistry = FormStateManager.GetInstance().GetSplitterValue(key);

        if (splitterFromRegistry != null && splitterFromRegistry is string)
        {
          return StringToList((string)splitterFromRegistry);
        }
        return null;
      }

      protected void WriteSplitterProp(List<double> splitter, string key)
      {
        FormStateManager.GetInstance().Add(key, ListToString(splitter));
      }

      /// <summary>
      /// Each value is followed by a space, so {0.3, 0.7} is stored as "0.3 0.7 " with a trailing
      /// space; numbers are formatted with the current culture, the same one TryParse reads back
      /// with.
      /// </summary>
      private string ListToString(List<double> splitter)
      {
        string result = "";
        foreach (var split in splitter)
        {
          result += split + " ";
        }

        return result;
      }

      /// <summary>
      /// Splitting "0.3 0.7 " yields a trailing empty piece, which is skipped; pieces that fail to
      /// parse are silently dropped, so the list can be shorter than what was saved, and an empty
      /// string gives an empty list rather than null.
      /// </summary>
      private List<double> StringToList(string splitter)
      {
        var result = new List<double>();

        foreach (var split in splitter.Split(' '))
        {
          double splitFromString;
          if (split != "" && double.TryParse(split, out splitFromString))
          {
            result.Add(splitFromString);
          }
        }

        return result;
      }
    }

    private class DialogWindowPositioningPersistencyWorker : WindowPositioningPersistencyWorker
    {
      private TorriMex.Common.Forms.DialogWindow dialogWindow;

      public DialogWindowPositioningPersistencyWorker(TorriMex.Common.Forms.DialogWindow dialogWindow)
      {
        this.dialogWindow = dialogWindow;
        // The key is built from the dialog title before SetSplittersProportions queues its work,
        // because that deferred work reads the shared registryKey when it runs.
        WindowLocationRegistryUtils.BuildRegistryKey(
            WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef(dialogWindow.ContentProvider.Title));
        SetSplittersProportions(dialogWindow);
        this.dialogWindow.Closing += new System.ComponentModel.CancelEventHandler(dialogWindow_Closing);
        dialogWindow.OnPickListOpenning += dialogWindow_OnPickListOpenning;
      }

      /// <summary>
      /// When a pick list opens on a SplitPresenter, proportions stored under the current key plus
      /// the presenter name are applied; a non-null but empty list is still passed to
      /// SetProportion.
      /// </summary>
      void dialogWindow_OnPickListOpenning(object presenterObj)
      {
        var splitPresenter = presenterObj as SplitPresenter;

        if (splitPresenter != null)
        {
          {
            var splitters = ReadSplitterProp(WindowLocationRegistryUtils.registryKey + @"\" + splitPresenter.PresenterName);
            if (splitters != null)
            {
              splitPresenter.SetProportion(splitters);
            }
          }
        }
      }

      /// <summary>
      /// The work is queued on the dispatcher at DataBind priority rather than run in the
      /// constructor. Windows with NoResize are skipped, only a root content presenter that is a
      /// SplitPresenter is handled, and missing or empty stored lists are left unapplied.
      /// </summary>
      private void SetSplittersProportions(TorriMex.Common.Forms.DialogWindow dialogWindow)
      {
        dialogWindow.Dispatcher.BeginInvoke(
          System.Windows.Threading.DispatcherPriority.DataBind,
          new Action(() =>
          {
            if (dialogWindow.ResizeMode != System.Windows.ResizeMode.NoResize)
            {
              var splitPresentersList = new List<SplitPresenter>();
              var splitters = new List<double>();
              if (dialogWindow.ContentProvider.ContentPresenter as SplitPresenter != null)
              {
                splitPresentersList = CreateSplitPresentersList((SplitPresenter)dialogWindow.ContentProvider.ContentPresenter);
                if (splitPresentersList != null)
                {
                  foreach (var splitPresenter in splitPresentersList)
                  {
                    splitters = ReadSplitterProp(CreateRegistryName(splitPresenter.PresenterName));
                    if (splitters != null && splitters.Count > 0)
                    {
                      splitPresenter.SetProportion(splitters);
                    }
                  }
                }
              }
            }
          }));
      }

      /// <summary>
      /// Both handlers are removed first, so each worker saves only once. The key is rebuilt
      /// because registryKey is static and may now point at another window. Splitter proportions
      /// are written whatever the ResizeMode, but the rectangle is written only for resizable
      /// windows.
      /// </summary>
      void dialogWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
        var dw = sender as TorriMex.Common.Forms.DialogWindow;
        dw.Closing -= dialogWindow_Closing;
        dw.OnPickListOpenning -= dialogWindow_OnPickListOpenning;
        var splitPresentersList = new List<SplitPresenter>();
        WindowLocationRegistryUtils.BuildRegistryKey(
          WindowLocationRegistryUtils.GetDialogRegistryKeyIdDelegateRef(dw.ContentProvider.Title));
        if (dw.ContentProvider.ContentPresenter as SplitPresenter != null)
        {
          splitPresentersList = CreateSplitPresentersList((SplitPresenter)dw.ContentProvider.ContentPresenter);
          // Proportions are written for the root presenter and every nested split presenter.
          if (splitPresentersList.Count > 0)
          {
            foreach (SplitPresenter splitPresenter in splitPresentersList)
            {
              WriteSplitterProp(splitPresenter.GetProportion(), CreateRegistryName(splitPresenter.PresenterName));
            }
          }
        }
        if (dw.ResizeMode != System.Windows.ResizeMode.NoResize)
        {
          {
            FormStateManager.GetInstance().Add(WindowLocationRegistryUtils.registryKey, dw.Left, dw.Top,
              dw.Width, dw.Height);
          }
        }
      }

      private List<SplitPresenter> CreateSplitPresentersList(SplitPresenter splitPresenter)
      {
        // The root presenter comes first, followed by all its nested split presenters.
        var splitPresentersList = new List<SplitPresenter> { splitPresenter }; ;
        splitPresentersList.AddRange(splitPresenter.GetAllSplitPresenterChildrens());
       return splitPresentersList;
      }

      /// <summary>
      /// A null presenter name maps to the bare key; with key K and name "Left" the result is
      /// "K\Left".
      /// </summary>
      private string CreateRegistryName(string subRegistry)
      {
        if (subRegistry == null)
        {
          return WindowLocationRegistryUtils.registryKey;
        }
        return WindowLocationRegistryUtils.registryKey + @"\" + subRegistry;
      }
    }



    private class WinformsPositioningPersistencyWorker : WindowPositioningPersistencyWorker
    {
      private System.Windows.Forms.Form form;

      public WinformsPositioningPersistencyWorker(Form form)
      {
        this.form = form;
        SetFormSize(form);
        form.FormClosing += hookTarget_FormClosing;
      }

      /// <summary>
      /// Only drops the reference to the form.
      /// </summary>
      public override void Dispose()
      {
        this.form = null;
      }

      /// <summary>
      /// Restoring waits for HandleCreated instead of setting bounds straight away.
      /// </summary>
      private void SetFormSize(System.Windows.Forms.Form form)
      {
        form.HandleCreated += new EventHandler(form_HandleCreated);
      }

      private void form_HandleCreated(object sender, EventArgs e)
      {
        var form = (System.Windows.Forms.Form)sender;
        // Unsubscribing makes the restore run only once, even if the handle is recreated.
        form.HandleCreated -= new EventHandler(form_HandleCreated);
        BuildFormRegistryKey(form);
        object left = null, top = null, width = null, height = null;
        // Each of the four values is applied only when stored, and each goes through ToString and
        // int.Parse, so a stored value that is not integer text throws FormatException.
        FormStateManager.GetInstance().GetWindowRectangle(WindowLocationRegistryUtils.registryKey, out left, out top, out width, out height);

        if (left != null)
        {
          form.Left = int.Parse(left.ToString());
        }

        if (top != null)
        {
          form.Top = int.Parse(top.ToString());
        }

        if (width != null)
        {
          form.Width = int.Parse(width.ToString());
        }

        if (height != null)
        {
          form.Height = int.Parse(height.ToString());
        }
      }

      private static void BuildFormRegistryKey(System.Windows.Forms.Form form)
      {
        string windowTitle = form.Text;

        // Any title starting with Resources.PropertiesC_s is mapped to the single
        // PropertiesDialog_s key, so every properties dialog shares one saved rectangle whatever
        // object title follows.
        if (windowTitle.StartsWith(Resources.PropertiesC_s))
        {
          windowTitle = Resources.PropertiesDialog_s;
        }

        WindowLocationRegistryUtils.BuildRegistryKey(windowTitle);
      }

      private void hookTarget_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
      {
        var form = sender as System.Windows.Forms.Form;
        form.FormClosing -= hookTarget_FormClosing;
        BuildFormRegistryKey(form);
        var formStateManager = FormStateManager.GetInstance();

        // For a maximized form the RestoreBounds are saved, so the next open uses the normal
        // rectangle rather than the maximized screen size.
        if (form.WindowState == FormWindowState.Maximized)
        {
          formStateManager.Add(WindowLocationRegistryUtils.registryKey,
            form.RestoreBounds.Left,
            form.RestoreBounds.Top,
            form.RestoreBounds.Width,
            form.RestoreBounds.Height);
        }
        else
        {
          formStateManager.Add(WindowLocationRegistryUtils.registryKey,
            form.Left,
            form.Top,
            form.Width,
            form.Height);
        }
      }
    }

    protected override IDisposable AttachToTarget(object hookTarget)
    {
      // DialogWindow is checked before Form.
      if (hookTarget is TorriMex.Common.Forms.DialogWindow)
      {
        return new DialogWindowPositioningPersistencyWorker((TorriMex.Common.Forms.DialogWindow)hookTarget);
      }
      else
        if (hookTarget is System.Windows.Forms.Form)
        {
          return new WinformsPositioningPersistencyWorker((System.Windows.Forms.Form)hookTarget);
        }
      // we have to return something, empty worker is OK
      return new DisposalActionCaller(() => { });
    }
  }
}
