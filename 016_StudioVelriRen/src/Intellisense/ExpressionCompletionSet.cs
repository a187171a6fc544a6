using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using System.Collections.Generic;

namespace Studio.VelriRen.Intellisense
{
    /// <summary>
    /// ExpressionCompletionSet is representing the completion list for Expression autocomplete.
    /// </summary>
    internal class ExpressionCompletionSet : CompletionSet
    {
        #region Ctor

        /// <summary>
        /// Ctor with CompletionSet members.
        /// </summary>
        /// <param name="moniker">Moniker pf collection.</param>
        /// <param name="displayName">Collection name to display.</param>
        /// <param name="applicableTo">Tracking span that completion statements is applicable to.</param>
        /// <param name="completions">Komplete list.</param>
        /// <param name="completionBuilders">Build list.</param>
        public ExpressionCompletionSet(string moniker, string displayName, ITrackingSpan applicableTo, IEnumerable<Completion> completions, IEnumerable<Completion> completionBuilders)
            : base(moniker, displayName, applicableTo, completions, completionBuilders)
        {
        }

        #endregion

        #region Override
        /// <summary>
        /// Filter the completion list for filtered version.
        /// </summary>
        public override void Filter()
        {
            // Filter on insertion text and not case sensitive;
            base.Filter(CompletionMatchType.MatchInsertionText, false);
        }

        /// <summary>
        /// Select the best match for completion set.
        /// </summary>
        public override void SelectBestMatch()
        {
            // Match by insertion text and not case sensitive;
            base.SelectBestMatch(CompletionMatchType.MatchInsertionText, false);
        }
        #endregion
    }
}
