/*
 * Hosts a Visual Studio editor text view inside a WPF UserControl and keeps its buffer in step
 * with a set of dependency properties (Text, MaxLength, IsReadOnly, scroll bars, zoom and word
 * wrap). The native view is created lazily the first time the textView property is read, which the
 * Loaded handler forces. Loaded then pushes every property value into the view and sets
 * initializationCompleted. From then on, property changes go to the view, and buffer edits come
 * back through TextLineEventsListener into the Text property and the CodeTextChanged event. A
 * CountingFlag stops the write-back from echoing into the buffer, and nested command filters
 * enforce the length limit and block cut and paste while read-only.
 */
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.VisualStudio.CommandHandling;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DefaultTextViewHostOptions = Microsoft.VisualStudio.Text.Editor.DefaultTextViewHostOptions;

namespace TorriMex.Common.VisualStudio.Controls
{
    public partial class CodeEditor : UserControl, IDisposable
    {
        /// <summary>
        /// Command-group identifiers offered to callers as the text-editor command scopes: standard
        /// command sets, the text editor factory GUID and one literal GUID, in this order.
        /// </summary>
        public static readonly Guid[] TextEditorScopeGuids = new Guid[]
        {
            VSConstants.CMDSETID.StandardCommandSet2K_guid,
            VSConstants.GUID_TextEditorFactory,
            new Guid(0xf17bdae0, 0xa16d, 0x11d0, 0x9f, 0x4, 0x0, 0xa0, 0xc9, 0x11, 0x0, 0x4f),
            VSConstants.CMDSETID.StandardCommandSet2010_guid,
            VSConstants.CMDSETID.StandardCommandSet97_guid,
        };

        /// <summary>
        /// The logger is named after the declaring type, found through reflection on the static
        /// initializer.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Two-way binding by default, so edits written back by TextLineEventsListener reach a
        /// bound source without Mode=TwoWay being set. The default is "" and not null.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CodeEditor),
             new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        /// <summary>
        /// A value of 0 means no limit, both in ValidateTextLength and in MaxLengthCommandFilter.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int),
            typeof(CodeEditor), new UIPropertyMetadata(0, OnMaxLengthChanged));

        /// <summary>
        /// Becomes true only after CodeEditor_Loaded has pushed the initial property values into
        /// the view. Until then RaiseTextChangedEvent stays silent.
        /// </summary>
        public bool InitializationCompleted => initializationCompleted;

        public static readonly DependencyProperty IsHorizontalScrollBarVisibleProperty = DependencyProperty.Register(
            "IsHorizontalScrollBarVisible", typeof(bool), typeof(CodeEditor), new UIPropertyMetadata(true,
                OnIsHorizontalScrollBarVisibleChanged));

        public static readonly DependencyProperty IsVerticalScrollBarVisibleProperty = DependencyProperty.Register("IsVerticalScrollBarVisible",
            typeof(bool), typeof(CodeEditor), new UIPropertyMetadata(true,
                OnIsVerticalScrollBarVisibleChanged));

        public static readonly DependencyProperty IsZoomControlVisibleProperty = DependencyProperty.Register("IsZoomControlVisible",
            typeof(bool), typeof(CodeEditor), new UIPropertyMetadata(true,
                OnIsZoomControlVisibleChanged));

