using System;
using System.Windows.Forms;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// Arguments of a "may this container parent that control" question.
   /// </summary>
   public class CanParentArgs : EventArgs
   {
      /// <summary>type of the control that is dragged</summary>
      public Type ChildControlType { get; private set; }

      /// <summary>the dragged control; null while it is still a toolbox item</summary>
      public Control ChildControl { get; private set; }

      public DragOperationType DragOperationType { get; private set; }

      public CanParentArgs(Type childControlType, Control childControl, DragOperationType dragOperationType)
      {
         ChildControlType = childControlType;
         ChildControl = childControl;
         DragOperationType = dragOperationType;
      }
   }

   /// <summary>
   /// handler of ICanParent.CanParentEvent: returns false to refuse the child
   /// </summary>
   public delegate bool CanParentDelegate(object sender, CanParentArgs e);
}
