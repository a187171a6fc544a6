namespace com.torrimex.controls.designers
{
   /// <summary>
   /// How a control reaches a container during a drag: added from the toolbox, moved from another
   /// parent, or checked outside any drag.
   /// </summary>
   public enum DragOperationType
   {
      None,
      Add,
      Move
   }
}
