namespace com.torrimex.controls.designers
{
   /// <summary>
   /// The rule of the ICanParent containers: a child is accepted when no CanParentEvent handler
   /// refuses it.
   /// </summary>
   public static class ContainerEvents
   {
      public static bool CanParent(object container, CanParentDelegate handlers, CanParentArgs args)
      {
         if (handlers != null)
            foreach (CanParentDelegate handler in handlers.GetInvocationList())
               if (!handler(container, args))
                  return false;
         return true;
      }
   }
}
