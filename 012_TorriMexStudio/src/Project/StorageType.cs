/*
 * One storage-type row loaded from the DLL. ConvertFromDllElement copies the isn, attribute,
 * length fields and flags, and unmarshals the ANSI description, freeing the native string.
 * ConvertToDllElement is empty, so nothing is written back, and HeaderIsn is never set by the
 * conversion.
 */
namespace TorriMex.Studio.Project {
	using System;
	using Utils;
	using DataElement;
	using static TorriMex.Studio.Bridge.StudioDllWrapper;

	public class StorageType : TableDataElementBase<STORAGE_TYPE_ITEM> {
		override public int Isn { get; set; }

		public override int HeaderIsn { get; set; }

		// Fields
		public string Description { get; set; }

		public Char Attribute { get; set; }

		public Char LengthVar { get; set; }

		public Char lengthAdd { get; set; }

		public Char flags { get; set; }

		// Methods
		protected override void ConvertFromDllElement(STORAGE_TYPE_ITEM dllElement) {
			this.Isn = dllElement.isn;
			// The native description is freed as it is read, so the text exists only in this
			// managed string afterwards.
			this.Description = MarshalObject.UnmarshalAndFreeAnsi(dllElement.description);
			this.Attribute = dllElement.attribute;
			this.LengthVar = dllElement.lengthVar;
			this.lengthAdd = dllElement.lengthAdd;
			this.flags = dllElement.flags;
		}

		protected override void ConvertToDllElement(STORAGE_TYPE_ITEM dllElement) {
		}
	}
}
