using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Hypertext button: its whole text is a link.
   /// </summary>
   public class MgLinkLabel : LinkLabel
   {
      public MgLinkLabel()
      {
         LinkBehavior = LinkBehavior.AlwaysUnderline;
      }
   }
}
