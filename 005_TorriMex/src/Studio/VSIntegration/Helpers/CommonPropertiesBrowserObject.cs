using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using TorriMex.Studio;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;

namespace Studio.VSIntegration.Helpers
{
    /// <summary>
    /// Helper class that can handles collection of PropertyDescriptors and properties browsed
    /// Uses the following functions from:
    /// https://github.com/dotnet/winforms/blob/main/src/System.Design/src/System/ComponentModel/Design/ShellPropertyEngine.cs
    /// GetCommonProperties
    /// SortPropertyDescriptorCollection
    /// PDCompare
    /// GetCommonObjectIndices
    /// GetDictionary
    /// CreateCompositePropertyDescriptors
    /// InitComponentEditForms
    /// 
    /// </summary>
    internal class CommonPropertiesBrowserObject : ICustomTypeDescriptor, ITaskElement, IRefreshable, IPropertiesFilter
    {
        /// <summary>
        /// Holds one CompositePropertyDescriptor per property shared by all selected objects. It is
        /// rebuilt when any composite requests reinitialization.
        /// </summary>
        PropertyDescriptorCollection propertyDescriptorCollection;
        object[] objects;

        public Task Task { get; private set; }
        /// <summary>
        /// Taken from the first sited component in the selection. Returns null when no component is
        /// sited.
        /// </summary>
        public IDesignerHost DesignerHost
        {
            get
            {
                if (objects != null)
                {
                    foreach (object o in objects)
                    {
                        if (o is IComponent && (((IComponent)o).Site != null))
                        {
                            return ((IComponent)o).Site.Container as IDesignerHost;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// objects must be non-null and non-empty, because the merge indexes the first object's
        /// properties. Descriptors are built before Task is looked up.
        /// </summary>
        public CommonPropertiesBrowserObject(object[] objects)
        {
            this.objects = objects;
            InitPropertyDescriptors();
            Task = FindObjectsTask();
        }

        public AttributeCollection GetAttributes()
        {
            return null;
        }

        public string GetClassName()
        {
            return "";
        }

        public string GetComponentName()
        {
            return "";
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Only GetEvents(Attribute[]) answers, with null. The parameterless event members throw.
        /// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            throw new NotSupportedException();
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents()
        {
            throw new NotSupportedException();
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // GetPropertyGridFilterString must be assigned before the grid asks for properties. A
            // null or empty filter returns the full collection.
            string props = GetPropertyGridFilterString();
            if (string.IsNullOrEmpty(props))
            {
                return this.propertyDescriptorCollection;
            }

            List<PropertyDescriptor> desctiptors = new List<PropertyDescriptor>();
            foreach (var pd in propertyDescriptorCollection)
            {
                PropertyDescriptor propertyDescriptor = pd as PropertyDescriptor;
                // Only display names are lower-cased, so a filter containing capitals never
                // matches. For example, the filter "col" keeps "BackColor".
                if (propertyDescriptor.DisplayName.ToLower().Contains(props))
                {
                    desctiptors.Add(propertyDescriptor);
                }
            }
            return new PropertyDescriptorCollection(desctiptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return this.GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Returns the Task of the first designer component's parent form, whose form is cast to
        /// TaskTableDataElementBase&lt;FORM_ITEM&gt;. Returns null when no designer component is
        /// selected.
        /// </summary>
        private Task FindObjectsTask()
        {
            foreach (object o in objects)
            {
                if (o is IDesignerComponent)
                {
                    return ((TaskTableDataElementBase<StudioDllWrapper.FORM_ITEM>)((IDesignerComponent)o).DesignerComponentPeer.ParentForm).Task;
                }
            }
            return null;
        }

        private void InitPropertyDescriptors()
        {
            ArrayList list1 = GetCommonProperties(objects);
            List<CompositePropertyDescriptor> compositePropertyDescriptors = new List<CompositePropertyDescriptor>();
            foreach (PropertyDescriptor[] pds in list1)
            {
                // The composite takes its display name and attributes from the first object's
                // descriptor.
                Attribute[] attributes = new Attribute[pds[0].Attributes.Count];
                pds[0].Attributes.CopyTo(attributes, 0);
                // ReinitializeCallback lets any composite rebuild the whole set and raise Refresh.
                compositePropertyDescriptors.Add(new CompositePropertyDescriptor(pds[0].DisplayName, pds, attributes) { ReinitializeCallback = ReInitPropertyDescriptors });
            }

            this.propertyDescriptorCollection = new PropertyDescriptorCollection(compositePropertyDescriptors.ToArray());
        }

        #region Copied from .NET Framework Source, ShellPropertyEngine Class
        /// <summary>
        ///  Collects a merged dictionary of properties from the given
        ///  set of objects.  A merged dictionary of properties common to
        ///  all objects is returned.  A property will be returned but
        ///  its Attributes and PropertyType may be different from
        ///  property to property.
        /// </summary>
        private static ArrayList GetCommonProperties(object[] objs)
        {
            // Returns an ArrayList of PropertyDescriptor[]. Each array holds one descriptor per
            // object, in the order of objs.
            PropertyDescriptorCollection[] pdColArray = new PropertyDescriptorCollection[objs.Length];
            PropertyDescriptorCollection firstObject = null;

            // 1) Collect the set of properties for each object into an array of
            //    dictionaries.
            //
            for (int l = 0; l < objs.Length; l++)
            {
                PropertyDescriptorCollection props;
                Debug.Assert(objs[l] != null, "Value in component array is null");
                if (objs[l] is ICustomTypeDescriptor)
                {
                    props = ((ICustomTypeDescriptor)objs[l]).GetProperties();
                }
                else
                {
                    props = TypeDescriptor.GetProvider(objs[l]).GetTypeDescriptor(objs[l]).GetProperties();
                }
                // firstObject keeps the first object's unsorted collection, so the final result
                // follows that object's own property order.
                if (firstObject == null)
                {
                    firstObject = props;
                }

                // Always sort by ordinal. There's no guarantee that 
                // properties can't be sorted by alpha, so we'll sort the
                // lists by alpha anyway, but only when we're showing
                // all of the props.
                props = props.Sort();

                // Every list is sorted the same way, which lets the merge below walk them with
                // forward-only cursors.
                pdColArray[l] = props;
            }

            // 2) Walk the master dictionary, which should be the dictionary
            //    with the smallest set of properties.  Entries are removed from
            //    this dictionary if they are either of the wrong data type,
            //    or if they do not appear in all dictionaries.
            //

            Dictionary<string, PropertyDescriptor[]> props1 = new Dictionary<string, PropertyDescriptor[]>();
            PropertyDescriptor[] propsArray = new PropertyDescriptor[objs.Length];
            // propIndex[k] is the cursor into the k-th sorted list. It only moves forward, so each
            // list is scanned about once overall.
            int[] propIndex = new int[propsArray.Length];


            for (int i = 0; i < pdColArray[0].Count; i++)
            {
                PropertyDescriptor prop = pdColArray[0][i];

                //see if this is browsable...if it is not, we need to reject the entire
                //property, not just this item.    
                bool loopResult = prop.Attributes[typeof(MergablePropertyAttribute)].IsDefaultAttribute();

                //Walk the array of hashes, matching properties.  When we have a match, 
                //copy it to a temporary array.  Since properties may appear in random
                //order, if we have a miss seek the property in all remaining unmatched 
                //lists.
                for (int arrayIndex = 1; loopResult && arrayIndex < propsArray.Length; arrayIndex++)
                {
                    //Short circuit the last match, saves a hashtable lookup.
                    if (propIndex[arrayIndex] >= pdColArray[arrayIndex].Count)
                    {
                        // This list is exhausted, so prop cannot occur in it.
                        loopResult = false;
                        break;
                    }

                    PropertyDescriptor otherProp = pdColArray[arrayIndex][propIndex[arrayIndex]];
                    // A match needs both descriptor equality and the same display name.
                    if (prop.Equals(otherProp) && prop.DisplayName.Equals(otherProp.DisplayName))
                    {
                        //Fast match, all is good.  Just increment the current index.
                        propIndex[arrayIndex]++;
                        //See if this is mergable.  We don't have to skip here, since we
                        //will always fall out of the loop after we fai.
                        if (!otherProp.Attributes[typeof(MergablePropertyAttribute)].IsDefaultAttribute())
                        {
                            loopResult = false;
                            break;
                        }
                        propsArray[arrayIndex] = otherProp;
                        continue;
                    }

                    //Missed the primary property array, we have to look around for this.
                    int propSearch = propIndex[arrayIndex];
                    otherProp = pdColArray[arrayIndex][propSearch];
                    loopResult = false;
                    // Scans forward while otherProp sorts at or before prop. Once past it, prop is
                    // absent from this list.
                    while (PDCompare(otherProp, prop) <= 0)
                    {
                        if (prop.Equals(otherProp) && prop.DisplayName.Equals(otherProp.DisplayName))
                        {
                            //its the same, is it 
                            if (!otherProp.Attributes[typeof(MergablePropertyAttribute)].IsDefaultAttribute())
                            {
                                loopResult = false;
                                ++propSearch;
                                break;
                            }
                            loopResult = true;
                            propsArray[arrayIndex] = otherProp;
                            propIndex[arrayIndex] = propSearch + 1;
                            break;
                        }

                        if (++propSearch >= pdColArray[arrayIndex].Count)
                        {
                            break;
                        }

                        otherProp = pdColArray[arrayIndex][propSearch];
                    }

                    if (!loopResult)
                    {
                        // On a miss the cursor stays at the first position not yet passed, so the
                        // next property resumes from there.
                        propIndex[arrayIndex] = propSearch;
                        break;
                    }
                }

                if (loopResult)
                {
                    propsArray[0] = prop;
                    // The array is cloned because propsArray is reused for every property. Keys
                    // are property names, so a duplicate name in the first object makes Add throw.
                    props1.Add(prop.Name, (PropertyDescriptor[])propsArray.Clone());
                }
            }

            return SortPropertyDescriptorCollection(props1, firstObject);
        }

        /// <summary>
        ///  Helper function to compare two property descriptors.
        /// </summary>
        private static int PDCompare(PropertyDescriptor descriptor1, PropertyDescriptor descriptor2)
        {
            // Nulls sort first. Ties on Name are broken by DisplayName, then by the property
            // type's full name.
            if (descriptor1 == null && descriptor2 == null)
            {
                return 0;
            }
            if (descriptor1 == null)
            {
                return -1;
            }
            if (descriptor2 == null)
            {
                return 1;
            }
            int result;
            result = String.Compare(descriptor1.Name, descriptor2.Name);
            if (result == 0)
            {
                result = String.Compare(descriptor1.DisplayName, descriptor2.DisplayName);
            }
            if (result == 0)
            {
                result = String.Compare(descriptor1.PropertyType.FullName, descriptor2.PropertyType.FullName);
            }
            return result;
        }

        /// <summary>
        ///  Sorts in order the property descriptor collection based on the
        ///  given name hash.
        /// </summary>
        private static ArrayList SortPropertyDescriptorCollection(Dictionary<string, PropertyDescriptor[]> dictToSort, PropertyDescriptorCollection keyCollection)
        {
            ArrayList sortedArray = new ArrayList();

            // The IDictionary view of the collection yields names in its stored order. Properties
            // missing from dictToSort are skipped.
            foreach (string key in ((System.Collections.IDictionary)keyCollection).Keys)
            {
                if (dictToSort.Keys.Contains(key))
                {
                    sortedArray.Add(dictToSort[key]);
                }
            }
            return sortedArray;
        }
        #endregion

        public event RefreshDelegate Refresh;

        private void OnRefresh()
        {
            if (this.Refresh != null)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// The descriptors are rebuilt before Refresh, so listeners read the new collection.
        /// </summary>
        private void ReInitPropertyDescriptors()
        {
            this.InitPropertyDescriptors();
            this.OnRefresh();
        }

        public GetPropertyGridFilter GetPropertyGridFilterString
        {
            get;
            set;
        }
    }

    internal class CompositeItemsConverter : TypeConverter
    {
        private PropertyDescriptorCollection propertyDescriptorCollection;
        private TypeConverter origConverter;

        /// <summary>
        /// Every descriptor's converter must expose at least one property, and only its first
        /// property is merged. All of them are merged under the first one's display name.
        /// </summary>
        public CompositeItemsConverter(PropertyDescriptor[] propertyDescriptorsArray)
        {
            ArrayList descList = new ArrayList();

            foreach (var pd in propertyDescriptorsArray)
            {
                descList.Add(pd.Converter.GetProperties(null)[0]);
            }

            var composite = new CompositePropertyDescriptor(((PropertyDescriptor)descList[0]).DisplayName, (PropertyDescriptor[])descList.ToArray(typeof(PropertyDescriptor)), null);
            this.propertyDescriptorCollection = new PropertyDescriptorCollection(new PropertyDescriptor[]
                    {
                        composite
                    });
            // Conversions and standard values are delegated to the first descriptor's original
            // converter.
            this.origConverter = propertyDescriptorsArray[0].Converter;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return this.propertyDescriptorCollection;
        }

        #region Relay methods to original type converter to give it a chance to resolve and create the UITypeEditor

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return this.origConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return this.origConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return this.origConverter.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return this.origConverter.ConvertTo(context, culture, value, destinationType);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // go through all the property descriptors and make sure all the
            // values are valid.

            foreach (PropertyDescriptor propertyDescriptor in this.propertyDescriptorCollection)
            {
                // A value is valid only if every merged converter accepts it.
                if (!propertyDescriptor.Converter.IsValid(value))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return this.origConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return this.origConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return this.origConverter.GetStandardValuesSupported(context);
        }

        #endregion
    }
}
