/*
 * Describes how a grid column should be built for the property it decorates: visibility, header
 * resource key, control type, display index, zoom, converter, length and value limits, and layout
 * weight. The constructor sets defaults, and named arguments on the attribute usage then override
 * them. The two Type-valued properties validate each assigned type in their setters, so a bad type
 * throws ArgumentException as soon as reflection creates the attribute instance.
 */
using TorriMex.Studio.Project;
using System;
using System.Linq;
using System.Reflection;

namespace TorriMex.Studio.Builders
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnPropertiesAttribute : Attribute
    {
        Type templateResourceProviderType;
        Type columnFactoryType;
        string itemsSourceBindingPath;

        public bool IsVisible { get; set; }

        public string HeaderResourceKey { get; set; }

        public ControlTypes ControlType { get; set; }

        public int DisplayIndex { get; set; }

        public ZoomType zoomType { get; set; }

        public Type ValueConverterType { get; set; }
        
        public string CellVisibilityProperty { get; set; }
        
        public int MaxLength { get; set; }

        /// <summary>
        /// Unless a named argument sets it, MinValue is int.MinValue, the smallest possible int.
        /// </summary>
        public int MinValue { get; set; } =  int.MinValue;
        
        public bool AllowNegetiveValue { get; set; }

        public int InitialLength { get; set; }
        
        public bool ForceLTR { get; set; }
        
        public double LayoutWeight { get; set; }

        public Type TemplateResourceProviderType
        {
            get
            {
                return templateResourceProviderType;
            }
            set
            {
                // Validation runs before the assignment, so a rejected type never reaches the
                // backing field.
                ValidateTypeValue(nameof(TemplateResourceProviderType), value, typeof(TorriMex.Common.Controls.ITemplateResourceNameProvider));
                
                templateResourceProviderType = value;
            }
        }

        public string ItemsSourceBindingPath
        {
            get { return itemsSourceBindingPath; }
            set
            {
                itemsSourceBindingPath = value;
            }
        }

        public Type ColumnFactoryType
        {
            get { return columnFactoryType; }
            set
            {
                ValidateTypeValue(nameof(ColumnFactoryType), value, typeof(IColumnFactory));

                columnFactoryType = value;
            }
        }

        public ColumnPropertiesAttribute()
        {
            // These defaults apply to every usage, because named arguments are assigned only after
            // this constructor has run.
            IsVisible = true;
            ControlType = ControlTypes.TextBox;
            DisplayIndex = -1;
            LayoutWeight = 1;
        }

        /// <summary>
        /// The checks run in order: each listed interface against value.GetInterfaces(), which
        /// includes interfaces inherited from base types; then abstractness; then a public
        /// parameterless constructor. The first failure throws. For example, an abstract class
        /// implementing IColumnFactory passes the interface check but fails the abstract check.
        /// </summary>
        private void ValidateTypeValue(string propertyName, Type value, params Type[] interfaces)
        {
            foreach (var iface in interfaces)
            {
                if (!value.GetInterfaces().Contains(iface))
                {
                    throw new ArgumentException(propertyName + " value must be a type that implements " + iface.Name);
                }
            }

            if (value.IsAbstract)
            {
                throw new ArgumentException(
                    "The type assigned to " + propertyName + " must be a concrete class that can be instantiated.");
            }

            if (value.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new ArgumentException(
                    "The type assigned to " + propertyName + " must have a public parameterless constructor.");
            }
        }
    }
}
