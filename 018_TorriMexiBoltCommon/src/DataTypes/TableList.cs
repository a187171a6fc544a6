/*
 * Describes the XML shape of a table list: a TableList root with repeated "row" elements, each
 * read into a Row with six string properties. Index and selection values are held as strings
 * exactly as read.
 */
namespace Torrimex.iBolt.Common.DataTypes
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("TableList")]
    public class TableList
    {
        [XmlElement("row")]
        public List<Row> Rows;

        public TableList()
        {
            // A new instance starts with an empty list rather than null.
            Rows = new List<Row>();
        }

        public class Row
        {
            public string DatabaseIndex { get; set; }

            public string FilterTableIndex { get; set; }

            public string TableName { get; set; }

            public string FullName { get; set; }

            public string TableSelected { get; set; }

            #region Public Properties

            public string Details { get; set; }

            #endregion
        }
    }
}
