namespace com.torrimex.controls
{
   /// <summary>
   /// Panel of the runtime (subform, ActiveX and OLE hosts).
   /// </summary>
   public class MgPanel : MgScrollableControl
   {
   }
}
