/*
 * Base for field rules: it gives subclasses typed views of the validated DataElement, as a model
 * or a field, and COM-related tests on its property list. Its own Validate and CheckerValidate
 * return empty results, so a subclass overrides only the path it needs. The Fld property finds the
 * field whether the element is a field itself or a logic or data-view variable operation.
 */
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.DataView.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field
{
    class FieldValidationRuleBase : ValidationRuleBase
    {
        #region Properties

        /// <summary>
        /// Cache for the Fld property; it keeps its last value when DataElement matches none of the
        /// three cases.
        /// </summary>
        Fld fld;

        protected bool IsModel
        {
            get { return (this.DataElement is TorriMex.Studio.Repositories.Models.Model); }
        }

        protected bool IsField
        {
            get { return (this.DataElement is Fld); }
        }       

        protected TorriMex.Studio.Repositories.Models.Model GetModel
        {
            get { return IsModel ? (TorriMex.Studio.Repositories.Models.Model)this.DataElement : null; }
        }

        protected Fld Fld
        {
            get
            {
                // Re-evaluated on every read, so a change of DataElement is picked up.
                if(DataElement is LogicVariableOperation)
                {
                    fld = (DataElement as LogicVariableOperation).Variable.Fld;
                }
                else if(DataElement is DataViewVariableOperation)
                {
                    fld = (DataElement as DataViewVariableOperation).Variable.Fld;
                }
                 else if(DataElement is Fld)
                {
                    fld = (Fld)DataElement;
                }
                return fld;
            }
        }
        
        /// <summary>
        /// True when the property list marks the field as ActiveX or OLE; the object-name and
        /// type-library rules test it first.
        /// </summary>
        protected bool IsActiveXorOle
        {
            get
            {
                return (PropList.IsFieldActiveX() || PropList.IsFieldOle());
            }
        }

        protected bool IsTypeLibNullOrEmpty
        {
            get 
            {
                // A null type library and an empty one both count as missing.
                return (((PropList.Typelib == null) || PropList.TypeLibIsEmpty()));
            }
        }

        protected bool IsComClassNullOrZero
        {
            get 
            {
                // A zero class id counts as missing, the same as null.
                return ((PropList.ComClass == null) || PropList.ComClsIdIsZero());
            }
        }

        #endregion

        public override ValidationResult Validate(object value)
        {
            return new ValidationResult();
        }

        public override ValidationResult CheckerValidate()
        {
            return new ValidationResult();
        }
    }
}
