/*
 * Shows the object type of a .NET control; the entry is forced visible for such controls and is
 * editable only on models. Its text comes from the referenced .NET object variable when one is
 * set, and otherwise from the stored ObjectType. When both give nothing, it falls back to the
 * display string of the Attribute property.
 */
using System.Drawing.Design;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlObjectTypeStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible, IGetPropertyValue
    {
        #region ctor

        public ControlObjectTypeStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        #endregion ctor

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            if (list.ModelType.IsCtrlDOTNet())
                return true;
            return defaultVisibility;
        }

        #endregion IPropertyVisible

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (viewModel.IsModel == false)
                return true;
            return false;
        }

        #endregion IPropertyReadOnly

        #region IGetPropertyValue

        public object GetPropertyValue(bool specialDisplay)
        {
            string objectType = null;
            if (list.DotnetObject != null)
            {           
                MgVar dotnetObjectVar = viewModel.Task.CreateVariableReference(list.DotnetObject) ;
                Fld fld = dotnetObjectVar.DefiningFld();
                // Example: a variable whose Literal is V1, with a field ObjectType of
                // System.Windows.Forms.Button, yields "[V1] System.Windows.Forms.Button".
                objectType = "[" + dotnetObjectVar.Literal + "] " + fld.PropList.ObjectType;

            }
            else
            {
                objectType = list.ObjectType;
            }
            // This covers a stored ObjectType that is null or empty; the variable branch always
            // yields non-empty text because of the brackets.
            if (string.IsNullOrEmpty(objectType))
            {
                objectType = viewModel.GetAsDataString(specialDisplay, PropType.Attribute);
            }
            return objectType;
        }
#endregion IGetPropertyValue
    }
}
