/*
 * Defines a data-grid text column whose cells show rich text when idle and an expression code
 * editor while editing. Both templates come from a resource dictionary merged into the owning grid
 * the first time a template is chosen. Their bindings are built by hand from the member-path and
 * converter properties instead of by the base class. When a cell enters edit mode and has loaded,
 * the column disposes any previous editor and keeps the new one. It then focuses that editor,
 * places the caret under the grid's last mouse-down point and hands the editor to
 * CreateElementCallback. Dispose releases the last editor.
 */
using com.torrimex.util;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.VisualStudio.Controls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils.Converters;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DataGrid = TorriMex.Common.Controls.DataGrid.DataGrid;

namespace Studio.VSIntegration.Expressions
{
    public class ExpressionColumn : TextColumn, IDisposable
    {
        /// <summary>
        /// The editor of the most recent edit. It is replaced and disposed each time a new edit
        /// starts.
        /// </summary>
        private CodeEditor codeEditor;
        
        /// <summary>
        /// True until the first template request merges the templates dictionary into the grid.
        /// </summary>
        private bool firstTime = true;
        
        public string ContentTypeName { get; set; }
        public string DisplayMemberPath { get; set; }
        public IValueConverter DisplayValueConverter { get; set; }
        public object DisplayValueConverterParameter { get; set; }
        public string EditMemberPath { get; set; }
        public IValueConverter EditValueConverter { get; set; }
        public object EditValueConverterParameter { get; set; }
        public Action<CodeEditor> CreateElementCallback { get; set; }

        /// <summary>
        /// Automatic binding is off for both modes; OnApplyEditingBinding and OnApplyRegularBinding
        /// create the bindings from the member-path properties instead.
        /// </summary>
        protected override bool BindEditingAutomatically
        {
            get
            {
                return false;
            }
        }

        protected override bool BindRegularAutomatically
        {
            get
            {
                return false;
            }
        }

        protected override string CellEditingTemplateName
        {
            get
            {
                return "ExpressionEditingTemplate";
            }
        }

        protected override string CellTemplateName
        {
            get
            {
                return "ExpressionRegularTemplate";
            }
        }

        protected override DependencyProperty EditingTargetBindingDP
        {
            get
            {
                return CodeEditor.TextProperty;
            }
        }

        protected override DependencyProperty RegularTargetBindingDP
        {
            get
            {
                return RichTextLabel.RichTextProperty;
            }
        }

        protected override DataTemplate ChooseCellTemplate(bool isEditing)
        {
            // The merge happens once per column instance, so each column on the same grid merges
            // its own copy.
            if (firstTime)
            {
                DataGridOwner.Resources.MergedDictionaries.Add(new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/Studio.VSIntegration;component/Expressions/ExpressionColumnTemplates.xaml", UriKind.Absolute)
                    });
            }
            firstTime = false;
            return base.ChooseCellTemplate(isEditing);
        }

        protected override void OnApplyEditingBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyEditingBinding(templateRoot, dataItem, cell);

            // Editing cannot bind without a path, so an empty EditMemberPath throws here, after
            // the base binding has already run.
            if (string.IsNullOrEmpty(EditMemberPath))
            {
                throw new NullReferenceException("EditMemberPath must be set.");
            }

            var textPropertyBinding = new Binding(EditMemberPath);
            // Each edit is written back to the row at once. A null EditValueConverter means values
            // pass through unconverted.
            textPropertyBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textPropertyBinding.Converter = EditValueConverter;
            textPropertyBinding.ConverterParameter = EditValueConverterParameter;
            BindingOperations.SetBinding(templateRoot, EditingTargetBindingDP, textPropertyBinding);

