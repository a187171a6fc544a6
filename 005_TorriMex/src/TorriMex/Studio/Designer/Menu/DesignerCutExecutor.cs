/*
 * Performs a cut as a copy followed by a delete: the inherited copy step runs first, and only if
 * it sets the shared copied flag are the selected controls removed. The removal is grouped with
 * the copy inside one designer transaction. Controls are deleted through the parent form by their
 * Isn values, and the form then becomes the selection.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;

namespace TorriMex.Studio.Designer.Menu
{
    class DesignerCutExecutor : DesignerCopyExecutor
    {
        public DesignerCutExecutor(HostSurface hostSurface) : base(hostSurface)
        {
        }

        public override void Execute(object parameter)
        {
            using (DesignerTransaction transaction = hostSurface.DesignerHost.CreateTransaction("Deleting controls"))
            {
            
                // The copy has to run first, while the selected controls still exist to be copied.
                // A failed copy leaves the controls in place; the transaction is not committed.
                base.Execute(parameter);
                if (!copied)
                {
                    return;
                }
                System.Collections.IList selectedComponents = hostSurface.GetSelectedItems();
                // Only selected designer components that carry ControlData are deleted, each
                // identified by the Isn of its data element; other selected items are skipped.
                var controlsToRemove = selectedComponents.OfType<IDesignerComponent>()
                    .Where(component => component.DesignerComponentPeer.ControlData != null)
                    .Select(component => ((TableDataElementBase<Bridge.StudioDllWrapper.DIT>)component.DesignerComponentPeer.ControlData).Isn);
                DesignerForm designerForm = ((IDesignerContainer)hostSurface.DesignerHost.RootComponent).CurrentEditableForm;
                // ToList runs the lazy query over the selection now, before DeleteControls changes
                // the form.
                designerForm.DesignerComponentPeer.ParentForm.DeleteControls(controlsToRemove.ToList());

                transaction.Commit();

                // The selection moves to the form after the commit, so no deleted control stays
                // selected.
                hostSurface.SetSelectedComponents(new[] { designerForm });
            }
        
        }
    }
}
