/*
 * Hosts a lazily built expression text editor beside a narrow indications column and connects it
 * to an expression editor view and an expressions manager. Reading Editor the first time builds
 * the editor, binds its text to the view's WideModeText, and lays out a dock panel holding an
 * error badge and an execution-mode label, all bound to properties of the view. The commit-edit
 * and pick-item routed commands are bound in the constructor. Committing pushes the view's
 * wide-mode changes into the manager and clears the view's modified flag. Key presses and item
 * picks from the editor are re-raised as events for outside listeners.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Common.VisualStudio.Controls;
using TorriMex.Studio;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils.Converters;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Window = System.Windows.Window;
using BooleanToVisibilityConverter = System.Windows.Controls.BooleanToVisibilityConverter;

namespace Studio.VSIntegration.Expressions
{
    public class CodeEditorPresenter : PresenterBase, IDisposable, INotifyItemPicked
    {
        /// <summary>
        /// Raised when the pick-item command executes; the event args carry no data.
        /// </summary>
        public event EventHandler<ItemPickedEventArgs> ItemPicked;
        /// <summary>
        /// Re-raises every PreviewKeyDown from the editor, with the editor as sender.
        /// </summary>
        public event KeyEventHandler CodeEditorPreviewKeyDown;

        private CodeEditor editor;
        
        /// <summary>
        /// Set once Initialize has built the editor and content. Dispose clears it, so a later read
        /// of Editor builds a fresh editor and layout.
        /// </summary>
        bool isInitialized;
        private ExpressionsManager expressionsManager;
        private ExpressionEditorView expressionEditorView;

        internal CodeEditorPresenter(ExpressionsManager em, ExpressionEditorView expressionEditorView)
        {
            expressionsManager = em;
            this.expressionEditorView = expressionEditorView;
            // CanCommitEdit decides whether a commit is needed and how the query routes;
            // ExecuteCommitEdit performs it and reports success back through the command
            // parameter.
            CommandBindings.Add(new CommandBinding(CommonCommands.CommitEditCommand, ExecuteCommitEdit, CanCommitEdit));
            CommandBindings.Add(new CommandBinding(CommonCommands.PickItemCommand, ExecutePickItem, CanPickItem));
        }

        /// <summary>
        /// Builds the editor and the presenter content on first access, so code that only reads
        /// Editor still triggers the whole layout.
        /// </summary>
        public CodeEditor Editor
        {
            get
            {
                if (!isInitialized)
                    Initialize();
                return editor;
            }
        }

        public void Dispose()
        {
            // Does nothing when the editor was never built.
            if (editor != null)
            {
                editor.Dispose();
                isInitialized = false;
            }
        }
        
        public override bool Deactivate()
        {
            // Leaving the presenter drops the pending-modification flag, which CanCommitEdit
            // otherwise uses to allow a commit even when the text is unchanged.
            expressionEditorView.IsBeingModified = false;
            return base.Deactivate();
        }

        public void SetSelection(SelectionRange selectionRange)
        {
            // The selection is applied only after the editor has loaded, and then deferred again
            // at Loaded dispatcher priority. Focus is set before the selection, and the caret is
            // scrolled into view last.
            TorriMex.Common.Controls.UIUtils.ExecuteOnceOnLoaded(Editor, e =>
                e.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action)(() =>
                                                                                                       {
                                                                                                           Editor.SetFocus();
                    Editor.SetSelection(selectionRange);
                    editor.EnsureCaretVisibility();
                }))
            );
        }

        private void CanCommitEdit(object sender, CanExecuteRoutedEventArgs args)
        {
            // With no parameter, CanExecute keeps its default of false and the event stays
            // unhandled, so routing continues to other bindings.
            if (args.Parameter != null)
            {
                // The manager's reference replacement is compared with the raw text. Any
                // difference shows that the replacement would alter the text, and that counts as a
                // change worth committing.
                string newText = expressionsManager.ReplaceExpressionReferenceString(Editor.Text);
                CommitEditCommandParameters parameters = (CommitEditCommandParameters)args.Parameter;
                // Example: unchanged text with IsBeingModified false gives false. A request
                // triggered by Tab gives false whatever the text.
                args.CanExecute = (!newText.Equals(Editor.Text) || expressionEditorView.IsBeingModified) && !parameters.TriggeredByTab;

                // A forced commit keeps routing so that outer bindings also see the query;
                // otherwise this handler ends the query here.
                if (parameters.Forced)
                {
                    args.ContinueRouting  = true;
                }
                else
                {
                    args.Handled = true;
                }
            }
        }

        private void CanPickItem(object sender, CanExecuteRoutedEventArgs args)
        {
            // Picking is always allowed, and the query stops at this binding.
            args.CanExecute = true;
            args.Handled = true;
        }

        private void ExecutePickItem(object sender, ExecutedRoutedEventArgs args)
        {
            OnItemPicked();
        }

        private void editor_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (CodeEditorPreviewKeyDown != null)
            {
                CodeEditorPreviewKeyDown(sender, e);
            }
        }

        private void ExecuteCommitEdit(object sender, ExecutedRoutedEventArgs args)
        {
            // The parameter must be a CommitEditCommandParameters; another type throws at the
            // cast.
            CommitEditCommandParameters parameters = (CommitEditCommandParameters)args.Parameter;
            CommitEdit();
            // Only an accept-triggered commit can report failure, and only when the current
            // expression still has errors after the commit. Every other commit reports success.
            if (parameters.TriggeredByAcceptCommand)
            {
                parameters.IsSuccessful = !expressionEditorView.CurrentExpressionView.ExpressionHasErrors;
            }
            else
            {
                parameters.IsSuccessful = true;
            }
        }

        internal void CommitEdit()
        {
            // Wide-mode changes are accepted into the view before its current expression data is
            // passed to the manager. The modified flag is cleared only after the manager has the
            // data.
            expressionEditorView.AcceptWideModeChanges();
            expressionsManager.CommitChanges(expressionEditorView.CurrentExpressionView.Data);
            expressionEditorView.IsBeingModified = false;
        }

        private void Initialize()
        {
            InitEditor();
            
            // The indications column is added first, docked left, and the editor last. As the last
            // child of a DockPanel, the editor fills the remaining width.
            editor.SetValue(DockPanel.DockProperty, Dock.Right);
            UIElement indicationsElement = InitIndicationsColumn();
            indicationsElement.SetValue(DockPanel.DockProperty, Dock.Left);
            
            var dockPanel = new DockPanel();
            dockPanel.Children.Add(indicationsElement);
            dockPanel.Children.Add(editor);

            Content = dockPanel;
            isInitialized = true; 
        }

        private void InitEditor()
        {
            // The editor is built over the wide text-objects manager from the provider.
            editor = new CodeEditor(TextObjectsProvider.GetWideTextObjectsManager());
            editor.ContentTypeName = "Magic Expression";
            editor.PreviewKeyDown += new KeyEventHandler(editor_PreviewKeyDown);
            editor.HorizontalAlignment = HorizontalAlignment.Stretch;
            editor.VerticalAlignment = VerticalAlignment.Stretch;
            // Caps the expression text at 2048 characters.
            editor.MaxLength = 2048;
            // With the PropertyChanged trigger, any text pushed back to the view is written on
            // each change rather than on focus loss.
            var textProperyBinding = new Binding("WideModeText")
                                            {
                                                Source = expressionEditorView, 
                                                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                                            };
            BindingOperations.SetBinding(editor, CodeEditor.TextProperty, textProperyBinding);
            // The read-only state is copied from the presenter at build time.
            editor.IsReadOnly = IsInReadOnlyMode;

            // While Validation.HasError is true, the style shows the content of the editor's first
            // validation error as its tooltip.
            Style errorStyle = new Style();
            Trigger hasErrorTrigger = new Trigger { Property = Validation.HasErrorProperty, Value = true };
            var hasErrorProperyBinding = new Binding("(Validation.Errors)[0].ErrorContent") { Source = editor };
            hasErrorTrigger.Setters.Add(new Setter { Property = ToolTipProperty, Value = hasErrorProperyBinding});
            errorStyle.Triggers.Add(hasErrorTrigger);
            editor.Style = errorStyle;
        }

        private UIElement InitIndicationsColumn()
        {
            // A fixed 20-unit column. Both marks share its single grid cell, and each binds its
            // visibility to the view's DisplayErrorIndicator.
            return new Grid
                       {
                           Width = 20,                  
                           Background = SystemColors.ControlBrush,
                           Children =
                               {
                                   InitErrorMark(),
                                   InitExecutionModeMark()
                               }
                       };
        }

        private UIElement InitExecutionModeMark()
        {
            // Shows the view's ExecutionMode at top center, in a fixed RGB colour.
            var textBlock = new TextBlock
                                {
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Top,
                                    Foreground = new SolidColorBrush(Color.FromRgb(95, 118, 162))
                                };
            
            var textProerty = new Binding("ExecutionMode")
            {
                Source = expressionEditorView,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, textProerty);

            var visibilityProperty = new Binding("DisplayErrorIndicator")
            {
                Source = expressionEditorView,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new BooleanToVisibilityConverter(),
                ConverterParameter = "reversevalue"
            };
            BindingOperations.SetBinding(textBlock, TextBlock.VisibilityProperty, visibilityProperty);

            return textBlock;
        }

        private UIElement InitErrorMark()
        {
            // A 14-unit red circle with a bold white "!" on top. It is visible while
            // DisplayErrorIndicator is true and collapsed otherwise, and its tooltip is the view's
            // ExpressionError.
            var grid = new Grid {HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Top};
            
            var visibilityProperty = new Binding("DisplayErrorIndicator")
            {
                Source = expressionEditorView,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new BooleanToVisibilityConverter()
            };
            BindingOperations.SetBinding(grid, Grid.VisibilityProperty, visibilityProperty);

            var circle = new Ellipse {Width = 14, Height = 14, Fill = Brushes.Red, StrokeThickness = 0};
            
            grid.Children.Add(circle);

            var textBlock = new TextBlock
                                {
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Center,
                                    FontSize = 12,
                                    FontWeight = FontWeights.ExtraBold,
                                    Foreground = Brushes.White,
                                    Text = "!"
                                };
            
            grid.Children.Add(textBlock);
            
            var tooltipProperty = new Binding("ExpressionError")
                                      {
                                          Source = expressionEditorView,
                                          UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                                      };
            BindingOperations.SetBinding(grid, ToolTipProperty, tooltipProperty);
            
            return grid;
        }

        private void OnItemPicked()
        {
            // Raises ItemPicked only when a handler is attached.
            if (ItemPicked != null)
            {
                ItemPicked(this, new ItemPickedEventArgs());
            }
        }
    }
}
