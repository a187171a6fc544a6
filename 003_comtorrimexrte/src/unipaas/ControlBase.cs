// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the control of a form.
using System;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// A control: read from a "control" tag (type letter, name, x, y, width, height, text,
	/// field, picture), bound to a task field, and shown and read through GUI commands.
	/// </summary>
	public abstract class MgControlBase : GuiMgControl, PropParent
	{
		protected readonly PropTable _propTab = new PropTable();
		protected MgFormBase _parentMgForm;
		protected int _ditIdx;
		protected int veeIndx = -1;
		protected Field _field;
		protected string _picture;
		private string _value;
		private bool _isNull;
		private string _prevValue;
		private bool _prevIsNull;
		private int _parentControlIdx = -1;

		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public string Text { get; set; }
		public StorageAttribute DataType { get; protected set; }
		public bool IsRepeatable { get; protected set; }
		public bool IsTableHeaderChild { get; protected set; }
		public bool InControl { get; set; }
		public bool ClipBoardDataExists { get; set; }
		public bool ModifiedByUser { get; set; }
		public bool KeyStrokeOn { get; set; }
		public bool ErrorOccured { get; set; }
		public bool TmpEditorIsShow { get; set; }
		public bool InSetToDefaultValue { get; set; }
		public int DcValId { get; set; }
		public int ControlIsn { get; set; }
		public FieldDef DNObjectReferenceField { get; set; }

		protected MgControlBase()
		{
			DataType = StorageAttribute.ALPHA;
		}

		protected MgControlBase(MgControlType type, MgFormBase parentMgForm, int parentControlIdx)
			: this()
		{
			Type = type;
			_parentMgForm = parentMgForm;
			_parentControlIdx = parentControlIdx;
			if (parentMgForm != null)
				_ditIdx = parentMgForm.CtrlTab.getSize();
		}

		#region XML
		/// <summary>
		/// Reads the control from the "control" tag the parser stands on.
		/// </summary>
		public void fillData(MgFormBase form, int ditIdx)
		{
			_parentMgForm = form;
			_ditIdx = ditIdx;
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			foreach (KeyValuePair<string, string> attr in XmlAttributes.Read(parser))
			{
				switch (attr.Key)
				{
					case "type": Type = (MgControlType)attr.Value[0]; break;
					case "name": Name = attr.Value; break;
					case "x": X = Int32.Parse(attr.Value); break;
					case "y": Y = Int32.Parse(attr.Value); break;
					case "width": Width = Int32.Parse(attr.Value); break;
					case "height": Height = Int32.Parse(attr.Value); break;
					case "text": Text = attr.Value; setProp((int)PropInterface.PROP_TYPE_TEXT, attr.Value); break;
					case "field": setField(attr.Value); break;
					case "picture": _picture = attr.Value; break;
					case "modifiable": setProp((int)PropInterface.PROP_TYPE_MODIFIABLE, attr.Value == "N" ? "0" : "1"); break;
					case "parent": _parentControlIdx = Int32.Parse(attr.Value); break;
				}
			}
			// a control in a table's column shows a value on each row, a tree on each node
			MgControlBase parent = getParent() as MgControlBase;
			IsRepeatable = isTreeControl() || parent != null && Type != MgControlType.CTRL_TYPE_COLUMN
				&& (parent.isTableControl() || parent.Type == MgControlType.CTRL_TYPE_COLUMN);
			IsTableChild = IsRepeatable && !isTreeControl();
		}

		/// <summary>
		/// Remembers the field (by its id in the task) the control shows.
		/// </summary>
		public virtual void setField(string fieldStrID)
		{
			veeIndx = String.IsNullOrEmpty(fieldStrID) ? -1 : Int32.Parse(fieldStrID);
		}

		/// <summary>
		/// Binds the control to its field once the task's fields are known.
		/// </summary>
		internal void InitField()
		{
			if (veeIndx >= 0 && getForm().getTask() != null)
			{
				_field = getForm().getTask().getField(veeIndx) as Field;
				if (_field != null)
					DataType = _field.getType();
			}
		}
		#endregion

		#region properties
		public Property getProp(int id) { return _propTab.get(id); }
		public void setProp(int id, string value) { _propTab.set(id, value, this); }

		public Property GetComputedProperty(int id)
		{
			Property prop = _propTab.get(id);
			if (prop != null)
				prop.ComputeValue();
			return prop;
		}

		public bool GetComputedBooleanProperty(int id, bool defaultValue)
		{
			Property prop = GetComputedProperty(id);
			return prop != null ? prop.getValueBoolean() : defaultValue;
		}

		public bool GetComputedBooleanProperty(PropInterface id, bool defaultValue)
		{
			return GetComputedBooleanProperty((int)id, defaultValue);
		}

		public void checkProp(int id, bool defaultValue)
		{
			if (getProp(id) == null)
				setProp(id, defaultValue ? "1" : "0");
		}

		TaskBase PropParent.GetTask() { return getForm() != null ? getForm().getTask() : null; }

		void PropParent.RefreshProperty(Property prop)
		{
			switch ((PropInterface)prop.Id)
			{
				case PropInterface.PROP_TYPE_TEXT:
					Commands.addAsync(CommandType.SET_TEXT, this, 0, prop.getValue());
					break;
				case PropInterface.PROP_TYPE_VISIBLE:
					Commands.addAsync(CommandType.PROP_SET_VISIBLE, this, 0, prop.getValueBoolean());
					break;
				case PropInterface.PROP_TYPE_ENABLED:
					Commands.addAsync(CommandType.PROP_SET_ENABLE, this, 0, prop.getValueBoolean());
					break;
				case PropInterface.PROP_TYPE_MODIFIABLE:
					Commands.addAsync(CommandType.PROP_SET_READ_ONLY, this, 0, !prop.getValueBoolean());
					break;
			}
		}

		/// <summary>
		/// Sends the text, visibility, enabling and modifiability of the control to the GUI.
		/// </summary>
		public void refreshProperties(bool forceRefresh)
		{
			foreach (PropInterface id in new[] { PropInterface.PROP_TYPE_TEXT, PropInterface.PROP_TYPE_VISIBLE, PropInterface.PROP_TYPE_ENABLED, PropInterface.PROP_TYPE_MODIFIABLE })
			{
				Property prop = GetComputedProperty((int)id);
				if (prop != null)
					prop.RefreshDisplay(forceRefresh);
			}
		}

		public bool expressionSetAsData()
		{
			return false;
		}
		#endregion

		#region value
		/// <summary>
		/// Asks the task for the field's display value and shows it.
		/// </summary>
		public void ComputeAndRefreshDisplayValue(bool forceRefresh)
		{
			if (_field == null || getForm() == null || (!getForm().Opened && !ShouldComputeAndRefreshOnClosedForm()))
				return;
			string value = null;
			bool isNull = false;
			getForm().getTask().getFieldDisplayValue(_field, ref value, ref isNull);
			SetAndRefreshDisplayValue(value, isNull, false);
		}

		/// <summary>
		/// Keeps the value and shows it in the control.
		/// </summary>
		public void SetAndRefreshDisplayValue(string value, bool isNull, bool fromUser)
		{
			_prevValue = _value;
			_prevIsNull = _isNull;
			_value = value;
			_isNull = isNull;
			Commands.addAsync(CommandType.SET_TEXT, this, getDisplayLine(false), isNull ? string.Empty : (value ?? string.Empty));
		}

		public string Value { get { return _value; } }

		protected string getPrevValueInArray(int line) { return _prevValue; }
		protected bool getPrevIsNull() { return _prevIsNull; }
		protected void resetPrevVal() { _prevValue = null; _prevIsNull = false; }

		/// <summary>
		/// Whether the value shown differs from the control's; a choice control shows an index,
		/// whose link value is compared.
		/// </summary>
		protected void UpdateModifiedByUser(string displayedValue)
		{
			if (isChoiceControl() && displayedValue != null)
				displayedValue = getLinkValue(displayedValue, 0) ?? string.Empty;
			ModifiedByUser = displayedValue != null && displayedValue != (_value ?? string.Empty);
		}

		/// <summary>
		/// Checks a typed value against the field: a numeric field takes numbers (or blank) only.
		/// </summary>
		public bool ValidateValue(string value, out ValidationDetails validationDetails)
		{
			validationDetails = new ValidationDetails(value);
			string text = value == null ? string.Empty : value.Trim();
			if (_field != null && _field.getType() == StorageAttribute.NUMERIC && text.Length > 0)
			{
				decimal number;
				if (!decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
				{
					validationDetails.setErrorCode(ErrorCode.STR_ERR_NUM);
					return false;
				}
			}
			validationDetails.setIsNull(_field != null && _field.getType() != StorageAttribute.NUMERIC && text.Length == 0 && _field.getNullValue() != null);
			return true;
		}

		/// <summary>
		/// The stored value of a display text.
		/// </summary>
		public string getMgValue(string dispVal)
		{
			return DisplayConvertor.Instance.disp2mg(dispVal, null, getPIC(), getForm().getTask().getCompIdx(), BlobType.CONTENT_TYPE_UNKNOWN);
		}

		public PIC getPIC()
		{
			return new PIC(_picture ?? (_field != null ? _field.getPicture() : null), DataType, 0);
		}
		#endregion

		#region focus
		/// <summary>
		/// Parks the GUI on this control.
		/// </summary>
		public void SetFocus(MgControlBase ctrl, int line, bool refreshControl, bool activateForm)
		{
			if (refreshControl)
				ComputeAndRefreshDisplayValue(false);
			Commands.addAsync(CommandType.PARK_CTRL, ctrl, line, activateForm);
		}

		/// <summary>
		/// While this control is parked, Enter presses the form's default button; a button or a
		/// multi-line edit takes Enter itself, so then the form has none.
		/// </summary>
		public void refreshDefaultButton()
		{
			Property defaultButton = getForm().GetComputedProperty((int)PropInterface.PROP_TYPE_DEFAULT_BUTTON);
			if (defaultButton == null)
				return;
			bool takesEnter = isButton() || GetComputedBooleanProperty(PropInterface.PROP_TYPE_MULTI_LINE, false);
			Commands.setDefaultButton(getForm(), takesEnter ? null : getForm().getCtrl(defaultButton.getValue()));
		}
		#endregion

		#region tree
		public override GuiMgForm GuiMgForm { get { return _parentMgForm; } }
		public MgFormBase getForm() { return _parentMgForm; }
		public MgFormBase getTopMostForm() { return _parentMgForm != null ? _parentMgForm.getTopMostForm() : null; }
		public int getDitIdx() { return _ditIdx; }
		public Field getField() { return _field; }
		public virtual int GetVarIndex() { return veeIndx; }
		public int getDisplayLine(bool useLastParkedLine) { return _parentMgForm != null && IsRepeatable ? _parentMgForm.DisplayLine : 0; }

		public object getParent()
		{
			return _parentControlIdx >= 0 ? (object)_parentMgForm.getCtrl(_parentControlIdx) : _parentMgForm;
		}

		public MgControlBase getColumnChildControl() { return getColumnChildControl(false); }

		/// <summary>
		/// The control that stands in this column (a header's child only with includeHeader).
		/// </summary>
		public MgControlBase getColumnChildControl(bool includeHeader)
		{
			return Type == MgControlType.CTRL_TYPE_COLUMN ? _parentMgForm.CtrlTab.GetControls(c => c.getParent() == this && (includeHeader || !c.IsTableHeaderChild)).FirstOrDefault() : null;
		}
		public virtual MgFormBase GetSubformMgForm() { return null; }
		#endregion

		#region kinds
		public bool isTextControl() { return Type == MgControlType.CTRL_TYPE_EDIT; }
		public bool isTextOrTreeEdit() { return Type == MgControlType.CTRL_TYPE_EDIT; }
		public bool isCheckBox() { return Type == MgControlType.CTRL_TYPE_CHECKBOX; }
		public bool isRadio() { return Type == MgControlType.CTRL_TYPE_RADIO; }
		public bool isTabControl() { return Type == MgControlType.CTRL_TYPE_TAB; }
		public bool isTableControl() { return Type == MgControlType.CTRL_TYPE_TABLE; }
		// MgControlType names no rich edit or .NET control: forms here hold none
		public bool isTreeControl() { return Type == MgControlType.CTRL_TYPE_TREE; }
		public bool isSubform() { return Type == MgControlType.CTRL_TYPE_SUBFORM; }
		public bool isRichEditControl() { return false; }
		public bool isBrowserControl() { return Type == MgControlType.CTRL_TYPE_BROWSER; }
		public bool IsDotNetControl() { return false; }
		public bool isChoiceControl() { return isComboBox() || isListBox() || isRadio() || isTabControl(); }
		public bool isStatic() { return Type == MgControlType.CTRL_TYPE_LABEL; }
		public bool isFrameSet() { return false; }
		public bool isWideControl() { return false; }
		public bool IsHyperTextButton() { return false; }
		public bool IsMultipleSelectionListBox() { return false; }
		public bool SupportsDataSource() { return isChoiceControl(); }

		public bool isVisible() { return GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_VISIBLE, true); }
		public bool isEnabled() { return GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ENABLED, true); }
		public bool isModifiable() { return GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_MODIFIABLE, true); }

		/// <summary>
		/// A control can take the focus when it is visible, enabled and not a label.
		/// </summary>
		public bool IsParkable(bool moveByTab)
		{
			return !isStatic() && isVisible() && isEnabled();
		}

		public bool IsPasteAllowed() { return isModifiable() && isTextOrTreeEdit(); }
		/// <summary>
		/// A modifiable text box may be edited in a wide: a larger editor of its text.
		/// </summary>
		public bool IsWideAllowed() { return isTextControl() && isModifiable() && IsParkable(false); }

		/// <summary>
		/// Opens the wide of the control (none when it is to close one): true when opened.
		/// </summary>
		public bool onWide(bool forceClose) { return !forceClose && IsWideAllowed() && Commands.ShowWide(this); }
		public void AutoWideModeCheck(int actionCode) { }

		/// <summary>
		/// A choice control shows its data control's values, which the core may have pushed again
		/// since: it is shown again when entered.
		/// </summary>
		public bool ShouldRefreshOnControlEnter() { return isChoiceControl() && _field != null; }
		public virtual bool ShouldComputeAndRefreshOnClosedForm() { return false; }

		/// <summary>
		/// The number of a choice control's items: the values of its data control.
		/// </summary>
		public int getMaxDisplayItems()
		{
			DcValues values = ChoiceValues;
			return values != null ? values.DisplayValues.Length : 0;
		}

		/// <summary>
		/// The indexes of the items the choice control has selected.
		/// </summary>
		public int[] getCurrentIndexOfChoice()
		{
			string selected = Commands.getSelectedIndice(this);
			return selected.Length > 0 ? Array.ConvertAll(selected.Split(','), Int32.Parse) : new int[0];
		}

		/// <summary>
		/// The combo box drops its items down, filled again from its data control.
		/// </summary>
		public void processComboDroppingdown(int line)
		{
			Commands.addAsync(CommandType.SET_TEXT, this, line, Value ?? string.Empty);
			Commands.dropDownCombo(this);
		}

		public void ProcessRichTextAction(int internalEventCode) { }

		private static System.Windows.Forms.InputLanguage _userInputLanguage;

		/// <summary>
		/// While the control is edited the keyboard takes the system's default input language;
		/// restoring brings back the one the user had.
		/// </summary>
		public void SetKeyboardLanguage(bool restoreLanguage)
		{
			GuiThread.Invoke(() =>
			{
				if (!restoreLanguage)
					_userInputLanguage = System.Windows.Forms.InputLanguage.CurrentInputLanguage;
				System.Windows.Forms.InputLanguage.CurrentInputLanguage = restoreLanguage ? _userInputLanguage ?? System.Windows.Forms.InputLanguage.CurrentInputLanguage : System.Windows.Forms.InputLanguage.DefaultInputLanguage;
			}, false);
		}

		/// <summary>
		/// The number (in the menus content) of the context menu the control names, else its
		/// form's; 0 when neither names one.
		/// </summary>
		public int getContextMenuNumber()
		{
			Property prop = GetComputedProperty((int)PropInterface.PROP_TYPE_CONTEXT_MENU);
			return prop != null && prop.getValueInt() > 0 ? prop.getValueInt() : getForm().getContextMenuNumber();
		}

		public void ResetDcValueId() { DcValId = 0; }
		#endregion

		#region rows
		// per-row state of a repeatable control, one entry a row of the table
		protected readonly List<string> _prevValues = new List<string>();
		protected readonly List<bool?> _prevIsNulls = new List<bool?>();
		protected readonly List<bool?> _currReadOnly = new List<bool?>();
		protected readonly List<string[]> _choiceDisps = new List<string[]>();
		protected readonly List<string[]> _orgChoiceDisps = new List<string[]>();
		protected readonly List<string[]> _choiceLinks = new List<string[]>();
		protected readonly List<int[]> _choiceLayerList = new List<int[]>();
		protected readonly List<int[]> _choiceNums = new List<int[]>();
		protected readonly List<object> _dcTableRefs = new List<object>();
		private bool _propsRefreshed;

		/// <summary>
		/// Clears the per-row lists (and, when asked, the properties' row values).
		/// </summary>
		protected void createArrays(bool forceCreation)
		{
			_prevValues.Clear();
			_prevIsNulls.Clear();
			_currReadOnly.Clear();
			_choiceDisps.Clear();
			_orgChoiceDisps.Clear();
			_choiceLinks.Clear();
			_choiceLayerList.Clear();
			_choiceNums.Clear();
			_dcTableRefs.Clear();
		}

		/// <summary>
		/// Grows the per-row lists to the number of rows.
		/// </summary>
		public void updateArrays(int newSize)
		{
			while (_prevValues.Count < newSize)
			{
				_prevValues.Add(null);
				_prevIsNulls.Add(null);
				_currReadOnly.Add(null);
				_choiceDisps.Add(null);
				_orgChoiceDisps.Add(null);
				_choiceLinks.Add(null);
				_choiceLayerList.Add(null);
				_choiceNums.Add(null);
				if (SupportsDataSource())
					_dcTableRefs.Add(null);
			}
		}

		public void updatePrevValArrays(int newSize)
		{
			_propTab.updatePrevValueArrays(newSize);
		}

		protected void updatePrevValArraysForRepeatableProperties(int newSize)
		{
			_propTab.updatePrevValueArrays(newSize);
		}

		public void ResetTablePrevValArray()
		{
			_propTab.clearLabelPrevValueArray();
		}

		protected bool IsFirstRefreshOfProps()
		{
			bool first = !_propsRefreshed;
			_propsRefreshed = true;
			return first;
		}
		#endregion

		#region choices
		/// <summary>
		/// The values of the data control the choice control shows (null when none).
		/// </summary>
		internal DcValues ChoiceValues { get { return getForm().getTask().DataView.getDcValues(DcValId); } }

		/// <summary>
		/// The positions of the value among the control's link values (-1 when absent).
		/// </summary>
		protected internal int[] getIndexOfChoice(string value, int line, bool isNull)
		{
			DcValues values = ChoiceValues;
			int idx = values == null || isNull ? -1 : Array.IndexOf(values.LinkValues, value);
			return new[] { idx };
		}

		protected int[] getLayerFromLinkIdx(int[] indexes)
		{
			return indexes;
		}

		/// <summary>
		/// The link value at the position (from 0) among the values of the control's data control.
		/// </summary>
		public string getLinkValue(string idx, int line)
		{
			DcValues values = ChoiceValues;
			int i;
			return values != null && Int32.TryParse(idx, out i) && i >= 0 && i < values.LinkValues.Length ? values.LinkValues[i] : null;
		}
		#endregion

		#region parent properties
		protected bool haveToCheckParentValue()
		{
			return _parentControlIdx >= 0;
		}

		/// <summary>
		/// True when every parent control has the (boolean) property on.
		/// </summary>
		public bool isParentPropValue(int propId)
		{
			MgControlBase parent = getParent() as MgControlBase;
			while (parent != null)
			{
				if (!parent.GetComputedBooleanProperty(propId, true))
					return false;
				parent = parent.getParent() as MgControlBase;
			}
			return true;
		}

		/// <summary>
		/// Sends the property to the controls whose parent this control is.
		/// </summary>
		public void updateChildrenPropValue(int propId, CommandType commandType, bool val)
		{
			MgFormBase form = getForm();
			for (int i = 0; form != null && i < form.CtrlTab.getSize(); i++)
			{
				MgControlBase child = form.CtrlTab.getCtrl(i);
				if (child.getParent() == this)
				{
					bool childVal = val && child.GetComputedBooleanProperty(propId, true);
					Commands.addAsync(commandType, child, child.getDisplayLine(false), childVal);
					child.updateChildrenPropValue(propId, commandType, childVal);
				}
			}
		}

		/// <summary>
		/// The link (or display) values of the data control this choice control shows.
		/// </summary>
		internal string GetChoiceList(bool links)
		{
			DcValues dcValues = ChoiceValues;
			string[] values = dcValues == null ? null : (links ? dcValues.LinkValues : dcValues.DisplayValues);
			return values == null ? string.Empty : string.Join(",", values);
		}

		public object GetDNControlValue()
		{
			return null;
		}
		#endregion

		#region overridables
		protected virtual TableBehaviour GetTableBehaviour() { return TableBehaviour.READ_ONLY_DB; }
		public virtual void updatePropertyLogicNesting(int propId, CommandType commandType, bool val, bool updateThis) { }
		protected virtual void updateSubformChildrenPropValue(int propId, CommandType commandType, bool val) { }
		public virtual void RefreshSubform() { }
		public virtual void OnSubformClick() { }
		protected virtual bool ShouldDifferentiateControlHitOnTree() { return false; }
		protected virtual bool RaiseControlHitOnTree(bool leftClickWasPressed) { return false; }
		protected virtual bool RaiseControlHitOnLeftClickOfMouseDown() { return false; }
		#endregion
	}

	/// <summary>
	/// The result of checking a typed value.
	/// </summary>
	public class ValidationDetails
	{
		private readonly string _dispValue;
		private ErrorCode _errorCode = ErrorCode.OK;
		private bool _isNull;

		public ValidationDetails(string dispValue)
		{
			_dispValue = dispValue;
		}

		public string getDispValue() { return _dispValue; }
		public ErrorCode getErrorCode() { return _errorCode; }
		public void setErrorCode(ErrorCode errorCode) { _errorCode = errorCode; }
		public bool getIsNull() { return _isNull; }
		public void setIsNull(bool isNull) { _isNull = isNull; }
	}

	public enum ErrorCode
	{
		OK = 0,
		STR_ERR_NUM = 1,
		STR_ERR_DATE = 2,
		STR_ERR_TIME = 3,
		STR_RNG_TXT = 4
	}

	public enum TableBehaviour
	{
		READ_ONLY_DB,
		LIMITED_ITEMS,
		UNLIMITED_ITEMS
	}
}
