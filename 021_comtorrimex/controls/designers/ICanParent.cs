namespace com.torrimex.controls.designers
{
   /// <summary>
   /// A container that decides which controls may be dropped on it.
   /// </summary>
   public interface ICanParent
   {
      bool CanParent(CanParentArgs allowDragDropArgs);

      event CanParentDelegate CanParentEvent;
   }
}
