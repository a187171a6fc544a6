using com.torrimex.util;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// One segment line (of an index, a foreign key or a task's sort): its size and its direction,
    /// under the header (index, key or task) it belongs to. The subclasses say what the segment is
    /// made of and add it to the same native SEG_ITEM.
    /// </summary>
    public abstract class Seg : TableDataElementBase<SEG_ITEM>
    {
        /// <summary>
        /// The size; a key sums the sizes of its segments.
        /// </summary>
        internal short len;

        internal DbhSegmentDirection Order;

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        public short Size
        {
            get { return len; }
            set
            {
                if (len != value)
                {
                    len = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        public DbhSegmentDirection SegOrder
        {
            get { return Order; }
            set
            {
                if (Order != value)
                {
                    Order = value;
                    OnPropertyChanged("SegOrder");
                }
            }
        }

        protected override void ConvertFromDllElement(SEG_ITEM dllElement)
        {
            Isn = dllElement.isn;
            HeaderIsn = dllElement.HeaderIsn;
            len = dllElement.len;
            // The direction crosses as a single char holding the enum's value.
            Order = (DbhSegmentDirection)dllElement.Order;
        }

        protected override void ConvertToDllElement(SEG_ITEM dllElement)
        {
            dllElement.isn = Isn;
            dllElement.HeaderIsn = HeaderIsn;
            dllElement.len = len;
            dllElement.Order = (char)Order;
        }
    }
}
