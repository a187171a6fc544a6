/*
 * Chooses the categorized pick-list view model for a zoom type. `SelectInternalEvent` gets an
 * events view model built with the given selected value and task flow. `SelectFunction` throws
 * `NotImplementedException`, and every other zoom type yields null.
 */
using System;
using TorriMex.Common.Utils;
using TorriMex.Studio;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using com.torrimex.util;
using Task = TorriMex.Studio.Program.Task;

namespace TorriMex.Studio.Forms
{
    public class CategorizedPickListViewModelFactory
    {
        public static CategorizedPickListViewModelBase CreateCategorizedPickListViewModel(ZoomType zoomType, int selectedItemValue, TaskFlow taskType)
        {
            switch (zoomType)
            {
                case ZoomType.SelectInternalEvent:
                    return new CategorizedEventsPickListViewModel(selectedItemValue, taskType);

                case ZoomType.SelectFunction:
                    throw new NotImplementedException();

            }

            // Reached by every zoom type not listed above, so callers must handle a null result.
            return null;
        }
    }

}
