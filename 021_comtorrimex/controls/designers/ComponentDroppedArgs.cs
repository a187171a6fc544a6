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

      /// <summary>screen coordinates of the drop, one per component</summary>
      public List<Point> Locations { get; set; }

      /// <summary>screen coordinates of the dropped controls themselves (when they differ from the drop points)</summary>
      public List<Point> ControlLocations { get; set; }

      public bool IsDroppedFromToolbox { get; set; }

      public bool IsDroppedFromDocumentOutline { get; set; }

      public ComponentDroppedArgs()
      {
         Components = new List<IComponent>();
         Locations = new List<Point>();
         ControlLocations = new List<Point>();
      }
   }

   public delegate void ComponentDroppedDelegate(object sender, ComponentDroppedArgs e);
}
