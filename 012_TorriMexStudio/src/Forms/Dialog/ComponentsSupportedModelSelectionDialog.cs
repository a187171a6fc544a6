/*
 * Narrows the base dialog's rows for model selection. Component headers and folders always pass.
 * Models pass when they are local, or when their component header exposes them as a model. Any
 * other object is hidden.
 */
using System;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Forms.Dialog
{
	class ComponentsSupportedModelSelectionDialog: ComponentsSupportedMagicObjectSelectionDialog
	{
        public ComponentsSupportedModelSelectionDialog(ZoomType zoomType, object selectedItem,
            Predicate<Object> filter, IFilterFactory filterFactory): 
                    base(zoomType, selectedItem, filter, filterFactory)
        {
        }

		protected override bool DefaultDataFilter(Object obj)
		{
			bool result = false;

			if (obj is Repositories.CRR.ComponentHeader 
                || obj is Repositories.Folder)
			{
				result = true;
				return result;
			}
			Repositories.Models.Model model = obj as Repositories.Models.Model;
			if (model == null)
			{
				return false;
			}
			// Example: ComponentGlobalIsn 0 (or negative) means the model is local, so it is kept.
			// A positive value looks up that header in the main component's repository, and the
			// model is kept only if the header exposes MagicObjects.Model with this model's Isn.
			if (model.ComponentGlobalIsn > 0)
			{
				if (ProjectManager.Instance.MainComponent.ComponentsRepository.
                    GetComponentHeader(model.ComponentGlobalIsn).IsExposedItem(MagicObjects.Model, model.Isn))
				{
                    result = true;
				}
			}
			else
			{
				result = true;
			}
			return result;
		}
	}
}
