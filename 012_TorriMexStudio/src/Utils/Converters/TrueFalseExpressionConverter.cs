/*
 * Value converter for true/false expressions shown in controls. Convert renders the expression's
 * text, wrapped in brackets when the parameter names UserTextCaption. ConvertBack parses the text
 * in the context of the task of OwnerControl, which must be set to a TrueFalseExpressionControl
 * before any ConvertBack call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Forms;
using log4net;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Controls;
using Task = TorriMex.Studio.Program.Task;

namespace TorriMex.Studio.Utils.Converters
{
    /// <summary>
    /// TrueFalseExpressionConverter class used to display and parse true/false expressions
    /// </summary>
    public class TrueFalseExpressionConverter : System.Windows.Data.IValueConverter
    {
        private static EnumDisplayer enumDisplayerTrueFalse;
        /// <summary>
        /// Created on first access and shared by all instances, with Type set to TrueFalseValues.
        /// </summary>
        private static EnumDisplayer EnumDisplayerTrueFalse
        {
            get
            {
                if (enumDisplayerTrueFalse == null)
                {
                    enumDisplayerTrueFalse = new EnumDisplayer();
                    enumDisplayerTrueFalse.Type = typeof(TrueFalseValues);
                }
                return enumDisplayerTrueFalse;
            }
        }

        public bool DefaultTrueFalseValue { get; set; }
        public object OwnerControl { get; set; }
        /// <summary>
        /// Convert UI to view with "layer"
        /// </summary>
        /// 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // parameter is matched to a DisplayTextType name ignoring case, so "usertextcaption"
            // also selects the bracketed form, such as "[expr]".
            DisplayTextType displayTextType = (DisplayTextType)Enum.Parse(typeof(DisplayTextType), parameter.ToString(), true);

            if (displayTextType == DisplayTextType.UserTextCaption)
                return "[" + ((TrueFalseExpression)value).ToString() + "]";
            
            return ((TrueFalseExpression)value).ToString();
        }

        /// <summary>
        /// Convert TEMP
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The task is read from the owner control on every call, so parsing always follows the
            // control's current task.
            Task task = TrueFalseExpressionControl.GetTaskValue((TrueFalseExpressionControl)OwnerControl);
            TrueFalseExpression tfe = new TrueFalseExpression(task);
            // Text that cannot be parsed gives null rather than an exception.
            if (TrueFalseExpression.TryParse((string)value, task, out tfe))
                return tfe;
            return null;
        }

       

    }
}
