/*
 * Represents a remark line in a data view: it creates a new Remark as its data object, uses the
 * remark property model with an empty title, and validates with the remark rule set.
 */
using System.ComponentModel;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;


namespace TorriMex.Studio.Program.DataView.Operation
{
    public class DataViewRemarkOperation : DataViewTaskOperation
    {
        public DataViewRemarkOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        {
        }

        public override INotifyPropertyChanged CreateDataObject()
        {            
            return new Remark();
        }

        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskruleRemark; }
        }

        public override string PropertyListTitle
        {
            get
            {
                // The title stays empty whatever the remark holds.
                return "";
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new RemarkValidationRuleset(this);
        }
    }
}
