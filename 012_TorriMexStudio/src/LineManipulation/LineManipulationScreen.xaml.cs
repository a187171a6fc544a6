/*
 * Supplies the shared base presenter for line manipulation screens and the factory that builds
 * them. The factory creates a LineManipulationData from the view model and the manipulation kind.
 * It returns a RepeatEntriesScreen for the three supported kinds. The base screen uses that data
 * as its DataContext for bindings. From the same data it answers the zoom-data and help-id
 * requests of PresenterBase.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program;
using System.Windows.Controls;
using TorriMex.Studio.Program.Expressions;
using com.torrimex.util;

namespace TorriMex.Studio.LineManipulation
{
    #region LineManipulationScreen
    /// <summary>
    /// Base presenter for the line manipulation screens
    /// </summary>
    public class LineManipulationScreen : PresenterBase
    {
        /// <summary>
        /// Internal so that LineManipulationDialog can read it through the screen.
        /// </summary>
        internal LineManipulationData lineManipulationData;
        public LineManipulationScreen(LineManipulationData manipulationData)
        {
            // One assignment sets both the binding source and the field, so the two always refer
            // to the same data object.
            this.DataContext = this.lineManipulationData = manipulationData;
        }
        /// <summary>
        /// This constructor leaves lineManipulationData null, so GetZoomExtraData and HelpWindowId
        /// would throw a NullReferenceException on such an instance.
        /// </summary>
        public LineManipulationScreen()
        {

        }

        /// <summary>
        /// Read by LineManipulationDialog as the dialog caption, and set by subclasses such as
        /// RepeatEntriesScreen.
        /// </summary>
        public string Title;

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // Expression is tested first. An element that is both an Expression and an
            // ITaskElement therefore yields the Expression's Task, and any other element falls
            // back to the base result.
            if (lineManipulationData.MultipleElementManagerViewModel.CurrentTableElement is Expression)
            {
                return ((Expression)lineManipulationData.MultipleElementManagerViewModel.CurrentTableElement).Task;
            }
            else if (lineManipulationData.MultipleElementManagerViewModel.CurrentTableElement is ITaskElement)
            {
                return ((ITaskElement)lineManipulationData.MultipleElementManagerViewModel.CurrentTableElement).Task;
            }
            else
            {
                return base.GetZoomExtraData(zoomType);
            }
        }

        public override HelpWindowId HelpWindowId
        {
            get
            {
                // Each supported kind maps to its own help page, and any other kind uses the base
                // presenter's id.
                switch (lineManipulationData.LineManipulationType)
                {
                    case LineManipulationType.LinemanipMove:
                        return HelpWindowId.MoveEntries;
                    case LineManipulationType.LinemanipRepeat:
                        return HelpWindowId.RepeatEntries;
                    case LineManipulationType.LinemanipOverwrite:
                        return HelpWindowId.OverwriteCurrent;
                    default:
                        return base.HelpWindowId;
                }
            }
        }
    }
    #endregion //LineManipulationScreen

    #region LineManipulationScreenFactory
    /// <summary>
    /// Class to create the correct line manipulation screen for the element type
    /// </summary>
    public class LineManipulationScreenFactory
    {
        public static LineManipulationScreen GetLineManipulationScreen(IMultipleElementManagerViewModel MultipleElementManagerViewModel, LineManipulationType manipulationType)
        {
            // The data object is built before the kind is checked, so it is also created for kinds
            // that then get no screen.
            LineManipulationData data = new LineManipulationData(MultipleElementManagerViewModel, manipulationType);
            switch (manipulationType)
            {
                case LineManipulationType.LinemanipOverwrite:
                case LineManipulationType.LinemanipMove:
                case LineManipulationType.LinemanipRepeat:
                    return new RepeatEntriesScreen(data, manipulationType);
                default:
                    // Callers receive null for any kind other than overwrite, move or repeat.
                    return null;
            }
        }
    }
    #endregion //LineManipulationScreenFactory
}
