using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace com.torrimex.controls
{
   /// <summary>
   /// Designer of the panel that holds a TableControl: it shows the table's verbs, with the row
   /// editing buttons verb when the table supports them.
   /// </summary>
   public class TablePanelDesigner : ParentControlDesigner
   {
      /// <summary>true when the verbs offer to create the row editing buttons</summary>
      public virtual bool IsSupportRowEditingButtons()
      {
         return false;
      }

      protected TableControl TableControl
      {
         get { return Control.Controls.OfType<TableControl>().FirstOrDefault(); }
      }

      public override DesignerVerbCollection Verbs
      {
         get
         {
            TableControl table = TableControl;
            return table != null ? table.GetDesignerVerbs(IsSupportRowEditingButtons()) : new DesignerVerbCollection();
         }
      }

      public override bool CanParent(Control control)
      {
         TableControl table = TableControl;
         return table == null || table.CanParent(new designers.CanParentArgs(control.GetType(), control, designers.DragOperationType.Move));
      }
   }
}
