using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls.designers;

namespace TorriMex.Studio.Designer
{
    /// <summary>
    /// Designer of a form placed on the design surface (the loader gives it to every DesignerForm).
    /// It keeps the container behaviour of the Mg forms, tells its listeners when a drop on the form
    /// begins and ends, and takes the grid size of the form's own settings.
    /// </summary>
    public class FormDocumentDesigner : MgContainerDesigner
    {
        /// <summary>
        /// Raised before the dropped components are placed on the form.
        /// </summary>
        public event Action FormBeginDropEvent;

        /// <summary>
        /// Raised once the drop is over, also when placing the components failed.
        /// </summary>
        public event Action FormEndDropEvent;

        public void SetGridSize(Size gridSize)
        {
            GridSize = gridSize;
        }

        protected override void OnDragDrop(DragEventArgs de)
        {
            if (FormBeginDropEvent != null)
            {
                FormBeginDropEvent();
            }

            try
            {
                base.OnDragDrop(de);
            }
            finally
            {
                if (FormEndDropEvent != null)
                {
                    FormEndDropEvent();
                }
            }
        }
    }
}
