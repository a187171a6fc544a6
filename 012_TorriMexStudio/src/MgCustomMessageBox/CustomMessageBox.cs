/*
 * Hosts any control as a message box whose buttons come from a list of routed commands. It creates
 * one right-docked button per command, numbered in the given order, and marks as default the
 * button whose command is the default command. Every command is allowed. Running a command stores
 * it in SelectedICommand and tells the host window to close, so callers read SelectedICommand
 * after the dialog returns.
 */
using TorriMex.Common.Forms;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Studio.MgCustomMessageBox
{
    public class CustomMessageBox : IDialogContentProvider
    {
        private string title;
        public Control contentPresenter { get; set; }
        public ICommand SelectedICommand { get; set; }

        public CustomMessageBox(Size prefferedSize, string title, Control contentPresenter, RoutedUICommand defaultCommand, params RoutedUICommand[] commands)
        {
            ButtonsData = new List<DialogButtonData>();
            this.contentPresenter = contentPresenter;
            this.title = title;
            int i = 0;
            foreach (RoutedUICommand command in commands)
            {
                // Buttons are numbered from 1. For example, three commands get indices 1, 2 and 3.
                // The default is matched by reference, so a defaultCommand that is not in the list
                // leaves no button marked as default.
                ButtonsData.Add(new DialogButtonData(++i, DockSide.Right, command.Text, command, isDefault: defaultCommand == command));
            }
            PreferredSize = prefferedSize;
        }

        public List<DialogButtonData> ButtonsData { get; set; }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public Control ContentPresenter
        {
            get { return contentPresenter; }
        }

        public object Data
        {
            // This provider returns no data object; the result is read from SelectedICommand
            // instead.
            get { return null; }
        }

        public Size PreferredSize { get; set; }

        public Size PreferredMinimumSize { get; set; }

        public string Title
        {
            get { return title; }
        }

        public bool CanExecuteCommand(ICommand cmd)
        {
            // Every command is always enabled.
            return true;
        }

        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // SelectedICommand holds the last command run and stays null until one is executed.
            SelectedICommand = cmd;
            return CommandResult.HOST_SHOULD_CLOSE;
        }

        public void PrepareToShowDialog() { }
    }
}
