/*
 * Handles the dataview control fields property. It opens DataviewControlFieldsUIEditor on the view
 * model's container and shows its value through DataviewControlFieldsDisplayConverter.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDataviewControlFieldsStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor, IPropertyDisplay
    {
        public ControlDataviewControlFieldsStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Editable only when not editing a model, the control is a dataview control, and its
            // Dataviewcontrol flag is set. If any of these fails, the property is locked.
            return (viewModel.IsModel || !list.IsDataViewControl() || !list.Dataviewcontrol);
        }

        public UITypeEditor GetEditor()
        {
            return new DataviewControlFieldsUIEditor(viewModel.Container);
        }
        
        public TypeConverter GetConverter()
        {
            return new DataviewControlFieldsDisplayConverter();
        }
    }
}
