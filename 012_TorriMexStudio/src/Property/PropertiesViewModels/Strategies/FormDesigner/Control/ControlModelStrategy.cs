/*
 * Supplies a control's Model property, what it shows and when it may be changed.
 */
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlModelStrategy : ModelStrategy, IGetPropertyValue
    {

        public ControlModelStrategy(IPropertyListContainer container) : base(container, PropType.Model) { }

        public object GetPropertyValue(bool specialDisplay)
        {
            // Stays null when the control has no model, so the stored value is shown.
            Repositories.Models.Model modelRes = null;

            MgModel mg = container.PropList.Model;
            if(mg != null)
                modelRes = (Repositories.Models.Model)mg.GetModelReference().ReferencedElement;
            // A referenced model of a different model type is shown as 0 instead of the stored
            // reference.
            if (modelRes != null  && modelRes.PropList.ModelType != container.PropList.ModelType)
                return 0;

            return container.PropList.GetPropertyValue(PropType.Model);
            
        }

        public override bool IsReadOnly(bool defaultReadOnly)
        {
            // Model definitions skip the selection checks. For controls, every component selected
            // on the parent form is compared.
            if (!container.PropertiesViewModel.IsModel)
            {
                // The cast assumes the container is a ControlData with a parent form.
                List<IDesignerComponentData> selectedComponents = ((Program.Forms.ControlData)container).
                    ParentForm.GetSelectedComponentsData();
                foreach (IDesignerComponentData selectedComponent in selectedComponents)
                {
                    // Each selected component is compared with the first one. Selecting, say, one
                    // text control and one push button makes Model read-only.
                    if (selectedComponent.PropList.ModelType != selectedComponents[0].PropList.ModelType)
                    {
                        return true; //model property is readonly if different model types selected 
                    }
                     // RTF text shown as static may not be mixed with components that are not, so
                     // any such mix makes Model read-only.
                     if (selectedComponent.PropList.IsRtfTextAsStatic())
                    {
                        //allow changing model only if all selected components are of the same type
                        if (selectedComponents.Any(
                           x => !x.PropList.IsRtfTextAsStatic()))
                              return true; 
                        
                    }
                   
                }
              
            }
            // When the selection is uniform, the base model strategy decides.
            return base.IsReadOnly(defaultReadOnly);
           
        }
    }
}
