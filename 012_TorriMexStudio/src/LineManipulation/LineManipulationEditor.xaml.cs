/*
 * Opens the modal dialog for the repeat, move and overwrite line operations. RepeatEntriesScreen
 * is the one screen used for all three kinds and only changes its title by kind.
 * LineManipulationDialog asks the screen factory for that screen and wraps it in a
 * LineManipulationDialogProvider. It places the provider in a DialogWindow owned by the current
 * main window handle. After the dialog, it exposes the display index of the data's From element as
 * the selected item. OpenLineManipulationDialog is the static entry point and opens a dialog only
 * when the view model holds at least one element.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using System.Diagnostics;
using com.torrimex.util;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using System.Windows.Controls.Primitives;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.LineManipulation
{
    #region RepeatEntriesScreen Class
    /// <summary>
    /// Interaction logic for RepeatEntriesScreen.xaml
    /// </summary>
    public partial class RepeatEntriesScreen : LineManipulationScreen
    {
        public RepeatEntriesScreen(LineManipulationData manipulationData, LineManipulationType manipulationType)
            : base(manipulationData)
        {
            // The title set here later becomes the dialog caption, because LineManipulationDialog
            // passes the screen's Title to its provider. A kind other than these three leaves
            // Title unset.
            switch (manipulationType)
            {
                case LineManipulationType.LinemanipRepeat:
                    this.Title = TorriMex.Studio.Properties.Resources.RepeatEntries_s;
                    break;
                case LineManipulationType.LinemanipMove:
                    this.Title = TorriMex.Studio.Properties.Resources.MoveEntries_s;
                    break;
                case LineManipulationType.LinemanipOverwrite:
                    this.Title = TorriMex.Studio.Properties.Resources.OverwriteCurrent_s;
                    break;
            }
            this.InitializeComponent();
        }
    }
    #endregion

    #region LineManipulationDialog Class
    /// <summary>
    /// Class to open/close line manipulation "screens;" i.e. dialog boxes for manipulation properties
    /// </summary>
    internal class LineManipulationDialog : ISelectionDialog
    {
        /// <summary>
        /// Created once in the constructor and shown by ShowDialog.
        /// </summary>
        private DialogWindow dialogWindow;
        /// <summary>
        /// Kept so that SelectedItem can read the screen's manipulation data after the dialog has
        /// been shown.
        /// </summary>
        private LineManipulationScreen lineManipulationEditor;
        IMultipleElementManagerViewModel MultipleElementManagerViewModel;
        LineManipulationType LineManipulationType;


        /// <summary>
        /// One logger is shared by all instances of the class.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Class for opening manipulation "screens;" i.e. dialog boxes for manipulation properties
        /// </summary>
        public LineManipulationDialog(IMultipleElementManagerViewModel multipleElementManagerViewModel,
                                     LineManipulationType lineManipulationType)
        {
            MultipleElementManagerViewModel = multipleElementManagerViewModel;
            LineManipulationType = lineManipulationType;
            log.Debug("Creating manipulation dialog window of type "+ lineManipulationType);
            // The factory returns a screen only for the repeat, move and overwrite kinds, so those
            // are the kinds this constructor is built to handle.
            this.lineManipulationEditor = LineManipulationScreenFactory.GetLineManipulationScreen(MultipleElementManagerViewModel, lineManipulationType);
            IDialogContentProvider dialogProvider = new LineManipulationDialogProvider(this.lineManipulationEditor, this.lineManipulationEditor.Title);

            // The window is parented to the handle of the current main window and drawn without a
            // standard window frame.
            this.dialogWindow = new DialogWindow(dialogProvider, MainWindowHelper.CurrentWindowHwnd, false, WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            // Returns the window's nullable dialog result unchanged.
            return this.dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                log.Debug("manipulation dialog returns new manipulation data \"" + lineManipulationEditor.lineManipulationData.From.DisplayIndex + "\"" + lineManipulationEditor.lineManipulationData.From.DisplayIndex);
                // The result is the display index of the From element, not the element itself.
                return this.lineManipulationEditor.lineManipulationData.From.DisplayIndex;
            }
        }

        /// <Summary>
        /// Shows the dialog, sends refresh notifications to display new element and error information is any.
        /// </Summary>
        static public void OpenLineManipulationDialog
                                            (LineManipulationType manipulationType, IMultipleElementManagerViewModel multipleElementManagerViewModel)
        {

            // The view model must also implement IIndexedCollectionView, or this cast throws. With
            // a count of 0 nothing opens, and the dialog result is not used by this method.
            if (((IIndexedCollectionView)multipleElementManagerViewModel).Count > 0)
            {
                LineManipulationDialog someDialog = new LineManipulationDialog(multipleElementManagerViewModel, manipulationType);
                someDialog.ShowDialog();

            }
        }

    }
    #endregion //LineManipulationDialog
}
