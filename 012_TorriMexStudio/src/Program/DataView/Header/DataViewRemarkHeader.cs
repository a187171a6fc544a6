using System.ComponentModel;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using System.Linq.Expressions;

namespace TorriMex.Studio.Program.DataView.Header
{   
    /// <summary>
    /// DataViewRemarkHeader
    /// </summary>
    public class DataViewRemarkHeader : DataViewTaskHeader
    {
        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewRemarkHeader" /> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="parenrTaskLine">The parent task line.</param>
        /// <param name="flw">The flw.</param>
        /// <param name="headerIsn">The header isn.</param>
        public DataViewRemarkHeader(Task task, TaskLine parenrTaskLine, Flw flw, int headerIsn)
            : base(task, parenrTaskLine, flw, headerIsn)
        {
        }
        #endregion

        /// <summary>
        /// Creates the data object.
        /// </summary>
        /// <returns></returns>
        public override INotifyPropertyChanged CreateDataObject()
        {
            // Each remark line gets a new, empty Remark as its data object.
            return new Remark();
        }

        #region UI Virtual Properties

        /// <summary>
        /// Return the type of the header.
        /// For UI purposes.
        /// </summary>
        public override DataViewHeaderType DataView_GetDataViewHeaderType
        {
            get { return DataViewHeaderType.Remark; }
        }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        public override string ObjectType
        {
            get { return Studio.Properties.Resources.Remark_s; }
        }

        public override string PropertyListTitle
        {
            // Remarks show no title above their property list.
            get { return ""; }
        }

        #region PropertyUsedInHashCode

        /// <summary>
        /// modelType.TaskruleRemark - Model for task->DataView->Remarks
        /// </summary>
        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskruleRemark; }
        }

        #endregion
        #endregion

        #region Validation

        #region PropertyUsedInHashCode

        /// <summary>
        /// Creates the validation rules set.
        /// </summary>
        /// <returns></returns>
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new RemarkValidationRuleset(this);
        }

        #endregion

        #endregion
    }
}
