using System.Windows.Controls;

namespace Torrimex.iBolt.Common.Controls
{
    /// <summary>
    /// The content of the progress window: a running bar with the message beside it or as its
    /// tooltip.
    /// </summary>
    public class LinearProgressBar : UserControl
    {
        public LinearProgressBar(bool isTooltip, string message)
        {
            var bar = new ProgressBar { IsIndeterminate = true, Height = 20 };
            var panel = new StackPanel();
            if (isTooltip)
                bar.ToolTip = message;
            else if (message != null)
                panel.Children.Add(new TextBlock { Text = message });
            panel.Children.Add(bar);
            Content = panel;
        }
    }
}
