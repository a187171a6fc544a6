using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    public abstract partial class MagicPropListBase : PropListBase
    {
        [DataMember]
        public TorriMex.Studio.Program.ReferencedKey JsonSrcVariable
        {
            get => GetPropertyValue<TorriMex.Studio.Program.ReferencedKey>(PropType.JsonSrcVariable);
            set => SetPropertyValue(PropType.JsonSrcVariable, value);
        }

        [DataMember]
        public com.torrimex.util.JSONInstance Instance
        {
            get => GetPropertyValue<com.torrimex.util.JSONInstance>(PropType.Instance);
            set => SetPropertyValue(PropType.Instance, value);
        }

        [DataMember]
        public string ParkFirstOn
        {
            get { return GetPropertyValue<string>(PropType.ParkFirstOn); }
            set { SetPropertyValue(PropType.ParkFirstOn, value); }
        }

        public MagicPropListBase(ModelType model)
            : this()
        {
            this.modelType = model;
        }

        public MagicPropListBase()
        {
            brokenProperties = CreateBrokenProperties();
        }

        public virtual ModelType ModelType
        {
            get { return this.modelType; }
            set { this.modelType = value; }
        }

        /// <summary> if this prop list is of ctrl and not redefined - return the task prop list </summary>
        public override PropListBase ParentPropList
        {
            get
            {
                // The Model property is read only from this list's own broken properties, so an
                // inherited model never redirects the parent lookup.
                PropertyBase propModel = GetBrokenProperty(PropType.Model);
                if (propModel != null)
                {
                    var model = propModel.GetTypedValue<MgModel>();
                    // if the controller is within a Form the control size is taken from it's defining Form they are identical (but not the ctrl
                    // is of type control and the form is Control) - this is only for IDE purposes where the user doesn't control the ctrl size
                    // (which is taken from the form)
                    // if the controller is within a Form the control's color will taken from the form (color is invisible by default)
                    if (model != null && model.Model != null)
                    {
                        var referencedElement = model.GetModelReference().ReferencedElement;
                        var defiingForm = (Repositories.Models.Model)referencedElement;
                        // A defining form is used as parent only when its prop list has the same
                        // ModelType as this one; otherwise the lookup falls through to the DefObj
                        // list.
                        if (defiingForm != null && defiingForm.PropList.ModelType == ModelType)
                        {
                            return defiingForm.PropList;
                        }
                    }
                    // DefObj is checked both against zero and against DefObj.None, so either value
                    // means no default object and leads to parentPropList.
                    if (model != null && model.DefObj != 0 && model.DefObj != DefObj.None)
                    {
                        // The indexer assumes StudioSystem.DefObjPropLists holds an entry for
                        // every DefObj value a model can carry.
                        return StudioSystem.DefObjPropLists[model.DefObj];
                    }
                }

                // Reached when there is no Model property, no matching defining form and no
                // default object.
                return parentPropList;
            }
        }

        public override MapDetails GetMapDetails(object propType)
        {
            // The lookup is keyed by both ModelType and property type, so the same PropType can
            // have map details in one model type and none in another.
            return StudioSystem.GetMapDetails(ModelType, (PropType) propType);
        }

        protected override MapDetails GetMapDetails(Property prop)
        {
            return GetMapDetails(prop.propType);
        }

        public virtual bool IsPropertyExistsInModel(PropType propType)
        {
            return GetMapDetails(propType) != null;
        }

        /// <summary>
        /// Lists every property key mapped for this ModelType; the indexer requires
        /// SystemMapDetails to hold an entry for it.
        /// </summary>
        public override IEnumerable<object> ModelProps => from p in StudioSystem.SystemMapDetails[ModelType] select (object)p.Key;

        /// <summary>
        /// Search order: this list and its ancestors first, then the default prop list of the same
        /// ModelType.
        /// </summary>
        public override PropertyBase GetPropertyFromAncestor(object propType)
        {
            PropertyBase prop = base.GetPropertyFromAncestor(propType);
            if (prop != null)
            {
                return prop;
            }

            // If this is specifically the system prop list we should stop asking the parent or there will be a loop
            if (this is MagicSystemPropList)
            {
                return null;
            }

            // The default list runs this same method, so the chain ends only when it reaches a
            // MagicSystemPropList.
            return StudioSystem.DefaultPropLists[ModelType].GetPropertyFromAncestor(propType);
        }

        public void CopyProperty(PropertyBase valProp)
        {
            if (valProp != null)
            {
                // The deep copy keeps this list from sharing a value or expression object with the
                // source property.
                var newProp = ObjectsExtension.DeepCopy(valProp);
                SetPropertyValue(valProp.propType, newProp.GetTypedValue<object>());
                // The value is set before the expression; a null source makes this a no-op.
                SetPropertyExpression(valProp.propType, newProp.Expression);
            }
        }

        public void PropertyChangedCallback(PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, e);
        }

    }
}
