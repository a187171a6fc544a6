/*
 * Attaches a completion command handler and a signature help command handler to each editable
 * Magic Expression text view when it is created. Each handler is stored through
 * GetOrCreateSingletonProperty, keyed by its type, so a view for which the creation event fires
 * again keeps the handlers it already has.
 */
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Utilities;
using System;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.TextManager.Interop;
using Studio.VelriRen.SignatureHelp;
using Studio.VelriRen.Intellisense;


namespace VelriRen
{
    [Export(typeof(IVsTextViewCreationListener))]
    [Name("intellisense handler")]
    [ContentType("Magic Expression")]
    [TextViewRole(PredefinedTextViewRoles.Editable)]
    internal class TextviewHandlersProvider : IVsTextViewCreationListener
    {
        /// <summary>
        /// Filled by MEF composition before VsTextViewCreated is called.
        /// </summary>
        [Import] internal IVsEditorAdaptersFactoryService AdapterService;
        [Import] internal ICompletionBroker CompletionBroker { get; set; }
        [Import] internal SVsServiceProvider ServiceProvider { get; set; }
        [Import] internal ISignatureHelpBroker SignatureHelpBroker;
        [Import] internal ITextStructureNavigatorSelectorService NavigatorService { get; set; }

        public void VsTextViewCreated(IVsTextView textViewAdapter)
        {
            // Returns null when the adapter has no WPF view, and in that case no handlers are
            // attached.
            ITextView textView = AdapterService.GetWpfTextView(textViewAdapter);
            if (textView == null)
                return;

            // The factory runs only when the view's property bag does not already contain a
            // handler of this type.
            Func<ExpressionMethodCompletionHandler> createCompletionHandler = () => new ExpressionMethodCompletionHandler(textViewAdapter, textView, CompletionBroker, ServiceProvider);
            textView.Properties.GetOrCreateSingletonProperty(createCompletionHandler);

            // create the signature help command handler
            Func<FunctionSignatureHelpCommandHandler> createSignatureHelpHandler = () => new FunctionSignatureHelpCommandHandler(textViewAdapter, textView, NavigatorService.GetTextStructureNavigator(textView.TextBuffer), SignatureHelpBroker);
            textView.Properties.GetOrCreateSingletonProperty(createSignatureHelpHandler);
        }
    }
}
