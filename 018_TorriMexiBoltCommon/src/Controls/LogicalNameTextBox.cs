using System.Windows;
using System.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls
{
	/// <summary>
	/// A TextBox which provides a additional property (on top of the Text property) to show logical name translated.
	/// </summary>
	public class LogicalNameTextBox : TextBox
	{
        /// <summary>
        /// Property bounded to by the TextBox
        /// </summary>
        public string TranslatedLogiacalValue
        {
            // This is a plain CLR property, so it raises no change notification and cannot be the
            // target of a binding.
            get;
            set;
        }
	}
}
