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

		public override bool Equals(object obj) {
			var other = obj as ObjectKey;
			if (other == null)
				return false;

			// Equality is decided by hash code alone, so keys whose hashes collide are treated as
			// equal.
			return GetHashCode() == other.GetHashCode();
		}
	}

	public class ItemObjectKey : ObjectKey {
		public int Isn { get; set; }

		public ItemObjectKey(DllObjectType dllObjectType, int isn) : base(dllObjectType) {
			Isn = isn;
		}
	}

}
