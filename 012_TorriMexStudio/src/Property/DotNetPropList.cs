/*
 * Wraps a set of properties kept in the native dll behind the PropListBase interface. Construction
 * opens a DotNetManagedProperties holder on the parent handle. That holder owns the
 * DotNetPropertiesDictionary of broken (locally set) properties, and its CollectionChanged event
 * is relayed up as a dirty notification to the delegate given to the constructor. Inherited values
 * come from ParentPropList, which prefers the property list of a referenced model element and
 * otherwise falls back to a second, owner-less list on the same handle. List values cross the dll
 * boundary as plain integers, while other data types use the base marshaling. Dispose must be
 * called to detach and close the native dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.Specialized;
using TorriMex.Studio.DataElement;
using log4net;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property
{
    public class DotNetPropList : PropListBase, IDisposable
    {
        private DotNetManagedProperties dataProperties;
        private MagicPropList owner;
        //NOTICE If you add new parent property lists MODIFY GetAllowedValuesManaged IMMEDIATELY !
        /// <summary>
        /// get the parent property list by first trying to locate the data element via the owner (if exists) and if fails via parent handle
        /// </summary>
        public override PropListBase ParentPropList
        {
            get
            {
                // The model reference wins. The handle-based fallback is used only when there is
                // no owner, no model, or no referenced element.
                PropListBase retPropList = GetModelDotNetPropList();
                if (retPropList != null)
                    return retPropList;
                else
                    return GetParentPropList();
            }
        }

        /// <summary>
        /// setDirtyDelegate may be null, as it is for the fallback parent list built in
        /// GetParentPropList; adding a null delegate to the event changes nothing.
        /// </summary>
        public DotNetPropList(int parentHandle, SetDirtyDelegate setDirtyDelegate, MagicPropList owner)
        {
            this.owner = owner;
            CreateDataProperties(parentHandle, setDirtyDelegate);
            DirtyPropertiesEvent += setDirtyDelegate;
        }
        
        public override IPropertiesDictionary CreateBrokenProperties()
        {
            // The lambda ignores the key it is given and returns the brokenProperties field as it
            // stands at the time of the call.
            return new BasicPropertiesDictionary((object i) => brokenProperties, new DotNetPropertyFactory());
        }

        public override MapDetails GetMapDetails(object propId)
        {
            // The lookup goes through the ancestor chain, so an inherited property reports its
            // ancestor's map details; the property found must be a DotNetProperty.
            return (GetPropertyFromAncestor(propId) as DotNetProperty).MapDetails;
        }

        protected override MapDetails GetMapDetails(Property prop)
        {
            return ((DotNetProperty)prop).MapDetails;
        }

        private PropListBase GetModelDotNetPropList()
        {
            if (owner != null)
            {
                Utils.MgModel mgModel = owner.Model;

                // A model whose Isn is 0 is treated like no model at all, and the method falls
                // through to null.
                if (mgModel != null && mgModel.Model.Isn != 0)
                {
                    //attach to the referenced model element so we use its proplist
                    IPropertyListContainer referencedElem = (IPropertyListContainer)mgModel.GetModelReference().ReferencedElement;
                    if (referencedElem != null)
                        return referencedElem.PropList.ObjectProperties;
                }
            }

            return null;
        }

        protected override void SetPropertyValue<T>(object propId, T value)
        {
            // After the base stores the value, the broken entry is read back and written again
            // with UpdateValue. PropertyChanged is then raised with that entry as the new value
            // and null as the old one.
            base.SetPropertyValue<T>(propId, value);
            PropertyBase nPropVal;
            brokenProperties.TryGetValue(propId, out nPropVal);
            brokenProperties.UpdateValue(propId, nPropVal);
            OnPropertyChanged(this, new PropertyValueChangedEventArgs("PropertyValue", propId, nPropVal, null));
        }

        public override void SetPropertyExpression(object propId, int expression)
        {
            // The inherited value is captured before BreakProperty and written back afterwards, so
            // the local property created by the break keeps the value that was shown while
            // inherited.
            bool hadParent = IsPropertyInherited(propId);
            object val = null;
            if (hadParent)
                val = GetPropertyValue(propId);
            PropertyBase newProp = BreakProperty(propId);
            if (hadParent)
                SetPropertyValue(propId, val);
            // The expression is written back only when it actually changes, which saves an
            // UpdateValue call for an unchanged expression.
            if (newProp.Expression != expression)
            {
                newProp.Expression = expression;
                brokenProperties.UpdateValue(propId, newProp);
            }
        }

        private PropListBase GetParentPropList()
        {
            // The fallback is created lazily and cached in parentPropList. It is built with no
            // owner and no dirty delegate, so its own ParentPropList is null and the chain stops
            // after one level. A list without an owner never gets a fallback.
            if (parentPropList == null && owner != null)
            {
                parentPropList = new DotNetPropList(dataProperties.Handle, null, null);
            }
            return parentPropList;
        }

        public override IEnumerable<object> ModelProps
        {
            get
            {
                // Whenever a parent exists, the key list comes from the parent, recursively. Only
                // a list without a parent enumerates its own broken keys.
                if (ParentPropList != null)
                    return ParentPropList.ModelProps;

                List<object> objects = new List<object>();
                IEnumerator<object> enumerator = (brokenProperties as DotNetPropertiesDictionary).GetKeysEnumerator();
                while (enumerator.MoveNext())
                    objects.Add(enumerator.Current);
                return objects;

            }
        }

        private void CreateDataProperties(int parentHandle, SetDirtyDelegate setDirtyDelegate)
        {
            // Opens the native dictionary on the parent handle with the fixed primary Isn 479,
            // passing this list as its marshaling data, and exposes the result as
            // brokenProperties.
            this.dataProperties = new DotNetManagedProperties(parentHandle, 479);
            dataProperties.CreateBrokenProperties(this);
            dataProperties.DirtyDataPropertiesEvent += new SetDirtyDelegate(dataProperties_DirtyDataPropertiesEvent);
            this.brokenProperties = dataProperties.BrokenProperties;
        }


        private void dataProperties_DirtyDataPropertiesEvent()
        {
            this.OnDirtyPropertiesEvent();
        }

        //marshal and unmarshal property value, stored in dll
        public override object UnmarshalValue(Property prop, IntPtr val)
        {
            // A ListValue is carried in the IntPtr itself rather than pointed to: a list value of
            // 3 arrives as IntPtr 3 and is returned as int 3. MarshalValue below does the reverse,
            // so the two must stay in step.
            DataTypes dataType = GetMapDetails(prop).DataType;
            if (dataType == DataTypes.ListValue)
            {
                return (int)val;
            }
            return base.UnmarshalValue(prop, val);
        }

        public override IntPtr MarshalValue(Property prop)
        {
            DataTypes dataType = GetMapDetails(prop).DataType;
            if (dataType == DataTypes.ListValue)
            {
                return (IntPtr)prop.GetTypedValue<int>();
            }
            return base.MarshalValue(prop);
        }

        /// <summary>
        /// A null property clones to null; anything else goes through DeepCopy.
        /// </summary>
        public override PropertyBase CloneProperty(PropertyBase prop)
        {
            PropertyBase clone = null;
            if (prop != null)
                clone = prop.DeepCopy();
            return clone;
        }


        public void Dispose()
        {
            dataProperties.Close();
        }
        /// <summary>
        /// Holds the native dictionary for one property list and turns its CollectionChanged events
        /// into the parameterless DirtyDataPropertiesEvent. CreateBrokenProperties must run before
        /// BrokenProperties or Handle are read, since both use the dictionary it creates.
        /// </summary>
        protected class DotNetManagedProperties
        {
            private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            public virtual ILog Log { get { return log; } }
            private DotNetPropertiesDictionary brokenDataProperties;
            private int primaryIsn;
            private int parentHandle;

            public event SetDirtyDelegate DirtyDataPropertiesEvent;

            public IPropertiesDictionary BrokenProperties
            {
                get { return brokenDataProperties; }
            }

            public int Handle
            {
                get { return brokenDataProperties.Handle; }
            }

            public DotNetManagedProperties(int parentHandle, int primaryIsn)
            {
                this.parentHandle = parentHandle;
                this.primaryIsn = primaryIsn;
            }

            public void CreateBrokenProperties(DotNetPropList propList)
            {
                brokenDataProperties = new DotNetPropertiesDictionary(
                     (IntPtr a, object b) =>
                     {

                         // Every element the dictionary asks for is a fresh DotNetProperty,
                         // whatever pointer and data it passes in.
                         return new DotNetProperty();
                     },
                     Log,
                     propList);
                // Open and InitData run before CollectionChanged is subscribed, so loading the
                // initial entries raises no dirty event.
                brokenDataProperties.Open(parentHandle, primaryIsn, DllObjectType.Property);
                brokenDataProperties.InitData();
                brokenDataProperties.CollectionChanged += brokenProperties_CollectionChanged;
            }

            void brokenProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (DirtyDataPropertiesEvent != null)
                    DirtyDataPropertiesEvent();
            }

            public void Close()
            {
                // Unsubscribing first means nothing raised while closing is reported as a dirty
                // change.
                brokenDataProperties.CollectionChanged -= brokenProperties_CollectionChanged;
                brokenDataProperties.Close();
            }
        }
    }
}
