/*
 * Handles a control's coordinate property along one axis. The axis, the control and the property
 * type go to ControlCoordinateDisplayConverter, and the value is locked for controls whose web
 * style is not WebClient. Subclasses reach the control through the protected Control field and may
 * override IsReadOnly.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlCoordinateStrategy : ControlStrategyBase, IPropertyDisplay, IPropertyReadOnly
    {
        private Axis axis;
        protected ControlData Control;
        private PropType propType;

        public ControlCoordinateStrategy(Axis axis, ControlData control, ControlPropertiesViewModel pvm,
            MagicPropListBase list, PropType propType) : base(pvm, list)
        {
            this.axis = axis;
            this.Control = control;
            this.propType = propType;
        }

        public TypeConverter GetConverter()
        {
            return new ControlCoordinateDisplayConverter(axis, Control, propType);
        }

        /// <summary>
        /// Passes defaultValue through only when the parent form's unit is Character and the
        /// control already has a saved model, meaning Model is present with a non-zero Isn. A new
        /// model object or any other unit gives false.
        /// </summary>
        protected bool CheckIfInheritIsAllowForCordinate(bool defaultValue)
        {
            bool ret = defaultValue;

            // Task Dimension property UoM must be Character 
            bool isNewModelObj = (this.Control.PropList.Model == null || this.Control.PropList.Model.Model.Isn == 0);
            if (!(this.Control.ParentForm.PropList.Uom == WinUom.Character) || isNewModelObj)
                ret = false;

            return ret;
        }

        public virtual bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            // Only controls whose model has WebStyle are affected. All others stay editable
            // regardless of defaultReadOnly.
            if (list.IsPropertyExistsInModel(PropType.WebStyle))
            {
                if (list.WebStyle != TableWebStyle.WebClient)
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }
    }
}
