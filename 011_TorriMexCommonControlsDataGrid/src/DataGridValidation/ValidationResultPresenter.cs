using System.Collections.Generic;
using System.Linq;

namespace TorriMex.Common.Controls.DataGrid.DataGridValidation
{
    /// <summary>
    /// Result of validating a value: its severity, the message to show and the actions the grid
    /// takes on it.
    /// </summary>
    public class ValidationResultPresenter
    {
        /// <summary>
        /// The result of a valid value.
        /// </summary>
        public static readonly ValidationResultPresenter Valid = new ValidationResultPresenter(ResultType.Valid, string.Empty, ValidationActions.None);

        public ValidationResultPresenter(ResultType result, string message, ValidationActions actions)
        {
            Result = result;
            Message = message;
            Actions = actions;
        }

        public ResultType Result { get; private set; }

        public string Message { get; private set; }

        public ValidationActions Actions { get; private set; }

        public bool IsValid
        {
            get { return Result == ResultType.Valid; }
        }

        /// <summary>
        /// Whether the grid keeps the value from being committed.
        /// </summary>
        public bool ShouldBlock
        {
            get { return (Actions & ValidationActions.Block) != 0; }
        }

        /// <summary>
        /// Lets the value be committed: the result no longer blocks, its indication stays.
        /// </summary>
        public void SetNoBlock()
        {
            Actions &= ~ValidationActions.Block;
        }

        public static ValidationResultPresenter Error(string message, ValidationActions actions)
        {
            return new ValidationResultPresenter(ResultType.Error, message, actions);
        }

        public static ValidationResultPresenter Warning(string message, ValidationActions actions)
        {
            return new ValidationResultPresenter(ResultType.Warning, message, actions);
        }

        /// <summary>
        /// Merges results into one of the highest severity among them, whose message lists the
        /// messages of the results that are not valid, one a line, and whose actions are all of
        /// theirs. No result, or only valid ones, merge to Valid.
        /// </summary>
        public static ValidationResultPresenter MergeResults(IEnumerable<ValidationResultPresenter> results)
        {
            var failed = results.Where(r => r != null && !r.IsValid).ToList();
            if (failed.Count == 0)
            {
                return Valid;
            }

            ResultType severity = failed.Max(r => r.Result);
            ValidationActions actions = failed.Aggregate(ValidationActions.None, (all, r) => all | r.Actions);
            string message = string.Join("\n", failed.Select(r => r.Message).Where(m => !string.IsNullOrEmpty(m)));
            return new ValidationResultPresenter(severity, message, actions);
        }

        public override string ToString()
        {
            return Result + ": " + Message;
        }
    }
}
