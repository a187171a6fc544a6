/*
 * Handles a change of the form's model. BeforeSetData snapshots the form's unit, font and factors
 * into a FormPropListState. SetData then rescales the form from that snapshot to the values now in
 * the list, so BeforeSetData must run first for the snapshot to hold the old values. Around the
 * rescale, SetData records which size, grid and factor properties were inherited and re-inherits
 * them. It then converts inherited control widths and heights out of Dialog units on Gui0 and
 * rich-client forms. The model property is locked for FormGui1 outside the full task editor, and
 * when more than one component is selected.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using IPropertyListContainer = TorriMex.Studio.DataElement.IPropertyListContainer;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	class FormModelStrategy : ModelStrategy, ISetPropertyData, IPropertyReadOnly, IBeforeSetPropertyData
	{
		private MagicPropListBase list;
		private FormPropertiesViewModel viewModel;
		/// <summary>
		/// This snapshot is written by BeforeSetData and read by SetData. Its fields hold default
		/// values until BeforeSetData has run.
		/// </summary>
		private FormPropListState propListState = new FormPropListState();
		public FormModelStrategy(FormPropertiesViewModel pvm, MagicPropListBase list, IPropertyListContainer container)
			: base(container, PropType.Model)
		{
			this.list = list;
			this.viewModel = pvm;
		}

		/// <summary>
		/// Converts each control's inherited width and height from Dialog units into the form's own
		/// unit, using the form's factors and font. A null form, another model type or a form
		/// already in Dialog units is left untouched.
		/// </summary>
		private void BreakSizePropertiesIfNeeded(FormData formData)
		{
			if ((formData != null) && (formData.PropList.ModelType.IsGui0() || formData.PropList.ModelType.IsRichClient()))
			{
				if (formData.PropList.Uom != WinUom.Dialog)
				{
					for (int i = 0; i < formData.ControlsDataMEM.Items.Count; i++)
					{
						// Every item is cast to ControlData, so any other item type throws
						// InvalidCastException.
						ControlData controlData = (ControlData)formData.ControlsDataMEM.Items[i];
						// Only sizes that are both inherited and present in the model are
						// converted, and width and height are checked independently.
						if (controlData.PropList.IsPropertyInherited(PropType.Width) && controlData.PropList.IsPropertyExistsInModel(PropType.Width))
						{
							long tempWidth = FormDesignerUtils.UomToUom(controlData.PropList.Width, formData.PropList.HorizontalFactor, WinUom.Dialog, formData.PropList.Font,
								formData.PropList.HorizontalFactor, formData.PropList.Uom, formData.PropList.Font, Axis.X);
							controlData.PropList.Width = tempWidth;
						}
						if (controlData.PropList.IsPropertyInherited(PropType.Height) && controlData.PropList.IsPropertyExistsInModel(PropType.Height))
						{
							long tempHeight = FormDesignerUtils.UomToUom(controlData.PropList.Height, formData.PropList.VerticalFactor, WinUom.Dialog, formData.PropList.Font,
								formData.PropList.VerticalFactor, formData.PropList.Uom, formData.PropList.Font, Axis.Y);
							controlData.PropList.Height = tempHeight;
						}
					}
				}
			}
		}

		public override void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// This condition is equivalent to: not the full task editor, or a model type other
			// than FormGui1.
			if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor || (StudioEnvironment.EnvironmentItem.IsFullTaskEditor && !list.ModelType.IsFormGui1()))
			{
				// Model forms and text-based forms skip both the rescale and the re-inheritance.
				if (!viewModel.IsModel && !list.ModelType.IsFormTextBased())
				{
					// Inheritance is read before the rescale, so properties inherited beforehand
					// can be re-inherited afterwards, whatever the rescale writes to them.
					bool isHeightInherited = list.IsPropertyInherited(PropType.Height);
					bool isWidthInherited = list.IsPropertyInherited(PropType.Width);
					bool isGridXInherited = list.IsPropertyInherited(PropType.GridX);
					bool isGridYinherited = list.IsPropertyInherited(PropType.GridY);
					bool isVerticalFactorInherited = list.IsPropertyInherited(PropType.VerticalFactor);
					bool isHorizontalFactorInherited = list.IsPropertyInherited(PropType.HorizontalFactor);
					// Old values come from the BeforeSetData snapshot, and new ones from the list
					// after the model change.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, propListState.HorizontalFactor, propListState.VerticalFactor, propListState.Uom,
						propListState.Font, list.HorizontalFactor, list.VerticalFactor, list.Uom, list.Font);
					if (isHeightInherited)
						list.ReInherit(PropType.Height);
					if (isWidthInherited)
						list.ReInherit(PropType.Width);
					if (isGridXInherited)
						list.ReInherit(PropType.GridX);
					if (isGridYinherited)
						list.ReInherit(PropType.GridY);
					if (isVerticalFactorInherited)
						list.ReInherit(PropType.VerticalFactor);
					if (isHorizontalFactorInherited)
						list.ReInherit(PropType.HorizontalFactor);
					// This runs last, after re-inheritance, so the control conversion sees the
					// form's final unit, factors and font.
					BreakSizePropertiesIfNeeded(viewModel.Form);
				}
			}
		}
		public override bool IsReadOnly(bool defaultReadOnly)
		{
			// FormGui1 forms are locked outside the full task editor, before any selection check
			// is made.
			if (list.ModelType == ModelType.FormGui1 && (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor))
				return true;
			// The container is cast to FormData. With no selection delegate set, the property
			// stays editable and the base rule is skipped.
			if (((FormData)container).GetSelectedComponentsData == null)
				return false;
			// Two or more selected components lock the model, while one or none falls through to
			// the base rule.
			if (((FormData)container).GetSelectedComponentsData().Count > 1)
			{
				return true;
			}
			else
			{
				return base.IsReadOnly(defaultReadOnly);
			}
		}

		/// <summary>
		/// This is an explicit interface implementation, reachable only through
		/// IBeforeSetPropertyData. It reads the container's PropList rather than the list field.
		/// </summary>
		void IBeforeSetPropertyData.BeforeSetData(object oldValue, object newValue)
		{
			propListState.Uom = ((FormData)container).PropList.Uom;
			propListState.Font = ((FormData)container).PropList.Font;
			propListState.HorizontalFactor = ((FormData)container).PropList.HorizontalFactor;
			propListState.VerticalFactor = ((FormData)container).PropList.VerticalFactor;
		}
	}
	/// <summary>
	/// A plain holder for the four values that UpdateDspUomChange takes as the old display state.
	/// </summary>
	class FormPropListState
	{
		public WinUom Uom;
		public long Font;
		public long HorizontalFactor;
		public long VerticalFactor;
	}
}
