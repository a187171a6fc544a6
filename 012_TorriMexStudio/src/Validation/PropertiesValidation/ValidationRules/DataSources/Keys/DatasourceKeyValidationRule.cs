/*
 * Reports a key that duplicates a later key of the same table, once, on the earlier key.
 * CompareKey demands a full match of database info, uniqueness, direction, index type, clustering,
 * primary status and segments. IsDuplicateKey is a looser test that applies when either key is
 * primary. The key being checked is stored in a field that both helpers read, so CheckerValidate
 * sets it before the scan starts.
 */
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
	internal class DatasourceKeyValidationRule : ValidationRuleBase
	{
		/// <summary>
		/// Set at the start of each CheckerValidate call; the helpers assume it refers to the key
		/// under validation.
		/// </summary>
		private Key key;

		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			key = (Key)DataElement;
			for (int i = key.Dbh.KeyCollection.Isn2Idx(key.Isn) + 1; i < key.Dbh.KeyCollection.Items.Count; i++)
			{
				// Either test is enough; CompareKey runs first, and the scan stops at the first
				// duplicate.
				if (CompareKey(i) || IsDuplicateKey(i))
				{
					results.AddError(StudioDllWrapper.MESSAGE_CODE.KeytabStrDupKey);
					break;
				}
			}

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}

		private bool IsDuplicateKey(int compareKeyIdx)
		{
			Key comparableKey = (Key)key.Dbh.KeyCollection[compareKeyIdx];
			// This looser test applies only when at least one of the two keys is primary.
			if (!key.IsPrimaryKey && !comparableKey.IsPrimaryKey)
				return false;

			if (key.SegmentCount != comparableKey.SegmentCount)
				return false;

			// A virtual key paired with a real one is never a duplicate.
			if (key.IndexType == DbhKeyIndexType.Virtual && comparableKey.IndexType == DbhKeyIndexType.Real ||
				comparableKey.IndexType == DbhKeyIndexType.Virtual && key.IndexType == DbhKeyIndexType.Real)
				return false;

			for (int i = 0; i < key.SegmentCount; i++)
			{
				IndexSegColumns keySegment1 = (IndexSegColumns)key.KeySegments.ElementAt(i);
				IndexSegColumns keySegment2 = (IndexSegColumns)comparableKey.KeySegments.ElementAt(i);
				// Segments must match position by position in referenced field, length and
				// direction.
				if (keySegment1.FldReference.ReferencedElementKey != keySegment2.FldReference.ReferencedElementKey)
					return false;
				if (keySegment1.len != keySegment2.len)
					return false;

				// Only an ascending-versus-descending pair counts as a difference; any other pair
				// of order values passes.
				if (keySegment1.Order == DbhSegmentDirection.Ascending && keySegment2.Order == DbhSegmentDirection.Descending ||
					(keySegment2.Order == DbhSegmentDirection.Ascending && keySegment1.Order == DbhSegmentDirection.Descending))
					return false;
			}

			// Even with identical segments, two virtual keys are not duplicates here; with the
			// mixed check above, only a pair where neither key is virtual can return true.
			if (key.IndexType == DbhKeyIndexType.Virtual && comparableKey.IndexType == DbhKeyIndexType.Virtual)
				return false;

			return true;
		}

		private bool CompareKey(int compareKeyIdx)
		{
			Key comparableKey = (Key)key.Dbh.KeyCollection[compareKeyIdx];

			// Checking lengths first avoids the string comparison whenever the database info
			// lengths differ.
			if (key.DbInfo.Length != comparableKey.DbInfo.Length)
				return false;

			if (string.Compare(key.DbInfo, comparableKey.DbInfo) != 0)
				return false;

			// A duplicate-allowing key and a unique key are never considered the same.
			if (key.IsDuplicate && comparableKey.IsUnique ||
				comparableKey.IsDuplicate && key.IsUnique)
				return false;

			if (key.Direction == DbhKeyDirection.TwoWay && comparableKey.Direction == DbhKeyDirection.OneWay ||
				comparableKey.Direction == DbhKeyDirection.TwoWay && key.Direction == DbhKeyDirection.OneWay)
				return false;

			if (key.IndexType == DbhKeyIndexType.Virtual && comparableKey.IndexType == DbhKeyIndexType.Real ||
				comparableKey.IndexType == DbhKeyIndexType.Virtual && key.IndexType == DbhKeyIndexType.Real)
				return false;

			if (!key.IsClustered && comparableKey.IsClustered ||
				!comparableKey.IsClustered && key.IsClustered)
				return false;

			// Both keys must agree on primary status, which makes this test stricter than
			// IsDuplicateKey.
			if (!key.IsPrimaryKey && comparableKey.IsPrimaryKey ||
				!comparableKey.IsPrimaryKey && key.IsPrimaryKey)
				return false;

			if (key.SegmentCount != comparableKey.SegmentCount)
				return false;

			// With equal segment counts, segment i of one key is checked against segment i of the
			// other.
			for (int i = 0; i < key.SegmentCount; i++)
			{
				// Compare key segments
				IndexSegColumns keySegment1 = (IndexSegColumns)key.KeySegments.ElementAt(i);
				IndexSegColumns keySegment2 = (IndexSegColumns)comparableKey.KeySegments.ElementAt(i);
				if (keySegment1.FldReference.ReferencedElementKey != keySegment2.FldReference.ReferencedElementKey)
					return false;
				if (keySegment1.len != keySegment2.len)
					return false;

				if (keySegment1.Order == DbhSegmentDirection.Ascending && keySegment2.Order == DbhSegmentDirection.Descending ||
					(keySegment2.Order == DbhSegmentDirection.Ascending && keySegment1.Order == DbhSegmentDirection.Descending))
					return false;
			}

			return true;
		}
	}
}
