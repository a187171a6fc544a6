/*
 * Mirrors one native VEE_ITEM record as an editable variable of a task, copying each field in
 * ConvertFromDllElement and writing them back in ConvertToDllElement. Its Mode decides whether the
 * variable is a column or a virtual. Mode also decides the kind of reference used to reach the
 * underlying field: a component reference for columns and a task reference for virtuals. That
 * reference is discarded on each load and rebuilt from FldIsn and Mode when VeeFld is next read or
 * Fld is set. Five expression references, made by the owning task in the constructor, carry the
 * assignment, locate and range keys.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    public class Vee : TaskTableDataElementBase<StudioDllWrapper.VEE_ITEM>
    {
        /// <summary>
        /// Null after construction and after each load; SetFld fills it with a reference whose type
        /// matches Mode.
        /// </summary>
        private ElementReferenceBase fldReference;
        private DataElementReference assg;
        private DataElementReference locateMin;
        private DataElementReference locateMax;
        private DataElementReference rangeMin;
        private DataElementReference rangeMax;
        public int Link{ get; set; }
        public int Dit_tk { get; set; }
        public int Rcmp_Len { get; set; }
        public int Rcmp_Idx { get; set; }
        public int Dsp_Len { get; set; }
        public int Dsp_Idx { get; set; }
        public int Dit_Len { get; set; }
        public int Dit_Idx { get; set; }
        public int OLSubformLen { get; set; }
        public int OLSubformIdx { get; set; }
        public int TabOrderDspsLen { get; set; }
        public int TabOrderDspsIdx { get; set; }
        public VeeMode Mode { get; set; }
        /// <summary>
        /// Raw stored flag. IsParameter reports it only for virtuals, and the save writes
        /// IsParameter instead, so a column loaded with this flag set is saved with it cleared.
        /// </summary>
        public bool isparameter { get; set; }
        public int RealVeeNameOfs { get; set; }
        public char RealVeeNameLen { get; set; }
        public string RealVeeName { get; set; }
        public string VariableDisplayName { get; set; }
        public bool ExposedToClient { get; set; }

        /// <summary>
        /// The three execution masks are loaded and saved through their own conversion methods. The
        /// save passes the struct fields by ref, so each mask writes into them in place.
        /// </summary>
        public ExecutionMask BCExec = new ExecutionMask();
        public ExecutionMask RCExec = new ExecutionMask();
        public ExecutionMask WebCExec = new ExecutionMask();


        public override int HeaderIsn { get; set; }

        public VeeDiffUpdate DiffUpdate { get; set; }
        public VeePartOfDataview PartOfDataview { get; set; }

        public int BreakIsn { get; set; }
        /// <summary>
        /// Looked up in the task's break collection by BreakIsn on every read, with no caching.
        /// </summary>
        public Break Break { get { return (Break)Task.brkCollection.ByIsn(BreakIsn); } }

        public bool IsColumn
        {
            get { return Mode == VeeMode.Column; }
        }

        public bool IsParameter
        {
            get { return Mode == VeeMode.Virtual && isparameter; }
        }

        public bool IsVirtual
        {
            get { return Mode == VeeMode.Virtual; }
        }

        /// <summary>
        /// The five expression references are created here and never reassigned, so Assg,
        /// LocateMin, LocateMax, RangeMin and RangeMax are never null; loads change only their
        /// keys.
        /// </summary>
        public Vee(Task task) : base(task)
        {
            assg = task.CreateExpressionReference();
            locateMin = task.CreateExpressionReference();
            locateMax = task.CreateExpressionReference();
            rangeMin = task.CreateExpressionReference();
            rangeMax = task.CreateExpressionReference();
        }

        public override int Isn { get; set; }

        [PropertyUsedInHashCode]
        public int FldIsn { get; set; }

        public DataSource.Fld VeeFld
        {
            get
            {
                // The field reference is built lazily on first read after a load, with its type
                // taken from the Mode at that moment.
                if (fldReference == null)
                {
                    SetFld();
                }
                // Yields null instead of failing when the reference resolves to no element.
                return (fldReference.ReferencedElement != null) ?
                    fldReference.ReferenceAs<Fld>() : null;
            }
        }

        /// <summary>
        /// Translates between the stored FldIsn and the field's display index in the data source's
        /// field collection. With no data source, the getter returns 0 and the setter stores FldIsn
        /// 0. For example, setting Fld to 3 stores DisplayIdx2Isn(3) as FldIsn, and reading Fld
        /// then returns Isn2DisplayIdx of that ISN.
        /// </summary>
        public int Fld
        {
            get
            {
                DBHBase dbh = Task.GetDataSourceDBH(this);
                return (dbh != null) ? dbh.FldCollection.Isn2DisplayIdx(FldIsn) : 0;
            }
            set
            {
                DBHBase dbh = Task.GetDataSourceDBH(this);
                FldIsn = (dbh != null) ? dbh.FldCollection.DisplayIdx2Isn(value) : 0;
                // Keeps the field reference in step with the new FldIsn.
                SetFld();
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference Assg
        {
            get { return assg; }
        }

        [PropertyUsedInHashCode]
        public DataElementReference LocateMin
        {
            get { return locateMin; }
        }
        [PropertyUsedInHashCode]
        public DataElementReference LocateMax
        {
            get { return locateMax; }
        }
        [PropertyUsedInHashCode]
        public DataElementReference RangeMin
        {
            get { return rangeMin; }
        }
        [PropertyUsedInHashCode]
        public DataElementReference RangeMax
        {
            get { return rangeMax; }
        }

        private void SetFld()
        {
            // A column is referenced by its data source complex ISN and display index, and a
            // virtual by FldIsn. A reference of the wrong type for the current Mode is replaced
            // by a new one of the right type.
            if (Mode == VeeMode.Column)
            {
                // A reference of another type, or no reference, is replaced. An existing component
                // reference is kept and only its parent key and display index are updated.
                if (!(fldReference is ComponentElementReference))
                    fldReference = new ComponentElementReference(Property.MagicObjects.Field);

                ((ComponentElementReference)fldReference).ReferencedElementKey.Parent = Task.GetDbhComplexIsn(this);
                // Reads the Fld getter, so the display index is derived from FldIsn through the
                // current data source.
                fldReference.DisplayIndex = Fld;
            }
            else
            {
                // For virtuals, the key is rebuilt as (FldIsn, 0) each time, whether or not the
                // reference was replaced.
                if (!(fldReference is TaskElementReference))
                    fldReference = Task.CreateFldReference();

                ((TaskElementReference)fldReference).ReferencedElementKey = new ReferencedKey(FldIsn, 0);
            }
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.VEE_ITEM dllElement)
        {
            Isn = dllElement.Isn;
            FldIsn = dllElement.Fld;

            assg.ReferencedElementKey = dllElement.assg;
            locateMin.ReferencedElementKey = dllElement.loc_min;
            locateMax.ReferencedElementKey = dllElement.loc_max;
            // The range keys are assigned with ignoreValueChanged raised and then set to false,
            // not restored to any earlier value. The assignment and locate keys are assigned
            // without it.
            rangeMin.ignoreValueChanged = true;
            rangeMin.ReferencedElementKey = dllElement.rng_min;
            rangeMin.ignoreValueChanged = false;
            rangeMax.ignoreValueChanged = true;
            rangeMax.ReferencedElementKey = dllElement.rng_max;
            rangeMax.ignoreValueChanged = false;

            Link = dllElement.link;
            Dit_tk = dllElement.dit_tk;
            Rcmp_Len = dllElement.rcmp_len;
            Rcmp_Idx = dllElement.rcmp_idx;
            Dsp_Len = dllElement.dsp_len;
            Dsp_Idx = dllElement.dsp_idx;
            Dit_Len = dllElement.dit_len;
            Dit_Idx = dllElement.dit_idx;
            OLSubformLen = dllElement.OLSubformLen;
            OLSubformIdx = dllElement.OLSubformIdx;
            TabOrderDspsLen = dllElement.TabOrderDspsLen;
            TabOrderDspsIdx = dllElement.TabOrderDspsIdx;
            // The native char value is cast straight to the enum, as DiffUpdate and PartOfDataview
            // are further down.
            Mode = (VeeMode)dllElement.mode;
            isparameter = dllElement.isParameter;
            // Reads each native string and frees it: RealVeeName as ANSI and VariableDisplayName
            // as Unicode, matching the encodings used on save.
            RealVeeName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.RealVeeName);
            BCExec.ConvertFromDllElement(dllElement.BCExec);
            RCExec.ConvertFromDllElement(dllElement.RCExec);
            WebCExec.ConvertFromDllElement(dllElement.WebCExec);

            DiffUpdate = (VeeDiffUpdate)dllElement.diffUpdate;
            PartOfDataview = (VeePartOfDataview)dllElement.PartOfDataview;

            BreakIsn = dllElement.BreakIsn;
            VariableDisplayName = MarshalObject.UnmarshalAndFreeUnicode(dllElement.VariableDisplayName);
            ExposedToClient = dllElement.exposedToClient;

            // The field reference is rebuilt from the new FldIsn and Mode on the next read.
            fldReference = null;

            // Raised once, after every field has been copied, so listeners see the whole record.
            OnPropertyChanged("VeeClassWasChanged");
        }

        protected override void ConvertToDllElement(StudioDllWrapper.VEE_ITEM dllElement)
        {
            dllElement.Isn = Isn;
            dllElement.Fld = FldIsn;
            dllElement.assg = Assg.ReferencedElementKey;
            dllElement.loc_min = LocateMin.ReferencedElementKey;
            dllElement.loc_max = LocateMax.ReferencedElementKey;
            dllElement.rng_min = RangeMin.ReferencedElementKey;
            dllElement.rng_max = RangeMax.ReferencedElementKey;
            dllElement.link = Link;
            dllElement.dit_tk = Dit_tk;
            dllElement.rcmp_len = Rcmp_Len;
            dllElement.rcmp_idx = Rcmp_Idx;
            dllElement.dsp_len = Dsp_Len;
            dllElement.dsp_idx = Dsp_Idx;
            dllElement.dit_len = Dit_Len;
            dllElement.dit_idx = Dit_Idx;
            dllElement.OLSubformLen = OLSubformLen;
            dllElement.OLSubformIdx = OLSubformIdx;
            dllElement.TabOrderDspsLen = TabOrderDspsLen;
            dllElement.TabOrderDspsIdx = TabOrderDspsIdx;
            dllElement.mode = (char)Mode;
            // Writes the derived flag, which is false for columns whatever isparameter holds.
            dllElement.isParameter = IsParameter;
            // Both strings are allocated in COM task memory here, and this method does not free
            // them.
            dllElement.RealVeeName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(RealVeeName);
            BCExec.ConvertToDllElement(ref dllElement.BCExec);
            RCExec.ConvertToDllElement(ref dllElement.RCExec);
            WebCExec.ConvertToDllElement(ref dllElement.WebCExec);
            dllElement.diffUpdate = (char)DiffUpdate;
            dllElement.PartOfDataview = (char)PartOfDataview;
            dllElement.BreakIsn = BreakIsn;
            dllElement.VariableDisplayName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(VariableDisplayName);
            dllElement.exposedToClient = ExposedToClient;
        }
    }
}
