/*
 * Window behavior that hides the close button when attached and shows it again when detached,
 * using the same CloseButtonHider created in OnAttached.
 */
using TorriMex.Common.Controls.Interactivity;
using System.Windows;


namespace Torrimex.iBolt.Common.CloseButtonHider
{
    public sealed class HideCloseButtonBehaiviour : Behavior<Window>
    {
        private CloseButtonHider hider;

        protected override void OnAttached()
        {
            this.hider = new CloseButtonHider(this.AssociatedObject);
            this.hider.Hide();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            // Uses the hider built in OnAttached, so attaching must come first.
            this.hider.Show();
            base.OnDetaching();
        }
    }
}