        public static readonly DependencyProperty WordWrapStyleProperty = DependencyProperty.Register("WordWrapStyle",
            typeof(WordWrapStyles), typeof(CodeEditor), new UIPropertyMetadata(WordWrapStyles.None,
                OnWordWrapStyleChanged));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
            typeof(bool), typeof(CodeEditor), new UIPropertyMetadata(false, OnIsReadOnlyChanged));

        /// <summary>
        /// There is no change callback. The name is read only when the text view and its buffer are
        /// created, so a later change does not alter an existing view.
        /// </summary>
        public static readonly DependencyProperty ContentTypeNameProperty = DependencyProperty.Register("ContentTypeName",
            typeof(string), typeof(CodeEditor), new UIPropertyMetadata(null));

        /// <summary>
        /// Bubbling routed event. RaiseTextChangedEvent raises it with the list of line changes.
        /// </summary>
        public static RoutedEvent CodeTextChangedEvent = EventManager.RegisterRoutedEvent("CodeTextChanged",
            RoutingStrategy.Bubble, typeof(CodeTextChangedEventHandler), typeof(CodeEditor));

        // this delegate wraps the text element's events if they need to be handled externally
        public delegate void CodeTextChangedEventHandler(object sender, CodeTextChangedEventArgs args);

        /// <summary>
        /// Written by CodeEditor_Loaded and temporarily by UpdateText, and read by
        /// RaiseTextChangedEvent and Dispose.
        /// </summary>
        private bool initializationCompleted = false;

        /// <summary>
        /// Cookie from AdviseTextLinesEvents. Dispose needs it to unadvise through the buffer's
        /// connection point.
        /// </summary>
        private uint textLineEventsCookie;
        /// <summary>
        /// Backing field for the lazily created view. Code that must not trigger creation reads
        /// this field, not the textView property.
        /// </summary>
        private IVsTextView _textView;
        /// <summary>
        /// Cookie from AdviseTextViewEvents, handed back to UnadviseTextViewEvents in Dispose.
        /// </summary>
        private uint textViewEventsCookie;
        private TextViewEventsListener textViewEventsListener;
        private TextObjectsProvider textObjectsFactory;
        private TextViewHelper textViewHelper;
        /// <summary>
        /// Created in CreateTextView. OnMaxLengthChanged writes to it only once the control is
        /// loaded.
        /// </summary>
        private MaxLengthCommandFilter maxLengthFilter;
        private ReadOnlyCommandFilter readOnlyCommandFilter;

        /// <summary>
        /// Static callbacks shared by every CodeEditor instance. They fire when any editor's
        /// ComboBox drop-down opens or closes.
        /// </summary>
        public static System.Action NotifyDropOpened = null;
        public static System.Action NotifyDropClosed = null;

        /// <summary>
        /// Runs on every Text change, including the write-back from TextLineEventsListener. Before
        /// the control is loaded, the work is put off until Loaded.
        /// </summary>
        private static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var editor = obj as CodeEditor;
            string newText = (string)args.NewValue;
            if (editor.IsLoaded)
            {
                UpdateText(editor, newText, false);
            }
            else
            {
                // The closure captures newText, so the deferred update applies the value current
                // at this change, not the value at load time.
                UIUtils.ExecuteOnceOnLoaded(editor, (e) =>
                {
                    UpdateText(editor, newText, true);
                });
            }
        }

        /// <summary>
        /// The third argument tells whether the call was deferred to Loaded. In that case
        /// initializationCompleted is forced to false for the duration, so the SetText edit does
        /// not raise CodeTextChanged.
        /// </summary>
        private static void UpdateText(CodeEditor editor, string newText, bool executedOnLoaded)
        {
            // The value is saved so that it can be restored after the deferred update.
            bool previousInit = editor.initializationCompleted;
            if (executedOnLoaded)
            {
                editor.initializationCompleted = false;
            }
            // When set, this change came from the buffer itself (OnChangeLineText). The flag is
            // consumed by decrementing it, and the buffer is not rewritten with its own text.
            if (editor.IgnorePropertyChanges.IsSet)
            {
                editor.IgnorePropertyChanges.Reset();
            }
            else
            {
                log.Debug($"OnTextChanged: updating value in the editor {editor}");

                // even though we check if the editor is loaded before calling the method, it's
                // possible that it hasn't raised the loaded event and the text view is not yet created
                if (editor._textView != null)
                {
                    // SetText replaces the whole buffer, so the view ends up with exactly newText,
                    // or empty for null.
                    editor.SetText(newText);
                }
            }
            if(executedOnLoaded)
            {
                editor.initializationCompleted = previousInit;
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// Convert.ToUInt32 runs before the IsLoaded check, so a negative MaxLength throws
        /// OverflowException even before load. When not loaded, CreateTextView copies the value
        /// later.
        /// </summary>
        private static void OnMaxLengthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            uint newMaxLength = Convert.ToUInt32(args.NewValue);
            if (editor.IsLoaded)
            {
                // The filter compares against this value on every executed command, so the new
                // limit applies to the next edit.
                editor.maxLengthFilter.MaxLength = newMaxLength;
            }
        }

        /// <summary>
        /// Like the other option callbacks below, this one changes the view only when loaded.
        /// Otherwise SynchronizeTextViewWithProperties applies the value on Loaded.
        /// </summary>
        private static void OnIsHorizontalScrollBarVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            if (editor.IsLoaded)
            {
                editor.WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.HorizontalScrollBarId, (bool)args.NewValue);
            }
        }

        private static void OnIsVerticalScrollBarVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            if (editor.IsLoaded)
            {
                editor.WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.VerticalScrollBarId, (bool)args.NewValue);
            }
        }

        private static void OnIsZoomControlVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            if (editor.IsLoaded)
            {
                // Hiding the zoom control also turns off mouse-wheel zoom, so the zoom level
                // cannot be changed with the control hidden.
                editor.WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.ZoomControlId, (bool)args.NewValue);
                editor.WpfTextView.Options.SetOptionValue(DefaultWpfViewOptions.EnableMouseWheelZoomId, (bool)args.NewValue);
            }
        }

        private static void OnWordWrapStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            if (editor.IsLoaded)
            {
                editor.WpfTextView.Options.SetOptionValue(DefaultTextViewOptions.WordWrapStyleId, (WordWrapStyles)args.NewValue);
            }
        }

        /// <summary>
        /// Applied through the buffer's state flags. ReadOnlyCommandFilter also reads IsReadOnly to
        /// block cut and paste.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            CodeEditor editor = (obj as CodeEditor);
            if (editor.IsLoaded)
            {
                editor.SetIsReadOnly((bool)args.NewValue);
            }
        }

        /// <summary>
        /// Wraps the routed event so that handlers can be attached with ordinary += syntax.
        /// </summary>
        public event RoutedEventHandler CodeTextChanged
        {
            add { AddHandler(CodeTextChangedEvent, value); }
            remove { RemoveHandler(CodeTextChangedEvent, value); }
        }

        /// <summary>
        /// Lazy accessor. The first read runs CreateTextView, so any member that goes through
        /// textView, WpfTextView or WpfTextViewHost may create the view as a side effect.
        /// </summary>
        private IVsTextView textView
        {
            get
            {
                if (_textView == null)
                {
                    CreateTextView();
                }
                return _textView;
            }
        }

        /// <summary>
        /// Reads the field directly so that asking does not create the view.
        /// </summary>
        public bool IsTextViewCreated { get { return _textView != null; } }

        /// <summary>
        /// Filters added before the view exists are held here and registered in CreateTextView.
        /// Later additions are registered at once by commandFilters_CollectionChanged.
        /// </summary>
        ObservableCollection<CommandFilterBase> commandFilters = new ObservableCollection<CommandFilterBase>();

        /// <summary>
        /// Constructs an instance of the CodeEditor class. This constructor
        /// exists to accommodate binding in XAML by using the default text objects manager,
        /// which is based in CPS.
        /// </summary>
        public CodeEditor() : this(TextObjectsProvider.GetLineTextObjectsManager())
        {
        }

        /// <summary>
        /// Constructs an instance of the CodeEditor class.
        /// </summary>
        /// <param name="textObjectsManager">Object providing access to the underline text buffer internals.</param>
        public CodeEditor(TextObjectsProvider textObjectsManager)
        {
            // ToString is used in the log messages, giving the hash code and Name of this
            // instance.
            log.DebugFormat("Creating code editor {0}", this);
            textObjectsFactory = textObjectsManager;
            // The flag and the CollectionChanged hook are set up before InitializeComponent, which
            // can apply XAML property values and add filters.
            IgnorePropertyChanges = new CountingFlag();
            commandFilters.CollectionChanged += commandFilters_CollectionChanged;
            InitializeComponent();
        }

        /// <summary>
        /// Counts pending buffer-originated Text updates that UpdateText must skip instead of
        /// writing back into the buffer.
        /// </summary>
        public CountingFlag IgnorePropertyChanges { get; private set; }

        /// <summary>
        /// Resolves through WpfTextViewHost and hence the lazy textView property, so reading it
        /// creates the view if needed.
        /// </summary>
        private IWpfTextView WpfTextView
        {
            get
            {
                if (WpfTextViewHost != null)
                {
                    return WpfTextViewHost.TextView;
                }
                return null;
            }
        }

        private IWpfTextViewHost WpfTextViewHost
        {
            get
            {
                if (textView != null)
                {
                    // The editor adapter factory maps the legacy IVsTextView to its WPF host.
                    return VSEditorServices.EditorAdapterFactory.GetWpfTextViewHost(textView);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns a default SelectionRange when no WPF view is available. Otherwise it returns the
        /// stream selection's start offset and length in buffer characters.
        /// </summary>
        public SelectionRange GetSelection()
        {
            SelectionRange range = new SelectionRange();
            if (WpfTextView != null)
            {
                VirtualSnapshotSpan spn = WpfTextView.Selection.StreamSelectionSpan;
                // Position.Position drops any virtual-space part of the start point, so positions
                // beyond the line end count as the line end.
                range.Start = spn.Start.Position.Position;
                range.Length = spn.Length;
            }
            return range;
        }

        /// <summary>
        /// Replace the current selection in the code editor by the
        /// provided text. Does nothing if there is no selection.
        /// </summary>
        /// <param name="text">The text that will replace the selected text.</param>
        public void ReplaceSelectedText(string text)
        {
            if (WpfTextView != null)
            {
                // Only SelectedSpans[0] is replaced. With a multi-span selection, the other spans
                // stay as they are.
                WpfTextView.TextBuffer.Replace(WpfTextView.Selection.SelectedSpans[0], text);
            }
            else
            {
                log.Debug(@"WpfTextView is null in method ReplaceSelectedText()");
            }
        }

        /// <summary>
        /// Set editor selection to the provided start and length
        /// </summary>
        /// <param name="pos">Starting position of the selection inside the text</param>
        /// <param name="length">Size of the selection</param>
        public void SetSelection(int pos, int length)
        {
            // Only the start is clamped to the text length; length is not. For example, on 5
            // characters SetSelection(8, 0) selects an empty span at 5, but pos + length must
            // still fit in the snapshot.
            pos = Math.Min(pos, TextLength);
            SnapshotPoint newPos = new SnapshotPoint(WpfTextView.TextSnapshot, pos);
            SnapshotSpan newSpan = new SnapshotSpan(newPos, length);
            WpfTextView.Selection.Select(newSpan, false);
            // The caret goes to the end of the selection, so for (2, 3) it lands at offset 5.
            newPos = new SnapshotPoint(WpfTextView.TextSnapshot, pos + length);
            WpfTextView.Caret.MoveTo(newPos);
        }

        /// <summary>
        /// Sets editor selection to the provided range
        /// </summary>
        /// <param name="range">Selection range</param>
        public void SetSelection(SelectionRange range)
        {
            SetSelection(range.Start, range.Length);
        }

        /// <summary>
        /// Makes sure that the current caret location is visible in
        /// the editor.
        /// </summary>
        public void EnsureCaretVisibility()
        {
            // Centers the view on the caret, horizontally around its column and vertically on its
            // line.
            if (textView != null)
            {
                int line, col;
                textView.GetCaretPos(out line, out col);
                textView.CenterColumns(line, col, 0);
                textView.CenterLines(line, 1);
            }
            else
            {
                log.Debug(@"WpfTextView is null in method EnsureCaretVisibility()");
            }
        }

        /// <summary>
        /// Called for every change to commandFilters. Before the view exists it does nothing,
        /// because CreateTextView registers the whole collection.
        /// </summary>
        void commandFilters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_textView == null)
            {
                // register command filters later, when text view is created
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first new item is registered. Adding several items in one
                    // notification would leave the rest unregistered.
                    CommandFilterBase currFilter = (CommandFilterBase)e.NewItems[0];
                    currFilter.RegisterTo(textView);
                    break;

                // rest of the options might cause inconsistent state
                default:
                    // Remove, Replace, Move and Reset (for example Clear) all end here with an
                    // InvalidOperationException once the view exists.
                    throw new InvalidOperationException(string.Format("Cannot {0} command filters from code editor.", e.Action));
            }
        }

        /// <summary>
        /// The getter returns null only if the view still does not exist after lazy creation.
        /// Otherwise FromTextView supplies the line and column, or 0,0 when the host is closed or
        /// the call fails.
        /// </summary>
        public SimplifiedCaretPosition CaretPosition
        {
            get
            {
                return textView == null ? null : SimplifiedCaretPosition.FromTextView(_textView, WpfTextViewHost);
            }

            set
            {
                int error = 0;
                // Reading textView creates the view if needed, so the immediate branch is the one
                // normally taken.
                if (textView != null)
                {
                    error = _textView.SetCaretPos(value.Line, value.Column);
                }
                else
                {
                    // Deferred branch: the position is applied on Loaded, and its return code is
                    // not checked.
                    UIUtils.ExecuteOnceOnLoaded(this, (e) =>
                    {
                        ((CodeEditor)e)._textView.SetCaretPos(value.Line, value.Column);
                    });
                }
                // A nonzero HRESULT from the immediate SetCaretPos is only logged. The property
                // set does not throw.
                if (error != 0)
                {
                    log.WarnFormat("SetCaretPos failed with error {0}", error);
                }
            }
        }

        /// <summary>
        /// The live collection is exposed, so callers add filters through it. Only Add is accepted
        /// once the view exists.
        /// </summary>
        public ICollection<CommandFilterBase> CommandFilters => commandFilters;

        public string ContentTypeName
        {
            get { return (string)GetValue(ContentTypeNameProperty); }
            set { SetValue(ContentTypeNameProperty, value); }
        }

        public bool IsHorizontalScrollBarVisible
        {
            get { return (bool)GetValue(IsHorizontalScrollBarVisibleProperty); }
            set { SetValue(IsHorizontalScrollBarVisibleProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool IsVerticalScrollBarVisible
        {
            get { return (bool)GetValue(IsVerticalScrollBarVisibleProperty); }
            set { SetValue(IsVerticalScrollBarVisibleProperty, value); }
        }

        public bool IsZoomControlVisible
        {
            get { return (bool)GetValue(IsZoomControlVisibleProperty); }
            set { SetValue(IsZoomControlVisibleProperty, value); }
        }

        /// <summary>
        /// Number of lines.
        /// </summary>
        public int LineCount { get { return textViewHelper.GetLineCount(); } }

        /// <summary>
        /// Height of each text line inside the editor window(in pixels).
        /// </summary>
        public double LineHeight { get { return WpfTextView.TextViewLines.WpfTextViewLines[0].Height; } }

        /// <summary>
        /// The text being edited.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Size of the text being edited.
        /// </summary>
        public int TextLength { get { return textViewHelper.GetTextLength(); } }

        public WordWrapStyles WordWrapStyle
        {
            get { return (WordWrapStyles)(GetValue(WordWrapStyleProperty)); }
            set { SetValue(WordWrapStyleProperty, value); }
        }

        /// <summary>
        /// Allows to get the text lines of the editor. Each time
        /// this property is accessed a new collection will be created, containing
        /// the current textual state of the editor.
        /// </summary>
        protected System.Collections.ObjectModel.ReadOnlyCollection<IWpfTextViewLine> WpfTextViewLines { get { return WpfTextView.TextViewLines.WpfTextViewLines; } }

        /// <summary>
        /// Sets the state flags to exactly BSF_USER_READONLY or 0, so any other buffer state flag
        /// is cleared as well.
        /// </summary>
        private void SetIsReadOnly(bool value)
        {
            textViewHelper.GetBuffer().SetStateFlags((uint)(value ? BUFFERSTATEFLAGS.BSF_USER_READONLY : 0));
        }

        /// <summary>
        /// Tests only the user read-only bit of the buffer's current state flags.
        /// </summary>
        private bool GetIsReadOnly()
        {
            uint flags;
            IVsTextBuffer buffer = textViewHelper.GetBuffer();
            buffer.GetStateFlags(out flags);
            return ((BUFFERSTATEFLAGS)flags).HasFlag(BUFFERSTATEFLAGS.BSF_USER_READONLY);
        }

        /// <summary>
        /// The index is into the formatted lines currently laid out in the view, not into buffer
        /// lines.
        /// </summary>
        public TextLineInfo GetLineInfo(int lineIndex)
        {
            return new TextLineInfo(WpfTextViewLines[lineIndex]);
        }

        public bool SetFocus()
        {
            // Unlike members that go through textView, this returns false without creating the
            // view.
            if (_textView == null)
            {
                return false;
            }
            int result = _textView.SendExplicitFocus();
            log.DebugFormat("Result of SendExplicitFocus: {0}", result);
            return result == 0; //everything in S_OK
        }

        /// <summary>
        /// Uses the backing field, so the view must already have been created.
        /// </summary>
        public void EnsureSpanVisible(TextSpan textSpan)
        {
            _textView.EnsureSpanVisible(textSpan);
        }

        /// <summary>
        /// Returns false and sets a validation error on Text when MaxLength is positive and
        /// TextLength exceeds it. For example, with MaxLength 10 and 12 characters it fails. With
        /// MaxLength 0 it always returns true and leaves any existing error alone.
        /// </summary>
        public bool ValidateTextLength()
        {
            if (MaxLength > 0)
            {
                if (TextLength > MaxLength)
                {
                    // Skips setting the error when the control already has one, so the same
                    // message is not added again.
                    if (!System.Windows.Controls.Validation.GetHasError(this))
                    {
                        this.SetValidationError(TextProperty, $"The expression length exceeds {MaxLength} characters.");
                    }
                    return false;
                }
                // Within the limit, a previous length error is removed.
                this.ClearValidationError(TextProperty);
            }
            return true;
        }

        /// <summary>
        /// Allows to create a text buffer that's compatible with the
        /// content type being edited in this code editor.
        /// </summary>
        protected IVsTextBuffer CreateTextBuffer(string initialText)
        {
            IVsTextBuffer textBuffer;
            // The content type is looked up by the ContentTypeName string. When that name is not
            // registered, the buffer gets the adapter's default content type instead.
            var editorContentType = VSEditorServices.contentTypeRegistryService.GetContentType(ContentTypeName);

            if (editorContentType != null)
            {
                textBuffer = VSEditorServices.EditorAdapterFactory.CreateVsTextBufferAdapter(VSEditorServices.OleServiceProvider, editorContentType);
            }
            else
            {
                textBuffer = VSEditorServices.EditorAdapterFactory.CreateVsTextBufferAdapter(VSEditorServices.OleServiceProvider);
            }
            // The buffer is seeded with the full initial text, and its length is given in
            // characters.
            textBuffer.InitializeContent(initialText, initialText.Length);
            return textBuffer;
        }

        /// <summary>
        /// Does nothing until initializationCompleted is true, so the edits made while loading do
        /// not reach CodeTextChanged handlers.
        /// </summary>
        protected void RaiseTextChangedEvent(TextLineChange[] pTextLineChange)
        {
            if (!initializationCompleted)
            {
                return;
            }
            List<CodeTextChange> changesList = new List<CodeTextChange>();
            // Each native TextLineChange is wrapped in a CodeTextChange, and the order is kept.
            foreach (TextLineChange change in pTextLineChange)
            {
                changesList.Add(new CodeTextChange(change));
            }

            var eventArgs = new CodeTextChangedEventArgs(CodeTextChangedEvent, this, changesList);
            log.Debug("Raising text changed event");
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Binds the target's property of the same name to this control's property.
        /// </summary>
        private void BindToLocalProperty(DependencyProperty property, DependencyObject bindingTarget)
        {
            BindToLocalProperty(property, bindingTarget, property);
        }

        private void BindToLocalProperty(DependencyProperty property, DependencyObject bindingTarget, DependencyProperty targetProperty)
        {
            // The binding path is the property's registered name, with this control as the source,
            // so the target follows this control's value.
            Binding binding = new Binding(property.Name) { Source = this };
            BindingOperations.SetBinding(bindingTarget, targetProperty, binding);
        }

        /// <summary>
        /// Creates the inner Visual Studio text view and connects it
        /// to a newly created source text buffer.
        /// </summary>
        private void CreateTextView()
        {
            // Called only from the lazy textView getter. The order matters: the helper must exist
            // before events are advised, and queued filters are registered before the built-in
            // ones.
            log.DebugFormat("Creating the internal view of {0}", this);
            // ContentTypeName is read here, so it must be set before the first access to the view.
            _textView = textObjectsFactory.GetTextView(ContentTypeName);
            textViewHelper = textObjectsFactory.GetTextViewHelper();

            foreach (CommandFilterBase filter in commandFilters)
            {
                filter.RegisterTo(_textView);
            }

            // The listener takes the priority command target registration service, so that on
            // focus it can promote the view's command target.
            textViewEventsListener = new TextViewEventsListener(this, VSEditorServices.CommandTargetRegistrationService);
            textViewEventsCookie = textViewHelper.AdviseTextViewEvents(textViewEventsListener);

            // The returned cookie is kept for unadvising in Dispose. Buffer edits now flow back
            // through OnChangeLineText.
            textLineEventsCookie = textViewHelper.AdviseTextLinesEvents(new TextLineEventsListener(this));

            maxLengthFilter = new MaxLengthCommandFilter(this);
            maxLengthFilter.RegisterTo(_textView);
            // The current MaxLength is copied here, because OnMaxLengthChanged does not reach the
            // filter before load.
            maxLengthFilter.MaxLength = Convert.ToUInt32(MaxLength);

            readOnlyCommandFilter = new ReadOnlyCommandFilter(this);
            readOnlyCommandFilter.RegisterTo(_textView);
        }

        /// <summary>
        /// Replaces the whole buffer with value, treating null as empty. It works even when
        /// IsReadOnly is true, and the change is not recorded for undo.
        /// </summary>
        private void SetText(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            log.DebugFormat("Setting text of {0} to {1}", this, value);
            // Read-only is lifted for the replacement and restored afterwards to whatever the
            // buffer had.
            bool restoreReadOnly = GetIsReadOnly();
            SetIsReadOnly(false);
            IVsTextBuffer textBuffer = textViewHelper.GetBuffer();
            IOleUndoManager undoManager;
            textBuffer.GetUndoManager(out undoManager);
            try
            {
                // Undo is disabled with Enable(0) so that the programmatic replacement cannot be
                // undone by the user. Failures here are ignored.
                undoManager.Enable(0);
            }
            catch { }
            // The span runs from 0 to TextLength, as reported by the helper, so the replacement
            // covers the current text.
            WpfTextView.TextBuffer.Replace(new Span(0, TextLength), value);
            try
            {
                undoManager.Enable(1);
            }
            catch { }
            // The validation error state is updated for the new text against MaxLength.
            ValidateTextLength();
            SetIsReadOnly(restoreReadOnly);
        }

        /// <summary>
        /// Pushes every dependency property value into the view. On Loaded this covers changes
        /// whose callbacks were skipped because the control was not yet loaded.
        /// </summary>
        private void SynchronizeTextViewWithProperties()
        {
            SetText(Text);
            SetIsReadOnly(IsReadOnly);
            WpfTextView.Options.SetOptionValue(DefaultTextViewOptions.WordWrapStyleId, WordWrapStyle);
            WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.HorizontalScrollBarId, IsHorizontalScrollBarVisible);
            WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.VerticalScrollBarId, IsVerticalScrollBarVisible);
            WpfTextView.Options.SetOptionValue(DefaultTextViewHostOptions.ZoomControlId, IsZoomControlVisible);
            WpfTextView.Options.SetOptionValue(DefaultWpfViewOptions.EnableMouseWheelZoomId, IsZoomControlVisible);
        }

        /// <summary>
        /// Releases the view's registrations in the reverse direction of CreateTextView. Any
        /// exception is logged at debug level and swallowed, so a failure part way through leaves
        /// later steps undone without being reported.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (!initializationCompleted || WpfTextViewHost == null)
                {
                    // This trivial check is required - if we take the NULL check out, we get an execption 
                    // on tabbing in and out of the code editor
                    return;
                }

                // Removes the drop-down handlers attached in WpfTextViewHost_Loaded, if a ComboBox
                // is found.
                ComboBox sizeComboBox = UIUtils.GetVisualChild<ComboBox>((Visual)WpfTextViewHost);
                if (sizeComboBox != null)
                {
                    sizeComboBox.DropDownOpened -= sizeComboBox_DropDownOpened;
                    sizeComboBox.DropDownClosed -= sizeComboBox_DropDownClosed;
                }

                // Queued and later-added filters are detached first, then the view and line
                // events, and then the two built-in filters.
                foreach (var filter in commandFilters)
                {
                    filter.UnRegisterTo(_textView);
                }
                textViewHelper.UnadviseTextViewEvents(textViewEventsCookie);
                // Disposing the listener may also unregister the priority command target,
                // depending on the shared reference count.
                textViewEventsListener.Dispose();
                // Text-line events are unadvised through the buffer's COM
                // IConnectionPointContainer, found by the IVsTextLinesEvents interface GUID, with
                // the stored cookie.
                Guid textLinesEventsGuid = typeof(IVsTextLinesEvents).GUID;
                ((IConnectionPointContainer)textViewHelper.GetBuffer()).FindConnectionPoint(ref textLinesEventsGuid, out IConnectionPoint textLinesConnectionPoint);
                textLinesConnectionPoint.Unadvise(textLineEventsCookie);

                maxLengthFilter.UnRegisterTo(_textView);
                readOnlyCommandFilter.UnRegisterTo(_textView);

                _textView = null; // This line needs to be after the unadvising events

                if (contentContainer != null)
                {
                    contentContainer.Content = null;
                }
                // The host control is removed from contentContainer so that it no longer has this
                // parent.
                contentContainer = null;
            }
            catch (Exception e)
            {
                log.Debug(e.Message + "\n " + e.StackTrace);
            }
        }

        /// <summary>
        /// Returns the selection's start offset, which can differ from the caret when the selection
        /// was made backwards.
        /// </summary>
        public int GetCaretStartPosition()
        {
            return GetSelection().Start;
        }

        public TextViewHelper GetTextViewHelper()
        {
            return textViewHelper;
        }

        /// <summary>
        /// ScrollTo and GetScrollPosition use the same line and column pair. MaxLengthCommandFilter
        /// saves the pair with one and restores it with the other.
        /// </summary>
        public void ScrollTo(int line, int column)
        {
            textViewHelper.ScrollTo(line, column);
        }

        public void GetScrollPosition(out int line, out int column)
        {
            textViewHelper.GetScrollPosition(out line, out column);
        }

        public void SetCaretBufferPosition(int newPosition)
        {
            int newLine, newColumn;
            // The absolute buffer offset is converted to a line and column before the caret is
            // moved.
            textView.GetLineAndColumn(newPosition, out newLine, out newColumn);
            textView.SetCaretPos(newLine, newColumn);
        }

        public override string ToString()
        {
            return "{CodeEditor #" + GetHashCode() + "(" + Name + ")}";
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Loaded is hooked here, after base initialization. CodeEditor_Loaded removes itself
            // after the first run.
            this.Loaded += CodeEditor_Loaded;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Receives buffer line events and mirrors each text change into the Text property and the
        /// CodeTextChanged event.
        /// </summary>
        private class TextLineEventsListener : IVsTextLinesEvents
        {
            private CodeEditor editor;

            public TextLineEventsListener(CodeEditor editor)
            {
                this.editor = editor;
            }

            #region IVsTextLinesEvents Members

            public void OnChangeLineAttributes(int iFirstLine, int iLastLine) { }

            /// <summary>
            /// fLast is not used, so every change notification re-reads the full text.
            /// </summary>
            public void OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
            {
                log.Debug("OnChangeLineText");
                // The whole buffer text is read, not just the changed lines.
                string newText = editor.textViewHelper.GetText();
                log.Debug("++ Synchronizing text value to TextProperty");
                // The flag must be set before SetCurrentValue, so that the resulting
                // OnTextChanged/UpdateText consumes it instead of rewriting the buffer.
                editor.IgnorePropertyChanges.Set();
                // SetCurrentValue keeps any existing binding on Text, and the two-way binding
                // carries the new text to its source.
                editor.SetCurrentValue(TextProperty, newText);

                editor.RaiseTextChangedEvent(pTextLineChange);
            }

            #endregion IVsTextLinesEvents Members
        }

        #region TextViewEventsListener class

        /// <summary>
        /// Tracks focus on the view. While focused, the view is registered as a priority command
        /// target, so its commands are routed ahead of normal targets.
        /// </summary>
        private class TextViewEventsListener : IVsTextViewEvents, IDisposable
        {
            private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            private CodeEditor editor;
            /// <summary>
            /// Static, so it counts listeners across all CodeEditor instances, not within one.
            /// </summary>
            private static int referenceCount;
            private uint priorityCmdTgtRegistrationCookie;
            private IVsRegisterPriorityCommandTarget registrationService = null;

            public TextViewEventsListener(CodeEditor editor, IVsRegisterPriorityCommandTarget registrationService)
            {
                this.editor = editor;
                this.registrationService = registrationService;
                referenceCount++;
            }

            #region IVsTextViewEvents Members

            public void OnChangeCaretLine(IVsTextView pView, int iNewLine, int iOldLine)
            {
                log.DebugFormat("OnChangeCaretLine from {0} to {1}", iOldLine, iNewLine);
            }

            public void OnChangeScrollInfo(IVsTextView pView, int iBar, int iMinUnit, int iMaxUnits, int iVisibleUnits, int iFirstVisibleUnit)
            {
                log.DebugFormat("OnChangeScrollInfo: {0}, {1}, {2}, {3}, {4}", iBar, iMinUnit, iMaxUnits, iVisibleUnits, iFirstVisibleUnit);
            }

            /// <summary>
            /// Unregisters the registration made on focus and zeroes the cookie, so Dispose sees
            /// that nothing is pending.
            /// </summary>
            public void OnKillFocus(IVsTextView pView)
            {
                log.DebugFormat("Lost keyboard focus from {0}", this);
                ErrorHandler.ThrowOnFailure(registrationService.UnregisterPriorityCommandTarget(priorityCmdTgtRegistrationCookie));
                priorityCmdTgtRegistrationCookie = 0;
            }

            public void OnSetBuffer(IVsTextView pView, IVsTextLines pBuffer)
            {
                log.DebugFormat("SetBuffer of {0} to {1}", editor, pBuffer);
            }

            public void OnSetFocus(IVsTextView textView)
            {
                log.DebugFormat("SetFocus on {0}", editor);
                log.DebugFormat("Got keyboard focus on {0}", this);
                // Priority 0 is passed with the view cast to IOleCommandTarget. A failed HRESULT
                // is turned into an exception.
                ErrorHandler.ThrowOnFailure(registrationService.RegisterPriorityCommandTarget(0, (IOleCommandTarget)textView, out priorityCmdTgtRegistrationCookie));
            }

            #endregion IVsTextViewEvents Members

            #region IDisposable Members

            /// <summary>
            /// Unregisters the priority command target once the last listener is disposed.
            /// </summary>
            public void Dispose()
            {
                // Decrements the shared count. Unregistering happens only when this listener still
                // holds a cookie and it was the last live listener.
                referenceCount--;
                if (priorityCmdTgtRegistrationCookie != 0 && referenceCount == 0)
                {
                    ErrorHandler.ThrowOnFailure(registrationService.UnregisterPriorityCommandTarget(priorityCmdTgtRegistrationCookie));
                }
            }

            #endregion IDisposable Members
        }
        #endregion

        /// <summary>
        /// Counter-based flag: two Set calls followed by one Reset leave IsSet true, because the
        /// counter is still 1.
        /// </summary>
        public class CountingFlag
        {
            private int counter;
            public void Set()
            {
                ++counter;
            }

            public void Reset()
            {
                --counter;
            }

            public bool IsSet
            {
                get
                {
                    return counter > 0;
                }
            }
        }

        /// <summary>
        /// Immutable line and column pair, so a copied position cannot change after it is handed
        /// out.
        /// </summary>
        public class SimplifiedCaretPosition
        {
            public SimplifiedCaretPosition(int line, int column)
            {
                this.Line = line;
                this.Column = column;
            }

            public SimplifiedCaretPosition(SimplifiedCaretPosition copyPosition)
            {
                this.Line = copyPosition.Line;
                this.Column = copyPosition.Column;
            }

            public int Column { get; private set; }
            public int Line { get; private set; }

            /// <summary>
            /// Retrieves simplified caret position from a given text view
            /// </summary>
            /// <param name="textView">Source VS text view</param>
            /// <param name="textViewHost">Corresponding WPF text view host for safe state checking</param>
            public static SimplifiedCaretPosition FromTextView(IVsTextView textView, IWpfTextViewHost textViewHost)
            {
                int line = 0;
                int column = 0;
                // A closed host is not queried and yields 0,0. A failing GetCaretPos is logged as
                // a warning and also yields 0,0.
                if (!textViewHost.IsClosed)
                {
                    try
                    {
                        ErrorHandler.ThrowOnFailure(textView.GetCaretPos(out line, out column));
                    }
                    catch (Exception e)
                    {
                        log.Warn("Failed retrieving caret position: ", e);
                    }
                }
                return new SimplifiedCaretPosition(line, column);
            }
        }

        /// <summary>
        /// Copies the formatted line's metrics when it is created, so later layout changes do not
        /// affect it.
        /// </summary>
        public class TextLineInfo
        {
            public TextLineInfo(IWpfTextViewLine textLine)
            {
                this.VisibleArea = textLine.VisibleArea;
                this.TextWidth = textLine.TextWidth;
                this.Length = textLine.Length;
            }

            public int Length { get; private set; }
            public double TextWidth { get; private set; }
            public Rect VisibleArea { get; private set; }
        }

        private class DefaultKeyboardHandler : IKeyboardHandler
        {
            /// <summary>
            /// Always returns false, so no key is handled.
            /// </summary>
            public bool HandleKey(System.Windows.Forms.Keys key)
            {
                return false;
            }
        }

        #region CommandFilters

        /// <summary>
        /// Runs the next command target first, then reverts the text if the command pushed it over
        /// MaxLength. Growth past the limit is undone, but edits that shrink an over-limit text are
        /// kept.
        /// </summary>
        private class MaxLengthCommandFilter : CommandFilterBase
        {
            private CodeEditor codeEditor;

            public MaxLengthCommandFilter(CodeEditor tvHelper)
            {
                this.codeEditor = tvHelper;
                MaxLength = 0;
            }

            public uint MaxLength { get; set; }

            public override int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
            {
                TextViewHelper textViewHelper = codeEditor.GetTextViewHelper();
                // The text, length, selection start and scroll position are captured before the
                // command runs, so a rejected edit can be fully restored.
                string oldValue = textViewHelper.GetText();
                int oldLengthCR = textViewHelper.GetTextLength();
                int caretPos = codeEditor.GetCaretStartPosition();

                codeEditor.GetScrollPosition(out int scrollTopPos, out int scrollLeftPos);

                // The command is executed first, and the result is checked afterwards.
                int result = InvokeSupersededExec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

                if (MaxLength > 0)
                {
                    // Length is measured after Constants.NewLineSurrogate is replaced with CRLF,
                    // so each such surrogate counts as the length of "\r\n".
                    int newLength = textViewHelper.GetText().Replace(Constants.NewLineSurrogate, "\r\n").Length;
                    if (newLength > MaxLength)
                    {
                        // Worked example: MaxLength 10 and old length 9. A paste that brings the
                        // measured length to 14 is reverted, because 14 > 10 and 14 > 9. If the
                        // old length was 12 and an edit gives 11, the edit stays, because 11 < 12.
                        if (newLength > oldLengthCR)
                        {
                            // text was modified and will exceed the limit, revert
                            codeEditor.SetText(oldValue);
                            // After the text is restored, the caret and scroll position from
                            // before the command are reapplied.
                            codeEditor.SetCaretBufferPosition(caretPos);
                            codeEditor.ScrollTo(scrollTopPos, scrollLeftPos);
                        }
                    }
                }
                // Runs after every command, whether or not anything was reverted, so the
                // validation state matches the current text.
                codeEditor.ValidateTextLength();
                return result;
            }
            public override int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
            {
                return InvokeSupersededQueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
            }
        }

        private class ReadOnlyCommandFilter : CommandFilterBase
        {
            private CodeEditor editor;

            public ReadOnlyCommandFilter(CodeEditor editor)
            {
                this.editor = editor;
            }

            /// <summary>
            /// While IsReadOnly is true, Paste and Cut in the VS 97 command set fail their status
            /// query instead of being forwarded. All other commands pass through unchanged.
            /// </summary>
            public override int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
            {
                if(editor.IsReadOnly && pguidCmdGroup.Equals(VSConstants.GUID_VSStandardCommandSet97))
                {
                    // Only the first entry of prgCmds is inspected.
                    VSConstants.VSStd97CmdID command = (VSConstants.VSStd97CmdID)prgCmds[0].cmdID;
                    if (command == VSConstants.VSStd97CmdID.Paste ||
                        command == VSConstants.VSStd97CmdID.Cut)
                    {
                        // The negative return value marks the status query as failed.
                        return -1;
                    }
                }
                return InvokeSupersededQueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
            }

            public override int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
            {
                return InvokeSupersededExec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
            }
        }

        #endregion

        public int GetPositionFromPoint(Point point)
        {
            // The point is taken in the text view's coordinate space. A Y outside the formatted
            // lines yields no line, and the method returns 0.
            ITextViewLine textLine = WpfTextView.TextViewLines.GetTextViewLineContainingYCoordinate(point.Y);
            if (textLine != null)
            {
                VirtualSnapshotPoint bufferPos = textLine.GetInsertionBufferPositionFromXCoordinate(point.X);
                _ = bufferPos.Position;
                return bufferPos.Position.Position + 1; // off by 1, or more precisely it can be before or after depending on the line end
            }
            return 0;
        }

        /// <summary>
        /// Forwards the drop-down events of the host's ComboBox to the static callbacks, if any are
        /// set.
        /// </summary>
        private void sizeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (NotifyDropClosed != null)
            {
                NotifyDropClosed();
            }
        }

        private void sizeComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if (NotifyDropOpened != null)
            {
                NotifyDropOpened();
            }
        }

        /// <summary>
        /// Wires the view into the visual tree and marks initialization complete. Reading
        /// WpfTextView here creates the native view if it does not exist yet.
        /// </summary>
        private void CodeEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // For some reason, we got multiple load events for the same editor.
            // This should never happen...
            initializationCompleted = false;
            // Unsubscribes so that the setup below runs at most once per instance.
            this.Loaded -= this.CodeEditor_Loaded;
            log.DebugFormat("OnLoaded of {0}", this);
            // Each load starts at 100% zoom with a white background, whatever was set before.
            WpfTextView.ZoomLevel = 100;
            WpfTextView.Background = Brushes.White;
            // Host control is sometimes left inside other container when moving from visual tree
            // to visual tree (e.g. sessions view)
            if (WpfTextViewHost.HostControl.Parent is ContentControl)
            {
                ((ContentControl)WpfTextViewHost.HostControl.Parent).Content = null;
            }
            // A WPF element can have only one logical parent, so the host is detached from any
            // previous ContentControl before it is placed in contentContainer.
            contentContainer.Content = WpfTextViewHost.HostControl;
            // The host margin named "Left" is collapsed.
            WpfTextViewHost.GetTextViewMargin("Left").VisualElement.Visibility = Visibility.Collapsed;

            // Initial values are pushed while initializationCompleted is false, so the SetText
            // here raises no CodeTextChanged event.
            SynchronizeTextViewWithProperties();
            initializationCompleted = true;

            // The ComboBox lookup waits for the host's own Loaded event, when its visual children
            // exist.
            WpfTextViewHost.HostControl.Loaded += WpfTextViewHost_Loaded;
        }

        private void WpfTextViewHost_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).Loaded -= WpfTextViewHost_Loaded;

            // The first ComboBox found in the host's visual tree is used. Its DropDownOpened and
            // DropDownClosed events are forwarded to the static NotifyDropOpened and
            // NotifyDropClosed callbacks.
            ComboBox sizeComboBox = UIUtils.GetVisualChild<ComboBox>((Visual)sender);
            sizeComboBox.DropDownOpened += sizeComboBox_DropDownOpened;
            sizeComboBox.DropDownClosed += sizeComboBox_DropDownClosed;
        }
    }
}
