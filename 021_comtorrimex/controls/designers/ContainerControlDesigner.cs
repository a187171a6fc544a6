using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// Root designer of a container of forms: a control may be put on the container when the
   /// container (an ICanParent) accepts it.
   /// </summary>
   public class ContainerControlDesigner : DocumentDesigner
   {
      public override bool CanParent(Control control)
      {
         ICanParent canParent = Component as ICanParent;
         if (canParent != null)
            return canParent.CanParent(new CanParentArgs(control.GetType(), control, DragOperationType.Move));
         return base.CanParent(control);
      }
   }
}
