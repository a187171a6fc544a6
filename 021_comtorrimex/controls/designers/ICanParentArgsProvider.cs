using System.ComponentModel.Design;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// A toolbox item that builds the CanParentArgs of the control it will create.
   /// </summary>
   public interface ICanParentArgsProvider
   {
      CanParentArgs GetCanParentArgs(IDesignerHost host, bool isOnTable, DragOperationType dragOperationType);
   }
}
