/*
 * Detects whether an object changed during an edit by comparing a hash code taken at BeginEdit
 * with one taken at EndEdit, and passes changed objects to the subclass's CommitChanges.
 */
using System.Reflection;
using log4net;
using log4net.Core;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.DataElement
{
    public abstract class ElementEditHandler
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// 0 marks that no edit is in progress. A captured hash that is itself 0 cannot be told
        /// apart from that, so BeginEdit would capture again.
        /// </summary>
        private int elementHashCodeBeforeEdit = 0;

        public abstract void CommitChanges(object currentEdit);

        public virtual ILog Log
        {
            get { return log; }
        }

        public void Reset()
        {
            elementHashCodeBeforeEdit = 0;
        }

        protected virtual int GetHashCode(object currentEdit)
        {
            return HashCodeGenerator.GetHashCode(currentEdit);
        }

        /// <summary>
        /// Only the first BeginEdit of an edit captures the hash; later calls leave it, so EndEdit
        /// compares against the state before the outermost edit.
        /// </summary>
        public virtual void BeginEdit(object currentEdit)
        {
            if (elementHashCodeBeforeEdit == 0)
            {
                Log.Debug("BeginEdit on: " +  currentEdit.ToString());
                elementHashCodeBeforeEdit = GetHashCode(currentEdit);
                Log.Debug("Item hash code: " + elementHashCodeBeforeEdit);
            }
        }

        /// <summary>
        /// Commits only when the hash differs, then clears the baseline whether or not anything was
        /// committed.
        /// </summary>
        public virtual void EndEdit(object currentEdit)
        {
            Log.Debug("Starting EndEdit on: " + currentEdit.ToString());
            if (HasBeenModified(currentEdit))
            {
                CommitChanges(currentEdit);
            }

            elementHashCodeBeforeEdit = 0;
            Log.Debug("Finished EndEdit on: " + currentEdit.ToString());
        }

        public virtual bool HasBeenModified(object currentEdit)
        {
            int hashCodeAfterEdit = GetHashCode(currentEdit);
            log.Debug("Current item's hash code: " + hashCodeAfterEdit);
            return (hashCodeAfterEdit != elementHashCodeBeforeEdit);
        }
    }
}
