/*
 * Holds per-property strategies that the form designer's property view consults for a control.
 * Each class adapts one property by answering interface calls: IsReadOnly, IsVisible,
 * PropertyHasExpression, GetEditor/GetConverter, SetData or Confirm. Answers are read from the
 * shared `list` property list and `viewModel` supplied through ControlStrategyBase. Every
 * IsReadOnly here ignores its defaultReadOnly argument and computes the answer from scratch.
 * Visibility and expression checks usually fall back to the default they are given. A few
 * read-only checks also write to the property list as a side effect, so calling them can change
 * data.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.IOForms.Shapes;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using PropType = TorriMex.Studio.Property.PropType;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	/// <summary>
	/// Drives the static-type property, whose value is picked through ShapeTypesUiEditor and shown
	/// through ControlStaticTypeConveter.
	/// </summary>
	public class ControlStaticTypeStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyUIEditor, IPropertyDisplay
	{
		/// <summary>
		/// Kept only to hand to the shape-type editor built in GetEditor.
		/// </summary>
		private readonly IPropertyListContainer container;

		public ControlStaticTypeStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
		{
			this.container = container;
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool result = false;
			// Because && binds tighter than ||, this reads (text control with non-empty Text) OR
			// rich text. A rich-text control is locked even when its Text is empty.
			if (list.ModelType.IsTextCtrl() && (list.Text.Length > 0) || list.IsRichText())
				result = true;
			return result;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			// Line shapes, static groups and RTF text shown as static hide this property entirely.
			if (list.ModelType.IsLine() || list.IsStaticGroup() || list.IsRtfTextAsStatic())
				return false;
			    return defaultVisibility;
		}

		public UITypeEditor GetEditor()
		{
			return new ShapeTypesUiEditor(container, PropType.StaticType);
		}

		public TypeConverter GetConverter()
		{
			return new ControlStaticTypeConveter();
		}
	}

	public class ControlEnableRichStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		public ControlEnableRichStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list){}
		/// <summary>
		/// Any text control locks the rich toggle. Every other type may edit it.
		/// </summary>
		public bool IsReadOnly(bool defaultReadOnly)
		{
			if (list.ModelType.IsTextCtrl())
				return true;
			return false;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			// Static controls never show the rich toggle, whatever default is passed in.
			if (list.ModelType.IsStatic())
				return false;
			return defaultVisibility;
		}
	}

	public class ControlGroup3dLineStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlGroup3dLineStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// A static group drawn in 3D cannot change this setting. A flat group, or any
			// non-group, stays editable.
			if (list.IsStaticGroup() && list.Style3d.Is3D())
				return true;
			return false;
		}
	}

	public class ControlLineStyleStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		public ControlLineStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Any one of these locks the line style. For example, a control with LineWidth 2 is
			// read-only even if it is flat and not text.
			if (list.ModelType.IsTextCtrl() ||
				list.IsStaticText() ||
				list.LineWidth > 1 ||
				list.Style3d.Is3D())
				return true;
			return false;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			// Hidden only when both hold: a Gui1 control that also shows RTF text as static.
			if (list.ModelType.IsGui1Ctrl() &&  list.IsRtfTextAsStatic())
				return false;
			return defaultVisibility;
		}
	}

	/// <summary>
	/// MustInput is written through SetRadioControlProperty. The same call serves both plain values
	/// (last argument false) and expressions (true).
	/// </summary>
	internal class ControlMustInputStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData, ISetPropertyExpression
	{
		public ControlMustInputStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Outside a model, a control with no data (DataVee equals DATAVEE_NUMBER_NONE_VAL)
			// cannot be made mandatory.
			if (!viewModel.IsModel && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				return true;
			return false;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			viewModel.SetRadioControlProperty(PropType.MustInput, oldValue, newValue, false);
		}

		public void SetExpression(object oldValue, object newValue)
		{
			viewModel.SetRadioControlProperty(PropType.MustInput, oldValue, newValue, true);
		}
	}

	public class ControlAllowDroppingStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		public ControlAllowDroppingStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			var dlls = false;
			// Only rich text with EnableRich on and no data is locked. IsVisible hides the
			// property for all rich text anyway, so the lock shows only where the grid ignores
			// visibility.
			if (list.IsRichText() && list.EnableRich && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				dlls = true;
			return dlls;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.IsRichText())
				return false;
			return defaultVisibility;
		}
	}

	public class ControlAllowDraggingStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
	{
		public ControlAllowDraggingStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool res = false;
			// Same rule as AllowDropping: rich text, EnableRich set and no attached data.
			if (list.IsRichText() && list.EnableRich && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				res = true;
			return res;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.IsRichText())
				return false;
			return defaultVisibility;
		}
	}

	public class ControlTextStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyHasExpression, IPropertyVisible, IPropertyUIEditor
	{
		public ControlTextStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		/// <summary>
		/// The branches are checked in order and the first match wins. The final static branch sets
		/// the value it already holds, so static rich-client or Gui0 controls end up editable.
		/// </summary>
		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool result = false;
			if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines())
			{
				result = true;
			}
			else if (list.ModelType.IsButton() && list.ButtonStyle != CtrlButtonTypeGui.IMAGE)
			{
				result = true;
			}
			else if (list.IsRichText())
			{
				result = true;
			}
			else if (list.ModelType.IsStatic())
			{
				if (list.ModelType.IsRichClientCtrl() || list.ModelType.IsGui0Ctrl())
					result = false;
			}
			return result;
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			// Starts from the caller's default, and only the branches below replace it. For
			// example, a static web-client control gets true. A plain edit control that is not a
			// choice control falls through to the last branch and gets false.
			bool result = defaultHasExpression;
			if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines())
			{
				result = false;
			}
			else if (list.ModelType.IsButton() && list.ButtonStyle != CtrlButtonTypeGui.IMAGE)
			{
				result = false;
			}
			else if (list.IsRichText())
			{
				result = false;
			}
			else if (list.ModelType.IsStatic() &&
				(list.ModelType.IsRichClientCtrl() || list.ModelType.IsGui0Ctrl() || list.ModelType.IsWebClientCtrl()))
			{
				result = true;
			}
			else if (list.IsRichClientGroup())
			{
				result = true;
			}
			else if (!list.ModelType.IsChoice())
			{
				result = false;
			}
			return result;
		}

		public bool IsVisible(bool defaultVisibility)
		{
			if (list.IsRichText())
				return false;
			    return defaultVisibility;
		}

		public UITypeEditor GetEditor()
		{
			// A multi-line static control gets MultiLineEditor. Returning null leaves the grid's
			// default editor in place.
			return ((list.ModelType.IsStatic()) && list.Multiline) ? new ComplexValues.MultiLineEditor() : null;
		}
	}

	public class ControlWallpaperStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlWallpaperStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Same lock rules as the first three branches of ControlTextStrategy.IsReadOnly:
			// static-line text, non-image button, or rich text.
			bool result = false;
			if (list.ModelType.IsTextCtrl() && list.IsTextStaticLines())
			{
				result = true;
			}
			else if (list.ModelType.IsButton() && list.ButtonStyle != CtrlButtonTypeGui.IMAGE)
			{
				result = true;
			}
			else if (list.IsRichText())
			{
				result = true;
			}
			return result;
		}
	}

	public class ControlMultilineVerticalScrollStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlMultilineVerticalScrollStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Two independent checks, and either one locks the property. A tree control is never
			// locked here.
			var res = false;
			if (!viewModel.IsModel && !list.ModelType.IsTree() && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				res = true;
			// Applies even in a model. For example, a non-tree control with Multiline false is
			// read-only whether or not it has data.
			if (!list.ModelType.IsTree() && !list.Multiline)
				res = true;
			return res;
		}
	}

	public class ControlMultilineHorizontalScrollStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlMultilineHorizontalScrollStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool res = false;
			// Same rule as the vertical scroll strategy: no data outside a model, or not
			// multi-line, locks it unless the control is a tree.
			if (!viewModel.IsModel && !list.ModelType.IsTree() && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				res = true;
			if (!list.ModelType.IsTree() && !list.Multiline)
				res = true;
			return res;
		}
	}

	public class ControlMultilineWordwrapScrollStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlMultilineWordwrapScrollStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool dlls = false;
			// Same two-part lock as the other multi-line strategies, keyed on the tree type.
			if (!viewModel.IsModel && !list.ModelType.IsTree() && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				dlls = true;
			if (!list.ModelType.IsTree() && !list.Multiline)
				dlls = true;
			return dlls;
		}
	}

	public class ControlMultilineAllowCrStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlMultilineAllowCrStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// The steps must run in this order. The no-data and Unicode-edit locks are set first.
			// Then a rich-client Unicode multi-line edit with data is released. Then a
			// non-multi-line control is locked regardless.
			bool res = false;
			if (!viewModel.IsModel)
			{
				if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
				{
					res = true;
				}
				else if (list.ModelType.IsEdit() && list.Attribute == StorageAttributeType.UNICODE)
				{
					res = true;
				}
				// This override undoes the Unicode-edit lock just above, but only for rich-client
				// edits that are multi-line and have data.
				if (list.ModelType.IsRichClientCtrl() && list.ModelType.IsEdit() && list.Attribute == StorageAttributeType.UNICODE && list.Multiline && list.DataVee() != DataVeeType.DATAVEE_NUMBER_NONE_VAL)
					res = false;
			}

			// Checked last, so it also applies to models and overrides the release above.
			if (!list.Multiline)
				res = true;
			return res;
		}
	}

	public class ControlModifyInQueryStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		public ControlModifyInQueryStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Only non-model controls can be locked. A model always reports editable here.
			bool dlls = false;
			if (!viewModel.IsModel)
			{
				if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
					dlls = true;
				// A web-client control inside a table is locked. If ModifyInQuery is currently
				// true, it is forced to false as a side effect of this read-only check. The value
				// is cast to bool, so a non-bool value would throw.
				if (viewModel.Control.IsTableChild && list.IsWebClientCtrl())
				{
					if ((bool)viewModel.Control.PropList.GetPropertyValue(PropType.ModifyInQuery))
						viewModel.Control.PropList.SetPropertyValue(PropType.ModifyInQuery, false);
					dlls = true;
				}
			}
			return dlls;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// Routes the change through SetRadioControlProperty as a non-expression value.
			viewModel.SetRadioControlProperty(PropType.ModifyInQuery, oldValue, newValue, false);
		}
	}

	/// <summary>
	/// Readonly logic for the VisibleLines of controls is handled in ControlVisibleLinesStrategy
	/// </summary>
	internal class ControlVisibleLinesStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyDisplay
	{
		public ControlVisibleLinesStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list){}
		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Only combo boxes may edit VisibleLines. Every other control type sees it as
			// read-only.
			if (!list.ModelType.IsComboBox())
				return true;
			return false;
		}

		public TypeConverter GetConverter()
		{
			// The converter receives the property list so it can format the value against the
			// current control.
			return new StringToCharacterConverter(list);
		}
	}
	public class ControlHyperlinkStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlHyperlinkStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Two separate checks that can both set true. A hypertext model is locked, and so is a
			// modifiable edit or RTF text, whether model or not.
			bool res = false;
			if (viewModel.IsModel && list.ModelType.IsHyperText())
			{
				res = true;
			}
			if ((list.ModelType.IsEdit() && list.ModifiableEdit()) || list.IsRtfText())
			{
				res = true;
			}
			return res;
		}
	}

	public class ControlParametersStrategy : ControlStrategyBase, IPropertyReadOnly,  IPropertyUIEditor, IPropertyDisplay, IConfirmResetPropertyData
	{
		private readonly IPropertyListContainer container;

		public ControlParametersStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list, IPropertyListContainer container) : base(pvm, list)
		{
			this.container = container;
		}

		/// <summary>
		/// Locks the parameter list unless the control can carry arguments. Later checks can only
		/// set result to true, and none clears it.
		/// </summary>
		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool result = false;
			// ActiveX, subform and Java controls skip this check. Other controls are locked unless
			// they are a Gui0, rich-client or web-client button, and even those are locked when
			// Trigger is null.
			if (!list.ModelType.IsActiveX() && !list.IsSubForm() && !list.ModelType.IsJavaCtrl())
			{
				if ((!list.ModelType.IsGui0Button() && !list.ModelType.IsRichClientButton() && !list.ModelType.IsWebClientButton()) || list.Trigger == null)
					result = true;
			}
			if (list.IsPropertyExistsInModel(PropType.SubformType))
			{
				// A frame whose subform is RUNTIME_FROM_MODEL, or any control whose SubformType is
				// NONE, has no argument list to edit.
				if (((list.ModelType.IsRCFrame() || list.ModelType.IsGUIFrame()) && list.SubformType == SubformType.RUNTIME_FROM_MODEL)
					|| list.SubformType == SubformType.NONE)
				{
					result = true;
				}
			}
			// Runs only while still editable. When the container is ControlData and more than one
			// component is selected on the parent form, arguments cannot be edited as a group.
			if (!result && container is ControlData forms && forms.ParentForm.GetSelectedComponentsData().Count > 1)
			{
				result = true;
			}

			if (list.IsPropertyExistsInModel(PropType.IsRouterOutlet) && list.IsRouterOutlet)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds the arguments editor for a button from its trigger. It returns null when the
		/// control is not a button, has no Trigger property, or the trigger is unset.
		/// </summary>
		private UITypeEditor GetUiEditorForButton()
		{
			var activeTask = container.PropertiesViewModel.Task;

			var argumentList = (ArgumentList)list.GetPropertyValue(PropType.Parameters);
			// A missing argument list is replaced by an empty one bound to the active task, so the
			// dialog always has a list to fill.
			if (argumentList == null)
				argumentList = new ArgumentList(activeTask);

			if (container.PropList.ModelType.IsButton() && container.PropList.IsPropertyExistsInModel(PropType.Trigger))
			{
				var trigger = (TriggerClass)container.PropList.GetPropertyValue(PropType.Trigger);
				if (trigger != null)
				{
					return new ArgumentsUIEditor(
						new ArgumentsDialogData(
							argumentList,
							activeTask,
							trigger.EventReference, // event source task - where event was made
							activeTask.TaskId,  // run source task - where the event is captured, in this case, in the same task
							container.PropertiesViewModel.Task,
							(int)trigger.InternalEventCode
						),
						container);
				}
			}
			return null;
		}

		/// <summary>
		/// Wraps the shared ArgumentsDialogData setup for a target program or subtask. The target
		/// TaskId is built from prgIsn's Isn and ComponentGlobalIsn plus the given subtask Isn,
		/// where 0 is passed for a program.
		/// </summary>
		private UITypeEditor GetUiEditorForProgramOrSubtask(ArgumentList argumentList, ComplexIsn prgIsn, int subtaskIsn, bool isProgram)
		{
			var taskId = new TaskId(prgIsn.Isn, subtaskIsn, prgIsn.ComponentGlobalIsn);
			return new ArgumentsUIEditor(
					new ArgumentsDialogData(
						argumentList,
						null,
						true, // include subforms argument
						taskId,
						container.PropertiesViewModel.Task,
						isProgram
					),
				container);
		}

		/// <summary>
		/// Picks the editor by control kind. Buttons go to GetUiEditorForButton and may return
		/// null. Subforms that point at another program or a valid subtask get a target-specific
		/// dialog. Everything else falls back to a dialog on the active task.
		/// </summary>
		UITypeEditor IPropertyUIEditor.GetEditor()
		{
			var activeTask = container.PropertiesViewModel.Task;

			var argumentList = (ArgumentList)list.GetPropertyValue(PropType.Parameters);
			if (argumentList == null)
				argumentList = new ArgumentList(activeTask);
			// Records whether the subform branch found a target. It is passed to the fallback
			// dialog even when no target-specific editor was returned.
			bool argumentExist = false;


			if (container.PropList.ModelType.IsButton())
			{
				return GetUiEditorForButton();
			}
			if (container.PropList.IsSubForm())
			{
				var type = (SubformType)container.PropList.GetPropertyValue(PropType.SubformType);
				var prgIsn = (ComplexIsn)container.PropList.GetPropertyValue(PropType.PrgtskNum);
				
				// Describes the current program, so a RUNTIME subform that points back at itself
				// is recognized and sent to the fallback editor.
				var curTaskId = new ComplexIsn(MagicObjects.Program, activeTask.TaskId.programIsn,
					activeTask.TaskId.ComponentGlobalIsn);
				switch (type)
				{
					case SubformType.RUNTIME:
						// RUNTIME with a non-zero Isn counts as having a target, even when it
						// equals the current program and so falls through to the fallback.
						argumentExist = prgIsn != null && prgIsn.Isn != 0;
						// Only load the form for a subform that is dynamically created, because
						// we want to edit its default arguments - in design-time.
						if (prgIsn != null && prgIsn.Isn != 0 && !prgIsn.Equals(curTaskId))
						{
							return GetUiEditorForProgramOrSubtask(argumentList, prgIsn, 0, true);
						}
						break;
					case SubformType.STATIC:
					{
						// A null prgIsn gives index 0. Any index above 0 means the Isn maps to a
						// shown subtask of the current program's path, and that subtask is opened
						// as a non-program target.
						int displayIndex = prgIsn == null
							? 0
							: activeTask.Program.SubTaskIsnToDisplayIndex(activeTask.path, prgIsn.Isn);
						argumentExist = displayIndex > 0;
						if(displayIndex > 0)
							return GetUiEditorForProgramOrSubtask(argumentList, curTaskId, prgIsn.Isn,false);
					}
						break;
				}
			}
			
			// Fallback for non-subform controls and for subforms with no usable target: a dialog
			// over the active task, passing argumentExist as computed above.
			return new ArgumentsUIEditor(new ArgumentsDialogData(argumentList, activeTask,argumentExist, activeTask.TaskId, container.PropertiesViewModel.Task, true),container);
		}

		TypeConverter IPropertyDisplay.GetConverter()
		{
			return new ArgumentsDisplayConverter();
		}

		/// <summary>
		/// Asks for confirmation only when the previous value is a non-empty ArgumentList. A null,
		/// non-list or empty value resets without a prompt. Answering No returns false.
		/// </summary>
		public bool Confirm(object oldValue)
		{
			var result = true;
			var parameters = oldValue as ArgumentList;
			if (parameters != null)
			{
				if (parameters.Count > 0 && MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmDeleteArgumentList_s) == System.Windows.MessageBoxResult.No)
					result = false;
			}
			return result;

		}
	}
	public class ControlIsCachedStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlIsCachedStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			var res = false;
			// Frames whose subform is RUNTIME_FROM_MODEL are locked. Each such check also calls
			// ReInherit on IsCached, so the value is restored from inheritance as a side effect.
			if (list.ModelType.IsRCFrame() || list.ModelType.IsGUIFrame())
			{
				if (list.SubformType == SubformType.RUNTIME_FROM_MODEL)
				{
					list.ReInherit(PropType.IsCached);
					res = true;
				}
			}

			return res;
		}
	}

	public class ControlAutoRefreshStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlAutoRefreshStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			var res = false;
			// The same frame rule as IsCached applies, re-inheriting AutoRefresh.
			if (list.ModelType.IsRCFrame() || list.ModelType.IsGUIFrame())
			{
				if (list.SubformType == SubformType.RUNTIME_FROM_MODEL)
				{
					list.ReInherit(PropType.AutoRefresh);
					res = true;
				}
			}

			// Runs only if the frame rule did not already lock the property. A router outlet has
			// AutoRefresh forced to false and is then locked.
			if (list.IsPropertyExistsInModel(PropType.IsRouterOutlet) && !res && list.IsRouterOutlet)
			{
				list.AutoRefresh = false;
				res = true;
			}

			return res;
		}
	}

	public class ControlTextTypeStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlTextTypeStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public bool IsReadOnly(bool defaultReadOnly)
		{
			var res = false;
			// Only RTF text locks the text type. All other controls stay editable.
			if (list.IsRtfText())
			{
				res = true;
			}
			return res;
		}
	}

	public class ControlLeftCoordinateStrategy : ControlCoordinateStrategy, IPropertyHasExpression
	{
		public ControlLeftCoordinateStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(Axis.X, pvm.Control, pvm, list, PropType.Left) { }

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool result = defaultHasExpression;
			// For a table child whose Placement has a positive X share, the Left value cannot take
			// an expression. With Placement X 0 or no Placement, the caller's default stands.
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.X > 0
				&& Control.ParentForm != null && Control.ParentForm.ControlIsTableSon(Control))
			{
				result = false;
			}
			return result;
		}
	}

	public class ControlTopCoordinateStrategy : ControlCoordinateStrategy, IPropertyHasExpression
	{
		public ControlTopCoordinateStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(Axis.Y, pvm.Control, pvm, list, PropType.Top) { }

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool result = defaultHasExpression;
			// Same rule as Left, but keyed on the Y share of Placement for Top.
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.Y > 0
				&& Control.ParentForm != null && Control.ParentForm.ControlIsTableSon(Control))
			{
				result = false;
			}
			return result;
		}
	}

	public class ControlWidthCoordinateStrategy : ControlCoordinateStrategy, IPropertyReadOnly, IPropertyHasExpression, IPropertyMergable, ISetPropertyData, IAllowInherit
	{
		public ControlWidthCoordinateStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list): base(Axis.X, pvm.Control, pvm, list, PropType.Width) {}

		/// <summary>
		/// Overrides the coordinate base check. Width is locked only for a top-level control (no
		/// ContainerParent) on a rich-client or GUI frame set whose FrameVertical is false. Every
		/// other case is editable.
		/// </summary>
		public override bool IsReadOnly(bool defaultReadOnly)
		{
			bool result = false;
			if (Control != null)
			{
				if (Control.ParentForm.PropList.ModelType.IsRichClientFrameSet() || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
				{
					if (Control.ContainerParent == null && !list.FrameVertical)
						result = true;
				}
			}
			return result;
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool result = defaultHasExpression;
			if (Control != null)
			{
				if (Control.ParentForm.PropList.ModelType.IsRichClientFrameSet() || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
				{
					// That same frame-set case returns true at once, skipping the placement check
					// below.
					if (Control.ContainerParent == null && !list.FrameVertical)
						return true;
				}
			}
			// Reached otherwise. A table child with a positive Placement DX cannot take a width
			// expression.
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.DX > 0
				&& Control.ParentForm != null && Control.ParentForm.ControlIsTableSon(Control))
			{
				result = false;
			}
			return result;
		}

		public bool IsPropertyMergable()
		{
			// With no Control the property stays mergable. On a frame-set form it is never merged
			// across a multi-selection.
			if (Control == null) //return default - true
				return true;
			if (Control.ParentForm.PropList.ModelType.IsRichClientFrameSet() || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
			{
				return false;
			}
			return true;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// Runs only for edits typed into the grid, and not for columns or tables themselves.
			if (originatedFromPropertyGrid && !Control.IsColumn && !Control.IsTable)
			{
				// When IsHebrew holds for the parent form, or for the table parent of a table
				// child, Left is shifted so the right edge stays put as the width changes.
				if (Control.ParentForm.PropList.IsHebrew() || (Control.IsTableChild && Control.ContainerParent.PropList.IsHebrew()))
				{
					using (new Common.Utils.EventsSuppresser(Control.PropList))
					{
						// For example, Left 100 with width going from 50 to 80 gives 100 + 50 - 80
						// = 70. A shift below zero is clamped to 0. The casts assume both values
						// are boxed longs.
						long updatedLeft = Math.Max(0, list.Left + (long)oldValue - (long)newValue); 
						Control.PropList.SetPropertyValue(PropType.Left, updatedLeft);
					}
				}
			}
		}
		/// <summary>
		/// Delegates to the shared coordinate inheritance rule in the base class.
		/// </summary>
		public bool AllowInherit(bool defaultValue)
		{
			return CheckIfInheritIsAllowForCordinate(defaultValue);
		}
	}
}
