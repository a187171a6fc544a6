/*
 * Key types for ComponentBase's dictionaries: ObjectKey names a repository by object type, and
 * ItemObjectKey adds an item isn. Both hash through HashCodeGenerator over the properties marked
 * PropertyUsedInHashCode and compare by value, so freshly built keys find existing entries.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Project {
	public class ObjectKey {
		[PropertyUsedInHashCode]
		public DllObjectType DllObjectType { get; set; }

		public ObjectKey(DllObjectType dllObjectType) {
			DllObjectType = dllObjectType;
		}

		public override int GetHashCode() {
			return HashCodeGenerator.GetHashCode(this);
		}

		/// <summary>
		/// The runtime types must match exactly, so an ObjectKey never equals an ItemObjectKey with
		/// the same object type.
		/// </summary>
		public override bool Equals(object obj) {
			var other = obj as ObjectKey;
			if (other == null)
				return false;

			// Equality requires the same key type and the same property values.
			return GetType() == other.GetType() && Equals(DllObjectType, other.DllObjectType) && GetHashCode() == other.GetHashCode();
		}
	}

	public class ItemObjectKey : ObjectKey {
		[PropertyUsedInHashCode]
		public int Isn { get; set; }

		public ItemObjectKey(DllObjectType dllObjectType, int isn) : base(dllObjectType) {
			Isn = isn;
		}

		/// <summary>
		/// Isn is compared here; the base call then checks the runtime type, the object type and
		/// the hash codes.
		/// </summary>
		public override bool Equals(object obj) {
			var other = obj as ItemObjectKey;
			return other != null && Isn == other.Isn && base.Equals(obj);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

}
