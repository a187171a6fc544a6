using System;
using log4net;
using Microsoft.VisualStudio.TextManager.Interop;

namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// Creates the text buffer and text view behind one CodeEditor, through the editor services
    /// of the hosting Visual Studio. The line manager makes a view without scroll bars, for
    /// editing in a grid row; the wide manager makes a scrolling view.
    /// </summary>
    public class TextObjectsProvider
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly uint initFlags;
        private IVsTextView textView;
        private TextViewHelper textViewHelper;

        private TextObjectsProvider(uint initFlags)
        {
            this.initFlags = initFlags;
        }

        public static TextObjectsProvider GetLineTextObjectsManager()
        {
            return new TextObjectsProvider((uint)TextViewInitFlags3.VIF_NO_HWND_SUPPORT);
        }

        public static TextObjectsProvider GetWideTextObjectsManager()
        {
            return new TextObjectsProvider((uint)TextViewInitFlags3.VIF_NO_HWND_SUPPORT
                | (uint)TextViewInitFlags.VIF_HSCROLL | (uint)TextViewInitFlags.VIF_VSCROLL);
        }

        /// <summary>
        /// Creates the view over a new, empty buffer of the named content type (the default
        /// content type when the name is unknown).
        /// </summary>
        public IVsTextView GetTextView(string contentTypeName)
        {
            var contentType = contentTypeName == null ? null : VSEditorServices.contentTypeRegistryService.GetContentType(contentTypeName);
            IVsTextBuffer buffer = contentType != null
                ? VSEditorServices.EditorAdapterFactory.CreateVsTextBufferAdapter(VSEditorServices.OleServiceProvider, contentType)
                : VSEditorServices.EditorAdapterFactory.CreateVsTextBufferAdapter(VSEditorServices.OleServiceProvider);
            buffer.InitializeContent(string.Empty, 0);

            log.DebugFormat("Creating text view of content type {0}", contentTypeName);
            textView = VSEditorServices.EditorAdapterFactory.CreateVsTextViewAdapter(VSEditorServices.OleServiceProvider);
            var initView = new INITVIEW { fSelectionMargin = 0, fWidgetMargin = 0, fVirtualSpace = 0, fDragDropMove = 1 };
            textView.Initialize((IVsTextLines)buffer, IntPtr.Zero, initFlags, new[] { initView });
            textViewHelper = new TextViewHelper(textView);
            return textView;
        }

        /// <summary>
        /// The helper of the view that GetTextView created last.
        /// </summary>
        public TextViewHelper GetTextViewHelper()
        {
            return textViewHelper;
        }
    }
}
