/*
 * Builds variable pick-list dialogs for the hybrid bridge and filters which variables may be
 * chosen in them. Each instance is keyed by a window ID and variable ID pair, which selects a
 * shared validation rule from a static table. CreateDialog reads the current display index through
 * an unmanaged pointer, turns it into a variable literal and opens a SelectVariableDialog. That
 * dialog's filter runs the rule on every line. UpdateValue then writes the chosen variable's
 * display index back through the same pointer.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Validation.DataValidation.Tasks.Logic;
using TorriMex.Studio.Validation.DataValidation.Tasks.Range;
using ObneLio.HybridStudio.Bridge;
using ObneLio.HybridStudio.Navigation;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObneLio.HybridStudio.IntegrationDialogs
{
    public class HybridSelectVariableDialog : IHybridSelectDialog
    {
        /// <summary>
        /// Value key for the rule table. Two instances with the same window and variable IDs are
        /// equal and hash alike, so a freshly built key finds the stored entry. For IDs 1 and 2 the
        /// hash is (23*37 + 1)*37 + 2 = 852*37 + 2 = 31526.
        /// </summary>
        public class HybridVariableValidationRuleId
        {
            public int mgConstWinId { get; set; }
            public int mgConstVarId { get; set; }

            public HybridVariableValidationRuleId(int mgConstWinId, int mgConstVarId)
            {
                this.mgConstWinId = mgConstWinId;
                this.mgConstVarId = mgConstVarId;
            }

            public override int GetHashCode()
            {
                return (23 * 37 + mgConstWinId) * 37 + mgConstVarId;
            }

            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is HybridVariableValidationRuleId))
                {
                    return false;
                }

                HybridVariableValidationRuleId other = (HybridVariableValidationRuleId)obj;
                return mgConstWinId == other.mgConstWinId && mgConstVarId == other.mgConstVarId;
            }
        }

        public HybridVariableValidationRuleId hybridVariableValidationRuleId { get; set; }

        /// <summary>
        /// Shared by every dialog instance. Each value must derive from
        /// HybridVariableValidationRuleBase, because GetVariableFilter casts it to that type. A
        /// pair not listed here makes that lookup throw KeyNotFoundException.
        /// </summary>
        internal static Dictionary<HybridVariableValidationRuleId, TorriMex.Studio.Validation.ValidationRuleBase> HybridVariableValidationRuleIdDictionary =

            new Dictionary<HybridVariableValidationRuleId, TorriMex.Studio.Validation.ValidationRuleBase>
            {
                /* KEY - dictionary key for MG ID. */
                /* VALUE - Hybrid rule object according to MG ID.*/

                {
                    new HybridVariableValidationRuleId(MgConstIDs.RANGES_VAR_WIN, 2),
                    new RangeVariableValidationRule()
                },
                {
                    new HybridVariableValidationRuleId(MgConstIDs.CODE_SNIPPET_WIN, MgConstIDs.SNIPPET_VAR_RETURN_VALUE),
                    new LogicInvokeDotNetSnippetRuturnValueValidationRule()
                }
            };

        public HybridSelectVariableDialog(int mgConstWinId, int mgConstVarId)
        {
            hybridVariableValidationRuleId = new HybridVariableValidationRuleId(mgConstWinId, mgConstVarId);
        }

        public HybridStudioConnector.WindowOpenType WindowOpenType
        {
            get { return HybridStudioConnector.WindowOpenType.VariablePickList; }
        }

        public TorriMex.Common.Forms.ISelectionDialog CreateDialog(IntPtr selectedIndex, Task task)
        {
            // The pointer holds a 32-bit display index, which UpdateValue later overwrites in
            // place.
            int displayedIndex = Marshal.ReadInt32(selectedIndex);
            string selectedVariable = task.GetLiteralByVeeDisplayIndex(ref displayedIndex);
            VariableFilterFactory variableFilter = GetVariableFilter(task);
            return new SelectVariableDialog(selectedVariable, task, IsSelectableVariable, variableFilter);
        }

        public void UpdateValue(IntPtr selectedIndex, Task task, object SelectedItem)
        {
            // SelectedItem must be a string literal, or the cast throws.
            int displayedIndex = task.GetVeeDisplayIndexFromLiteral((string)SelectedItem);
            Marshal.WriteInt32(selectedIndex, displayedIndex);
        }

        public bool IsSelectableVariable(object o)
        {
            return o is DisplayedVariableItem;
        }

        public VariableFilterFactory GetVariableFilter(Task task)
        {
            // The rule object comes from the static table. Setting its DataElement and
            // DisplayedVariableItem below therefore changes the one instance that every dialog
            // with this key uses.
            TorriMex.Studio.Validation.DataValidation.Tasks.Range.HybridVariableValidationRuleBase hybridVariableValidationRule =
                (TorriMex.Studio.Validation.DataValidation.Tasks.Range.HybridVariableValidationRuleBase)
                HybridVariableValidationRuleIdDictionary[hybridVariableValidationRuleId];

            /*CURRENTLY USING DUMMY CONTAINER BECAUSE MAGIC DOES NOT HAVE ACCESS TO 'VARIABLE DATA ELEMENT.*/
            hybridVariableValidationRule.DataElement = new DummyContainer(task);

            return new VariableFilterFactory(lineObject =>
           {
               DisplayedVariableItem selectedVariable = lineObject as DisplayedVariableItem;

               MgVarDisplayConverter mgVarDisplayConverter = new MgVarDisplayConverter(task);
               object dataObject = mgVarDisplayConverter.ConvertFrom(lineObject);

               // Set just before Validate on each call, because the same rule object is reused for
               // every line the filter checks.
               hybridVariableValidationRule.DisplayedVariableItem = selectedVariable;
               return hybridVariableValidationRule.Validate(dataObject).IsValid;
           });
        }
    }
}
