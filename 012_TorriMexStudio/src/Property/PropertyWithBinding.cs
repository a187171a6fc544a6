/*
 * Exposes a member of another object as a property. Value and expression are read and written by
 * reflection along property paths taken from a PropertyDescription, optionally through an
 * IValueConverter. The bound object is either given directly or looked up in the owning
 * MagicPropList under another property type, falling back to that type's default object. At
 * construction, the property subscribes to PropertyChanged on each notifying object reached along
 * both paths and forwards every change to the owner's PropertyChangedCallback. The owner is held
 * through a weak reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Common.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    public class PropertyWithBinding : PropertyBase
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private PropType boundProperty;
        private INotifyPropertyChanged boundObject;
        private PropertyDescription propertyDescription;
        private PropertyInfo[] boundValuePropertyInfoPath;
        private PropertyInfo[] boundExpressionPropertyInfoPath;
        private WeakReference owner;
        private IValueConverter valueConverter;

        /// <summary>
        /// A directly given object wins. Otherwise the object is fetched from the owner on every
        /// read, so it follows later changes to the bound property. The result is null when neither
        /// is set.
        /// </summary>
        private INotifyPropertyChanged BoundObject
        {
            get
            {
                if (boundObject != null)
                {
                    return boundObject;
                }

                if (boundProperty != PropType.None)
                {
                    return GetBoundObjectByPropertyType();
                }

                return null;
            }

            // The setter stores the object back in the owner under boundProperty.
            set
            {
               (owner.Target as MagicPropList).SetPropertyValue(boundProperty, value);
            }
        }

        /// <summary>
        /// The owner's current value is used if it implements INotifyPropertyChanged. Otherwise the
        /// default object for that type is tried, and the result can still be null.
        /// </summary>
        private INotifyPropertyChanged GetBoundObjectByPropertyType()
        {
            var owner = this.owner.Target as MagicPropList;
            var result = owner.GetPropertyValue(boundProperty) as INotifyPropertyChanged;
            if (result == null)
            {
                result = owner.GetPropertyDefaultObject(boundProperty) as INotifyPropertyChanged;
            }

            return result;
        }

        private PropertyInfo[] BoundValuePropertyInfoPath
        {
            get
            {
                // The resolved path is cached after its first successful lookup. A null result is
                // not cached and is looked up again on the next read.
                if (boundValuePropertyInfoPath == null)
                {
                    boundValuePropertyInfoPath = ReflectionUtils.GetPropInfoPath(BoundObject, propertyDescription.ValuePropertyName);
                }

                return boundValuePropertyInfoPath;
            }
        }

        private PropertyInfo[] BoundExpressionPropertyInfoPath
        {
            get
            {
                if (boundExpressionPropertyInfoPath == null)
                {
                    boundExpressionPropertyInfoPath = ReflectionUtils.GetPropInfoPath(BoundObject, propertyDescription.ExpressionPropertyName);
                }

                return boundExpressionPropertyInfoPath;
            }
        }

        /// <summary>
        /// Binds to a fixed object. boundProperty stays PropType.None, so SetValue never writes
        /// back to the owner.
        /// </summary>
        public PropertyWithBinding(PropType propType, INotifyPropertyChanged boundObject , PropertyDescription propertyDescription, PropListBase owner ) : base(propType)
        {
            this.boundObject = boundObject;
            Init(propertyDescription,owner,propType);
        }
        /// <summary>
        /// Binds through the owner, which is asked for the object under boundProperty whenever it
        /// is needed.
        /// </summary>
        public PropertyWithBinding(PropType propType, PropType boundProperty, PropertyDescription propertyDescription, PropListBase owner) : base(propType)
        {
            this.boundProperty = boundProperty;
            Init(propertyDescription, owner, propType);
        }

        private void Init(PropertyDescription propertyDescription, PropListBase owner, PropType propType)
        {
            // A type the factory has no description for binds no value and no expression.
            this.propertyDescription = propertyDescription ?? new PropertyDescription();
            valueConverter = this.propertyDescription.ValueConverter;
            this.owner = new WeakReference(owner);
            // This call must come after owner is stored, because BoundObject may need the owner to
            // find the object.
            InitPropertyChangedHandlers(BoundObject, this.propertyDescription,propType);
        }

        private void InitPropertyChangedHandlers(INotifyPropertyChanged boundObject, PropertyDescription propertyDescription, PropType propType)
        {
            List<INotifyPropertyChanged> pathObjects = new List<INotifyPropertyChanged>();
            // get the value object along the path
            // A path that is not given or does not resolve comes back null and subscribes nothing.
            PropertyInfo[] pathValuePropInfoPath = boundObject.GetPropInfoPath(propertyDescription.ValuePropertyName) ?? new PropertyInfo[0];

            // The walk starts at the root, which itself is not subscribed. For a path A.B, the
            // values of A and then A.B are checked, and each one that notifies is listed.
            object pathObject = boundObject;
            foreach (var propInfo in pathValuePropInfoPath)
            {
                // A null entry is logged and skipped, and pathObject keeps its previous value, so
                // the next step reads from the last object found.
                if (propInfo != null)
                {
                    pathObject = propInfo.GetValue(pathObject, null);
                    if (pathObject is INotifyPropertyChanged)
                    {
                        pathObjects.Add(pathObject as INotifyPropertyChanged);
                    }
                }
                else
                {
                    log.DebugFormat("For PropType:{0}, the propInfo not found in for property in the path {1}",propType, propertyDescription.ValuePropertyName);
                }
            }

            // Reset to the root so the expression path is walked from its start.
            pathObject = boundObject;
            PropertyInfo[] pathExpPropInfoPath = boundObject.GetPropInfoPath(propertyDescription.ExpressionPropertyName) ?? new PropertyInfo[0];
            foreach (var propInfo in pathExpPropInfoPath)
            {
                if (propInfo != null)
                {
                    pathObject = propInfo.GetValue(pathObject, null);
                    // Objects already listed from the value path are skipped, so the handler is
                    // not attached twice to the same object.
                    if ((pathObject is INotifyPropertyChanged) && (!pathObjects.Contains(pathObject)))
                    {
                        pathObjects.Add(pathObject as INotifyPropertyChanged);
                    }
                }
                else
                {
                    log.DebugFormat("For PropType:{0}, the propInfo not found in for property in the path {1}", propType, propertyDescription.ExpressionPropertyName);
                }
            }

            foreach (INotifyPropertyChanged objectToBind in pathObjects)
            {
                objectToBind.PropertyChanged += PropertyWithBinding_PropertyChanged;
            }
        }

        private void PropertyWithBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If the weak reference was cleared, or the owner is not a MagicPropListBase, the
            // change is dropped.
            MagicPropListBase owner = this.owner.Target as MagicPropListBase;
            if (owner != null)
            {
                owner.PropertyChangedCallback(e);
            }
        }

        private void SetValueFromPropertyPath(object boundObject, PropertyInfo[] boundPropertyInfoPath, object newValue)
        {
            // Every step but the last is read to reach the object holding the target, and then the
            // last property is set on it. For example, a path of length 3 reads two values and
            // writes the third. The path needs at least one entry.
            for (int i = 0; i < boundPropertyInfoPath.Length - 1; i++)
            {
                boundObject = boundPropertyInfoPath[i].GetValue(boundObject, null);
            }
            boundPropertyInfoPath[boundPropertyInfoPath.Length - 1].SetValue(boundObject, newValue, null);

            // The dirty callback runs after the write, and only if one is set.
            if (SetDirtyDelegate != null)
            {
                SetDirtyDelegate.Invoke();
            }
            
        }

        public override T GetTypedValue<T>()
        {
            // Without a resolved value path, the result is default(T).
            object typedValue = default(T);
            if (BoundValuePropertyInfoPath != null)
            {
                typedValue = BoundObject.GetValueFromPropertyPath(BoundValuePropertyInfoPath);
                // A null raw value skips the converter. The converter gets T as the target type,
                // with no parameter and no culture.
                if ((valueConverter != null) && (typedValue != null))
                {
                    typedValue = valueConverter.Convert(typedValue, typeof(T), null, null);
                }
            }
            // Cast from object, so the raw or converted value must already be a T. For example, a
            // boxed int cannot be read as double.
            return (T)typedValue;
        }

        public override void SetValue<T>(T value)
        {
            object newValue = value;
            if (valueConverter != null)
            {
                // ConvertBack receives typeof(T), the type of the incoming value, as its target
                // type.
                newValue = valueConverter.ConvertBack(value, typeof(T), null, null);
            }
            // BoundObject is read only once, so the same object is modified and then handed back
            // to the owner.
            var box = BoundObject;
            SetValueFromPropertyPath(box, BoundValuePropertyInfoPath, newValue);
            // For owner-bound properties, the modified object is stored in the owner again. A
            // default object returned for an empty owner entry thereby becomes the owner's value.
            if (boundProperty != PropType.None)
            {
                BoundObject = box;
            }
        }

        public override int Expression
        {
            get
            {
                // Without an expression path, the expression reads as 0 and writes are ignored. A
                // value found on the path must be a boxed int.
                if (BoundExpressionPropertyInfoPath != null)
                {
                    return (int)BoundObject.GetValueFromPropertyPath(BoundExpressionPropertyInfoPath);
                }

                return 0;
            }

            set
            {
                if (BoundExpressionPropertyInfoPath != null)
                {
                    SetValueFromPropertyPath(BoundObject, BoundExpressionPropertyInfoPath, value);
                }
            }
        }
    }
}
