/*
 * Lists in a toolbox pane the models that can be placed on a given form. RefreshPane empties the
 * list, derives a model class from the form's model type, and asks the project manager for models
 * of that class. Each model then passes through AddModelToolboxItem, which keeps it only if its
 * type is allowed on its form type. A .NET model also needs a recognized .NET control type, and
 * every kept model needs designer data marked ShownInToolbox. Items are added without calling
 * InitializeItem.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using Studio.VSIntegration.Designer.ToolboxItems;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using TorriMex.Studio.Project;
using TorriMex.Studio.Property;

namespace Studio.VSIntegration.Designer.ModelsToolbox
{
	[Guid("C231765E-4D67-41D6-9ABD-73771F78975C")]
	public class ModelToolboxPane : ToolboxPane
	{
		public ModelToolboxPane()
			: base(global::TorriMex.Studio.Properties.Resources.Models_s)
		{
		}


		/// <summary>
		/// This method refreshes the models toolbox pane with the models that can be placed on the previewed form.
		/// </summary>
		/// <param name="formData">
		/// The form whose models are displayed in the models toolbox. 
		/// </param>
		public void RefreshPane(FormData formData)
		{
			// BeginUpdate is paired with EndUpdate on both exits so the list box redraws once, not
			// per item.
			ToolboxHost.ItemsListBox.BeginUpdate();
			ToolboxHost.ItemsListBox.Items.Clear();

			// A null form leaves the list empty.
			if (formData == null)
			{
				ToolboxHost.ItemsListBox.EndUpdate();
				return;
			}

			com.torrimex.util.ModelClass modelClass = ModelTypesEnumConversion.ModelTypeToModelClass(formData.PropList.ModelType);

			var models = ProjectManager.Instance.GetModelsForControls(modelClass);
			
			foreach (TorriMex.Studio.Repositories.Models.Model model in models)
			{						
				AddModelToolboxItem(this.ToolboxHost, model);					
			}

			ToolboxHost.ItemsListBox.EndUpdate();
		}

		private void AddModelToolboxItem(ToolboxHost modelToolboxHost, TorriMex.Studio.Repositories.Models.Model model)
		{			
			ModelType formType = ModelTypesEnumConversion.ModelClassToFormType(model.Class);
			// The form type here comes from the model's own class, not from the form passed to
			// RefreshPane.
			if (ProjectManager.Instance.ModelsDataManager.IsModelTypeAllowedOnForm(model.PropList.ModelType, formType))
			{
				if (model.PropList.ModelType.IsCtrlDOTNet())
				{
					// .NET models whose object type is not a recognized .NET control type are left
					// out.
					if (!DotNetControlWrapper.IsDotNetTypeControl(model.PropList.GetDotNetObjectType()))
						return;
				}

				// Designer data is chosen from the model type together with the control subtype
				// read from its properties; models without data, or with data not shown in the
				// toolbox, are skipped.
				DesignerControlTypeData designerControlTypeData = ProjectManager.Instance.ModelsDataManager.GetDesignerControlTypeDataByModelType(model.PropList.ModelType ,ModelsDataManager.GetControlSubType(model.PropList));
				if (designerControlTypeData != null && designerControlTypeData.ShownInToolbox)
				{
					ModelToolboxItem item = ModelToolboxItem.CreateModelToolboxItem(model, designerControlTypeData);
					modelToolboxHost.ItemsListBox.Items.Add(item);

				}			

			}
		}

	}
}
