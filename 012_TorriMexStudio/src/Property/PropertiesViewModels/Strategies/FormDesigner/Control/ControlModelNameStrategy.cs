/*
 * Shows the model name for controls. A control bound to a dataview model shows its data variable
 * before the parent's model name, and other controls use ModelNameStrategy's value.
 */
using System;

using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms;
using com.torrimex.util;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlModelNameStrategy : ModelNameStrategy
    {
         public ControlModelNameStrategy( IPropertyListContainer container) : base(container)
        {
        }
       
        public override object GetPropertyValue(bool specialDisplay)
        {
            //get project variable name 
            if(container.PropList.IsPropertyExistsInModel(PropType.Data))
            {
                MgModel mod = container.PropList.Model;
                if (mod != null && mod.Type == MgModelType.DATAVIEW)
                {
                    // The task creates a variable reference from the list's Data. The result is
                    // the literal in brackets, a space, then the name GetModelName gives for the
                    // parent property list. For example, literal A and parent name Orders give
                    // "[A] Orders".
                    MgVar mgVar = container.PropertiesViewModel.Task.CreateVariableReference(container.PropList.Data);
                    return "[" + mgVar.Literal + "] " + GetModelName((MagicPropListBase)container.PropList.ParentPropList);
                   
                }
            }
            return base.GetPropertyValue(specialDisplay);
        }

    }
}
