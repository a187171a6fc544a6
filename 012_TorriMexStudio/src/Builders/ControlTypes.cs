/*
 * Editor control kinds, numbered in declaration order from TextBox as 0 through NumericTextBox as
 * 7.
 */
using TorriMex.Studio.DataElement;
using System.Windows.Controls;
using System.Windows;
 

namespace TorriMex.Studio.Builders {
	public enum ControlTypes {
		TextBox = 0,
		TextBlock,
		ComboBox,
		CheckBox,
		Image,
		Template, 
		TrueFalseExpression,
		NumericTextBox
	}
}
