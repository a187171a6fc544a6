/*
 * Column-level converter that shows a TrueFalseExpression as its string and parses edited text
 * back against the task passed as the transformer.
 */
using com.torrimex.util;
using TorriMex.Common.Controls.DataGrid.Extensibility;
using System;
using Task = TorriMex.Studio.Program.Task;

namespace TorriMex.Studio.Utils.Converters
{
    public class TrueFalseExpressionColumnConverter : IValueConvertionDescriptor
    {
        public string Convert(object transformer, object value)
        {
            return ((TrueFalseExpression)value).ToString();
        }

        public object ConvertBack(object transformer, string value)
        {
            Task task = (Task)transformer;
            TrueFalseExpression tfe = new TrueFalseExpression(task);
            // transformer must be a Task. Text that TryParse rejects gives null rather than an
            // exception, and the expression created before the call is replaced by the out value.
            if (TrueFalseExpression.TryParse(value, task, out tfe))
                return tfe;
            return null;
        }

        public string Describe(object transformer, object value)
        {
            // No description text is offered for any value.
            return "";
        }
    }
}
