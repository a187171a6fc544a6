/*
 * Read-only repository of ComponentObject rows for one item type of one component header. At
 * construction it reads the header's Gartania property details to find where that type's range
 * starts and how many items it holds. It then copies that contiguous slice of the header's exposed
 * item collection into its own element collection.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Project;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.CRR
{
	class ComponentExposedItemsManager :
		Repository<ComponentObject>
	{
		public ComponentExposedItemsManager(ComponentBase componentBase, ComponentItemType compItemtype, int compHeaderIsn)
			: base(DllObjectType.ComponentObject, componentBase)
		{
			// The collection is filled once here and is not refreshed later.
			PrepareComponentItemCollection(compItemtype, compHeaderIsn);
		}

		#region Validations

		/// <summary>
		/// Returning None means the repository has no folder type for its items.
		/// </summary>
		internal override DllObjectType FolderType
		{
			get
			{
				return DllObjectType.None;
			}
		}

		/// <summary>
		/// Every item is reported as not editable, which keeps the exposed items list read-only.
		/// </summary>
		internal override bool CanEditItem(ITableElement CurrentItem)
		{
			return false;
		}

		#endregion Validations
		#region private Functions

		/// <summary>
		/// Prepares a collection with the specified component item type.
		/// </summary>
		/// <param name="compItemtype">The component item's type.</param>
		private void PrepareComponentItemCollection(ComponentItemType compItemtype, int compHeaderIsn)
		{
			// Items are added straight into the collection that the repository's view model
			// displays.
			KeyedTableElementCollection destinationCollection = DataElementCollection.Items;
			int startPos = 0;
			int endPos = 0;

			ComponentHeader compHeader = ProjectManager.Instance.MainComponent.ComponentsRepository.GetByIsn(compHeaderIsn);
			// The cast requires the details element to be GartaniaCompPropDetails.
			// ComponentHeader.CreatePropDetails creates that class only for XPA-type components
			// and creates DotNetCompPropDetails otherwise.
			GartaniaCompPropDetails compPropDetails = (GartaniaCompPropDetails)compHeader.CompPropDetails.Element;

			switch (compItemtype)
			{
				case ComponentItemType.Models:
					startPos = compPropDetails.ModelsStartPos;
					// The range is inclusive. For example, ModelsStartPos 4 and ModelsNum 3 give
					// endPos 6, so items 4, 5 and 6 are copied. A count of 0 gives endPos =
					// startPos - 1, so the loop copies nothing.
					endPos = startPos + compPropDetails.ModelsNum - 1;
					break;
				case ComponentItemType.Files:
					startPos = compPropDetails.FilesStartPos;
					endPos = startPos + compPropDetails.FilesNum - 1;
					break;
				case ComponentItemType.Programs:
					startPos = compPropDetails.ProgramsStartPos;
					endPos = startPos + compPropDetails.ProgramsNum - 1;
					break;
				case ComponentItemType.Helps:
					startPos = compPropDetails.HelpsStartPos;
					endPos = startPos + compPropDetails.HelpsNum - 1;
					break;
				case ComponentItemType.Rights:
					startPos = compPropDetails.RightsStartPos;
					endPos = startPos + compPropDetails.RightsNum - 1;
					break;
				case ComponentItemType.Events:
					startPos = compPropDetails.EventsStartPos;
					endPos = startPos + compPropDetails.EventsNum - 1;
					break;
				case ComponentItemType.Funcs:
					startPos = compPropDetails.FuncsStartPos;
					endPos = startPos + compPropDetails.FuncsNum - 1;
					break;
			}

			// Reading ExposedItemCollection opens and initializes the header's collection on first
			// use.
			KeyedTableElementCollection sourceCollection = compHeader.ExposedItemCollection.Items;
			for (int i = startPos; i <= endPos; i++)
			{
				// The same element objects are added to the destination, so the two collections
				// share the same item objects.
				var exposedItem = sourceCollection[i];
				destinationCollection.Add(exposedItem);
			}
		}

		#endregion  private Functions


	}
}
