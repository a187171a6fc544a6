/*
 * StudioErrorTask holds one error entry: where it happened (Bp_Name, flow, step), its id and
 * category, its navigation and extra data, and a document URL. Both constructors make sure
 * NavigationArgs and AdditionalInfo are never null. The copy constructor builds new instances of
 * both from the source's values. UpdateErrorDescriptionAndCategory looks up text and category by
 * ErrorID through Utils.GetErrorDescription. ManipulateErrorTask changes one id to another.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;
using StudioErrorCategory = Torrimex.iBolt.Common.StudioErrorCategory;

namespace Torrimex.iBolt.Common.StudioError
{
    public class StudioErrorTask
    {
        public string Bp_Name { get; set; }
        public string FlowName { get; set; }
        public string StepName { get; set; }
        public string Description { get; set; } 
        public int ErrorID { get; set; }
        public StudioErrorCategory ErrorCategory { get; set; }
        public NavigateArgs NavigationArgs { get; set; }
        public ErrorAdditionalInfo AdditionalInfo { get; set; }
        public string DocumentUrl { get; set; }

        public StudioErrorTask()
        {
            NavigationArgs = new NavigateArgs();
            AdditionalInfo = new ErrorAdditionalInfo();
            
        }

        /// <summary>
        /// A null source gives the same state as the default constructor. The early return keeps
        /// the two fallback assignments below from overwriting the copied objects.
        /// </summary>
        public StudioErrorTask(StudioErrorTask cloned)
        {
            if (cloned != null)
            {
                Bp_Name = cloned.Bp_Name;
                Description = cloned.Description;
                ErrorID = cloned.ErrorID;
                ErrorCategory = cloned.ErrorCategory;
                FlowName = cloned.FlowName;
                NavigationArgs = new NavigateArgs(cloned.NavigationArgs);
                AdditionalInfo = new ErrorAdditionalInfo(cloned.AdditionalInfo);
                StepName = cloned.StepName;
                DocumentUrl = cloned.DocumentUrl;
                return;
            }
            NavigationArgs = new NavigateArgs();
            AdditionalInfo = new ErrorAdditionalInfo();
        }

        public void UpdateErrorDescriptionAndCategory()
        {
            TaskErrorCategory vsErrorCategory;
            var desc = Torrimex.iBolt.Common.Utils.GetErrorDescription(ErrorID, out vsErrorCategory);

            // This check must read ErrorCategory before it is overwritten below. Error 700 marked
            // as Warning keeps its existing Description, but its category is still replaced.
            bool isFixedJavaWarning = ((ErrorID == 700) && (ErrorCategory == StudioErrorCategory.Warning ) );
            if (!isFixedJavaWarning)
            {
                Description = desc;
            }
            
            // The conversion goes through the numeric value, so StudioErrorCategory members must
            // line up numerically with TaskErrorCategory. A value with no matching member becomes
            // that bare number.
            ErrorCategory = (StudioErrorCategory)Enum.ToObject(typeof (StudioErrorCategory), vsErrorCategory);
        }

    }


    public static class ManipulateErrorTask
    {
        /// <summary>
        /// The passed error is changed in place, not copied. For example, error id 5 with errorID 5
        /// and errorToSet 9 returns a one-item list holding that same object, now with id 9. A null
        /// error throws.
        /// </summary>
        public static List<StudioErrorTask> ManipulateError(StudioErrorTask error, int errorID, int errorToSet)
        {
            var manipulatedError = new List<StudioErrorTask>();

            if (error.ErrorID == errorID)
            {
                error.ErrorID = errorToSet;
            }
            manipulatedError.Add(error);

            return manipulatedError;
        }
    }

    public class StudioWarningTask
    {
    }
}
