/*
 * Controls the task-variable display name. It is hidden for models and for fields with no view
 * model type, and unlocked for non-virtual fields and for real RTF resource fields.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldTaskVarDisplayNameStrategy : FieldStrategyBase, IPropertyVisible,IPropertyReadOnly
    {
        IPropertyListContainer container;
        public FieldTaskVarDisplayNameStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
            this.container = propertyListContainer;
        }
        
        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisible = defaultVisibility;
            if (IsModel ||(this.FieldViewModelType ==FieldViewModelType.None))
            {
                isVisible =false;
            }
           return isVisible;
        }

        /// <summary>
        /// This can only unlock. When neither condition holds, the grid's default passes through
        /// unchanged, so a virtual non-RTF field stays as the default says.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if ((this.FieldViewModelType == FieldViewModelType.RtfResource && !IsModel) || !this.IsVirtual)
                {
                    defaultReadOnly = false;
                }
            return defaultReadOnly;
        }
        

      }
}
