/*
 * Manages the range rows of one task through the shared multiple-element base. It creates Range
 * objects for the data collection, registers their handlers, routes their valued property changes
 * into ChangeItemProperty, and states how each property is marshaled. Deleting a row reloads the
 * task's Vee collection and the ranges, then invalidates the task's data view. It also supplies
 * the filter the presenter applies when a variable is picked, which limits the choice to this
 * task's variables with a suitable field type.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Studio.Project.InternalFunctions;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using log4net;

namespace TorriMex.Studio.Program.Ranges
{
    public class RangeCollection : TaskMultipleElementManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public RangeCollection(Task taskRelated) : base(taskRelated, DllObjectType.Range)
        {
            // The collection builds each row through CreateItem and reports edits through
            // SetDirty.
            DataElementCollection = new DataElementCollection(CreateItem, log, SetDirty);
        }

        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateInTabbedPresenterHint(Resources.Range_s); }
        }


        #region Overriden Methods

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement itemBefore)
        {
            // The insert location is ignored. The cast to object selects the other CreateLine
            // overload, so this method does not call itself, and the result must be a Range.
            return (Range)CreateLine((object)itemBefore, 0);
        }

        internal override MESSAGE_CODE DeleteLine(ITableElement element, Object operationArgs)
        {
            // Handlers are removed before the base delete, so the removed row stops forwarding
            // changes; RefreshData then reloads everything.
            UnregisterLineEventHandlers(element);
            MESSAGE_CODE result = base.DeleteLine(element, operationArgs);
            RefreshData(element, null, true);
            return result;
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            // Any existing row can be deleted; only a null selection is refused.
            return CurrentItem != null;
        }

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyValueEventArgs eNew = e as PropertyValueEventArgs;
            if (eNew != null)
            {
                // Only these three names are forwarded, each with the same arguments.
                // Notifications without old and new values, such as Range's plain
                // "RangeModeOptions", fail the cast above and are dropped.
                switch (eNew.PropertyName)
                {
                    case "Variable":
                        ChangeItemProperty(sender as ITableElement, eNew.PropertyName, eNew.NewValue, eNew.OldValue);
                        break;
                    case "Mode":
                        ChangeItemProperty(sender as ITableElement, eNew.PropertyName, eNew.NewValue, eNew.OldValue);
                        break;
                    case "Expression":
                        ChangeItemProperty(sender as ITableElement, eNew.PropertyName, eNew.NewValue, eNew.OldValue);
                        break;


                    default:
                        break;
                }
            }
        }

        internal override Type ElementType
        {
            get { return typeof(Range); }
        }

        /// <summary>
        /// This method opens a collection, and initialize it by building the DLL elements and adding them to the DataElementCollection according to the received information
        /// </summary>
        public override void Open()
        {
            // Loads the range items belonging to this task's handle and Isn.
            DataElementCollection.Open(Task.Handle, Task.Isn, DllObjectType.Range);
        }

        internal override void RefreshData(object o, Object extraData, bool raiseRefresh, bool clearProperties = false)
        {
            // The Vee collection is reloaded before the ranges, since Range.ConvertFromDllElement
            // looks up Vee entries; the data view is invalidated last. The arguments are not used.
            Task.veeCollection.InitData();
            DataElementCollection.InitData();
            Task.DataView.DataElementCollection.Invalidate();
        }

        internal override Type GetMarshalPropertyType(string property)
        {
            Type marshalType = null;

            // Variable and Expression cross as Int32 and Mode as Char, matching
            // Range.ConvertToDllElement. Other names are answered by the base.
            switch (property)
            {
                case "Variable":
                    marshalType = typeof(Int32);
                    break;
                case "Mode":
                    marshalType = typeof(Char);
                    break;
                case "Expression":
                    marshalType = typeof(Int32);
                    break;
                default:
                    return base.GetMarshalPropertyType(property);
            }
            return marshalType;
        }

        #endregion




        public override void CommitChanges(object currentEdit)
        {
        }

        public virtual ITableElement CreateItem(IntPtr marshalledData, object DataManager)
        {
            // Each new row gets its handlers here, and DeleteLine later removes them. The
            // marshalled data and manager arguments are not used.
            ITableElement range = new Range(Task);
            RegisterLineEventHandlers(range);
            return range;
        }

        #region Criteria

        public bool IsValidVariable(object item)
        {
            // The result starts false, so items that are neither containers nor displayed
            // variables are rejected.
            bool isValid = false;
            
            // Limit selection to component variables
            if (item is VariableItemsContainer)
            {
                Task currentTask = Task;
                if (((VariableItemsContainer)item).Task == currentTask)
                {
                    isValid = true;
                }
            }

            // Limit selection to vee with a valid field type
            if (item is DisplayedVariableItem)
            {
                // A variable without a Fld is accepted; one with a Fld is accepted only when
                // IsValidField approves its attribute.
                if (((DisplayedVariableItem)item).Fld != null)
                {
                    isValid = IsValidField(((DisplayedVariableItem)item).Fld);
                }
                else
                {
                    isValid = true;
                }
            }


            return isValid;
        }

        private bool IsValidField(TorriMex.Studio.DataSource.Fld fld)
        {
            com.torrimex.util.StorageAttributeType attr = fld.Attr;
            // ALPHA, BOOLEAN, DATE, NUMERIC, TIME and UNICODE pass; every other attribute returns
            // false.
            switch (attr)
            {
                case com.torrimex.util.StorageAttributeType.ALPHA:
                case com.torrimex.util.StorageAttributeType.BOOLEAN:
                case com.torrimex.util.StorageAttributeType.DATE:
                case com.torrimex.util.StorageAttributeType.NUMERIC:
                case com.torrimex.util.StorageAttributeType.TIME:
                case com.torrimex.util.StorageAttributeType.UNICODE:
                    return true;
            }
            return false;
        }
        #endregion Criteria
    }
}
