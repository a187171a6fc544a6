/*
 * Supplies the common behavior of data-view header lines: their position in the data view, the
 * header types offered in the line's combo box, changing the header type, and the execution
 * condition kept on the flow entry. The offered types depend on where the line sits relative to
 * the main-source row, on whether the task is the main program, and on whether XML sources are
 * involved. Choosing a new type goes through PropertyChangeDelegate, and choosing Q also runs the
 * task's SQL command. Subclasses report their own type through DataView_GetDataViewHeaderType,
 * which defaults to Unknown.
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
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.Linq.Expressions;
using System.Linq;

namespace TorriMex.Studio.Program.DataView.Header
{
    /// <summary>
    /// DataViewTaskHeader
    /// </summary>
    public abstract class DataViewTaskHeader : TaskLineHeader
    {
        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewTaskHeader" /> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="parentTaskLine">The parent task line.</param>
        /// <param name="flw">The flw.</param>
        /// <param name="headerIsn">The header isn.</param>
        public DataViewTaskHeader(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
        }
        #endregion

        #region Virtual UI

        #region PropertyUsedInHashCode?     

	    public override bool IsContainer
	    {
	        get { return false; }
	    }

	    public int DisplayIdx
	    {
            // Position of this line among the data view's elements, computed on each access and
            // compared with Task.DataView.MainSrcRowIdx to pick the combo-box choices.
            get { return Task.DataView.DataElementCollection.DisplayIdxByItem(this); }
	    }

	    public override List<object> LineComboBoxItems
		{
            // The list is rebuilt on every read, so it follows the current line position, link
            // mode and source types.
            get { return DataView_calcHeaderLineComboBoxItems(); }
		}

        private List<object> DataView_calcHeaderLineComboBoxItems()
        {
            bool is_commit;
            if (Flw.Opr == Opr.Task && IsRowHeader)
                is_commit = true;
            else
                is_commit = false;

            List<object> items = new List<object>();
            int displayIdx = DisplayIdx;

            // Lines above the main-source row get an empty list, and end-link lines get only E.
            // Lines below it get Remark, Link, optionally UPD, ADD, JOIN and LEFT_JOIN, then
            // Declare. The main-source row itself gets AUTO_LINK and Q.
            if (displayIdx < Task.DataView.MainSrcRowIdx)
            {
            }
            else if (Flw.IsOprEndLink)
            {
                items.Add(DataViewHeaderType.E);
            }
            else if (displayIdx > Task.DataView.MainSrcRowIdx)
            {
                items.Add(DataViewHeaderType.Remark);
                items.Add(DataViewHeaderType.Link);

                bool bAddJOIN = true;// set to false for an xml source that doesn't support JOIN / LEFT JOIN
                // UPD, ADD and the join types are offered only in tasks that are not the main
                // program.
                if (!Task.IsMainProgram)
                {
                    items.Add(DataViewHeaderType.UPD);
                    items.Add(DataViewHeaderType.ADD);

                    Link oLink = DataObject as Link; // Might be null
                    // When the main source or this line's link source is an XML source, the join
                    // types are withheld. A link already in New or Cond mode keeps them, so its
                    // current type stays in the list, and an error box is shown; this happens
                    // again on each rebuild.
                    if (Task.TskrDataManager.Element.MainDb.ReferencedElementKey.IsXmlSource() || 
                        (oLink != null && oLink.dbh.ReferencedElementKey.IsXmlSource())) // Works for both main source and link source
                    {
                        bAddJOIN = false;
                        if (oLink != null)
                        {
                            if (oLink.Mode == LnkMode.Cond || oLink.Mode == LnkMode.New)
                            {
                                bAddJOIN = true;
                                MgMessageBox.ErrorBox(Studio.Properties.Resources.FLWTAB_STR_NO_JOIN_FOR_XML_s);
                            }
                        }
                    }

                    if (bAddJOIN)
                    {
                        items.Add(DataViewHeaderType.JOIN);
                        items.Add(DataViewHeaderType.LEFT_JOIN);
                    }
                }
                items.Add(DataViewHeaderType.Declare);
            }
            else
            {
                items.Add(DataViewHeaderType.AUTO_LINK);
                items.Add(DataViewHeaderType.Q);
            }
            return items;
        }

        #region PropertyUsedInHashCode
        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        [PropertyUsedInHashCode]
        public override object HeaderLineSelectedValue
        {
            get
            {
                return DataView_GetDataViewHeaderType;
            }
            set
            {
                if ((DataViewHeaderType) value != DataView_GetDataViewHeaderType)
                {
                    var newHeaderType = (DataViewHeaderType) value;

                    Log.DebugFormat("DataView Header type changes from {0} to {1}", DataView_GetDataViewHeaderType, newHeaderType);
                    // The change is handed to PropertyChangeDelegate under the
                    // "HeaderLineSelectedValue" name, and the casts require the value to be a
                    // DataViewHeaderType.
                    PropertyChangeDelegate(this, "HeaderLineSelectedValue", value);

                    // Switching to Q additionally runs the task's SQL command.
                    if ((DataViewHeaderType)value == DataViewHeaderType.Q)
                    {
                        Task.ExecuteSqlCommand();
                    }
                }
            }
        }

		public virtual DataViewHeaderType DataView_GetDataViewHeaderType
		{
			get { return DataViewHeaderType.Unknown; }
		}
		#endregion
        #region PropertyUsedInHashCode

		/// <summary>
		/// Gets or sets the boolean expression.
		/// </summary>
        [PropertyUsedInHashCode]
		public override TrueFalseExpression ConditionExpression
		{
			get { return this.Flw.Exec_ynexp; }
			set
			{
				// Writes to the flow entry only when the new expression differs from the stored
				// one.
				if (! this.Flw.Exec_ynexp.Equals(value) )
                {
					this.Flw.Exec_ynexp = value;
                }
			}
		}
		#endregion

        public override bool ConditionIsDefaultValue
        {
            get 
            {
                // A null Flw counts as default, as does an Exec_ynexp that reports its default
                // value.
                if (Flw != null && !Flw.Exec_ynexp.IsDefaultValue())
                    return false;
                return true;
            }
        }
        #endregion
        #endregion

    }
}
