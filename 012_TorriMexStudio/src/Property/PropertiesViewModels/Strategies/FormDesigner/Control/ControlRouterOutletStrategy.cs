/*
 * Reacts when a control's router-outlet flag is set. Turning it on resets related settings and
 * makes the control the form's default outlet when none exists yet. Turning it off clears the
 * default-outlet flag.
 */
using System.Linq;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlRouterOutletStrategy : ControlStrategyBase, ISetPropertyData
    {
        public ControlRouterOutletStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The new value is cast directly, so it must be a bool.
            if ((bool)newValue)
            {
                // Visibility, refresh-when-hidden and the program number go back to their
                // inherited values, and the subform type is forced to an independent window.
                list.ReInherit(PropType.Visible);

                // Set default property values
                list.SubformType = com.torrimex.util.SubformType.INDEPENDENT_WINDOW;
                list.ReInherit(PropType.RefreshWhenHidden);
                list.ReInherit(PropType.PrgtskNum);
                // Replaces the Parameters value with an empty argument list for the view model's
                // task, then has the list update its stored value for Parameters.
                Program.Arguments.ArgumentList newParamData = new Program.Arguments.ArgumentList(viewModel.Task);
                viewModel.SetPropertyValue(PropType.Parameters, newParamData, false);
                ((MagicPropList)list).UpdateValue(PropType.Parameters);

                // when no subform of the form is the default router outlet yet, make this one the default
                if (!((viewModel.Container as ControlData).ParentForm.ControlsDataMEM.DataElementCollection.OfType<ControlData>().Where(x => (x.IsSubForm && x.PropList.DefaultOutlet && x.PropList.IsRouterOutlet)).ToList().Count > 0))
                {
                    // Set only when no subform on the parent form is already both a router outlet
                    // and the default, so a form keeps a single default.
                    list.DefaultOutlet = true;
                }
            }
            else
            {
                // A control that is no longer a router outlet cannot stay the default outlet.
                list.DefaultOutlet = false;
            }
        }
    }
}
