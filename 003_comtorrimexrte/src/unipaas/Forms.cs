// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: forms, controls and their properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.gui
{
	/// <summary>
	/// A property of a form or control: its value as text, or an expression the core computes.
	/// </summary>
	public class Property
	{
		private readonly PropParent _parent;
		private string _value;
		private string _orgValue;

		public int Id { get; private set; }
		public int ExpressionId { get; set; }
		public bool AlreadyInCompute { get; set; }

		internal Property(int id, PropParent parent, string value)
		{
			Id = id;
			_parent = parent;
			_value = value;
			_orgValue = value;
		}

		public string getValue() { return _value; }
		public void setValue(string value) { _value = value; }

		private readonly List<string> _prevValues = new List<string>();

		internal void updatePrevValueArray(int newSize)
		{
			while (_prevValues.Count < newSize)
				_prevValues.Add(null);
		}

		internal void clearPrevValueArray()
		{
			_prevValues.Clear();
		}

		public void InsertPrevValAt(int idx)
		{
			if (idx <= _prevValues.Count)
				_prevValues.Insert(idx, null);
		}

		public void RemovePrevValIndexAt(int idx)
		{
			if (idx < _prevValues.Count)
				_prevValues.RemoveAt(idx);
		}

		public int getValueInt()
		{
			int result;
			Int32.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
			return result;
		}

		public bool getValueBoolean()
		{
			return _value == "1" || _value == "Y" || "true".Equals(_value, StringComparison.OrdinalIgnoreCase);
		}

		public bool isExpression()
		{
			return ExpressionId > 0;
		}

		/// <summary>
		/// The value, computed by the core first when the property is an expression.
		/// </summary>
		public bool GetComputedValueBoolean()
		{
			ComputeValue();
			return getValueBoolean();
		}

		internal void ComputeValue()
		{
			TaskBase task = _parent.GetTask();
			if (isExpression() && task != null)
				_value = task.CalculateExpression(ExpressionId, StorageAttribute.ALPHA, 0, true, StorageAttribute.NONE) ?? _value;
		}

		public void SetStudioValueAsOrgValue()
		{
			_orgValue = _value;
		}

		public void RefreshDisplay(bool forceRefresh)
		{
			_parent.RefreshProperty(this);
		}
	}

	/// <summary>
	/// Something that holds properties: a form or a control.
	/// </summary>
	public interface PropParent
	{
		TaskBase GetTask();
		void RefreshProperty(Property prop);
	}

	/// <summary>
	/// Properties by id.
	/// </summary>
	public class PropTable
	{
		private readonly Dictionary<int, Property> _props = new Dictionary<int, Property>();

		public Property getPropById(int id)
		{
			return get(id);
		}

		/// <summary>
		/// Row operations on the properties' per-row values.
		/// </summary>
		public void InsertAt(int idx)
		{
			foreach (Property prop in _props.Values)
				prop.InsertPrevValAt(idx);
		}

		public void RemoveAt(int idx)
		{
			foreach (Property prop in _props.Values)
				prop.RemovePrevValIndexAt(idx);
		}

		public void clearLabelPrevValueArray()
		{
			foreach (Property prop in _props.Values)
				prop.clearPrevValueArray();
		}

		internal void updatePrevValueArrays(int newSize)
		{
			foreach (Property prop in _props.Values)
				prop.updatePrevValueArray(newSize);
		}

		internal Property get(int id)
		{
			Property prop;
			_props.TryGetValue(id, out prop);
			return prop;
		}

		internal void set(int id, string value, PropParent parent)
		{
			Property prop = get(id);
			if (prop == null)
				_props[id] = new Property(id, parent, value);
			else
				prop.setValue(value);
		}
	}

	/// <summary>
	/// The controls of a form, by their index in the form.
	/// </summary>
	public class ControlTable
	{
		private readonly List<MgControlBase> _controls = new List<MgControlBase>();

		public void addControl(MgControlBase ctrl)
		{
			_controls.Add(ctrl);
		}

		public MgControlBase getCtrl(int idx)
		{
			return idx >= 0 && idx < _controls.Count ? _controls[idx] : null;
		}

		public MgControlBase getCtrl(string name)
		{
			return _controls.Find(c => c.Name == name);
		}

		public int getSize()
		{
			return _controls.Count;
		}

		public IList<MgControlBase> GetControls(Predicate<MgControlBase> predicate)
		{
			return _controls.FindAll(predicate);
		}
	}
}
