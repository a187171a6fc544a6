/*
 * Exported through MEF for the Magic Expression content type; creates a new completion source for
 * each buffer and exposes the imported text structure navigator service the source uses to find
 * the word at the caret.
 */
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;

namespace Studio.VelriRen.Intellisense
{
    [Export(typeof(ICompletionSourceProvider))]
    [ContentType("Magic Expression")]
    [Name("token completion")]
    internal class ExpressionMethodCompletionSourceProvider : ICompletionSourceProvider
    {
        [Import]
        internal ITextStructureNavigatorSelectorService NavigatorService { get; set; }
       
        public ICompletionSource TryCreateCompletionSource(ITextBuffer textBuffer)
        {
            return new ExpressionMethodCompletionSource(this, textBuffer);
        }
    }
}
