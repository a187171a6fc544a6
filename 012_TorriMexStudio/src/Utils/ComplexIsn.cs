using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Key of an object in a repository or a component: its kind, its Isn and the global Isn of
    /// the component that holds it. An object that lives inside another one (a column or an index
    /// of a data source, a subtask of a program) names its owner through Parent. It crosses to the
    /// engine as a COMPLEX_ISN.
    /// </summary>
    [Serializable]
    public class ComplexIsn : IConvertible<StudioDllWrapper.COMPLEX_ISN>
    {
        /// <summary>
        /// Exposed items that are not available in the local environment get negative Isns,
        /// starting at -1 and counting down, so that each placeholder stays distinct.
        /// </summary>
        public static int DummyIsnForItemNotAvailable = -1;

        public ComplexIsn()
            : this(MagicObjects.None)
        {
        }

        public ComplexIsn(MagicObjects magicType)
            : this(magicType, 0, 0)
        {
        }

        public ComplexIsn(MagicObjects magicType, int isn)
            : this(magicType, isn, 0)
        {
        }

        public ComplexIsn(MagicObjects magicType, int isn, int componentGlobalIsn)
        {
            MagicType = magicType;
            Isn = isn;
            ComponentGlobalIsn = componentGlobalIsn;
        }

        [PropertyUsedInHashCode]
        public MagicObjects MagicType { get; set; }

        [PropertyUsedInHashCode]
        public int Isn { get; set; }

        [PropertyUsedInHashCode]
        public int ComponentGlobalIsn { get; set; }

        /// <summary>
        /// The owner of the object, or null for an object of a repository.
        /// </summary>
        [PropertyUsedInHashCode]
        public ComplexIsn Parent { get; set; }

        public bool ItIsDummyIsnForItemNotAvailable
        {
            get { return IsnIsForItemNotAvailable(Isn); }
        }

        public static bool IsnIsForItemNotAvailable(int isn)
        {
            return isn < 0;
        }

        /// <summary>
        /// Empties the key and makes it a key of the given kind of object.
        /// </summary>
        public void Reset(MagicObjects magicType)
        {
            MagicType = magicType;
            Isn = 0;
            ComponentGlobalIsn = 0;
            Parent = null;
        }

        /// <summary>
        /// The kind of object is given by the holder of the key, so only the Isns are read.
        /// </summary>
        public void ConvertFromDllElement(StudioDllWrapper.COMPLEX_ISN dllElement)
        {
            Isn = dllElement.ObjectIsn_;
            ComponentGlobalIsn = dllElement.ComponentIsn_;
        }

        public void ConvertToDllElement(ref StudioDllWrapper.COMPLEX_ISN dllElement)
        {
            dllElement.ObjectIsn_ = Isn;
            dllElement.ComponentIsn_ = ComponentGlobalIsn;
            dllElement.MagicType_ = (int)MagicType;
        }

        public override int GetHashCode()
        {
            return HashCodeGenerator.GetHashCode(this);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ComplexIsn;
            if (other == null)
                return false;

            return MagicType == other.MagicType && Isn == other.Isn && ComponentGlobalIsn == other.ComponentGlobalIsn
                   && Equals(Parent, other.Parent);
        }

        public override string ToString()
        {
            return string.Format("{{{0} {1}, component {2}}}", MagicType, Isn, ComponentGlobalIsn);
        }
    }
}
