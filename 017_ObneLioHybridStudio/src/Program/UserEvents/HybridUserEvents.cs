/*
 * HybridUserEvents, which HybridTask creates as its user events, keeps the base behaviour except
 * that every line manipulation is allowed for any item and multi-selection is turned off.
 */
using log4net;
using TorriMex.Studio.Program.UserEvents;
using com.torrimex.util;

namespace ObneLio.HybridStudio.Program.UserEvents
{
    public class HybridUserEvents : TorriMex.Studio.Program.UserEvents.UserEvents
    {
        public HybridUserEvents(TorriMex.Studio.Program.Task taskRelated, ILog log) : base(taskRelated, log)
        { }

        #region - Methods - Public

        /// <summary>
        /// Returns true for every manipulation type and item, including a null item.
        /// </summary>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType,
            TorriMex.Studio.DataElement.ITableElement CurrentItem)
        {
            return true;
        }

        public override bool SupportMultiSelection()
        {
            return false;
        }

        #endregion
    }
}
