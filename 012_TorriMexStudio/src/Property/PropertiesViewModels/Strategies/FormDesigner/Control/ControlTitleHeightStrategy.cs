using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Title height coordinate that moves child controls when the header grows or shrinks.
    /// </summary>
    class ControlTitleHeightStrategy : ControlCoordinateStrategy, ISetPropertyData, IPropertyReadOnly
    {
        
        public ControlTitleHeightStrategy(Axis axis, ControlData control, ControlPropertiesViewModel pvm, MagicPropListBase list, PropType propType)
            : base(axis, control, pvm, list,propType)
        { 

        }
        
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Signed change; for example, 20 to 25 gives +5 and 25 to 20 gives -5, and every
            // affected child's Top shifts by that amount.
            long delta = (long)newValue - (long)oldValue;//Header height has changed

            // Columns and children still inside the old header are skipped, so only controls below
            // the header move.
            foreach (IDesignerComponentData ctrl in this.Control.Children)
            {
                //IsTableHeaderChild handles case of child of subform
                if (!((ControlData)ctrl).IsColumn && !((ControlData)ctrl).IsTableHeaderChild((long)oldValue))
                {
                    using (new EventsSuppresser(((ControlData)ctrl).PropList)) // Suppress raising events from PropertyList to avoid endless loop (the events will be handled by the PL originator)
                    {
                        ctrl.PropList.Top += delta;
                    }
                }
            }
        }

    }
}
