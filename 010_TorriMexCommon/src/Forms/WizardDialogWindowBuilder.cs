using System;
using System.Windows;

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// Builds the dialog window that hosts a wizard: resizable, without the system frame, owned by
    /// the given window handle. The caller shows it and reads its DialogResult.
    /// </summary>
    public class WizardDialogWindowBuilder
    {
        private readonly IDialogContentProvider wizardContentProvider;
        private readonly IntPtr owner;

        public WizardDialogWindowBuilder(IDialogContentProvider wizardContentProvider, int ownerHandle)
        {
            this.wizardContentProvider = wizardContentProvider;
            owner = (IntPtr)ownerHandle;
        }

        public DialogWindow Build()
        {
            return new DialogWindow(wizardContentProvider, owner, true, WindowStyle.None);
        }
    }
}
