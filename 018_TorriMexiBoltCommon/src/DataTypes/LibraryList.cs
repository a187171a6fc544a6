/*
 * Describes the XML shape of a library list: a LibraryList root with repeated "row" elements, each
 * read into a Row with four string properties. GetCopiedLibraryRows builds a new list of new Row
 * objects copied property by property. A caller can change those copies or the returned list
 * without touching this instance's Rows. XmlSerializer needs the parameterless constructors.
 */
namespace Torrimex.iBolt.Common.DataTypes
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Xml.Serialization;

    #endregion

    #region Public Methods and Operators

    [XmlRoot("LibraryList")]
    public class LibraryList
    {
        #region Public Properties

        [XmlElement("row")]
        public List<Row> Rows;

        #endregion

        public LibraryList()
        {
            // A new instance starts with an empty list. Rows is a public field, though, and can
            // still be set to null, so GetCopiedLibraryRows checks for that.
            Rows = new List<Row>();
        }

        public List<Row> GetCopiedLibraryRows()
        {
            // Null and empty Rows both give a fresh empty list, so callers never get null.
            if (Rows == null || Rows.Count == 0)
            {
                return new List<Row>();
            }

            var retVal = new List<Row>();

            foreach (var originalRow in Rows)
            {
                var copyOfOriginalRow = new Row(originalRow);

                retVal.Add(copyOfOriginalRow);
            }

            return retVal;
        }

        #region Public Methods and Operators

        public class Row
        {
            #region Public Properties

            public string DatabaseIndex { get; set; }

            public string InternalIndex { get; set; }

            public string LibraryName { get; set; }

            public string EnvironmentVariable { get; set; }

            #endregion
            public Row()
            {
            }

            /// <summary>
            /// Strings are immutable, so copying the four references gives a row that can be edited
            /// on its own.
            /// </summary>
            public Row(Row originalRow)
            {
                DatabaseIndex = originalRow.DatabaseIndex;
                InternalIndex = originalRow.InternalIndex;
                LibraryName = originalRow.LibraryName;
                EnvironmentVariable = originalRow.EnvironmentVariable;
            }
        }

        #endregion
    }

    #endregion
}
