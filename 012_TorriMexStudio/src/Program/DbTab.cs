/*
 * Represents a table entry in a task's data source list and converts it to and from the native
 * DBTAB struct. The constructor asks the owning task for a variable reference and an expression
 * reference, and both conversions call into these objects, so they must stay non-null. Enum fields
 * travel as chars, while the XSD variable and the Num file reference convert themselves.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program
{
    public class DbTab : TableDataElementBase<StudioDllWrapper.DBTAB>
    {
        #region IDataElement Implementation

        public override int Isn { get; set; }
        public DataElementReference NameExpression { get; set; }
        public com.torrimex.util.Access Access { get; set; }
        public com.torrimex.util.DbShare Share { get; set; }
        public com.torrimex.util.DbOpen Open { get; set; }
        public bool Cache { get; set; }
        public com.torrimex.util.DbDelUpdMode DelUpdMode { get; set; }
        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Num always names a File object. Loading converts the whole reference, while saving
        /// writes only its ReferencedElementKey into the native num field.
        /// </summary>
        public ComponentElementReference Num = new ComponentElementReference(Studio.Property.MagicObjects.File);

        public DbTab(Task task)
        {
            xsdVar = task.CreateVariableReference();
            NameExpression = task.CreateExpressionReference();

        }
        public MgVar xsdVar = null;
        
        #endregion

        #region Properties

        public MgVar XsdVar
        {
            get
            {
                return xsdVar;
            }
            set
            {
                xsdVar = value;

            }
        }
        #endregion

        #region TableDataElementBase Implementation

        protected override void ConvertFromDllElement(StudioDllWrapper.DBTAB dllElement)
        {
            Isn = dllElement.Isn;
            // The native name field holds the key of the name expression, not the name text
            // itself.
            NameExpression.ReferencedElementKey = dllElement.name;
            Access = (com.torrimex.util.Access)dllElement.accss;
            Share = (com.torrimex.util.DbShare)dllElement.share;
            Open = (com.torrimex.util.DbOpen)dllElement.open;
            Cache = dllElement.cache;
            DelUpdMode = (com.torrimex.util.DbDelUpdMode)dllElement.del_upd_mode;

            this.xsdVar.ConvertFromDllElement(dllElement.xsdvar);
            this.Num.ConvertFromDllElement(dllElement.num);


        }

        protected override void ConvertToDllElement(StudioDllWrapper.DBTAB dllElement)
        {

            dllElement.Isn = Isn;
            dllElement.name = NameExpression.ReferencedElementKey;
            dllElement.accss = (char)Access;
            dllElement.share = (char)Share;
            dllElement.open = (char)Open;
            dllElement.cache = Cache;
            dllElement.del_upd_mode = (char)DelUpdMode;
            // If null is assigned through XsdVar, this call throws, and so does the matching call
            // in ConvertFromDllElement.
            this.xsdVar.ConvertToDllElement(ref dllElement.xsdvar);
            this.Num.ReferencedElementKey.ConvertToDllElement(ref dllElement.num);

        }

        #endregion
    }
}
