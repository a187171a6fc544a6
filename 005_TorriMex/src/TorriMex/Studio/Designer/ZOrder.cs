/*
 * Gives the show-order base class each control's stacking position on the form currently being
 * edited and draws highlighted labels in green. The constructor collects the form's non-column
 * control data in collection order, and GetOrder returns a control's one-based index in that list.
 */
using ShowOrderHelper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorriMex.Studio.Designer
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    class ZOrder : ShowOrderBase
    {
        /// <summary>
        /// Non-column controls of the editable form, in the same order as the form's data
        /// collection.
        /// </summary>
        List<IDesignerComponentData> children = new List<IDesignerComponentData>();

        public ZOrder(IDesignerHost host) : base(host)
        {
            DesignerForm CurrentDesignerForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            AddChildrenToList(CurrentDesignerForm.DesignerComponentPeer.ParentForm);
            highlightTextBrush = new SolidBrush(Color.ForestGreen);
        }

        void AddChildrenToList(IDesignerComponentData control)
        {
            foreach (ControlData c in (control as FormData).ControlsDataMEM.DataElementCollection)
            {
                if (!c.IsColumn)
                    children.Add(c);
            }
        }
        protected override long GetOrder(Control control)
        {
            // IndexOf returns -1 when the control's data is not in the list, so such a control
            // gets order 0, while the first listed control gets 1.
            return (children.IndexOf(((IDesignerComponent)control).DesignerComponentPeer.ControlData) + 1);// the base Z-Order is 1 from the bottom most control
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            highlightTextBrush.Dispose();
        }
    }
}
