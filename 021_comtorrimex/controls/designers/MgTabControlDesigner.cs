using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// Designer of MgTabControl: its verbs add and remove pages through the control.
   /// </summary>
   public class MgTabControlDesigner : MgContainerDesigner
   {
      DesignerVerbCollection verbs;

      MgTabControl TabControl
      {
         get { return (MgTabControl)Control; }
      }

      public override DesignerVerbCollection Verbs
      {
         get
         {
            if (verbs == null)
            {
               verbs = new DesignerVerbCollection();
               verbs.Add(new DesignerVerb("Add Tab", OnAddTab));
               verbs.Add(new DesignerVerb("Remove Tab", OnRemoveTab));
            }
            return verbs;
         }
      }

      void OnAddTab(object sender, EventArgs e)
      {
         RaiseComponentChange(() => TabControl.OnDesignerAddTabPage(false));
      }

      void OnRemoveTab(object sender, EventArgs e)
      {
         RaiseComponentChange(() => TabControl.OnDesignerRemoveTabPage(sender, e));
      }

      void RaiseComponentChange(Action change)
      {
         IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
         PropertyDescriptor tabPages = TypeDescriptor.GetProperties(Component)["TabPages"];
         if (changeService != null)
            changeService.OnComponentChanging(Component, tabPages);
         change();
         if (changeService != null)
            changeService.OnComponentChanged(Component, tabPages, null, null);
      }
   }
}
