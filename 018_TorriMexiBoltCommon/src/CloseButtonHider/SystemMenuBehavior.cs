/*
 * Window behavior that creates a SystemMenuController for its window and calls Hide on attach,
 * then calls Show on that same controller on detach.
 */
using TorriMex.Common.Controls.Interactivity;
using System.Windows;


namespace Torrimex.iBolt.Common.CloseButtonHider
{
    public sealed class SystemMenuBehavior : Behavior<Window>
    {
        private SystemMenuController controller;
        protected override void OnAttached()
        {
            this.controller = new SystemMenuController(this.AssociatedObject);
            this.controller.Hide();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            // The controller exists only after OnAttached has run, so detaching depends on that
            // order.
            this.controller.Show();
            base.OnDetaching();
        }
    }
}
