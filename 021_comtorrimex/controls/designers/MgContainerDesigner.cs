using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using log4net;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// Designer of the Mg containers (forms, groups, tab pages): a control (or a toolbox item that
   /// provides its CanParentArgs) may be dropped on the container only when the container (an
   /// ICanParent) accepts it, and the container (an IMgContainer) is told of the components
   /// dropped on it with their new screen locations.
   /// </summary>
   public class MgContainerDesigner : ParentControlDesigner
   {
      private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public override bool CanParent(Control control)
      {
         ICanParent canParent = Component as ICanParent;
         if (canParent != null && !canParent.CanParent(new CanParentArgs(control.GetType(), control, DragOperationType.Move)))
            return false;
         return base.CanParent(control);
      }

      protected override void OnDragOver(DragEventArgs de)
      {
         base.OnDragOver(de);
         ICanParent canParent = Component as ICanParent;
         ICanParentArgsProvider provider = GetDraggedToolboxItem(de) as ICanParentArgsProvider;
         if (canParent != null && provider != null)
         {
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (!canParent.CanParent(provider.GetCanParentArgs(host, Component is TableControl, DragOperationType.Add)))
               de.Effect = DragDropEffects.None;
         }
      }

      protected override void OnDragDrop(DragEventArgs de)
      {
         List<IComponent> dragged = ControlUtils.GetDraggedComponents(de);
         bool fromToolbox = dragged.Count == 0;
         IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
         int countBefore = host != null ? host.Container.Components.Count : 0;
         base.OnDragDrop(de);

         IMgContainer container = Component as IMgContainer;
         if (container == null)
            return;
         if (fromToolbox)
         {
            // the components the toolbox item created are the last ones of the container
            ISelectionService selection = (ISelectionService)GetService(typeof(ISelectionService));
            if (selection != null && host != null && host.Container.Components.Count > countBefore)
               dragged = selection.GetSelectedComponents().OfType<IComponent>().ToList();
         }
         ComponentDroppedArgs args = new ComponentDroppedArgs { IsDroppedFromToolbox = fromToolbox };
         foreach (IComponent component in dragged)
         {
            Control control = component as Control;
            Point location = control != null && control.Parent != null ? control.Parent.PointToScreen(control.Location) : new Point(de.X, de.Y);
            args.Components.Add(component);
            args.Locations.Add(location);
            args.ControlLocations.Add(location);
         }
         container.OnComponentDropped(args);
      }

      /// <summary>
      /// the toolbox item that is dragged, when a toolbox item is dragged
      /// </summary>
      ToolboxItem GetDraggedToolboxItem(DragEventArgs de)
      {
         IToolboxService toolbox = (IToolboxService)GetService(typeof(IToolboxService));
         IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
         if (toolbox == null || de.Data == null)
            return null;
         try
         {
            return toolbox.IsToolboxItem(de.Data, host) ? toolbox.DeserializeToolboxItem(de.Data, host) : null;
         }
         catch (Exception ex)
         {
            log.Debug("dragged data is no toolbox item", ex);
            return null;
         }
      }
   }

   /// <summary>
   /// Designer of the Mg group box.
   /// </summary>
   public class GroupBoxDesigner : MgContainerDesigner
   {
   }
}
