using System.ComponentModel;
using System.Windows.Forms;
using com.torrimex.controls.designers;

namespace com.torrimex.controls
{
   /// <summary>
   /// A page of an MgTabControl; what may be dropped on it, and what is dropped, is the tab
   /// control's business.
   /// </summary>
   [Designer(typeof(MgContainerDesigner))]
   public class MgTabPage : TabPage, ICanParent, IMgContainer
   {
      public MgTabPage()
      {
         UseVisualStyleBackColor = false;
      }

      MgTabControl TabControl
      {
         get { return Parent as MgTabControl; }
      }

      event CanParentDelegate ICanParent.CanParentEvent
      {
         add { if (TabControl != null) TabControl.CanParentEvent += value; }
         remove { if (TabControl != null) TabControl.CanParentEvent -= value; }
      }

      event ComponentDroppedDelegate IMgContainer.ComponentDropped
      {
         add { if (TabControl != null) TabControl.ComponentDropped += value; }
         remove { if (TabControl != null) TabControl.ComponentDropped -= value; }
      }

      public bool CanParent(CanParentArgs allowDragDropArgs)
      {
         return TabControl == null || TabControl.CanParent(allowDragDropArgs);
      }

      public void OnComponentDropped(ComponentDroppedArgs e)
      {
         if (TabControl != null)
            TabControl.OnComponentDropped(e);
      }
   }
}