            // Ctrl+Space is registered with the grid as a gesture that the cell element handles.
            var gestures = new InputGestureCollection();
            gestures.Add(new KeyGesture(Key.Space, ModifierKeys.Control));
            DataGrid.SetGesturesHandledByCellElement(templateRoot, gestures);
        }

        protected override void OnApplyRegularBinding(FrameworkElement templateRoot, object dataItem, DataGridCell cell)
        {
            base.OnApplyRegularBinding(templateRoot, dataItem, cell);

            // An empty display path falls back to ".", which binds the whole row item. The
            // fallback is stored back into the property.
            if (string.IsNullOrEmpty(DisplayMemberPath))
            {
                DisplayMemberPath = ".";
            }

            var rtfBinding = new Binding(DisplayMemberPath);
            rtfBinding.Converter = DisplayValueConverter;
            rtfBinding.ConverterParameter = DisplayValueConverterParameter;
            BindingOperations.SetBinding(templateRoot, RegularTargetBindingDP, rtfBinding);
        }

        private void CreateCaretPosition(FrameworkElement templateRoot)
        {
            // The caret starts at (0, 0). If the template root is a code editor and the grid
            // recorded a mouse-down point other than the origin, that point is converted from grid
            // to screen to editor coordinates. The editor's position under that point then becomes
            // the caret's second coordinate.
            codeEditor.CaretPosition = new CodeEditor.SimplifiedCaretPosition(0, 0);
            var prevWindow = templateRoot as CodeEditor;
            if (prevWindow != null)
            {
                var dg = DataGridOwner as DataGrid;
                if (dg != null && (dg.LastMouseDown.X != 0 || dg.LastMouseDown.Y != 0))
                {
                    // We want to position the cursor under the mouse and not under the caret position in the datagrid as it will cause the cursor to move to the common point
                    Point mouseLocationInScreen = dg.PointToScreen(dg.LastMouseDown);
                    Point mouseLocationInExp = prevWindow.PointFromScreen(mouseLocationInScreen);
                    
                    codeEditor.CaretPosition = new CodeEditor.SimplifiedCaretPosition(0, prevWindow.GetPositionFromPoint(mouseLocationInExp));     
                    // Resetting to (0, 0) marks that no click is pending, so a later edit not
                    // started by a click keeps the default caret.
                    dg.LastMouseDown = new Point(0, 0);
                }
            }
        }

        protected override void OnCellInput(object sender, InputEventArgs e)
        {
            // Only key-downs whose original source is a Visual Studio text view are filtered. Home
            // and End are marked handled, so later handlers of this input do not act on them.
            if (e.OriginalSource is Microsoft.VisualStudio.Text.Editor.ITextView)
            {
                KeyEventArgs key = e as KeyEventArgs;
                if (key != null && key.IsDown)
                {
                    switch (key.Key)
                    {
                    // if Home or End keys were pressed, suppress their function
                    case Key.Home:
                    case Key.End:
                        {
                            e.Handled = true;
                            break;
                        }
                    }
                }
            }
        }

        protected override void PrepareCellForEdit(FrameworkElement fe, InputEventArgs e)
        {
            base.PrepareCellForEdit(fe, e);
            // Setup waits until the element has loaded, because focusing it and converting screen
            // coordinates need it in a live visual tree.
            UIUtils.EnsureInvocationAfterLoad(fe, () =>
                                                  {
                                                      if (codeEditor != null)
                                                      {
                                                          // A code editor has been created and We didn't get here via Dispose (which might happen when we hitting ESC)
                                                          codeEditor.Dispose();
                                                      }
                                                      // The element is assumed to be a CodeEditor; any
                                                      // other type throws at the cast.
                                                      codeEditor = (CodeEditor)fe;
                                                      codeEditor.SetFocus();
                                                      CreateCaretPosition(fe);

                                                      if (CreateElementCallback != null)
                                                      {
                                                          CreateElementCallback(codeEditor);
                                                      }
                                                      // The key code 37 is sent to the current main window
                                                      // handle after the callback has run.
                                                      com.torrimex.controls.utils.Utils.SendKey(MainWindowHelper.CurrentWindowHwnd, 37, true);
                                                                                                  });
        }

        public void Dispose()
        {
            // Only the editor from the most recent edit is released here; earlier editors were
            // disposed as each new edit began.
            if (codeEditor != null)
            {
                codeEditor.Dispose();
            }
        }
    }
}
