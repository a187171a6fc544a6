/*
 * Keeps the properties set locally on one list ("broken" properties) in a dictionary supplied by
 * the subclass, and resolves every other property by walking up the parent chain. Writing a value
 * or an expression first breaks the property, creating it through the dictionary's factory.
 * ReInherit drops the local copy, and PropertyChanged is raised only if the inherited value exists
 * and counts as changed. MarshalValue and UnmarshalValue convert values to and from native
 * pointers, choosing the conversion from the MapDetails.DataType the subclass reports. Event
 * raising can be suspended with a counter shared by DisableEvents and EnableEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Program.CustomValidators;
using TorriMex.Studio.Utils;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using MarshalObject = TorriMex.Studio.Utils.MarshalObject;

namespace TorriMex.Studio.Property
{
	/// <summary>
	/// A base-class for property-lists
	/// </summary>
    public abstract class PropListBase : IDisableEvents, INotifyPropertyChanged
	{
		/// <summary> brokenProperties contains all the properties that were broken from its inherited value.
		///  Can be null if there are no broken properties. </summary>
		protected IPropertiesDictionary brokenProperties;
		/// <summary>
		/// The parent of this property-list from which non-broken properties are reaped
		/// </summary>
		protected PropListBase parentPropList;

		/// <summary>
		/// Each subclass decides which dictionary type holds its broken properties, such as a
		/// composite of several dictionaries.
		/// </summary>
		public abstract IPropertiesDictionary CreateBrokenProperties();
        
		/// <summary>
		/// The two overloads let callers look up map details by id, or by property inside the
		/// marshalling code; the subclass supplies both.
		/// </summary>
		public abstract MapDetails GetMapDetails(object propId);
        protected abstract MapDetails GetMapDetails(Property prop);

        public abstract IEnumerable<object> ModelProps { get;}

		/// <summary>
		/// Gets the parent property list.
		/// </summary>
		/// <value>
		/// The parent property list.
		/// </value>
		public virtual PropListBase ParentPropList => parentPropList;

		/// <summary>
		/// Gets a non broken
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propId"></param>
		/// <returns></returns>
		protected virtual T GetPropertyValue<T>(object propId)
		{
			// The typed read fails if no list in the chain holds the property, because
			// GetPropertyFromAncestor then returns null.
			return GetPropertyFromAncestor(propId).GetTypedValue<T>();			
		}

		public virtual PropertyBase GetPropertyFromAncestor(object propId)
		{
			//
			// Check for broken property
			//
			PropertyBase ret = GetBrokenProperty(propId);
			//
			// No broken perperty
			//
			if (ret != null ) 
				return ret;


			//
			// If there is no more Ancestors return
			//
			var parent = ParentPropList;
			// Recurses until a list holds a broken copy; returns null at the top of the chain when
			// none does.
			return parent?.GetPropertyFromAncestor(propId);
		}
		public virtual PropertyBase GetBrokenProperty(object propId)
		{
			brokenProperties.TryGetValue(propId, out var ret);
			return ret;
		}		

		/// <summary>
		/// Throws if GetMapDetails returns null for this id.
		/// </summary>
		public bool AllowInheritence(object propId)
		{
			return GetMapDetails(propId).AllowInheritence;
		}
		
		public object GetPropertyValue(object propId)
		{
			return GetPropertyValue<object>(propId);
		}

		protected virtual void SetPropertyValue<T>(object propId, T value)
		{
			// Breaking first makes the value land on this list instead of on an ancestor, and
			// clearing IsAsData marks it as an explicit value.
			var ret = BreakProperty(propId);
			ret.IsAsData = false;
			ret.SetValue(value);
		}

		/// <summary>
		/// Forces the property to be set rather than inherited.
		/// </summary>
		/// <param name="propId"></param>
		public PropertyBase BreakProperty(object propId)
		{
			PropertyBase ret;
			// A second call for the same id reuses the existing broken property instead of
			// replacing it.
			if (!brokenProperties.ContainsKey(propId))
			{
				// The factory receives this list as owner, so the new property is tied to the list
				// that broke it.
				ret = brokenProperties.GetPropertyFactory(propId).CreateProperty(propId, this); // Set any properties that the broken properties needs here.
				brokenProperties.Add(propId, ret);

			}

			// Reads back from the dictionary so the caller gets the instance actually stored,
			// whether new or existing.
			brokenProperties.TryGetValue(propId, out ret);
			return ret;
		}
       
		
		/// <summary>
		/// Set Property based on its ID
		/// </summary>
		public void SetPropertyValue(object propId, object value)
		{
			SetPropertyValue<object>(propId, value);
		}

		public int GetPropertyExpression(object propId)
		{
			var prop = GetBrokenProperty(propId);
			if (prop != null)
				return prop.Expression;
			// Inherited properties have no local expression, so 0 is the "no expression" value;
			// ResetPropertyExpression writes the same 0.
			return 0;
		}

		protected bool PropValueChanged<T>(object propId, T newValue)
		{
			// Answers whether writing newValue would count as a change on this list.
			var prop = GetBrokenProperty(propId);
			//
			// If property is inherited...
			//
			if (prop == null)
				return true;
			//
			// if property is asData...
			//
			if(prop.IsAsData)
				return true;

			var value = GetPropertyValue(propId);
			// Null-safe comparison: a stored null is changed only by a non-null value; otherwise
			// Equals decides, e.g. stored 5 versus new 5 returns false.
			return value == null ? newValue != null : !value.Equals(newValue);
		}
		
		public virtual bool IsPropertyInherited(object propId)
		{
			// Looks only at this list: a property broken on an ancestor still counts as inherited
			// here.
			return !brokenProperties.ContainsKey(propId);
		}
		
		public bool IsPropertyInheritedFromData(object propId)
		{
			var prop = GetBrokenProperty(propId);
			// True only for a locally broken property flagged IsAsData; inherited properties
			// return false.
			return prop != null && prop.IsAsData;
		}
		
		/// <summary>
		/// Resets the property to data (creates clean asData property if property can be set as data)
		/// </summary>
		/// <param name="propId"></param>
		public virtual void ResetToAsData(PropType propId)
		{
			
		}
		
		/// <summary>
		/// Returns true if property can be converted to asData (e.g., Caption is restricted or /mginterrupt in command is not relevant)
		/// </summary>
		public virtual bool CanSetAsData(PropType propId)
		{
			// Default for lists that have no asData support; subclasses override to allow it per
			// property.
			return false;
		}

		public virtual bool IsAsDataCommandSupported(PropType propId)
		{
			return false;
		}

		public bool CanBreakProperty(object propId)
		{
			var prop = GetBrokenProperty(propId);
			// A property can be broken when it is still inherited or is only an asData
			// placeholder; an explicitly set value blocks it.
			return prop == null || prop.IsAsData;
		}

		


		public void ResetPropertyExpression(object propId)
		{
			SetPropertyExpression(propId, 0);
		}

		public virtual void SetPropertyExpression(object propId, int expression)
		{
			// BreakProperty makes sure the expression is stored on this list, creating the broken
			// property if needed.
			BreakProperty(propId).Expression = expression;
		}

		/// <summary>
		/// Re-inherits a broken property from its ancestors (if this property was broken, it deletes its broken value and inherits it from the correct place)
		/// </summary>
		/// <param name="propId"></param>
		public void ReInherit(object propId)
		{
			// Nothing to undo when this list holds no broken copy.
			if (IsPropertyInherited(propId))
				return;

			var originalProperty = GetBrokenProperty(propId);

			bool isInheritedPropChanged = true;
			// The clone is taken before removal so the old state can be sent as the event's old
			// value; it is null for property kinds that CloneProperty does not copy.
			var isAsDataProperty = CloneProperty(originalProperty);
			var originalValue = GetPropertyValue(propId);

			// After this removal, GetPropertyFromAncestor and PropValueChanged resolve through the
			// parent chain.
			brokenProperties.Remove(propId);
			
			var toBeInherited = GetPropertyFromAncestor(propId);
			// check only if the value was as data that it's changed before from this value:
			if(isAsDataProperty != null)
			{
				isInheritedPropChanged = PropValueChanged<object>(propId, originalValue);
			}
			
			// Bound properties and ids that no ancestor holds raise no event.
			if (isInheritedPropChanged && toBeInherited != null && !(toBeInherited is PropertyWithBinding))
			{
				OnPropertyChanged(this, new PropertyValueChangedEventArgs("PropertyValue", propId, toBeInherited, isAsDataProperty));
			}
		}


		public virtual object UnmarshalValue(Property prop, IntPtr val)
		{
			object ret = null;
			// The narrow numeric cases below all start from this 32-bit truncation of the pointer
			// value.
			var intVal = (int)val;
			var mapDetails = GetMapDetails(prop);
			switch (mapDetails.DataType)
			{
				case DataTypes.Model:
					// Pointer-carrying types are rebuilt through MarshalObject with a factory for
					// the managed type; the same pattern is used in the cases below.
					ret = MarshalObject.UnMarshalAndFreeConvertible<MG_MODEL_ITEM>((ptr, data) => new MgModel(), val);
					break;
				case DataTypes.Placement:
					ret = MarshalObject.UnMarshalAndFreeConvertible<PLACEMENT_ITEM>((ptr, data) => new Placement(), val);
					break;
				case DataTypes.ListValue:
					if (mapDetails.EnumType != null)
						ret = Enum.ToObject(mapDetails.EnumType, intVal);
					break;
				case DataTypes.Sshort:
					ret = (short)intVal;
					break;
				case DataTypes.Ushort:
					ret = (ushort)intVal;
					break;
				case DataTypes.ObjectIsn:
				case DataTypes.Slong:
					ret = (long)intVal;
					break;
				case DataTypes.Ulong:
					// Reinterprets the bits as unsigned, e.g. intVal -1 becomes 4294967295.
					ret = (ulong)(uint)intVal;
					break;
				case DataTypes.Schar:
				case DataTypes.Uchar:
					// The value is cut to 16 bits, e.g. 65 becomes 'A'; when an enum type is set,
					// that char code is converted to the enum member instead.
					var ch = (char)intVal;
					if (mapDetails.EnumType != null)		// Programming language is enum
						ret = Enum.ToObject(mapDetails.EnumType, (ushort)ch);
					else
						ret = ch;
					break;
				case DataTypes.ZString:
					ret = MarshalObject.UnmarshalAndFreeAnsi(val);
					break;
				case DataTypes.Boolean:
					// Only positive values count as true; 0 and negatives give false.
					ret = intVal > 0;
					break;
				case DataTypes.MgVar:
					ret = MarshalObject.UnMarshalAndFreeConvertible<TASK_ELEMENT_ID>((ptr, data) => new ReferencedKey(), val);
					break;
				case DataTypes.UnicodeStr:
					ret = MarshalObject.UnmarshalAndFreeUnicode(val);
					break;
				case DataTypes.PublicObject:
					// The ComplexIsn needs the object kind, taken from the property type by
					// PropertyTypeToMagicObject.
					ret = MarshalObject.UnMarshalAndFreeConvertible<COMPLEX_ISN>((ptr, data) => new ComplexIsn(PropertyTypeToMagicObject(prop.propType)), val);
					break;
				case DataTypes.Value:
					ret = MarshalObject.UnMarshalAndFreeConvertible<MGVAL_ITEM>((ptr, data) => new MgVal(), val);
					break;
				case DataTypes.ClassidEx:
					ret = MarshalObject.UnMarshalAndFreeConvertible<CLSID_EX_ITEM>((ptr, data) => new ClsidEx(), val);
					break;
				case DataTypes.Typelib:
					ret = MarshalObject.UnMarshalAndFreeConvertible<TYPELIB_INFO_ITEM>((ptr, data) => new TypeLibInfo(), val);
					break;
				case DataTypes.Buffer:
					ret = MarshalObject.UnMarshalAndFreeConvertible<MGBUFFER_ITEM>((ptr, data) => new MgBuffer(), val);
					break;
				case DataTypes.PosLen:
					// PosLen and None are not converted and return null.
					break;
				case DataTypes.Trigger:
					ret = MarshalObject.UnMarshalAndFreeConvertible<TRIGGER_CLASS>((ptr, data) => new TriggerClass((Task)null), val);
					break;
				case DataTypes.None:
					break;
			}
			return ret;
		}

        public virtual IntPtr MarshalValue(Property prop)
        {
            // Stays IntPtr.Zero for unhandled types, a null string, false, and ListValue without
            // an enum type.
            var val = IntPtr.Zero;
            MapDetails mapDetails = GetMapDetails(prop);
            switch (mapDetails.DataType)
            {
                case DataTypes.Model:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<MgModel>()); 
                    break;
                case DataTypes.Placement:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<Placement>()); 
                    break;
                case DataTypes.ListValue:
                    if (mapDetails.EnumType != null)
                        val = (IntPtr)prop.GetTypedValue<int>();
                    break;
                case DataTypes.Sshort:
                    val = (IntPtr)(int)prop.GetTypedValue<short>();
                    break;
                case DataTypes.Ushort:
                    val = (IntPtr)(int)prop.GetTypedValue<ushort>();
                    break;
                case DataTypes.ObjectIsn:
                case DataTypes.Slong:
                    val = (IntPtr)(int)prop.GetTypedValue<long>();
                    break;
                case DataTypes.Ulong:
                    val = (IntPtr)(int)prop.GetTypedValue<ulong>();
                    break;
                case DataTypes.Schar:
                case DataTypes.Uchar:
                    if (mapDetails.EnumType != null)        // Programming language is enum
                        val = (IntPtr)prop.GetTypedValue<int>();
                    else
                        val = (IntPtr)(int)prop.GetTypedValue<char>();
                    break;
                case DataTypes.ZString:
                case DataTypes.UnicodeStr:
                    var propValue = prop.GetTypedValue<string>();
                    // ZString is encoded as ANSI and UnicodeStr as UTF-16, each in COM task
                    // memory.
                    if (propValue != null && mapDetails.DataType == DataTypes.ZString)
                        val = Marshal.StringToCoTaskMemAnsi(propValue);
                    else if (propValue != null)
                        val = Marshal.StringToCoTaskMemUni(propValue);                       
                    break;
                case DataTypes.Boolean:
                    // Boolean becomes 1 for true and stays zero for false, matching the "greater
                    // than 0" test in UnmarshalValue.
                    if (prop.GetTypedValue<bool>())
                        val = (IntPtr)1;
                    break;
				case DataTypes.Trigger:
					val = MarshalObject.MarshalConvertible(prop.GetTypedValue<TriggerClass>());
					break;
				case DataTypes.PublicObject:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<ComplexIsn>()); 
                    break;
                case DataTypes.MgVar:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<ReferencedKey>()); 
                    break;
                case DataTypes.ArgList:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<ArgumentList>()); 
                    break;
                case DataTypes.CustomProperties:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<CustomPropertiesList>());
                    break;
				case DataTypes.CustomValidators:
					val = MarshalObject.MarshalConvertible(prop.GetTypedValue<CustomValidatorsList>());
					break;
				case DataTypes.Value:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<MgVal>());
                    break;
                case DataTypes.Proplist:
                    var childPropList = prop.GetTypedValue<MagicPropList>();
                    // A child property list is not marshalled as data; only its ModelType value is
                    // passed.
                    val = (IntPtr)(int)childPropList.ModelType;
                    break;
                case DataTypes.Buffer:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<MgBuffer>());
                    break;
                case DataTypes.Typelib:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<TypeLibInfo>());
                    break;
                case DataTypes.ClassidEx:
                    val = MarshalObject.MarshalConvertible(prop.GetTypedValue<ClsidEx>());
                    break;
                case DataTypes.None:

                    break;
            }
            return val;
        }


        public static MagicObjects PropertyTypeToMagicObject(PropType propType)
        {
            // Maps a property type to the kind of object its ComplexIsn refers to; UnmarshalValue
            // uses it for PublicObject values.
            switch (propType)
            {
                case PropType.Model:
                case PropType.CellModel:
                    return MagicObjects.Model;
                case PropType.HelpScr:
                case PropType.Tooltip:
                case PropType.Prompt:
                case PropType.ZoomButtonTooltip:
                    return MagicObjects.Help;
                case PropType.SelectProgram:
                    return MagicObjects.Program;
                case PropType.SourceTable:
                case PropType.DataSrcNum:
                    return MagicObjects.File;
                case PropType.PrgtskNum:
                case PropType.SubtaskId:
                    return MagicObjects.Program;
                case PropType.PulldownMenu:
                case PropType.ContextMenu:
                case PropType.NavigationDrawerMenu:    
                    return MagicObjects.Menu;
                case PropType.DisplayField:
                case PropType.LinkField:
                    return MagicObjects.Field;
                case PropType.Index:
                case PropType.DatasourceKey:
                case PropType.DatasourceDefaultPosition:
                case PropType.DatasourceParentLocateIndex:
                    return MagicObjects.Key;
            }
            // Every property type not listed above maps to None.
            return MagicObjects.None;
        }



        /// <summary>
		/// Clones a property. Doesn't clone proplists!
		/// </summary>
		/// <param name="prop"></param>
		/// <returns></returns>
		public virtual PropertyBase CloneProperty(PropertyBase prop)
		{
			PropertyBase ret = null;
			// Returns null for null input, bound properties, types without map details, and the
			// list-like types Proplist, ArgList, CustomProperties and CustomValidators; every
			// other property is deep-copied.
			if (prop != null && !(prop is PropertyWithBinding) && GetMapDetails(prop.propType) != null && GetMapDetails(prop.propType).DataType != DataTypes.Proplist &&
				GetMapDetails(prop.propType).DataType != DataTypes.ArgList && GetMapDetails(prop.propType).DataType != DataTypes.CustomProperties && GetMapDetails(prop.propType).DataType != DataTypes.CustomValidators)
				ret = prop.DeepCopy();

			return ret;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="e">The <see cref="PropertyValueChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events are dropped, not queued, while disabled.
			if (CanRaiseEvents && PropertyChanged != null)
			{
				PropertyChanged(sender, e);
			}
		}

		public event DataElement.SetDirtyDelegate DirtyPropertiesEvent;


		/// <summary>
		/// Raises the DirtyPropertiesEvent event.
		/// </summary>
		protected void OnDirtyPropertiesEvent()
		{
			// Unlike PropertyChanged, this event is not muted by DisableEvents.
			if (DirtyPropertiesEvent != null)
			{
				DirtyPropertiesEvent();
			}
		}

		private int disableEventsCount;
		/// <summary>
		/// Calls nest: two DisableEvents calls need two EnableEvents calls before events flow
		/// again.
		/// </summary>
		public bool CanRaiseEvents => disableEventsCount == 0;

		public void EnableEvents() { disableEventsCount--; }
		public void DisableEvents() { disableEventsCount++;}
	}
}
