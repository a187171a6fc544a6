/*
 * Describes one line manipulation request and passes its source ranges to the native layer.
 * LineManipulationDataDescription holds the manipulation kind, the destination element reference
 * and an ordered list of from/to ranges. Callers construct it with a kind and destination, add
 * ranges with AddSourceRange, and then call ConvertRangeToDllElement. That method turns the ranges
 * into an unmanaged array of LINE_MANIPULATION_RANGE.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.LineManipulation
{
    #region LineManipulationRange

    /// <Summary>
    /// BO for one range part of the Source array of line manipulation
    /// </Summary>
    [System.Serializable]
    public class LineManipulationRange
    {
        public LineManipulationRange(ElementReferenceBase from, ElementReferenceBase to)
        {
            // Both ends are stored as given, with no check that either is non-null or that From
            // comes before To.
            this.From = from;
            this.To = to;
        }
        public ElementReferenceBase From { get; set; }
        public ElementReferenceBase To { get; set; }
    }
    #endregion

    #region LineManipulationDataDescription
    /// <Summary>
    /// Contains all changes made to a line manipulation data. this
    /// is the struct that is sent back to the Managed object
    /// </Summary>
    [System.Serializable]
    public class LineManipulationDataDescription
    {
        public LineManipulationType LineManipulationType { get; set; }
        public List<LineManipulationRange> SourceRangeList;
        public int inHeaderIsn { get; set; }

        /// <Summary>
        /// the original destination item
        /// </Summary>
        public ITableElement OrgDestinationItem { get; set; }
        public ElementReferenceBase DestinationItemErb { get; set; }
        public int GetRangeCount
        {
            // Counts the ranges added so far; the constructor creates the list, so a new
            // description reports 0.
            get { return this.SourceRangeList.Count; }
        }
        public LineManipulationDataDescription(LineManipulationType lineManipulationType, ElementReferenceBase destinationItemErb)
        {
            this.LineManipulationType = lineManipulationType;
            this.DestinationItemErb = destinationItemErb;
            // The list is created here so that AddSourceRange and GetRangeCount work straight
            // after construction.
            this.SourceRangeList = new List<LineManipulationRange>();
        }
        public void AddSourceRange(ElementReferenceBase from, ElementReferenceBase to)
        {
            // Ranges keep the order in which they were added, and that order is the order of the
            // array built for the native layer.
            SourceRangeList.Add(new LineManipulationRange(from, to));
        }

        public System.IntPtr ConvertRangeToDllElement()
        {
            // The array is sized to the count at the moment of the call, so ranges added later are
            // not included in the returned pointer.
            var rangeArray = new LINE_MANIPULATION_RANGE[SourceRangeList.Count];
            int i = 0;
            foreach (LineManipulationRange lmr in SourceRangeList)
            {
                rangeArray[i] = new LINE_MANIPULATION_RANGE();
                // Each end is reduced to its marshal key. A range whose From or To is null throws
                // a NullReferenceException here. For example, with two ranges, slot 0 holds the
                // keys of the first range added and slot 1 those of the second.
                rangeArray[i].from = lmr.From.MarshalKey();
                rangeArray[i].to = lmr.To.MarshalKey();
                i++;
            }

            // The filled array is handed to MarshalObject.ArrayToIntPtr, and its result is what
            // the native side receives.
            return MarshalObject.ArrayToIntPtr(rangeArray);
        }
    }
    #endregion //LineManipulationDataDescription
}
