using System.Drawing;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// The look properties that several Mg controls share; ControlUtils sets them on any control
   /// that has them.
   /// </summary>
   public interface IStyleProperties
   {
      ControlStyle Style { get; set; }

      BorderType BorderType { get; set; }
   }

   public interface IGradientColorProperty
   {
      GradientStyle GradientStyle { get; set; }

      GradientColor GradientColor { get; set; }
   }

   public interface IContentAlignmentProperty
   {
      ContentAlignment TextAlign { get; set; }
   }

   public interface IMultilineProperty
   {
      bool Multiline { get; set; }
   }

   public interface IImageProperty
   {
      Image Image { get; set; }
   }

   public interface IBorderProperty
   {
      bool ShowBorder { get; set; }
   }

   /// <summary>
   /// A control with a list of items of which one is selected (combo box, list box, radio panel).
   /// </summary>
   public interface IChoiceControl
   {
      int SelectedIndex { get; set; }

      event System.EventHandler SelectedIndexChanged;
   }
}
