using System.Linq;

namespace Enterprise.Tests.Rte
{
    // A web-service client proxy as generated for a data service: one Read method taking the
    // request and returning the reply.
    public class OrdersClient
    {
        private static readonly int[] Quantities = { 1, 2, 3, 4, 5 };

        public OrdersReply Read(OrdersReadRequest request)
        {
            Range range = request.Ranges.Qty;
            return new OrdersReply
            {
                Source = request.Database + "." + request.Datasource + ":" + string.Join(",", request.Columns),
                Count = Quantities.Count(q => q >= int.Parse(range.Min) && q <= int.Parse(range.Max))
            };
        }
    }

    // A proxy whose first call times out: like a WCF client it is then faulted and refuses
    // every later call.
    public class TimingOutOrdersClient
    {
        private static bool timedOut;

        public string State { get; private set; } = "Opened";

        public OrdersReply Read(OrdersReadRequest request)
        {
            if (State == "Faulted" || !timedOut)
            {
                timedOut = true;
                State = "Faulted";
                throw new System.TimeoutException();
            }
            return new OrdersReply { Count = 1 };
        }
    }

    public class OrdersReadRequest
    {
        public string Database;
        public string Datasource;
        public string[] Columns;
        public OrdersRanges Ranges;
    }

    public class OrdersRanges
    {
        public Range Qty { get; set; }
    }

    public class Range
    {
        public string Min { get; set; }
        public string Max { get; set; }
    }

    public class OrdersReply
    {
        public string Source { get; set; }
        public int Count { get; set; }
    }
}
