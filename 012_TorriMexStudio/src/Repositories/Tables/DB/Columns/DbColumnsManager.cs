using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Repositories.Tables.DB.Columns
{
    using util = com.torrimex.util;

    /// <summary>
    /// Repository of the column (Fld) lines of the table picked in the editor. The table is reached
    /// through DbhReference, which the presenter replaces on every update.
    /// </summary>
    class DbColumnsManager : Repository<Fld>
    {
        public Utils.ComponentElementReference DbhReference;

        /// <summary>
        /// Shown when no table is selected. Its factory builds lines with a null table, so it never
        /// reads Dbh.
        /// </summary>
        public DataElementCollection blankCollection;

        /// <summary>
        /// Column limit for tables that are not SQL tables. A line can be added while the count is
        /// below it, so 999 columns is the most such a table gets.
        /// </summary>
        private const int MAX_FLDS = 999;

        public DbColumnsManager(ComponentBase componentbase)
            : base(DllObjectType.FLD, componentbase)
        {
            DbhReference = new Utils.ComponentElementReference(Studio.Property.MagicObjects.File);
            blankCollection = new DataElementCollection(delegate { return new Fld((DBHBase)null); },
                                                        log4net.LogManager.GetLogger(GetType().Name), null);
            blankCollection.Items = new KeyedTableElementCollection();
        }

        public DataSourceDBH Dbh
        {
            get
            {
                // Stays null until a table has been referenced, so callers of Dbh must allow for
                // null.
                if (DbhReference == null || !DbhReference.HasReferencedElement)
                    return null;
                return (DataSourceDBH)((DataSourceDefinition)DbhReference.ReferencedElement).Dbh;
            }
        }

        /// <summary>
        /// Columns form a flat list, so header lines are never offered.
        /// </summary>
        internal override bool CanCreateHeaderLine(ITableElement currentItem)
        {
                return false;
        }

        internal override bool CanCreateLine(ITableElement currentItem)
        {
            return CanCreateColumnsLine(currentItem);
        }

        internal override bool CanCreateLineBefore(ITableElement currentItem)
        {
            return CanCreateColumnsLine(currentItem);
        }

        internal override bool CanDeleteLine(ITableElement currentItem)
        {
            if (currentItem == null)
                return false;

            // For DBH having XML source, columns deletion disabled
            if (Dbh != null && Dbh.IsXMLSource)
                return false;
            return true;
        }

        public override bool SupportRollback
        {
            get { return false; }
        }

        internal override bool CanEditItem(ITableElement CurrentItem)
        {
            bool retVal = true;
            Fld fld = (Fld)CurrentItem;

            // For DBH having XML source, NodeId and ParentId fields cannot be edited.
            if (Dbh != null && Dbh.IsXMLSource)
            {
                if (fld.Name == "NodeId" || fld.Name == "ParentId")
                retVal = false;
            }

            return retVal;
        }

        void InitCollectionInfo()
        {
            // Lines created later get their handlers through createNewColumn. The loop covers the
            // lines already in the new collection.
            dataElementCollection.CreateNewDataElement = createNewColumn;
            foreach (var line in dataElementCollection.Items)
            {
                // RegisterEventHandler installs event handlers on line. In a multithreaded application this method should
                // be externally synchronized, since the collection may change during the iteration over
                // the collection's members.
                RegisterLineEventHandlers((Fld)line);
            }
        }

        protected override void OnPropertyChanged(string propName)
        {
            // A swapped collection must get its factory and line handlers before base listeners
            // hear of the change.
            if (propName.Equals("DataElementCollection"))
                InitCollectionInfo();

            base.OnPropertyChanged(propName);
        }

        public ITableElement createNewColumn(IntPtr marshalledData, Object DataManager)
        {
            // New columns belong to the current table and report their property changes to this
            // manager.
            var retVal = new Fld((DBHBase)Dbh);
            RegisterLineEventHandlers(retVal);

            return retVal;
        }

        /// <summary>
        /// The checks run in order. An XML table blocks new columns even with no current line. With
        /// no line or no table, a blank line is allowed. Otherwise SQL tables have no limit and
        /// other tables stop at MAX_FLDS.
        /// </summary>
        private bool CanCreateColumnsLine(ITableElement currentItem)
        {
            bool retVal = false;

            // It needs to be possible to create a new blank DBH and column.

            if (Dbh != null && Dbh.IsXMLSource)
            {
                retVal = false;
            }
            else if ( currentItem == null || Dbh == null)
            {
                retVal = true;
            }
            else
            {
                Fld fld = currentItem as Fld;

                // The table type is looked up by the Db value of the current line's own table.
                if (((FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)fld.Dbh.Db]).IsSQLTable||
                    Dbh.FldCollection.Items.Count < MAX_FLDS)
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            StudioDllWrapper.MESSAGE_CODE res = base.DeleteLine(element, operationArgs);
            // Cleared after every delete, even when the base call returns a failure code.
            ProjectManager.Instance.MainComponent.ClearVariableColumnOperationProperties();
            return res;
        }

        // Called when a Property has changed on a DataElement in the repository
        public override void ScreenPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);

            // A rename refreshes the column's DB name and raises FldName, which the presenter
            // forwards to the editor pane.
            if (e.PropertyName.Equals("Name"))
            {
                Fld fld = sender as Fld;
                fld.UpdateDbName();
                // bug 545681 - for xfd Columns, Segment name is blank when a DB column is deleted
                OnPropertyChanged("FldName");
            }

            Property.PropertyValueChangedEventArgs propertyValueChangedEventArgs = e as Property.PropertyValueChangedEventArgs;
            if (propertyValueChangedEventArgs != null)
            {
                // Only PropertyValue changes of Attribute, Picture and Model properties go to the
                // collection and are raised under the type's name. Other property types are
                // ignored here.
                switch (propertyValueChangedEventArgs.NewValue.propType)
                {
                    case Property.PropType.Attribute:
                        if (propertyValueChangedEventArgs.PropertyName.Equals("PropertyValue"))
                        {
                            dataElementCollection.OnElementPropertyChanged(
                                propertyValueChangedEventArgs.PropertyName,
                                propertyValueChangedEventArgs.NewValue,
                                propertyValueChangedEventArgs.OldValue);

                            OnPropertyChanged("Attribute");
                        }
                        break;
                    case Studio.Property.PropType.Picture:
                        if (propertyValueChangedEventArgs.PropertyName.Equals("PropertyValue"))
                        {
                            dataElementCollection.OnElementPropertyChanged(
                                propertyValueChangedEventArgs.PropertyName,
                                propertyValueChangedEventArgs.NewValue,
                                propertyValueChangedEventArgs.OldValue);

                            OnPropertyChanged("Picture");
                        }
                        break;
                    case Property.PropType.Model:
                        if (propertyValueChangedEventArgs.PropertyName.Equals("PropertyValue"))
                        {
                            dataElementCollection.OnElementPropertyChanged(
                                propertyValueChangedEventArgs.PropertyName,
                                propertyValueChangedEventArgs.NewValue,
                                propertyValueChangedEventArgs.OldValue);

                            OnPropertyChanged("Model");
                        }
                        break;
                }
            }
        }

        // Provide type for data manipulation
        // some properties in this object may be complex
        // described in a different type
        // e.g. in a PropertyElement this method should return 
        // the value's type
        internal override Type GetMarshalPropertyType(string property)
        {
            // PropertyValue is marshalled as a Property object rather than as the declared member
            // type.
            if (property.Equals("PropertyValue"))
                return typeof(Property.Property);
            else
                return base.GetMarshalPropertyType(property);
        }

        // Checks whether the currently selected line in the view can execute
        // the checker that calculates the offset field value.
        // Parameters:
        //      CurrentItem - currently selected line in the view
        // Returns
        //      true if checker can be run, else false
        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            // This repository never allows the checker. The presenter's CanExec still enables the
            // checker commands on its own.
            return false;
        }

        // Check if the given line manipulation command is supported by the repository.
        public override bool SupportLineManipulation(util.LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {          
            bool retValue = true;                                    
            // Only ShiftDown is restricted, and only to column lines. Rename, the copies and every
            // other type stay allowed.
            switch (lineManipulationType)
            {
                case util.LineManipulationType.ShiftDown:
                    retValue = CurrentItem is Fld;
                    break;

                case util.LineManipulationType.Rename:
                case util.LineManipulationType.CopyRight:
                case util.LineManipulationType.CopyBelow:
                    break;
                               
                default:
                    break;
            }

            return retValue;
        }

        // Check if the repository supports a multi selection.
        public override bool SupportMultiSelection()
        {
            return true;
        }     
    }    
}
