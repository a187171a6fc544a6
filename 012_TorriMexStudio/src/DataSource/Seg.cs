using com.torrimex.util;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// One segment of an index, a foreign key or a sort, mapped to and from the engine's SEG_ITEM
    /// record: a field, its length and its direction. The grid rows that derive from it name the
    /// field and show the length and direction through their own properties.
    /// </summary>
    public abstract class Seg : TableDataElementBase<SEG_ITEM>
    {
        /// <summary>
        /// Length of the segment; rules and key lengths read it directly.
        /// </summary>
        public short len;

        /// <summary>
        /// Direction of the segment.
        /// </summary>
        public DbhSegmentDirection Order;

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
                    OnPropertyChanged("Size", value);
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
                    OnPropertyChanged("SegOrder", value);
                }
            }
        }

        /// <summary>
        /// Fields are set directly, so loading raises no change events. The direction is cast from
        /// the record's char code.
        /// </summary>
        protected override void ConvertFromDllElement(SEG_ITEM dllElement)
        {
            Isn = dllElement.isn;
            HeaderIsn = dllElement.HeaderIsn;
            len = dllElement.len;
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
