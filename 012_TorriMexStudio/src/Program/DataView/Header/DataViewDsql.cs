/*
 * Represents a direct-SQL data-view header, shown as type Q with its name hidden and with the
 * task's SQL statement standing in as its name. It exposes only the DataSrcDesc property. It also
 * listens to the task's TskrData element, so a "TaskRClassWasChanged" notification refreshes every
 * bound property. GetDbTabIdxForTableByIsn yields index 0 for any table ISN passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using System.Linq.Expressions;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.Program.DataView.Header {
    /// <summary>
    /// A dataview header of dsql type.
    /// </summary>
    public class DataViewDsql : DataViewSource
    {
        #region Fields

        private readonly HashSet<PropType> props = new HashSet<PropType>
        {
            PropType.DataSrcDesc
        };

        #endregion

        #region Ctor

        public DataViewDsql(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
            // The subscription is made once per header instance, on the task's TskrDataManager
            // element.
            Task.TskrDataManager.Element.PropertyChanged += TaskR_PropertyChanged;
        }
        
        private void TaskR_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            switch (propertyName)
            {
                case ("TaskRClassWasChanged"):
                    // An empty property name tells WPF bindings that all properties of this header
                    // changed.
                    OnPropertyChanged("");
                    break;
            }
        }

        #endregion

        #region UI Virtual Properties


        /// <summary>
        /// Determines whether the name of the variable can be changed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if name of the variable is visible; otherwise, <c>false</c>.
        /// </value>
        public override Visibility NameIsVisible { get { return Visibility.Hidden; } }

        /// <summary>
        /// Return the type of the header.
        /// For UI purposes.
        /// </summary>
        public override DataViewHeaderType DataView_GetDataViewHeaderType
        {
            get { return DataViewHeaderType.Q; }
        }

        public String SqlStatement
        {
            get { return Task.TskrDataManager.Element.SqlStatement; }
            set { }
        }

        public override string Name
        {
            get
            {
                // Name is read from Task.TskrData, while SqlStatement reads
                // Task.TskrDataManager.Element.
                return Task.TskrData.SqlStatement;
            }
            set { base.Name = value; }
        }

        public override string ObjectType
        {
            get { return Studio.Properties.Resources.DirectSQL_s; }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get { return props; }
        }

        protected override int GetDbTabIdxForTableByIsn(ComplexIsn DbToCheck)
        {
            // Returns 0 for any table passed in.
            return 0;
        }

		#endregion
    }
}
