/*
 * Wraps a single property of a primary prop list as its own data element, so that property can
 * have its own properties view, validation rules and dirty flag. The container and its PropList
 * are captured at construction. Isn is the property type itself, and conversion to or from a DLL
 * element is not supported. For ObjectProperties, the view model and validation use the .NET type
 * found by GetDotNetObjectType and GetDotNetAssemblyId; any other property type gets a control
 * view model.
 */
using System;
using System.Threading.Tasks;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Properties;


namespace TorriMex.Studio.Property
{
    public class SecondaryPropertiesContainer : TableDataElementBase<object>, Program.ITaskElement
    {
        private PropType propType;
        private MagicPropList primaryPropList;

        public IPropertyListContainer Container;


        /// <summary>
        /// Isn is the integer value of the wrapped PropType; setting it throws.
        /// </summary>
        public override int Isn
        {
            get
            {
                return (int)propType;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override int HeaderIsn
        {
            get;
            set;
             
        }

        public bool IsDirty
        {
            get;
            set;
        }

        /// <summary>
        /// For ObjectProperties, BreakProperty is called on the primary list each time this is
        /// read, before the base value is returned.
        /// </summary>
        public override Object Properties
        {
            get
            {
                if (propType == PropType.ObjectProperties) 
                {
                    primaryPropList.BreakProperty(propType);
                }
                return base.Properties;
            }
        }


        /// <summary>
        /// The primary list is read from the container once; a later change to container.PropList
        /// does not reach this instance.
        /// </summary>
        public SecondaryPropertiesContainer(IPropertyListContainer container, PropType propType)
        {
            Container = container;
            primaryPropList = container.PropList;
            this.propType = propType;
            // Routes the base class's dirty notifications to SetDirty, which only raises the
            // IsDirty flag.
            SetDirtyDelegate = new SetDirtyDelegate(SetDirty);
        }

        /// <summary>
        /// Both conversions throw NotSupportedException, so this element cannot be converted to or
        /// from a DLL element.
        /// </summary>
        protected override void ConvertToDllElement(object dllElement)
        {
            throw new NotSupportedException();
        }

        protected override void ConvertFromDllElement(object dllElement)
        {
            throw new NotSupportedException();
        }

        public override Int32? PropertiesParentHandle
        {
            get
            {
                // Properties are parented to the primary list's handle.
                return primaryPropList.Handle;
            }

        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            PropertiesViewModel pvm;
            if (propType == PropType.ObjectProperties)
            {
                // The type name and assembly id come from the container's current PropList. If no
                // type is found, GetType yields null and the view model is built with null.
                var dotNetTypeName = Container.PropList.GetDotNetObjectType();
                var type = ProjectManager.GetAssembly(Container.PropList.GetDotNetAssemblyId()).GetType(dotNetTypeName);
                pvm = new DotNetPropertiesViewModel(this, type);
                // IsModel is copied from the container's view model, which must already exist.
                pvm.IsModel = Container.PropertiesViewModel.IsModel;
            }
            else
            {
                pvm = new ControlPropertiesViewModel(this);
                pvm.IsModel = true;
            }
            return pvm;
        }

        public void SetDirty()
        {
            IsDirty = true;
        }

        public override PropListBase CreatePropList()
        {
            if (!primaryPropList.IsPropertyInherited(propType))
                return primaryPropList.GetBrokenProperty(propType).GetTypedValue<PropListBase>();
            else
                return base.CreatePropList();
        }


        public virtual string Title
        {
            get
            {
                // Built from the properties view model, so that model must exist before Title is
                // read.
                return PropertiesViewModel.GetComponentName() + ": " + PropertiesViewModel.GetClassName();
            }
        }

        public override string PropertyListTitle
        {
            get
            {
                return Resources.Control_s + " " + Resources.Properties_s;
            }
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            if (propType == PropType.ObjectProperties)
            {
                // Only ObjectProperties gets the .NET rule set; every other property type uses the
                // base rules.
                return new Validation.PropertiesValidation.ValidationRules.Tasks.Control.DotNetPropertiesValidationRulesSet(this);
            }
            else
            {
                return base.CreateValidationRulesSet();
            }
        }

        public Program.Task Task
        {
            get
            {
                return PropertiesViewModel.Task;
            }
        }
    }
}
