/*
 * Row of a component's exposed items collection, mapped field by field to and from the DLL struct
 * MG_COMP_OBJECT_INFO. Name, PublicName and Remark are the three visible columns. ObjectIsn and
 * ItemType identify the exposed object, and ComponentHeader.IsExposedItem matches on both.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using global::TorriMex.Studio.Utils;

namespace TorriMex.Studio.Repositories.CRR
{
	public class ComponentObject :
		TableDataElementBase<MG_COMP_OBJECT_INFO>
	{
		public override int Isn { get; set; }
		public override int HeaderIsn { get; set; }
		/// <summary>
		/// ObjectIsn is the ISN of the exposed object itself, not of this row. Isn holds the row's
		/// own ISN.
		/// </summary>
		public int ObjectIsn { get; set; }

		[ColumnProperties(DisplayIndex = 1, IsVisible = true)]
		[Utils.PropertyUsedInHashCode]
		public string Name { get; set; }

		[ColumnProperties(DisplayIndex = 2, IsVisible = true)]
		[Utils.PropertyUsedInHashCode]
		public string PublicName { get; set; }

		[ColumnProperties(DisplayIndex = 3, IsVisible = true)]
		[Utils.PropertyUsedInHashCode]
		public string Remark { get; set; }

		public MagicObjects ItemType { get; set; }

		public bool ItemNotAvailable
		{
			// An ObjectIsn of zero or any negative value counts as not available.
			get { return ObjectIsn <= 0; }
		}

		protected override void ConvertFromDllElement(MG_COMP_OBJECT_INFO CompObj)
		{
			Isn = CompObj.Isn;
			ObjectIsn = CompObj.ObjectIsn;
			Name = CompObj.Name;
			PublicName = CompObj.PublicName;
			Remark = CompObj.Remark;
			// The DLL stores the item type as an int, cast here to MagicObjects and cast back in
			// ConvertToDllElement.
			ItemType = (MagicObjects)CompObj.ItemType;
		}

		protected override void ConvertToDllElement(MG_COMP_OBJECT_INFO CompObj)
		{
			CompObj.Isn = Isn;
			CompObj.ObjectIsn = ObjectIsn;
			CompObj.Name = Name;
			CompObj.PublicName = PublicName;
			CompObj.Remark = Remark;
			CompObj.ItemType = (int)ItemType;
		}
	}
}
