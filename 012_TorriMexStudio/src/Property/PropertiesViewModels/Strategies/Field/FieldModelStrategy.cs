/*
 * Drives the model property of a field: it is locked when the container is itself a model, it is
 * edited through a model editor and converter, it is always visible, and it sits in the general
 * group. Before a new model is applied, Confirm resolves the underlying field from whichever
 * container was supplied and asks the user when the change would reset the field's date-time link.
 */
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModelStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyDisplay, IPropertyUIEditor, IPropertyEnableZoom, IPropertyVisible, IConfirmSetPropertyData, IPropertyGroup
    {
        public FieldModelStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // Apart from ForceReadOnly, the property is locked exactly when a model is being
            // edited, whatever defaultReadOnly says.
            return IsModel;
        }

        public TypeConverter GetConverter()
        {
            return new ModelConverter();
        }

        public UITypeEditor GetEditor()
        {
            // The editor receives the container and PropType.Model, so it edits this same
            // property.
            return new ModelUIEditor(propertyListContainer, PropType.Model);
        }

        public bool EnableZoom()
        {
            // Zoom is offered only for fields, not for a model.
            return !IsModel;
        }

        /// <summary>
        /// The property is shown in every case; the method is virtual, so a subclass can narrow
        /// this.
        /// </summary>
        public virtual bool IsVisible(bool defaultVisibility)
        {
            return true;
        }
        public bool Confirm(object oldValue, object newValue)
        {
            Fld fld = null;
            bool ret = true;    // default - confirm
            // Logic and data-view variable operations both resolve to their Variable.Fld; any
            // other container is cast to Fld directly.
            if (propertyListContainer is LogicVariableOperation)
                fld = ((LogicVariableOperation)propertyListContainer).Variable.Fld;
            else if (propertyListContainer is DataViewVariableOperation)
                fld = ((DataViewVariableOperation)propertyListContainer).Variable.Fld;
            else
                fld = (Fld)propertyListContainer;

            // A change that leaves the date-time link alone is confirmed without asking; otherwise
            // only a Yes answer keeps the change, and any other answer returns false.
            if (fld.ShouldResetPartOfDateTime(oldValue, newValue))
            {
                if (Utils.MgMessageBox.ConfirmationBox(Properties.Resources.ChangeDateTimeConnection_s) == System.Windows.MessageBoxResult.Yes){
                        ret = true;
                    }else
                        ret = false;
            }
            return ret;
        }


        public string GetPropertyGroupName(string defaultGroupName)
        {
            // The group name ignores defaultGroupName and is always the localized General text
            // with a "# " prefix.
            return "# " + Properties.Resources.General_s;
        }
    }
}
