/*
 * Supplies the content of a WPF dialog that shows a multiple-element manager as an editable table
 * with Create and Delete buttons. The buttons fire routed commands whose handlers pass CreateLine
 * or DeleteLine to the presenter base's HandleCommand. ExecuteCommand maps the dialog's Close,
 * Accept and Cancel commands to dialog results. Whenever the result is CloseOk, editing is stopped
 * with true before the dialog closes. Read-only mode disables Create, Delete and Accept. Dispose
 * unregisters the presenter's handlers and those of every line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Properties;
using Message=TorriMex.Studio.Utils.MgMessageBox;
using MenuItem=System.Windows.Controls.MenuItem;

namespace TorriMex.Studio.Program.Forms
{
    public class ItemsEditingDialogContentProvider : MultipleElementsManagerPresenterBase, IDialogContentProvider, IDisposable
    {
        /// <summary>
        /// These ids tell the two buttons apart within ButtonsData.
        /// </summary>
        private const int CreateButtonId = 1;
        private const int DeleteButtonId = 2;

        /// <summary>
        /// Static commands are shared by every instance, and each instance binds its own handlers
        /// to them in AddCommandBindings.
        /// </summary>
        public static readonly RoutedCommand CreateLineCommand = new RoutedCommand("CreateLineCommand", typeof(ItemsEditingDialogContentProvider));
        public static readonly RoutedCommand DeleteLineCommand = new RoutedCommand("DeleteLineCommand", typeof(ItemsEditingDialogContentProvider));

        public ItemsEditingDialogContentProvider() : this(new AttributeAwareColumnBuilder())
        {
        }

        /// <summary>
        /// The bindings are added before the buttons, and the command-bound buttons rely on those
        /// bindings for execution and enablement.
        /// </summary>
        public ItemsEditingDialogContentProvider(IColumnBuilder columnBuilder) : base(columnBuilder)
        {
            AddCommandBindings();
            AddButtons();
        }

        /// <summary>
        /// Replaces ButtonsData with a new list each time it is called; it is virtual so a subclass
        /// can supply other buttons.
        /// </summary>
        public virtual void AddButtons()
        {
            ButtonsData = new List<DialogButtonData>();
            ButtonsData.Add(new DialogButtonData(CreateButtonId, DockSide.Left, Studio.Properties.Resources.Create_s, CreateLineCommand) { IsCommandBound = true });
            ButtonsData.Add(new DialogButtonData(DeleteButtonId, DockSide.Left, Studio.Properties.Resources.Delete_s, DeleteLineCommand) { IsCommandBound = true });
        }

        public virtual void AddCommandBindings()
        {
            CommandBindings.Add(new CommandBinding(CreateLineCommand, CreateLine_Executed, CreateLine_CanExecute));
            CommandBindings.Add(new CommandBinding(DeleteLineCommand, DeleteLine_Executed, DeleteLine_CanExecute));
        }

        /// <summary>
        /// Close is resolved by HandleCloseCommand, Accept gives CloseOk, Cancel gives CloseCancel,
        /// and anything else gives NotHandled. Answering Yes to the save prompt on Close therefore
        /// also leads to OnCloseOk.
        /// </summary>
        public virtual CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            CommandResult result;

            if (cmd == CommonCommands.CloseCommand)
            {
                result = HandleCloseCommand();
            }
            else if (cmd == CommonCommands.AcceptCommand)
            {
                result = CommandResult.CloseOk;
            }
            else if (cmd == CommonCommands.CancelCommand)
            {
                result = CommandResult.CloseCancel;
            }
            else
            {
                result = CommandResult.NotHandled;
            }

            if (result == CommandResult.CloseOk)
            {
                OnCloseOk();
            }

            return result;
        }

        /// <summary>
        /// Only Accept is ever refused, and only in read-only mode; every other command is allowed.
        /// </summary>
        bool IDialogContentProvider.CanExecuteCommand(ICommand cmd)
        {
            if (IsInReadOnlyMode && cmd == CommonCommands.AcceptCommand)
            {
                return false;
            }
            return true;
        }

        public Control ContentPresenter
        {
            get { return this; }
        }

        public virtual Size PreferredSize
        {
            get
            {
                return new Size(ContentPresenter.Width, ContentPresenter.Height);
            }
            // Setting the preferred size always throws NotImplementedException, so callers may
            // only read it.
            set
            {
                throw new NotImplementedException();
            }
        }

        public Size PreferredMinimumSize { get; set; }

        public List<DialogButtonData> ButtonsData { get; set; }

        CallDefaultButtonCommandDelegate IDialogContentProvider.CallDefaultButtonCommand { get; set; }
        
        public string Title { get; set; }

        /// <summary>
        /// The dialog's result data is the manager itself, and callers read the edited rows from
        /// it.
        /// </summary>
        public object Data
        {
            get
            {
                return MultipleElementManager;
            }
        }

        public void PrepareToShowDialog()
        {
            
        }

        private void CreateLine_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandleCommand(new CommandType(StudioCommand.CreateLine, null));
            args.Handled = true;
        }

        private void CreateLine_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = !IsInReadOnlyMode;
            args.Handled = true;
        }

        private void DeleteLine_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            HandleCommand(new CommandType(StudioCommand.DeleteLine, null));
            args.Handled = true;
        }

        /// <summary>
        /// Delete needs write access and the manager's approval for the current row; the
        /// browser-form manager approves any non-null row.
        /// </summary>
        private void DeleteLine_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = !IsInReadOnlyMode && MultipleElementManager.CanDeleteLine(MultipleElementManagerViewModel.CurrentTableElement);
            args.Handled = true;
        }

        /// <summary>
        /// When nothing is dirty, the dialog closes as cancelled without asking. Otherwise Yes
        /// closes with OK, No closes as cancelled, and Cancel returns NotHandled so the dialog
        /// stays open. Any other answer falls through to CloseCancel.
        /// </summary>
        private CommandResult HandleCloseCommand()
        {
            if (MultipleElementManager.IsDirty)
            {
                switch (Message.ConfirmationBoxYesNoCancel(Studio.Properties.Resources.ConfirmSaveChanges_s))
                {
                    case MessageBoxResult.Yes:
                        return CommandResult.CloseOk;
                    case MessageBoxResult.No:
                        return CommandResult.CloseCancel;
                    case MessageBoxResult.Cancel:
                        return CommandResult.NotHandled;
                }
            }
            return CommandResult.CloseCancel;
        }

        private void OnCloseOk()
        {
            StopEdit(true);
        }

        /// <summary>
        /// Per-line handlers are registered separately from the presenter's, so each line in the
        /// collection is unregistered as well.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            foreach (ITableElement line in MultipleElementManager.DataElementCollection)
            {
                MultipleElementManager.UnregisterLineEventHandlers(line);
            }
        }

        public void Dispose()
        {
            UnregisterEventHandlers();
        }
    }
}
