using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field
{
	/// <summary>
	/// Class for validating part of date time field. A field's 'part of' date time can only be a time field.
	/// </summary>
	internal class PartOfDateTimeValidationRule : ValidationRuleBase
	{
		/// <summary>
		/// A field's 'part of' date time can only be a time field thus need to check if the referenced field
		/// is not defined as a time and then it should give an error.
		/// </summary>
		public override ValidationResult Validate(object value)
		{
			bool cond = false;
			ValidationResult validationResult = new ValidationResult();

			// Zero or a negative value means no link, so nothing is checked and the result stays
			// valid.
			if (DataElement is DataSource.Fld && int.Parse(value.ToString()) > 0)
			{
				DataSource.Fld fldThis = (DataSource.Fld)DataElement;
				DataSource.Fld fldSource = null;

				DataElement.DataElementCollection fldCollection = fldThis.Dbh.FldCollection;

				// The value is an Isn and the collection is addressed by display index, so it is
				// translated first; the index is 1-based, hence the range check and the minus one
				// below.
				int valueIdx = fldCollection.Isn2DisplayIdx(int.Parse(value.ToString()));

				if (valueIdx > 0 && valueIdx <= fldCollection.Items.Count)
				{
					fldSource = (DataSource.Fld)fldCollection[valueIdx - 1];

					// Accepted when the referenced field is a time field not itself linked to
					// another field, or when it already links back to this field.
					if ((fldSource.PropList.Attribute == common.StorageAttributeType.TIME && fldSource.PropList.PartOfDatetime == 0) ||
						fldSource.PropList.PartOfDatetime == fldThis.Isn)
					{
						cond = true;
					}
				}
				// An index outside the collection also leaves cond false and reports the error.
				if (!cond)
				{
					validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.FieldPartOfDateTimeErr);
				}
			}
			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			// The checker validates the value stored on the element itself rather than one being
			// edited.
			return Validate(DataElement.PropList.PartOfDatetime);
		}

	}
}
