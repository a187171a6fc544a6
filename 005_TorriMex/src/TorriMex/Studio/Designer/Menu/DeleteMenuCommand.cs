/*
 * Replaces the designer's delete command. It collects the Isns of selected components that carry
 * control data, has the parent form of the current editable form delete them inside one designer
 * transaction, then selects that form. The static handler given to the base only logs to the
 * console.
 */
using TorriMex.Studio.FormDesignerControls;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;

namespace TorriMex.Studio.Designer.Menu
{
    public class DeleteMenuCommand : MenuCommandWrapper
    {
        public static void DeleteEventHandler(object sender, EventArgs e)
        {
            Console.WriteLine("DeleteEventHandler");
        }

        public DeleteMenuCommand(MenuCommand orgDeleteCommand)
            : base(orgDeleteCommand, DeleteEventHandler) { }

        public override void Invoke()
        {
            // The transaction groups the deletion into one unit; if an exception leaves it
            // uncommitted, disposing it cancels it.
            using (var transaction = (DesignerTransaction)HostSurface.DesignerHost.CreateTransaction("Deleting controls"))
            {
                // Selected items that are not IDesignerComponent or have no ControlData are
                // skipped.
                var selected = HostSurface.GetSelectedItems().OfType<IDesignerComponent>()
                        .Where(component => component.DesignerComponentPeer.ControlData != null)
                        .Select(component => component.DesignerComponentPeer.ControlData.Isn);
                var form = ((IDesignerContainer)HostSurface.DesignerHost.RootComponent).CurrentEditableForm;
                // ToList runs the deferred query here, before any control is removed.
                form.DesignerComponentPeer.ParentForm.DeleteControls(selected.ToList());
                transaction.Commit();
				// The selection moves to the form, so it no longer refers to deleted components.
				HostSurface.SetSelectedComponents(new IComponent[] { form });
            }
        }

        public override void Invoke(Object arg)
        {
            Invoke();
        }
    }
}
