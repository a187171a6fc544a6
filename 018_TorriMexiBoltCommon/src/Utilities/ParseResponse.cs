/*
 * Error view preset for a response message: it sets the text and icon from the arguments and keeps
 * the details section hidden.
 */
using System.Windows;
using Torrimex.iBolt.Common.Controls.CustomError;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common.Utilities
{
    public class ParseResponse : CustomErrorView
    {
        public ParseResponse(string message, MessageBoxImages messageBoxImage)
        {
            Message = message;
            IsShowDetails = false;
            MessageBoxImages = messageBoxImage;
        }
    }
}
