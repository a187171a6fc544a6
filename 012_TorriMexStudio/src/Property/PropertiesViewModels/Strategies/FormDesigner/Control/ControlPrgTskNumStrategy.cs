/*
 * Handles the property that points a subform or frame control at what it runs. The editor and the
 * display converter are both chosen by the control's subform type. SetData resolves the new
 * reference and reads the subtask, program or display-form name from it. It then either fills an
 * empty frame name, or copies the name into the control's Name when that name is inherited or
 * blank. The task is read from the container's properties view model on every access.
 */
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlPrgTskNumStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor,
		IPropertyDisplay, ISetPropertyData, IPropertyHasExpression
	{
		#region ctor

		public ControlPrgTskNumStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm,
			MagicPropListBase list)
			: base(pvm, list)
		{
			this.container = container;
		}

		#endregion ctor

		private IPropertyListContainer container;
		public Task Task { get { return container.PropertiesViewModel.Task; } }

		#region IPropertyUIEditor

		public UITypeEditor GetEditor()
		{
			// FORM and COMPLEX_DISPLAY_FORM have their own editors; every other subform type,
			// SUBTASK included, gets the subtask editor.
			switch (list.SubformType)
			{
				case com.torrimex.util.SubformType.FORM:
					return new ControlSelectProgramUIEditor(container, PropType.PrgtskNum);
				case com.torrimex.util.SubformType.COMPLEX_DISPLAY_FORM:
					return new ComplexIsnBasedDisplayFormUIEditor(container, PropType.PrgtskNum, this.Task);
				default:
					return new SubtaskUIEditor(container, PropType.PrgtskNum, this.Task);

			}
		}
		#endregion IPropertyUIEditor 
		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			// COMMUNICATION subforms are locked on non-model controls and router outlets are
			// always locked; defaultReadOnly is ignored.
			if ((!viewModel.IsModel) && (list.SubformType == com.torrimex.util.SubformType.COMMUNICATION))
			{
				readOnly = true;
			}
			if (list.IsPropertyExistsInModel(PropType.IsRouterOutlet) && list.IsRouterOutlet)
			{
				readOnly = true;
			}
			return readOnly;
		}

		public virtual TypeConverter GetConverter()
		{
			switch (list.SubformType)
			{
				case com.torrimex.util.SubformType.FORM:
					return new ComponentElementReferenceDisplayConverter(MagicObjects.Program, container);
				case com.torrimex.util.SubformType.COMPLEX_DISPLAY_FORM:
					return new DisplayFormConverter(container);
				default:
					return new SubtaskDisplayConverter(container);

			}

		}
		#endregion IPropertyReadOnly

		#region ISetPropertyData

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			string programName = string.Empty;

			// A null value leaves programName empty, and that empty string can still overwrite an
			// inherited Name below.
			if (newValue != null)
			{
				ComponentElementReference componentElement = new ComponentElementReference((ComplexIsn)newValue,this.Task);
				if (list.SubformType == com.torrimex.util.SubformType.SUBTASK)
				{
					// The subtask ISN is turned into its display index under the task path, and
					// the name is then read by that index.
					int selectedSubTaskIndex = this.Task.Program.SubTaskIsnToDisplayIndex(this.Task.Path, componentElement.ReferencedElementKey.Isn);
					programName = this.Task.Program.SubTaskName(this.Task.Path, selectedSubTaskIndex);
				}
				else if (list.SubformType == com.torrimex.util.SubformType.FORM)
				{
					TaskHeader taskHeader = (TaskHeader)componentElement.ReferencedElement;
					programName = taskHeader != null ? taskHeader.Name : "";
				}//Complex display form
				else if (list.SubformType == com.torrimex.util.SubformType.COMPLEX_DISPLAY_FORM)
				{
					var displayForm = componentElement.ReferencedElement as FormData;
					if (displayForm != null)
					{
						programName = displayForm.Name;
					}
				}
			}
			
			// A frame with no frame name takes the resolved name and returns early, so its Name is
			// left untouched.
			if(list.ModelType.IsFrame() && string.IsNullOrEmpty(list.FrameName))
			{
				// Document Router Frame title depends on application open in it 
				list.FrameName = programName;
				return;
			}

		
			// in case of  ISut: need to put the sub task  name in name property
			if (list.IsPropertyInherited(PropType.Name) ||
				(!list.IsPropertyInherited(PropType.Name) && list.Name == ""))
			{
				// Example: a 35-character name is cut to its first 30 characters by Remove(30); a
				// name of 30 or fewer characters is kept as is.
				if (programName.Length > 30)// the field programName in program object  can contain only 30 char
					programName = programName.Remove(30);
				
				list.Name = programName;
			}
		}

		#endregion  ISetPropertyData
		/// <summary>
		/// Expressions are offered only for FORM subforms.
		/// </summary>
		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			return (list.SubformType == com.torrimex.util.SubformType.FORM);
		}
	}
}
