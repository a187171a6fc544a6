using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// Components dropped on a container, each with its screen location (paired by index).
   /// </summary>
   public class ComponentDroppedArgs : EventArgs
   {
      public List<IComponent> Components { get; set; }

      /// <summary>screen coordinates of the dropped components</summary>
      public List<Point> Locations { get; set; }

      public bool IsDroppedFromToolbox { get; set; }

      public bool IsDroppedFromDocumentOutline { get; set; }

      public ComponentDroppedArgs()
      {
         Components = new List<IComponent>();
         Locations = new List<Point>();
      }
   }

   public delegate void ComponentDroppedDelegate(object sender, ComponentDroppedArgs e);
}
