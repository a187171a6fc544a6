/*
 * Represents the declare header of a data view, whose file reference is derived rather than
 * stored. DbhSource reads the DataviewSrc Idx: a positive value selects dbtab entry Idx minus 1
 * and copies its Num key, and otherwise the default File key is used. The Name setter discards
 * values, and conversion from the DLL registers DbhSource as a value-setter callback after the
 * base conversion.
 */
using System.Linq.Expressions;
using com.torrimex.util;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using Properties = TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.DataView.Header
{
    class DataViewDeclare : DataViewSource
    {
        /// <summary>
        /// A single instance returned by every DbhSource read, with only its key overwritten each
        /// time.
        /// </summary>
        private ComponentElementReference dbhSourceDefault;
        public DataViewDeclare(Task task, TaskItem.TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
        {
            this.dbhSourceDefault = new ComponentElementReference(Property.MagicObjects.File);
        }

        public override string Name { get { return base.Name; } set { } }
        public override bool NameIsParkable { get { return false; } }

        [PropertyUsedInHashCode]
        public override ComponentElementReference DbhSource
        {
            get
            {
                // For example, Idx 2 reads dbtabCollection[1]; Idx 0 or less falls back to the
                // File reference.
                int id = this.DataviewSrc.Idx;
                if(id > 0)
                {
                    DbTab dbTab = (DbTab)this.Task.dbtabCollection[id - 1];
                    this.dbhSourceDefault.ReferencedElementKey = dbTab.Num.ReferencedElementKey;
                    return this.dbhSourceDefault;
                }
                this.dbhSourceDefault.ReferencedElementKey = new ComponentElementReference(Property.MagicObjects.File).ReferencedElementKey;
                return this.dbhSourceDefault;

            }
        }
        public override string ObjectType { get { return Studio.Properties.Resources.Declare_s; } }
        public override DataViewHeaderType DataView_GetDataViewHeaderType { get { return DataViewHeaderType.DECLARE; } }

        protected override void ConvertFromDllElement(TASK_LINE_INFO dllElement)
        {
            base.ConvertFromDllElement(dllElement);
            RegisterValueSetterCallback(x => ((DataViewDeclare)x).DbhSource);
        }

    }
}
