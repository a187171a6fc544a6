using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace com.torrimex.controls
{
   /// <summary>
   /// Designer of a TableControl: controls dropped on it become its children; its verbs are the
   /// table's.
   /// </summary>
   public class TableControlDesigner : ParentControlDesigner
   {
      protected TableControl TableControl
      {
         get { return (TableControl)Control; }
      }

      public override DesignerVerbCollection Verbs
      {
         get { return TableControl.GetDesignerVerbs(false); }
      }

      public override bool CanParent(System.Windows.Forms.Control control)
      {
         return TableControl.CanParent(new designers.CanParentArgs(control.GetType(), control, designers.DragOperationType.Move));
      }
   }
}
