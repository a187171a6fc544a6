/*
 * Wraps a Windows Forms window built by a static factory so it can be shown as a selection dialog,
 * with a replaceable static hook around each ShowDialog call. It never yields a selection:
 * ShowDialog returns false and SelectedItem is null.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class SecondaryPropertyListSelectionDialog : ISelectionDialog
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts as a hook that attaches nothing. RegisterShowDialogHook swaps it and returns the
        /// previous hook so the caller can restore it.
        /// </summary>
        private static HookBase showDialogHook = new DoNothingHook();

        private Form dialogWindow;

        /// <summary>
        /// Must be assigned before any instance is constructed, since the constructor calls it.
        /// </summary>
        public static IPropertiesDialogFactory PropertiesDialogFactory { get; set; }

        private class DoNothingHook : HookBase
        {
            protected override IDisposable AttachToTarget(object hookTarget)
            {
                return new DisposalActionCaller(() => { });
            }
        }

        public SecondaryPropertyListSelectionDialog(ITypeDescriptorContext context, SecondaryPropertiesContainer secondaryPropListContainer)
        {
            dialogWindow = PropertiesDialogFactory.CreatePropertiesDialog(context, secondaryPropListContainer);
        }

        public Nullable<bool> ShowDialog()
        {
            // The hook is attached to the window for the length of the modal call and disposed as
            // soon as that call returns.
            using (showDialogHook.SetupHook(dialogWindow))
            {
                dialogWindow.ShowDialog();
            }
            return false;
        }

        public object SelectedItem
        {
            get { return null; }
        }

        public static HookBase RegisterShowDialogHook(HookBase newShowDialogHook)
        {
            HookBase savedVal = showDialogHook;
            showDialogHook = newShowDialogHook;
            return savedVal;
        }

        public void Dispose()
        {
            dialogWindow.Dispose();
        }
    }
}
