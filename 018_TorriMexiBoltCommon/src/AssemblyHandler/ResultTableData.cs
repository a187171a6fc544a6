/*
 * Stores one table's naming details and a selection flag, all filled in by the constructor; every
 * property except the container expression can be changed afterwards.
 */
using System;

namespace Torrimex.iBolt.Common.AssemblyHandler
{
    /// <summary>
    /// This class holds a table with its container (e.g. database owner) and whether it is selected
    /// </summary>
    public class ResultTableData
    {
        public string TableFullName { get; set; }
        public string TableName { get; set; }
        public string TableOwnerOrLibrary { get; set; }
        /// <summary>
        /// Private setter, so only the constructor's tableOwnerExpression argument sets this value.
        /// </summary>
        public string TableContainerExpression { get; private set; }
        public string TableAS400Owner { get; set; }

        public Boolean IsSelected { get; set; }

        /// <summary>
        /// Optional arguments default to empty strings and false, so a call with just a full name
        /// and a table name leaves every owner field empty and the table unselected.
        /// </summary>
        public ResultTableData(string tableFullName, string tableName, string tableOwnerExpression = "", string tableOwnerOrLibrary = "", string tableAS400Owner = "", Boolean isSelected = false)
        {
            this.TableFullName = tableFullName;
            this.TableName = tableName;
            this.IsSelected = isSelected;
            this.TableOwnerOrLibrary = tableOwnerOrLibrary;
            this.TableAS400Owner = tableAS400Owner;
            this.TableContainerExpression = tableOwnerExpression;
        }
    }
}
