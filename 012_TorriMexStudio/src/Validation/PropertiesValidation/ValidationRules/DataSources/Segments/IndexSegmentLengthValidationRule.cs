/*
 * Checks a key segment's length against the field it refers to. A length outside 1 to the field
 * length is an error unless the field uses default storage. Some data sources also require the
 * length to equal the field length exactly. Unicode fields on sources that support Unicode need an
 * even length.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Segments
{
	internal class IndexSegmentLengthValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			IndexSegColumns segment = DataElement as IndexSegColumns;
			Fld field = segment.FldReference.ReferencedElement as Fld;

			// A segment whose field reference does not resolve to a Fld is not checked.
			if (field != null)
			{
				if (segment.len < 1 || segment.len > field.PropList.Length)
				{
					if (!field.PropList.DefaultStorage)
						results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrFld));
				}

				// For segments of a table accessed using jdbc, we don't allow lengths smaller than the length of the field in DB
				if (((DataSourceDBH)field.Dbh).FmInfo.FMSegFldLenMustEq && segment.len != field.PropList.Length)
					results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrSegFldLen));

				// With a Unicode field of length 10, a segment length of 5 is in range but odd, so
				// it is flagged; out-of-range lengths are left to the check above.
				if (field.Attr == StorageAttributeType.UNICODE && ((DataSourceDBH)field.Dbh).FmInfo.SupportsUnicode && segment.len > 0 && segment.len <= field.PropList.Length && (segment.len % 2) != 0)
					results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.SegtabStrFldUnicode));
			}

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
