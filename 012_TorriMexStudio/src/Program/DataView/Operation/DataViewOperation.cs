/*
 * Provides the shared base for data-view operation lines, plus a property factory and a properties
 * view model for variable lines. DataViewTaskOperation works out which operation types a line's
 * combo box offers from the flow line's operation kind, whether the task is the main program,
 * whether the line sits under a link and whether its variable is a column. The view model maps
 * range, locate and init properties to the storage type of the variable's attribute, and the
 * factory binds the locate properties to the variable's locate expressions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.TskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property.PropertiesViewModels;


namespace TorriMex.Studio.Program.DataView.Operation
{
    /// <summary>
    /// Keeps the operation it was built for so GetStorageType can read that operation's variable
    /// attribute.
    /// </summary>
    internal class DataViewVariablePropertiesViewModel : VariablePropertiesViewModel
    {
        private DataViewVariableOperation dataViewVariableOperation;

        public DataViewVariablePropertiesViewModel(DataViewVariableOperation dataViewVariableOperation) : base(dataViewVariableOperation)
        {
            this.dataViewVariableOperation = dataViewVariableOperation;
        }

        public override char GetStorageType(PropType propType)
        {

            switch (propType)
            {
                case PropType.LocateFrom:
                case PropType.LocateTo:
                case PropType.Init:
                case PropType.RangeFrom:
                case PropType.RangeTo:
                    // The selected attribute enum is cast directly to char, so its numeric value
                    // becomes the storage type character for all five range, locate and init
                    // properties.
                    return (char)dataViewVariableOperation.Variable.AttributeSelectedValue;
            }
            return base.GetStorageType(propType);
        }

    }
    public class DataViewVariablePropertyFactory : VariablePropertyFactory
    {
        public DataViewVariablePropertyFactory(TaskLineOperation line)
            : base(line)
        {
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            // Replaces any entries the base factory holds for these two keys; the names are dotted
            // paths starting at the operation's Variable property.
            propertyDescriptions[PropType.LocateFrom] = new PropertyDescription() { ExpressionPropertyName = "Variable.Vee.LocateMin.ReferencedElementKey" };
            propertyDescriptions[PropType.LocateTo] = new PropertyDescription() { ExpressionPropertyName = "Variable.Vee.LocateMax.ReferencedElementKey" };
        }


    }
    public abstract class DataViewTaskOperation : TaskLineOperation
    {
        public DataViewTaskOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
        }

        /// <summary>
        /// Position of this line among the task's data view elements, as reported by that
        /// collection.
        /// </summary>
        public int DisplayIdx
        {
            get { return Task.DataView.DataElementCollection.DisplayIdxByItem(this); }
        }

        public override object GetOperationLineSelectedValue()
        {
            return GetDataViewOperationType();
        }

        /// <summary>
        /// Base lines report no type; DataViewVariableOperation overrides this with a type derived
        /// from its variable.
        /// </summary>
        public virtual DataViewOperationType GetDataViewOperationType()
        {
            return DataViewOperationType.DataViewOperationTypeNone;

        }
        public override List<object> LineComboBoxItems
        {
            get { return DataView_CalcOperationLineComboBoxItems(); }
        }

        /// <summary>
        /// Only select-field and remark lines get choices; any other line gets an empty list. None
        /// and Variable are always offered, Field when the line is under a link, the variable is a
        /// column, or (outside the main program) the main source key is set, and Parameter only
        /// outside the main program. Example: a virtual variable in a non-main task with an empty
        /// main key and no link gives None, Variable, Parameter.
        /// </summary>
        List<object> DataView_CalcOperationLineComboBoxItems()
        {
            List<object> dataViewOperationTypes = new List<object>();
            if (Flw.IsOprSelectFld || Flw.IsOprRemark)
            {
                //////////////////////////////////////////////////////////////////////////////////////////
                //add dynamic ORs or remark according to the opr - checked only if it is not in local task
                //////////////////////////////////////////////////////////////////////////////////////////
                Vee aVee;
                aVee = null;
                // Remark lines have no variable, so aVee stays null and is read only behind an
                // IsOprSelectFld check.
                if (Flw.IsOprSelectFld)
                    aVee = (Vee)DataObject;
                bool addIsLine = false;
                bool addIsPrg = false;
                bool isInLink = DataViewOperIsInLink();

                if (Task.IsMainProgram)
                {
                    if (isInLink || (Flw.IsOprSelectFld && aVee.IsColumn))
                        addIsLine = true;
                }
                else
                {
                    addIsPrg = true;
                    if (isInLink || (!Task.TskrData.MainDb.IsKeyEmpty || (Flw.IsOprSelectFld && aVee.IsColumn)))
                        addIsLine = true;
                }

                dataViewOperationTypes.Add(DataViewOperationType.DataViewOperationTypeNone);
                dataViewOperationTypes.Add(DataViewOperationType.DataViewOperationTypeVariable);
                if (addIsLine)
                    dataViewOperationTypes.Add(DataViewOperationType.DataViewOperationTypeField);
                if (addIsPrg)
                    dataViewOperationTypes.Add(DataViewOperationType.DataViewOperationTypeParameter);
            }
            return dataViewOperationTypes;
        }


        /// <summary>
        /// True when the parent line begins a link; a null parent counts as not in a link.
        /// </summary>
        protected bool DataViewOperIsInLink()
        {
            return (ParentTaskLine != null && ParentTaskLine.IsBeginLink());
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new PropertiesViewModel(this);
        }

   }
}
