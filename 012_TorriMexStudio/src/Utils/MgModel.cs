/*
 * Describes a model reference that can be serialized and is exchanged with the DLL as
 * MG_MODEL_ITEM. Model holds the key of the referenced model. DisplayIndex is read through a
 * ComponentElementReference built from that key, which is cached until Model changes. Equality and
 * hashing depend on Model alone.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    [Serializable]
    public class MgModel : IConvertible<StudioDllWrapper.MG_MODEL_ITEM>
    {
        /// <summary>
        /// Serialization skips this cache, and GetModelReference rebuilds it when it is null.
        /// </summary>
        [NonSerialized]
        private ComponentElementReference reference;

        public MgModelType Type { get; private set; }
        public ComplexIsn Model { get; set; }
        
        public Property.DefObj DefObj { get; set; }
        public Program.ReferencedKey Var { get; private set; }
        public Property.PropType PropId { get; private set; }


        public void ConvertToDllElement(ref StudioDllWrapper.MG_MODEL_ITEM dllElement)
        {
            // Type is narrowed to a char and the two enums to int to fit the native layout.
            dllElement.Type = (char)Type;
            dllElement.DefObj = (int)DefObj;
            dllElement.PropId = (int)PropId;
            Var.ConvertToDllElement(ref dllElement.Var);
            Model.ConvertToDllElement(ref dllElement.Model);
        }

        public void ConvertFromDllElement(StudioDllWrapper.MG_MODEL_ITEM dllElement)
        {
            Type = (MgModelType)dllElement.Type;
            DefObj = (Property.DefObj)dllElement.DefObj;
            PropId = (Property.PropType)dllElement.PropId;
            // Var and Model are replaced with new objects, so objects read from them earlier keep
            // their old data.
            Var = new Program.ReferencedKey();
            Var.ConvertFromDllElement(dllElement.Var);
            Model = new ComplexIsn(Property.MagicObjects.Model);
            Model.ConvertFromDllElement(dllElement.Model);
        }

        public MgModel()
        {
            Type = MgModelType.MODEL_ALL;
            Var = new Program.ReferencedKey();
            Model = new ComplexIsn(Property.MagicObjects.Model);
            DefObj = Property.DefObj.None;
        }

        public MgModel(ComplexIsn complexIsn) : this()
        {
            Model = complexIsn;
        }

        public MgModel(int displayIndex) : this()
        {
            // The reference is built from the default Model. After its DisplayIndex is set, Model
            // takes the key that the reference then reports.
            var modelReference = GetModelReference();
            modelReference.DisplayIndex = displayIndex;
            Model = modelReference.ReferencedElementKey;
        }

        public int DisplayIndex
        {
            get { return GetModelReference().DisplayIndex; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MgModel))
                return false;

            // Only hash codes are compared, so Type, DefObj, Var and PropId do not affect
            // equality.
            return this.GetHashCode() == obj.GetHashCode();
        }

        public override int GetHashCode()
        {
            // overflow is okay, just wrap around
            unchecked
            {
                // 23 * 37 is 851, so a Model hash of int.MaxValue wraps to int.MinValue + 850.
                return 23 * 37 + Model.GetHashCode();
            }
        }

        public ComponentElementReference GetModelReference()
        {
            // The reference is cached and is rebuilt when Model holds another key than it.
            if (reference == null || !Equals(reference.ReferencedElementKey, Model))
            {
                reference = new ComponentElementReference(Model);
            }
            return reference;
        }
    }
}
