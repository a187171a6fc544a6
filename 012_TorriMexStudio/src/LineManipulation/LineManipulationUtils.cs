/*
 * Keeps an in-process clipboard for line manipulations, along with static helpers that fill it,
 * check ranges and replay it. OnCopyOrCutByClipboard turns a selection into runs of consecutive
 * rows and stores a LineManipulationDataDescription under the view model's Format.
 * OnPasteByClipboard later takes such a description, keeps the ranges the view model accepts for
 * the destination and asks the view model to perform them. OrderAndCheckRange and SwapBoundaries
 * normalize a from/to pair of display indices, where 0 means unset, and reject empty, out-of-range
 * or self-overlapping blocks.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System;
using System.Collections;
using System.Collections.Generic;

namespace TorriMex.Studio.LineManipulation
{
    /// <summary>
    /// A single slot holding one object with a format string. It is separate from the system
    /// clipboard, and Set replaces any earlier content.
    /// </summary>
    public class LineManipulationClipboard
    {
        public Object Data { get; set; }
        public string Format { get; set; }

        public void ClearClipboard()
        {
            this.Data = null;
            this.Format = "";
        }

        public void Set(string format, object data)
        {
            this.Data = data;
            this.Format = format;
        }

        public bool ContainsData(string format)
        {
            // Matches only when both formats are non-null and equal, so data stored by a view
            // model with another Format is not pasted.
            return format != null && Format != null && Format.Equals(format);
        }
    }

    public static class LineManipulationUtils
    {
        public static LineManipulationClipboard LineManipulationClipboard
        {
            get;
            set;
        }

        /// <summary>
        /// Static initialization
        /// </summary>
        static LineManipulationUtils()
        {
            // One clipboard shared by the whole process, created before the class is first used.
            LineManipulationClipboard = new LineManipulationClipboard();
        }

        public static void SwapBoundaries(LineManipulationType lineManipulationType, ref int from, ref int to)
        {
            // Insert uses From as a single position, so its bounds are never swapped; for any
            // other type, From 8 and To 2 become 2 and 8.
            if (lineManipulationType == LineManipulationType.insert)
            {
                return;
            }

            if (to < from)
            {
                int tmp = from;
                from = to;
                to = tmp;
            }
        }


        /// <summary>
        /// Reorders the selected range as the user selects the range "from" and "to" regardless order.
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        /// <param name="currentItemIndex"></param>
        ///  <param name="lineManipulationType">lineManipulationType</param>
        /// <param name="collectionCount">Number of items in the collection</param>
        public static ValidationResult OrderAndCheckRange(ref int fromIndex, ref int toIndex, int CurrentItemIndex, LineManipulationType lineManipulationType, int collectionCount)
        {
            ValidationError validationError;
            bool valid = true;
            ValidationResult validationResult = new ValidationResult();

            SwapBoundaries(lineManipulationType, ref fromIndex, ref toIndex);

            //reset "to" index to 0 if it was changed
            validationError = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationIllegalRange);
            valid = true;
            // A negative To becomes 0, and 0 means no end was chosen, so the range collapses to
            // the single row From; insert always collapses to From.
            toIndex = Math.Max(toIndex, 0);
            if (toIndex == 0)
            {
                toIndex = fromIndex;
            }
            if (lineManipulationType == LineManipulationType.insert)
            {
                toIndex = fromIndex;
            }
            // Example: cut with From 7, To 3, 10 rows and current row 5. The first swap gives
            // 3..7, To stays 7 after clamping to 10, and since 5 lies strictly inside the block,
            // the block error is returned.
            if (fromIndex <= collectionCount)
            {
                // Swapped again because To may have just been replaced by From. To is then cut
                // down to the row count, so 3..15 with 10 rows becomes 3..10.
                SwapBoundaries(lineManipulationType, ref fromIndex, ref toIndex);
                toIndex = Math.Min(toIndex, collectionCount);

                // Both bounds 0 means nothing was selected, and the illegal-range error is kept; a
                // From of 0 with a set To starts the range at row 1.
                if (fromIndex == 0 && toIndex == 0)
                {
                    valid = false;
                }
                else
                {
                    fromIndex = fromIndex == 0 ? 1 : fromIndex;
                }
                if (valid)
                {
                    // test that the selected row isn't inside the source block for both cut and copy
                    if ((CurrentItemIndex > fromIndex) && (CurrentItemIndex < toIndex))
                    {
                        valid = false;
                        validationError = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationBlockCannotRepeatedOrMove);
                    }
                    // check if the selected row isn't one of the source block end point ("from" or "to")
                    //this test is necessary for cut only , copy can paste itself inside itself
                    if (lineManipulationType == LineManipulationType.cut && ((CurrentItemIndex == fromIndex) || (CurrentItemIndex == toIndex)))
                    {
                        // Cutting 3..7 onto row 3 or row 7 fails here, while copying onto row 3
                        // passes.
                        valid = false;
                        validationError = new ValidationError(StudioDllWrapper.MESSAGE_CODE.CodeLineManipulationBlockCannotRepeatedOrMove);
                    }
                }
            }
            else
            {
                //from index is greater than the number of items in the collection
                valid = false;
            }

            if (!valid)
            {
                // Only one error is reported. It is the illegal-range error unless one of the
                // block checks replaced it.
                validationResult.AddError(validationError);
            }

            return validationResult;
        }

        /// <summary>
        /// Line Manipulation Copy or Cut according to the given line manipulation type
        /// </summary>
        /// <param name="selectedItems"></param>
        /// <param name="lineManipulationType"></param>
        /// <param name="multipleElementManagerViewModel"></param>
        /// <returns></returns>
        public static object OnCopyOrCutByClipboard(IList selectedItems, LineManipulationType lineManipulationType, IMultipleElementManagerViewModel multipleElementManagerViewModel)
        {
            // Each IList built by ConsequtireRangesBuilder is read as a pair: items 0 and 1 are
            // the first and last elements of one run of selected rows.
            List<IList> rangeList = ReorderSelectedItems(selectedItems, multipleElementManagerViewModel.DataElementCollection) as List<IList>;

            // No destination is known at copy time, so the destination reference stays null until
            // paste.
            LineManipulationDataDescription manipulationDataArray = new LineManipulationDataDescription(lineManipulationType, null);

            foreach (IList range in rangeList)
            {
				ElementReferenceBase from =multipleElementManagerViewModel.GetElementReference((ITableElement)range[0]);
                ElementReferenceBase to =multipleElementManagerViewModel.GetElementReference((ITableElement)range[1]);
                manipulationDataArray.AddSourceRange(from, to);
            }

            // Replaces any earlier clipboard content; the same description is also returned to the
            // caller.
            LineManipulationClipboard.Set(multipleElementManagerViewModel.Format, manipulationDataArray);
            return manipulationDataArray;
        }

        /// <summary>
        /// Called whenever a paste event is raised. 
        /// </summary>
        /// <param name="destinationItem">target item to paste to</param>
        public static bool OnPasteByClipboard(ITableElement destinationItem, object clipbordData, IMultipleElementManagerViewModel multipleElementManagerViewModel)
        {
            // Only the format of the shared clipboard is checked here; the description actually
            // used comes from the clipbordData parameter.
            if (!LineManipulationClipboard.ContainsData(multipleElementManagerViewModel.Format))
            {
                return false;
            }

            LineManipulationDataDescription manipulationData = clipbordData as LineManipulationDataDescription;

            // Every range is checked against this original destination, since performing
            // manipulations can move the current item.
            manipulationData.OrgDestinationItem = destinationItem;

            List<LineManipulationRange> sourceRangeList = new List<LineManipulationRange>();
            //Move ug to location of destinationitem because line manipulation can change it
            for (int i = 0; i < manipulationData.GetRangeCount; i++)
            {
                LineManipulationRange range = manipulationData.SourceRangeList[i];
                ITableElement newDestinationItem = manipulationData.OrgDestinationItem;
                // CheckLineManipulationData may adjust newDestinationItem. A range it rejects is
                // dropped instead of failing the whole paste.
                ValidationResult validResult = multipleElementManagerViewModel.CheckLineManipulationData(manipulationData.LineManipulationType, ref newDestinationItem, range.From, range.To, multipleElementManagerViewModel.DataElementCollection.Items.Count);
                if (validResult.IsValid)
                {
                    sourceRangeList.Add(range);
                }
                // After the loop, destinationItem holds the item returned for the last range,
                // valid or not, and that item becomes the destination reference.
                destinationItem = newDestinationItem;
            }
            // If no range passes, the view model is not called at all.
            if (sourceRangeList.Count > 0)
            {
                manipulationData.SourceRangeList = sourceRangeList;
                manipulationData.DestinationItemErb = multipleElementManagerViewModel.GetElementReference(destinationItem);
                multipleElementManagerViewModel.LineManipulation(manipulationData);
            }
            // Returns true for any cut description that passed the format check, even when no
            // range was performed.
            return manipulationData.LineManipulationType == LineManipulationType.cut;
        }

        public static object ReorderSelectedItems(IList selectedItems, DataElementCollection dataElementCollection)
        {
            // The grouping of selected items into ranges is left to ConsequtireRangesBuilder over
            // the given collection.
            return new ConsequtireRangesBuilder(dataElementCollection, selectedItems).BuildRanges();
        }
    }
}
