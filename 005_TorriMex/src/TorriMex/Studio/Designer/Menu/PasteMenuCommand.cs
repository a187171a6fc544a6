/*
 * Paste wrapper whose behaviour comes from an ICommand rather than the original command. Both
 * Invoke overloads call Execute, and Enabled reads CanExecute(null). OleStatus reports paste as
 * supported, and as enabled only when the selection is writable and CanExecute agrees.
 */
using Microsoft.VisualStudio.OLE.Interop;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Project;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.ComponentModel.Design;
using System.Windows.Input;

namespace TorriMex.Studio.Designer.Menu
{
    /// <summary>
    /// Applies the logic behind the paste operation with MenuCommand wrapper, to enable\disable\CanExecute and apply the actuall Execute logic.
    /// </summary>
    class PasteMenuCommand : MenuCommandWrapper
    {
        private ICommand command;

        public static void PasteEventHandler(object sender, EventArgs e)
        {
           Console.WriteLine("CopyEventHandler");
        }

        /// <summary>
        /// PasteEventHandler only writes to the console, and the Invoke overrides below never call
        /// it.
        /// </summary>
        public PasteMenuCommand(MenuCommand orgCopyCommand, ICommand command)
            : base(orgCopyCommand, new EventHandler(PasteEventHandler))
        {
            this.command = command;
        }

        public override void Invoke()
        {
            // A null argument makes the paste executor use the context-menu point as the location.
            command.Execute(null);
        }

        public override void Invoke(object arg)
        {
            command.Execute(arg);
        }

        public override bool Enabled
        {
            get
            {
                return command.CanExecute(null);
            }
            set
            {
                // The setter writes through to the original command, but the getter ignores that
                // value and always asks CanExecute.
                base.Enabled = value;
            }
        }

        public override int OleStatus
        {
           
            get
            {
                // With a read-only selection the command shows as supported but disabled, and
                // CanExecute is not called.
                if (ProjectManager.Instance.IsSelectedItemsReadOnly)
                {
                    return (int)OLECMDF.OLECMDF_SUPPORTED;
                }
                else if (command.CanExecute(null))
                {
                    return (int)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
                }
                else
                {
                    return (int)OLECMDF.OLECMDF_SUPPORTED;
                }
            }
        }
    }
}
