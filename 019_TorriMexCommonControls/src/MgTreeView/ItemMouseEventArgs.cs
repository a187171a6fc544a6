/*
 * Mouse event arguments that also carry an arbitrary Item object; both constructors pass the
 * mouse, timestamp and optional stylus device straight to MouseEventArgs.
 */
namespace TorriMex.Common.Controls.MgTreeView
{
    using System.Windows.Input;

    public class ItemMouseEventArgs : MouseEventArgs
    {
        public object Item { get; set; }

        public ItemMouseEventArgs(MouseDevice mouse, int timestamp, object item)
            : base(mouse, timestamp)
        {
            this.Item = item;
        }

        public ItemMouseEventArgs(MouseDevice mouse, int timestamp, StylusDevice stylusDevice, object item)
            : base(mouse, timestamp, stylusDevice)
        {
            this.Item = item;
        }
    }
}
