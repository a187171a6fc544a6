/*
 * Attached to a cell's ContentPresenter. Typing a single '=' opens the quick-expression zoom on
 * the Zoomable inside the cell instead of entering the character.
 */
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Controls.Extensibility;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using System.Diagnostics.CodeAnalysis;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.Expressions.QuickExpression
{
    /// <summary>
    /// Small logic to redirect the input of '=' to expression command within a column.
    /// </summary>
    public class QuickExpressionExtender : ElementExtenderBase<ContentPresenter>
    {
        protected override void Setup()
        {
            TargetElement.PreviewTextInput += TargetElement_PreviewTextInput;
        }

        void TargetElement_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only a one-character composition consisting of '=' triggers the zoom; longer text
            // input passes through.
            if (e.Text.Length == 1 && e.Text[0] == '=')
            {
                var zoomableColumn = UIUtils.GetVisualChild<Zoomable>(
                    (System.Windows.Media.Visual)sender);

                CommonCommands.ZoomCommand.Execute(ZoomParameter.QuickExpression, zoomableColumn);
                // Marking the input handled keeps the '=' from reaching the cell's editor.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes the handler added in Setup, so the target element no longer routes input here.
        /// </summary>
        protected override void Cleanup()
        {
            TargetElement.PreviewTextInput -= TargetElement_PreviewTextInput;
        }
    }
}
