/*
 * Mirrors one PROP_SYNC_ITEM struct of the native bridge as plain auto-properties and copies every
 * member across in both directions. The two conversion methods must therefore stay in step with
 * each other and with the struct.
 */
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.DataSource 
{
    public class PropSync : DataElementBase<PROP_SYNC_ITEM>
    {
        /// <summary>
        /// None of these properties raise change notifications; they only hold the struct values.
        /// </summary>
        public int Isn { get; set; }
        public string XsdName { get; set; }
        public string Alias { get; set; }
        public bool IsCompound { get; set; }
        public bool IsRepeatable { get; set; }
        public bool IsOptional { get; set; }
        public bool IsAttribute { get; set; }
        public bool IsSimpleContent { get; set; }
        public bool IsChoice { get; set; }
        public short FirstFld { get; set; }
        public short RecursionFld { get; set; }
        public com.torrimex.util.Recursion Recursive { get; set; }
        public bool InView { get; set; }
        public bool CanBeInView { get; set; }
        public bool HasSimplesInView { get; set; }
        public char ShouldTraverseDom { get; set; }
        public bool AlreadyScanned { get; set; }
        public bool ProtectFromReset { get; set; }
        public bool HasRepeatableDescendant { get; set; }
        public bool Has2ndRecursiveChildNode { get; set; }
        public uint CompoundListIdx { get; set; }

        protected override void ConvertFromDllElement(PROP_SYNC_ITEM dllElement)
        {
            Isn = dllElement.isn;
            // The two string members arrive as ANSI pointers and are turned into managed strings
            // by the marshalling helper. Every other member is copied unchanged.
            XsdName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.xsdName);
            Alias = MarshalObject.UnmarshalAndFreeAnsi(dllElement.alias);
            IsCompound = dllElement.isCompound;
            IsRepeatable = dllElement.isRepeatable;
            IsOptional = dllElement.isOptional;
            IsAttribute = dllElement.isAttribute;
            IsSimpleContent = dllElement.isSimpleContent;
            IsChoice = dllElement.isChoice;
            FirstFld = dllElement.firstFld;
            RecursionFld = dllElement.recursionFld;
            Recursive = dllElement.recursive;
            InView = dllElement.inView;
            CanBeInView = dllElement.canBeInView;
            HasSimplesInView = dllElement.hasSimplesInView;
            // ShouldTraverseDom is a char in both places, so it is copied without interpretation.
            ShouldTraverseDom = dllElement.shouldTraverseDom;
            AlreadyScanned = dllElement.alreadyScanned;
            ProtectFromReset = dllElement.protectFromReset;
            HasRepeatableDescendant = dllElement.hasRepeatableDescendant;
            Has2ndRecursiveChildNode = dllElement.has2ndRecursiveChildNode;
            CompoundListIdx = dllElement.compoundListIdx;
        }

        protected override void ConvertToDllElement(PROP_SYNC_ITEM dllElement)
        {
            dllElement.isn = Isn;
            // Each call allocates a new ANSI copy in COM task memory and stores the pointer, so
            // repeated conversions produce separate allocations. A null string yields a zero
            // pointer.
            dllElement.xsdName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(XsdName);
            dllElement.alias = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(Alias);
            dllElement.isCompound = IsCompound;
            dllElement.isRepeatable = IsRepeatable;
            dllElement.isOptional = IsOptional;
            dllElement.isAttribute = IsAttribute;
            dllElement.isSimpleContent = IsSimpleContent;
            dllElement.isChoice = IsChoice;
            dllElement.firstFld = FirstFld;
            dllElement.recursionFld = RecursionFld;
            // Recursive keeps the struct's own type, so it is assigned without any cast.
            dllElement.recursive = Recursive;
            dllElement.inView = InView;
            dllElement.canBeInView = CanBeInView;
            dllElement.hasSimplesInView = HasSimplesInView;
            dllElement.shouldTraverseDom = ShouldTraverseDom;
            dllElement.alreadyScanned = AlreadyScanned;
            dllElement.protectFromReset = ProtectFromReset;
            dllElement.hasRepeatableDescendant = HasRepeatableDescendant;
            dllElement.has2ndRecursiveChildNode = Has2ndRecursiveChildNode;
            dllElement.compoundListIdx = CompoundListIdx;
        }
    }
}
