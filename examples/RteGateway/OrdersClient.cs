// The client proxy of an orders web service, as the runtime's web-service gateway calls a
// generated proxy: made on the service's address, with one Read method taking the request and
// returning the reply. The service is an HTTP server at that address that serves each data
// source as <Datasource>.xml (one element a record, its columns as attributes).
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace OrdersService
{
    public class OrdersClient
    {
        private readonly Uri _address;

        public OrdersClient(string address)
        {
            _address = new Uri(address);
        }

        /// <summary>
        /// The records of the data source whose quantity lies in the request's range: how many,
        /// and the requested columns of each.
        /// </summary>
        public OrdersReply Read(OrdersReadRequest request)
        {
            using (WebClient client = new WebClient())
            {
                XElement records = XElement.Parse(client.DownloadString(new Uri(_address, request.Datasource + ".xml")));
                Range range = request.Ranges != null ? request.Ranges.Qty : null;
                XElement[] found = records.Elements()
                    .Where(r => range == null || ((decimal)r.Attribute("Qty") >= decimal.Parse(range.Min) && (decimal)r.Attribute("Qty") <= decimal.Parse(range.Max)))
                    .ToArray();
                return new OrdersReply
                {
                    Count = found.Length,
                    Records = found.Select(r => string.Join(",", request.Columns.Select(c => (string)r.Attribute(c)))).ToArray()
                };
            }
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
        public int Count { get; set; }
        public string[] Records { get; set; }
    }
}
