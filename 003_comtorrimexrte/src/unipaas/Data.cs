// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: field definitions, data views, data-control values and value formats.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using com.torrimex.util.Xml;

namespace com.torrimex.unipaas.management.data
{
	/// <summary>
	/// Definition of a task variable, read from a "fldh" tag: id, name, attr (storage letter),
	/// size, picture, default, null_value, null_display.
	/// </summary>
	public class FieldDef
	{
		public static string _default_date;
		protected int _id;
		protected string _varName;
		protected StorageAttribute _type = StorageAttribute.ALPHA;
		protected StorageAttribute _cellsType = StorageAttribute.NONE;
		protected int _size = 30;
		protected string _picture;
		protected string _defaultValue;
		protected string _nullValue;
		protected string _nullDisplay;

		public FieldDef(int id)
		{
			_id = id;
		}

		public int getId() { return _id; }
		public string getVarName() { return _varName; }
		public virtual string getName() { return _varName; }
		public StorageAttribute getType() { return _type; }
		public StorageAttribute getCellsType() { return _cellsType; }
		public int getSize() { return _size; }
		public string getPicture() { return _picture; }
		public string getNullValue() { return _nullValue; }
		public string getNullDisplay() { return _nullDisplay; }

		public string getDefaultValue()
		{
			return _defaultValue ?? getMagicDefaultValue();
		}

		public string getMagicDefaultValue()
		{
			return getMagicDefaultValue(_type);
		}

