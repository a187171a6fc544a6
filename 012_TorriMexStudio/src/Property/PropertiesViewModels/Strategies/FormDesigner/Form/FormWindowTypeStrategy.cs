/*
 * Handles changes to a form's window type, which ripple into several other window properties.
 * UpdateUIBeforeSetData passes the old and new values to the form data so the designer can
 * refresh. SetData then clears or forces the show-in-window-menu setting and adjusts the min/max
 * boxes, border, placement and child-window state for the new type. Outside workspaces it also
 * re-inherits the startup mode.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormWindowTypeStrategy : FormStrategyBase, IPropertyReadOnly, ISetPropertyData, IUpdateUIBeforeSetData, IAllowInherit
    {
        public FormWindowTypeStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            // The window type of a main program form is fixed; with no task, or with any other
            // task, it stays editable.
            if (viewModel.Task != null && viewModel.Task.IsMainProgram)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        /// <summary>
        /// The container is cast to FormData, so this strategy expects a form data container.
        /// </summary>
        public void UpdateUIBeforeSetData(object oldValue, object newValue)
        {
            ((FormData)viewModel.Container).OnRefreshFormDesigner(oldValue, newValue);
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            WindowType windowType = (WindowType)newValue;
            // This flag starts true. It is cleared only when a non-child window type is chosen and
            // either there is no task or the task opens its window, by expression or by a true
            // flag.
            bool resetShowInWindowMenu = true;
            switch (windowType)
            {
                case WindowType.MDIChild:
                case WindowType.QBEChild:
                case WindowType.QBE:
                case WindowType.RCmdiChild:
                    break;
                default:
                    if (viewModel.Task == null || viewModel.Task.TskrData.OpenTaskWindow.IsExpression || viewModel.Task.TskrData.OpenTaskWindow.TrueFalse)
                    {
                        resetShowInWindowMenu = false;
                    }
                    break;
            }

            if (resetShowInWindowMenu)
            {
                if (list.IsPropertyExistsInModel(PropType.ShowInWindowMenu))
                {
                    // Only an attached expression (a value above zero) is reset; a plain value is
                    // not touched here.
                    if (list.GetPropertyExpression(PropType.ShowInWindowMenu) > 0)
                    {
                        list.ResetPropertyExpression(PropType.ShowInWindowMenu);
                    }
                }
            }


            // Per-type adjustments: QBE windows lose their min/max boxes and are forced out of the
            // window menu with expression 0, and SDI frames lose their min/max boxes. MDI display
            // children also get a single border, and workspaces get a fresh Placement.
            switch (list.WindowType)
            {
                case WindowType.QBEChild:
                case WindowType.QBE:
                    list.Minbox = false;
                    list.Maxbox = false;
                    list.ShowInWindowMenu = false;
                    if (list.IsPropertyExistsInModel(PropType.ShowInWindowMenu))
                    {
                        list.SetPropertyExpression(PropType.ShowInWindowMenu, 0);
                    }
                    break;
                case WindowType.SDIFrame:
                case WindowType.RCsdiFrame:
                    list.Minbox = false;
                    list.Maxbox = false;
                    break;
                case WindowType.MDIChild:
                case WindowType.RCmdiChild:
                    // For MDI children, the window menu flag is cleared only when the model has
                    // that property; FormDesignerUtils.HandleWinChildChange runs in either case.
                    if (list.IsPropertyExistsInModel(PropType.ShowInWindowMenu))
                    {
                        list.ShowInWindowMenu = false;
                        list.SetPropertyExpression(PropType.ShowInWindowMenu, 0);
                    }
                    FormDesignerUtils.HandleWinChildChange(list);
                    break;
                case WindowType.MDIChildDisplay:
                    list.Minbox = false;
                    list.Maxbox = false;
                    list.BorderStyle = BorderType.Single;
                    break;
                case WindowType.Workspace:
                    if (!list.ModelType.IsRCFormOrFrameSet())
                    {
                        list.BorderStyle = BorderType.SizeLargerThanDialog;
                    }
                    list.Placement = new Placement();
                    break;
                default:
                    break;
            }

            if (list.WindowType != WindowType.Workspace)
            {
                // Outside a workspace, on models with a Style3d property, a startup mode other
                // than maximized is re-inherited. A Workspace, or a maximized startup mode, is
                // left as set.
                if (list.IsPropertyExistsInModel(PropType.Style3d) && list.StartupMode != StartupMode.StartupModeMaximized)
                {
                    list.ReInherit(PropType.StartupMode);
                }
            }
        }

        /// <summary>
        /// allow inherit
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool AllowInherit(bool defaultValue)
        {
            bool result = defaultValue;

            // Main program forms (not models) of GUI0 or rich client type may not inherit the
            // window type; all other cases keep the default.
            if (!viewModel.IsModel && viewModel.Task.IsMainProgram)
            {
                if (list.ModelType.IsGui0() || list.ModelType.IsRichClient())
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
