/*
 * Finds the validation ID for the row and column a user has selected, so navigation can jump to
 * the matching element property. It first consults a ColumnData-keyed map in NavigationHelper.
 * Only when that yields no ID does it fall back to a helper chosen by the data type of the row's
 * item, which turns the column ID into a property or data validation ID. A null result means
 * nothing was found.
 */
using TorriMex.Studio.Helpers;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ObneLio.HybridStudio.Navigation
{
    /// <summary>
    /// It gives information about what type of  element is selected in from study side, 
    /// so that it can navigate to respective element property from extension side.
    /// </summary>
    class ValidationIDLookupStrategy : TorriMex.Studio.Navigation.IValidationIDLookupStrategy
    {
        /// <summary>
        /// Fixed for each instance; both its use as a map key and its ColumnId drive the lookup.
        /// </summary>
        private ColumnData columnData;

        /// <summary>
        /// Keyed by the exact runtime type of the row's data, so a subtype of a listed type finds
        /// no helper. The form input and form output operations share one helper class, each with
        /// its own instance.
        /// </summary>
        static Dictionary<Type, IValidatableItemViewNavigationHelper> validatableItemViewNavigationHelpers =
            new Dictionary<Type, IValidatableItemViewNavigationHelper> {
                /* KEY - OBJECT THAT NEED TO BE REGISTERED WITH NAVIGATION.*/
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicVerifyOperation),                new VerifyOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicCallOperation),                  new CallOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicUpdateOperation),                new UpdateOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicEvaluateOperation),              new EvaluateOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Header.LogicFunctionHeader),                    new FunctionHeaderNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicRaiseEventOperation),            new RaiseEventOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Header.LogicControlHeader),                     new LogicControlHeaderNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicFormInputOperation),             new FormOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicFormOutputOperation),            new FormOperationNavigationHelper()},
                { typeof(TorriMex.Studio.Program.UserEvents.UserEvent),                                new UserEventNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Header.LogicEventHeader),                       new LogicEventHeaderNavigationHelper()},
                { typeof(TorriMex.Studio.Program.Logic.Operation.LogicInvokeOperation),                new InvokeOperationNavigationHelper()},
            };

        internal ValidationIDLookupStrategy(ColumnData columnData)
        {
            this.columnData = columnData;
        }

        public IValidationId GetValidationID(System.Windows.Controls.DataGridRow selectedRow)
        {
            /* 'ID' - REGISTERING 'KEY' WITH ID. */
          
            IValidationId validationId = null;
            // A map entry takes precedence over the per-type helpers. An entry whose value is null
            // still lets the fallback run.
            if (NavigationHelper.ColumnDataMap.ContainsKey(columnData))
            {
                validationId = NavigationHelper.ColumnDataMap[columnData];
            }

            // Rows whose DataContext is not a ValidatableItemView yield null here.
            if (validationId == null &&
                selectedRow.DataContext is ValidatableItemView validatableItemView)
            {
                validationId = GetValidationIDForValidatableItemView(validatableItemView, columnData.ColumnId);
            }
            return validationId;
        }

        static IValidationId GetValidationIDForValidatableItemView(ValidatableItemView validatableItemView, int columnID)
        {
            IValidationId validationId = null;

            IValidatableItemViewNavigationHelper helper = null;
            // For unlisted types, TryGetValue leaves helper null, so the method returns null
            // instead of throwing.
            validatableItemViewNavigationHelpers.TryGetValue(validatableItemView.Data.GetType(), out helper);
            if (helper != null)
            {
                // Each helper returns null for columns it does not handle.
                validationId = helper.GetValidationID(validatableItemView.Data, columnID);
            }
            return validationId;
        }
    }
}
