using System.Collections.Generic;
using System.Drawing;

namespace Robust
{
   /// <summary>
   /// One pen per colour, kept for the life of the application, so painting doesn't create and
   /// dispose pens all the time. The pens are shared: don't dispose or change them.
   /// </summary>
   public class PensCache
   {
      static readonly PensCache instance = new PensCache();
      readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

      public static PensCache GetInstance()
      {
         return instance;
      }

      public Pen Get(Color color)
      {
         lock (pens)
         {
            Pen pen;
            if (!pens.TryGetValue(color, out pen))
               pens[color] = pen = new Pen(color);
            return pen;
         }
      }
   }

   /// <summary>
   /// One solid brush per colour, kept for the life of the application; the brushes are shared.
   /// </summary>
   public class SolidBrushCache
   {
      static readonly SolidBrushCache instance = new SolidBrushCache();
      readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

      public static SolidBrushCache GetInstance()
      {
         return instance;
      }

      public SolidBrush Get(Color color)
      {
         lock (brushes)
         {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush))
               brushes[color] = brush = new SolidBrush(color);
            return brush;
         }
      }
   }
}
