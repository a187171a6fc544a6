using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.DataView.Header {
    class DataViewEndLink : DataViewHeader {
        public DataViewEndLink(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn){ }

        #region UI Virtual Properties

        /// <summary>
        /// Determines whether the name of the variable can be changed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if name of the variable is visible; otherwise, <c>false</c>.
        /// </value>
        public override System.Windows.Visibility NameIsVisible { get { return System.Windows.Visibility.Hidden; } }

        /// <summary>
        /// Return the type of the header.
        /// For UI purposes.
        /// </summary>
        public override DataViewHeaderType DataView_GetDataViewHeaderType
        {
            // End link lines always report type E, which is also the only choice offered for them
            // in the header combo box.
            get { return DataViewHeaderType.E; }
        }

	    /// <summary>
	    /// An end link may sit under another line.
	    /// </summary>
	    public override bool CanBeChild
	    {
		    get { return true; }
	    }

	    #endregion

        #region Validation

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // The true flag is passed to the base rule set; its meaning is defined by
            // ValidationRulesSet.
            return  new ValidationRulesSet(this, true);
        }

        #endregion       
    }
}
