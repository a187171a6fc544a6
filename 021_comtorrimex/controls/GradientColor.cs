using System.Drawing;

namespace com.torrimex.controls
{
   /// <summary>
   /// The two colours of a gradient background.
   /// </summary>
   public class GradientColor
   {
      public Color From { get; set; }

      public Color To { get; set; }

      public GradientColor(Color from, Color to)
      {
         From = from;
         To = to;
      }
   }
}
