using System.ComponentModel;
using System.Globalization;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    /// <summary>
    /// Resolves a selected variable key into a variable reference inside the task.
    /// </summary>
    internal class ControlDataDisplayConverter : MgVarDisplayConverter
    {
        private IPropertyListContainer container;
        protected MagicPropListBase list;

        public ControlDataDisplayConverter(Task task, IPropertyListContainer container)
            : base(task)
        {
            this.container = container;
            // The property list is taken once here, so a later PropList replacement on the
            // container is not seen.
            list = container.PropList;
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
                                           System.Globalization.CultureInfo culture, object value)
        {
    
            /**** Note: this code is there for cases which OnPropertyValueChanged won't be fired, 
             * example: variable should be selected first then nemberInNamespace should be selected too, but it 
             * the second selection, OnPropertyValueChanged won't be fired
             ***/
            value = base.ConvertFrom(context, culture, value);  

            if (value is ReferencedKey)
            {
                MgVar var = task.CreateVariableReference((ReferencedKey) value);
                // Checking if the variable is not empty
                // It may occur when there is an existing control data in the XML and the variable can't be resolved
                if (!var.IsKeyEmpty)
                {
                    var.DefiningFld();
                }
                // Returns the key of the created reference, not the key that was selected.
                return var.ReferencedElementKey;
            }

           
            return base.ConvertFrom(context, culture, value);
        }
    }
}
