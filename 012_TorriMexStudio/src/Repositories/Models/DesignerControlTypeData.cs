/*
 * Describes a control type offered to a designer: the type to create, whether and with what text
 * it appears in the toolbox, and which model types may use it. Setting CreatedControlType also
 * derives BaseControlType by walking up the inheritance chain to the first type that itself
 * declares a Designer or ToolboxItem attribute.
 */
using TorriMex.Studio.Property;
using System;
using System.Collections.Generic;

namespace TorriMex.Studio.Repositories.Models
{
    public class DesignerControlTypeData
    {
        public Type createdControlType;
        /// <summary>
        /// Shown in the toolbox unless set otherwise.
        /// </summary>
        private bool shownInToolbox = true;

        public Type CreatedControlType
        {
            get { return this.createdControlType; }
            set
            {
                this.createdControlType = value;
                this.SetBaseType();
            }
        }

        private Type baseControlType;

        public Type BaseControlType
        {
            get { return this.baseControlType; }
        }

        public bool ShownInToolbox
        {
            get { return this.shownInToolbox; }
            set { this.shownInToolbox = value; }
        }

        public string ToolboxItemText { get; set; }

        public List<ModelType> AllowedModelTypes { get; set; }

        private void SetBaseType()
        {
            // For example, if the created type has neither attribute but its base class declares a
            // DesignerAttribute, the base class becomes BaseControlType. If no type in the chain
            // declares one, BaseControlType keeps its previous value.
            Type type = createdControlType;
            while (type != null)
            {
                if (TypeHasDesigner(type) || TypeHasToolboxItem(type))
                {
                    this.baseControlType = type;
                    break;
                }
                type = type.BaseType;
            }
        }

        private bool TypeHasDesigner(Type type)
        {
            // Passing false ignores inherited attributes, so each level of the walk is judged only
            // on what it declares itself.
            return type.GetCustomAttributes(typeof(System.ComponentModel.DesignerAttribute), false).Length > 0;
        }

        private bool TypeHasToolboxItem(Type type)
        {
            return type.GetCustomAttributes(typeof(System.ComponentModel.ToolboxItemAttribute), false).Length > 0;
        }


    }
}
