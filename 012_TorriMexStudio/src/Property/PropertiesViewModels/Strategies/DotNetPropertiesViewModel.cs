/*
 * Builds a property view model for a .NET control's properties inside a secondary container. It
 * uses reflection on the control's Type to choose converters and storage type names. The task and
 * base list come from the container and its outer view model, so this view model keeps no task of
 * its own. The base list must be assigned before the property lines are built.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Controls;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    class DotNetPropertiesViewModel : PropertiesViewModel
    {
        private Type controlType;

        /// <summary>
        /// The task is read live from the outer container's view model on each access. This relies
        /// on the container set in the constructor being a SecondaryPropertiesContainer.
        /// </summary>
        public override Program.Task Task
        {
            get
            {
                return ((SecondaryPropertiesContainer)this.container).Container.PropertiesViewModel.Task;
            }
        }
        
        public Type ControlType
        {
            get { return controlType; }
        }


        /// <summary>
        /// BaseList is assigned before CreatePropertyLines runs, so that call starts with the list
        /// already in place.
        /// </summary>
        public DotNetPropertiesViewModel(SecondaryPropertiesContainer container, Type controlType)
        {
            this.container = container;
            this.controlType = controlType;
            this.BaseList = container.BasePropList;
            CreatePropertyLines();
        }

        /// <summary>
        /// For a ListValue property, the converter comes from the real CLR property with the same
        /// name on the control type. For example, an enum-typed property gets the standard enum
        /// converter. If there is no such property, or the data type is not ListValue, the
        /// converter for the mapped data type is used instead.
        /// </summary>
        public override TypeConverter GetValueTypeConverter(object propType)
        {
            TypeConverter converter = null;

            DotNetProperty prop = BaseList.GetPropertyFromAncestor(propType) as DotNetProperty;

			if (prop.MapDetails.DataType == DataTypes.ListValue)
			{
				PropertyInfo info = controlType.GetProperty(prop.MapDetails.NameKey);
				if (info != null)
				{
					converter = TypeDescriptor.GetConverter(info.PropertyType);
				}
			}

            if (converter == null)
            {
                converter = TypeDescriptor.GetConverter(PropertyLine.DataTypeToPropType(prop.MapDetails.DataType));
            }

            return converter;
        }

        /// <summary>
        /// specialDisplay is ignored, and the raw value is read straight from the base list.
        /// </summary>
        public override object GetPropertyValue(object propType, bool specialDisplay)
        {
            return BaseList.GetPropertyValue(propType);
        }

        public override string GetClassName()
        {
            return controlType.FullName;
        }

		public override string GetComponentName()
        {
            return Properties.Resources.Properties_s;
        }

        /// <summary>
        /// Returns the same storage-type character for every property, whatever the type.
        /// </summary>
        public override char GetStorageType(PropType propType)
        {
            return 'E';
        }

        /// <summary>
        /// Returns the full CLR type name of the public property named by NameKey. Returns null
        /// when the control type has no such property.
        /// </summary>
        public override string GetDotNetStorageType(PropType propType)
        {
            DotNetProperty prop = (DotNetProperty)BaseList.GetPropertyFromAncestor(propType);
            PropertyInfo info = controlType.GetProperty(prop.MapDetails.NameKey);
            if (info != null)
            {
                return info.PropertyType.FullName;
            }

            return null;
        }
    }
}
