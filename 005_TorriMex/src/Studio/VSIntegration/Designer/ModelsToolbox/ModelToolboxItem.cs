/*
 * Represents one repository model as a toolbox entry that places a form control. The constructor
 * only stores the model and its designer control type data. InitializeItem does the one-time
 * setup: model ISN, base initialization with the base control type, designer type, display name
 * and bitmap. When the item is dropped, CreateComponentsCore works out the model type before the
 * base creates components. The overrides then supply the model ISN, a button-specific control type
 * and subtype, and attach the model to the new control's property list.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using TorriMex.Studio.Program.Forms;
using Studio.VSIntegration.Designer.ToolboxItems;

namespace Studio.VSIntegration.Designer.ModelsToolbox
{
	[System.Serializable]
	internal class ModelToolboxItem : MagicToolboxItemBase, IToolBoxItem
	{
		/// <summary>
		/// Shared by every instance; every item is drawn with the same black brush.
		/// </summary>
		private static SolidBrush brush = new SolidBrush(Color.Black);
		private DesignerControlTypeData designerControlTypeData;
		/// <summary>
		/// Guards InitializeItem so repeated calls do the setup only once.
		/// </summary>
		private bool IsInitialized = false;

		public ComplexIsn ModelIsn { get; set; }

		private TorriMex.Studio.Repositories.Models.Model model { get;  set; }

		/// <summary>
		/// Creates a <see cref="ModelToolboxItem"/> from the given model.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="designerControlTypeData"></param>
		public static ModelToolboxItem CreateModelToolboxItem(TorriMex.Studio.Repositories.Models.Model model, DesignerControlTypeData designerControlTypeData)
		{
            return new ModelToolboxItem(model, designerControlTypeData);			
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="model"></param>
		public ModelToolboxItem(TorriMex.Studio.Repositories.Models.Model model, DesignerControlTypeData designerControlTypeData)
		{
			this.model = model;
			this.designerControlTypeData = designerControlTypeData;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		private ModelToolboxItem(System.Runtime.Serialization.SerializationInfo information, System.Runtime.Serialization.StreamingContext context)
		{
			Deserialize(information, context);
		}


		/// <summary>
		/// Needs model and designerControlTypeData from the public constructor; SetBitmap and
		/// ModelControlType rely on the values set here.
		/// </summary>
		public void InitializeItem()
		{
			if (!IsInitialized)
			{
				// The ISN combines the model object kind with the model's own ISN and its
				// component's global ISN.
				ModelIsn = new ComplexIsn(MagicObjects.Model, model.Isn, model.ComponentGlobalIsn);
				Initialize(this.designerControlTypeData.BaseControlType);
				// The base control type initializes the item, while the created type becomes the
				// designer type that ModelControlType compares against.
				this.DesignerControlType = this.designerControlTypeData.CreatedControlType;
				SetDisplayProperty();
				SetBitmap();
				IsInitialized = true;
			}
		}

		private void SetDisplayProperty()
		{
			this.DisplayName = model.PickListName;
		}

		private void SetBitmap()
		{
			// Only .NET wrapper controls take a bitmap from the model's properties; other control
			// types leave Bitmap untouched here.
			if (this.designerControlTypeData.BaseControlType == typeof(DotNetControlWrapper))
			{
				this.Bitmap = GetDotNetToolboxBitmap(model.PropList);				
			}
		}

		internal override Brush GetToolboxItemColor()
		{
			return brush;
		}

		internal override string GetIndexItem()
		{
			// The sort or index text is the display index of a component reference built from the
			// model ISN.
			return (new ComponentElementReference(this.ModelIsn) as ElementReferenceBase).DisplayIndex.ToString();
		}

		protected override System.ComponentModel.IComponent[] CreateComponentsCore(System.ComponentModel.Design.IDesignerHost host)
		{
			if (model != null)
			{
				// The model's class is turned into a form type, and together with the control type
				// data it picks the model type the created component uses.
				ModelType formType = ModelTypesEnumConversion.ModelClassToFormType(model.Class);
				this.ModelType = ProjectManager.Instance.ModelsDataManager.GetSupportedModelType(this.designerControlTypeData, formType);
				return base.CreateComponentsCore(host);

			}
			else
				return base.CreateComponentsCore(host);
		}

		protected override void SetAdditionalProperties(ControlData controlData)
		{
			// The model is attached only when the new control has a property list and this item
			// has an ISN, which InitializeItem sets.
			if (controlData.PropList != null && this.ModelIsn != null)
			{
				MgModel model=new MgModel(ModelIsn);
				controlData.PropList.Model = model;
			}
		}

		protected override Type GetType(IDesignerHost host, AssemblyName assemblyName, string typeName, bool reference)
		{
			// Button models resolve to the type chosen from their properties; other items use the
			// base type lookup.
			if (this.ModelControlType != null)
				return this.ModelControlType;

			return base.GetType(host, assemblyName, typeName, reference);
		}

		protected override TorriMex.Studio.Bridge.StudioDllWrapper.ControlSubType GetControlSubType()
		{
			// A button model whose type resolves to DesignerLinkLabel is created with the
			// link-button subtype.
			if (ModelControlType == typeof(TorriMex.Studio.FormDesignerControls.DesignerLinkLabel))
			{
				return TorriMex.Studio.Bridge.StudioDllWrapper.ControlSubType.LINK_BUTTON;
			}			
			else
			{
				return base.GetControlSubType();
			}
		}

		private Type ModelControlType
		{
			get
			{
				// Non-null only for items with a model whose designer type is DesignerPushButton,
				// so it depends on InitializeItem having run.
				if (this.model != null && this.DesignerControlType == typeof(TorriMex.Studio.FormDesignerControls.DesignerPushButton))
				{
					return ModelsDataManager.GetDesignerControlTypeForButton(this.model.PropList);
				}
				else
				{
					return null;
				}	
			}
		}

		/// <summary>
		/// Prefers the item's own model ISN and falls back to the base only when none is set.
		/// </summary>
		protected override ComplexIsn GetModel()
		{
			if (this.ModelIsn != null)
				return this.ModelIsn;

			return base.GetModel();
		}
		
	}
}
