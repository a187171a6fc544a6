using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;

namespace Studio.VelriRen.SignatureHelp
{
    /// <summary>
    /// FunctionSignatureHelpSourceProvider is providing function signature help information.
    /// </summary>
    [Export(typeof(ISignatureHelpSourceProvider))]
    [Name("Signature Help source")]
    [Order(Before = "default")]
    [ContentType("Magic Expression")]
    class FunctionSignatureHelpSourceProvider : ISignatureHelpSourceProvider
    {
        /// <summary>
        /// This method is calling when signature help session is being open.
        /// </summary>
        /// <param name="textBuffer">Text buffer.</param>
        public ISignatureHelpSource TryCreateSignatureHelpSource(ITextBuffer textBuffer)
        {
            // A new source is created per buffer for the Magic Expression content type.
            return new FunctionSignatureHelpSource(textBuffer);
        }
    }
}
