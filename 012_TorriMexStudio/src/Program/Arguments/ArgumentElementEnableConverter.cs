/*
 * Decides whether the Variable, Expression or Skip cell of an argument row is enabled. The
 * converter parameter names the column, and the values come from the multi-binding built in
 * ArgumentsColumnBuilder. When the project is read-only, a cell is enabled only if it holds a
 * value. When the project is editable, Variable and Expression exclude each other.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.Arguments
{
    class ArgumentElementEnableConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isReadOnly = ProjectManager.Instance.IsReadOnly;

            // An unresolved first binding value leaves the cell enabled unless the whole project
            // is read-only.
            if (values[0] == DependencyProperty.UnsetValue)
            {
                return !isReadOnly;
            }

            MgVar variable = values[0] as MgVar;
            DataElementReference expression = values[1] as DataElementReference;
            // The third value is bound by ArgumentsColumnBuilder to the row's Skip flag; when it
            // is true, Variable and Expression are disabled.
            bool isNew = (bool)values[2];

            // With a read-only project, a reference cell stays enabled only when it points to
            // something, and Skip is always disabled.
            if (isReadOnly)
            {
                switch ((string)parameter)
                {
                    case "Variable":
                        return !variable.IsKeyEmpty;
                    case "Expression":
                        return expression.ReferencedElementKey != 0;
                    case "Skip":
                        return false;
                    default:
                        return true;
                }
            }

            bool isEnabled;
            // Variable is enabled only while no expression is set, and Expression only while the
            // variable key is empty. Skip is enabled only when both are empty.
            switch ((string)parameter)
            {
                case "Variable":
                    return expression.ReferencedElementKey == 0 && !isNew;
                case "Expression":
                    return variable.IsKeyEmpty && !isNew;
                case "Skip":
                    isEnabled = expression.ReferencedElementKey == 0 && variable.IsKeyEmpty;
                    break;
                default:
                    return true;
            }
            
            // For the web-client route event on a web-client task, Skip is additionally disabled
            // while the selected item is in edit mode on the Skip column.
            if ((int)values[3] == (int)Events.WebclientRoute && variable.Task.IsTaskWebClient && values[4] != null)
            {
                ValidatableItemView validatableItemView = values[4] as ValidatableItemView;
                if (validatableItemView.DisplayIndex == (int)ArgumentsPresenter.Columns.Skip && validatableItemView.IsInEditMode)
                {
                    isEnabled = false;
                }
            }

            return isEnabled;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
