/*
 * Supplies a property grid's drop-down with the boolean choices that two flags allow; both flags
 * start on. Parsing and the other conversions come from the base BooleanConverter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class BooleanDisplayConverter : BooleanConverter
	{
		bool isTrueAllowed = true;
		public bool IsTrueAllowed
		{
			get { return isTrueAllowed; }
			set { isTrueAllowed = value; }
		}
		bool isFalseAllowed = true;
		public bool IsFalseAllowed
		{
			get { return isFalseAllowed; }
			set { isFalseAllowed = value; }
		}

		/// <summary>
		/// True is listed before False, and with both flags off the drop-down is empty.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<string> _dropdownOptions = new List<string>();
			if (IsTrueAllowed)
			{
				_dropdownOptions.Add(bool.TrueString);
			}
			if (IsFalseAllowed)
			{
				_dropdownOptions.Add(bool.FalseString);
			}
			return new StandardValuesCollection(_dropdownOptions.ToArray());
		}
	}
}
