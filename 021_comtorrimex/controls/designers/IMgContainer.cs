namespace com.torrimex.controls.designers
{
   /// <summary>
   /// A container that is told when components are dropped on it.
   /// </summary>
   public interface IMgContainer
   {
      event ComponentDroppedDelegate ComponentDropped;

      void OnComponentDropped(ComponentDroppedArgs e);
   }
}