		/// <summary>
		/// The empty value of a storage type: 0 for numbers, false for logicals, "" otherwise.
		/// </summary>
		public static string getMagicDefaultValue(StorageAttribute type)
		{
			switch (type)
			{
				case StorageAttribute.NUMERIC:
				case StorageAttribute.DATE:
				case StorageAttribute.TIME:
					return "0";
				case StorageAttribute.BOOLEAN:
					return "0";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Reads the field's attributes from the current tag.
		/// </summary>
		public void fillData()
		{
			XmlParser parser = Manager.GetCurrentRuntimeContext().Parser;
			foreach (KeyValuePair<string, string> attr in XmlAttributes.Read(parser))
			{
				switch (attr.Key)
				{
					case "name": _varName = attr.Value; break;
					case "attr": _type = (StorageAttribute)attr.Value[0]; break;
					case "cells_attr": _cellsType = (StorageAttribute)attr.Value[0]; break;
					case "size": _size = Int32.Parse(attr.Value); break;
					case "picture": _picture = attr.Value; break;
					case "default": _defaultValue = attr.Value; break;
					case "null_value": _nullValue = attr.Value; break;
					case "null_display": _nullDisplay = attr.Value; break;
				}
			}
		}
	}

	public class Field : FieldDef
	{
		protected DataViewBase _dataview;

		public Field(int id)
			: base(id)
		{
		}

		public TaskBase getTask()
		{
			return _dataview.Task;
		}
	}

	/// <summary>
	/// The fields of a data view, by id.
	/// </summary>
	public class FieldsTable
	{
		protected readonly List<FieldDef> _fields = new List<FieldDef>();

		protected virtual FieldDef initField(DataViewBase dataview)
		{
			FieldDef fieldDef = new FieldDef(_fields.Count);
			fieldDef.fillData();
			return fieldDef;
		}

		/// <summary>
		/// Adds the field the parser stands on.
		/// </summary>
		public void fillData(DataViewBase dataview)
		{
			_fields.Add(initField(dataview));
		}

		public FieldDef getField(int id)
		{
			return id >= 0 && id < _fields.Count ? _fields[id] : null;
		}

		public FieldDef getField(string name)
		{
			return _fields.Find(f => f.getVarName() == name);
		}

		public int getSize()
		{
			return _fields.Count;
		}
	}

	public abstract class DataViewBase
	{
		protected TaskBase _task;
		protected FieldsTable _fieldsTab;
		protected readonly Dictionary<int, DcValues> _dcValsCollection = new Dictionary<int, DcValues>();
		private bool _emptyDataview;

		public TaskBase Task { get { return _task; } }

		public virtual FieldsTable GetFieldsTab()
		{
			return _fieldsTab;
		}

		public DcValues getDcValues(int dcValId)
		{
			DcValues dcValues;
			_dcValsCollection.TryGetValue(dcValId, out dcValues);
			return dcValues;
		}

		public void setEmptyDataview(bool value)
		{
			_emptyDataview = value;
		}

		public bool isEmptyDataview()
		{
			return _emptyDataview;
		}
	}

	/// <summary>
	/// Display and link values of a data control (choice list).
	/// </summary>
	public class DcValues
	{
		public int Id { get; internal set; }
		public StorageAttribute Type { get; internal set; }
		public bool IsVector { get; internal set; }
		public string[] DisplayValues { get; internal set; }
		public string[] LinkValues { get; internal set; }
		public bool[] NullFlags { get; internal set; }
	}

	public abstract class DcValuesBuilderBase
	{
		public abstract DcValues Build();

		protected DcValues CreateDcValues(bool isVector)
		{
			return new DcValues { IsVector = isVector };
		}

		protected void SetId(DcValues dcValues, int id) { dcValues.Id = id; }
		protected void SetType(DcValues dcValues, StorageAttribute type) { dcValues.Type = type; }
		protected void SetDisplayValues(DcValues dcValues, string[] values) { dcValues.DisplayValues = values; }
		protected void SetLinkValues(DcValues dcValues, string[] values) { dcValues.LinkValues = values; }

		/// <summary>
		/// One flag a value: '1' marks a null.
		/// </summary>
		protected void SetNullFlags(DcValues dcValues, string nullFlags)
		{
			bool[] flags = new bool[nullFlags.Length];
			for (int i = 0; i < nullFlags.Length; i++)
				flags[i] = nullFlags[i] == '1';
			dcValues.NullFlags = flags;
		}

		/// <summary>
		/// Values are separated by commas; a backslash escapes the next character.
		/// </summary>
		protected string[] ParseValues(string valueStr, StorageAttribute type, bool useHex)
		{
			List<string> values = new List<string>();
			StringBuilder current = new StringBuilder();
			for (int i = 0; i < valueStr.Length; i++)
			{
				char c = valueStr[i];
				if (c == '\\' && i + 1 < valueStr.Length)
					current.Append(valueStr[++i]);
				else if (c == ',')
				{
					values.Add(current.ToString());
					current.Length = 0;
				}
				else
					current.Append(c);
			}
			values.Add(current.ToString());
			return values.ToArray();
		}
	}

	/// <summary>
	/// Blob values: a content-type letter, a semicolon, then the content.
	/// </summary>
	public static class BlobType
	{
		public const char CONTENT_TYPE_UNKNOWN = '0';
		public const char CONTENT_TYPE_ANSI = '1';
		public const char CONTENT_TYPE_UNICODE = '2';
		public const char CONTENT_TYPE_BINARY = '3';
		private const string DotNetPrefix = "DN;";

		public static string createFromBytes(byte[] bytes, char contentType)
		{
			return contentType + ";" + Convert.ToBase64String(bytes ?? new byte[0]);
		}

		public static byte[] getBytes(string blob)
		{
			int sep = blob.IndexOf(';');
			return Convert.FromBase64String(sep >= 0 ? blob.Substring(sep + 1) : blob);
		}

		public static char getContentType(string blob)
		{
			return string.IsNullOrEmpty(blob) ? CONTENT_TYPE_UNKNOWN : blob[0];
		}

		public static string createDotNetBlobPrefix(int key)
		{
			return DotNetPrefix + key;
		}
	}

	/// <summary>
	/// A number as it crosses to the core: its invariant decimal text, one byte a character.
	/// </summary>
	public class NUM_TYPE
	{
		private decimal _value;

		public NUM_TYPE()
		{
		}

		public NUM_TYPE(sbyte[] data)
		{
			string text = Encoding.ASCII.GetString((byte[])(Array)data).TrimEnd('\0');
			_value = text.Length == 0 ? 0 : decimal.Parse(text, CultureInfo.InvariantCulture);
		}

		public NUM_TYPE(string text)
		{
			_value = decimal.Parse(text, CultureInfo.InvariantCulture);
		}

		public sbyte[] Data
		{
			get { return (sbyte[])(Array)Encoding.ASCII.GetBytes(ToString()); }
		}

		public void NUM_4_LONG(int value)
		{
			_value = value;
		}

		public int NUM_2_LONG()
		{
			return (int)_value;
		}

		public bool num_is_zero()
		{
			return _value == 0;
		}

		public string toXMLrecord()
		{
			return ToString();
		}

		public override string ToString()
		{
			return _value.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A picture (mask) of a field: 'N' pictures are numeric, other letters are literal mask
	/// characters when they are not '#', 'X', 'A' or '9'.
	/// </summary>
	public class PIC
	{
		private readonly string _mask;
		private readonly StorageAttribute _type;

		public PIC(string mask, StorageAttribute type, int compIdx)
		{
			_mask = mask ?? string.Empty;
			_type = type;
		}

		public string getMask() { return _mask; }
		public StorageAttribute getAttr() { return _type; }

		public bool isNumeric()
		{
			return _type == StorageAttribute.NUMERIC;
		}

		/// <summary>
		/// True for a literal position of an alpha mask such as "###-###".
		/// </summary>
		public bool picIsMask(int pos)
		{
			if (_type != StorageAttribute.ALPHA && _type != StorageAttribute.UNICODE || pos >= _mask.Length)
				return false;
			char c = _mask[pos];
			return c != '#' && c != 'X' && c != 'A' && c != '9' && c != 'U' && c != 'L';
		}

		/// <summary>
		/// The character as it may be typed at the position, or '\0' when it is refused.
		/// </summary>
		public char validateChar(char chr, int pos)
		{
			if (isNumeric())
				return char.IsDigit(chr) || chr == '.' || chr == '-' || chr == ',' ? chr : '\0';
			if (pos < _mask.Length)
			{
				switch (_mask[pos])
				{
					case '#':
					case '9': return char.IsDigit(chr) ? chr : '\0';
					case 'U': return char.ToUpper(chr);
					case 'L': return char.ToLower(chr);
				}
			}
			return chr;
		}
	}

	/// <summary>
	/// Item values as they travel to and from the core: plain text, blobs as BlobType strings.
	/// </summary>
	public static class RecordUtils
	{
		public static string serializeItemVal(string value, StorageAttribute type, StorageAttribute cellsType, bool toBase64)
		{
			return value ?? string.Empty;
		}

		public static string deSerializeItemVal(string value, StorageAttribute type, int size, bool useHex, StorageAttribute cellsType, out int offset)
		{
			offset = value == null ? 0 : value.Length;
			return value;
		}
	}

	/// <summary>
	/// Converts between display text and stored values.
	/// </summary>
	public class DisplayConvertor
	{
		private static readonly DisplayConvertor _instance = new DisplayConvertor();

		public static DisplayConvertor Instance { get { return _instance; } }

		/// <summary>
		/// The stored value of a display text: numbers are normalized (blank is 0), other types
		/// keep the text.
		/// </summary>
		public string disp2mg(string dispValue, string rangeStr, PIC pic, int compIdx, char blobContentType)
		{
			if (pic.isNumeric())
			{
				string text = (dispValue ?? string.Empty).Trim();
				if (text.Length == 0)
					return "0";
				return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			}
			return dispValue;
		}

		public string mg2disp(string mgValue, PIC pic)
		{
			return mgValue;
		}
	}
}

namespace com.torrimex.unipaas.management.data
{
	/// <summary>
	/// The form a data view's content is handed back in.
	/// </summary>
	public enum DataViewOutputType
	{
		XML = 'X',
		DataTable = 'D'
	}
}
