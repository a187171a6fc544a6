/*
 * Carries a helper call's success flag, message and optional database listing data back to callers
 * of the database helpers.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Torrimex.iBolt.Common.AssemblyHandler
{
    [Serializable]
    public class ResultHelper
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public ResultHelperDBData DBHelperData { get; set; }
        /// <summary>
        /// DBHelperData always starts null, and the helpers set it only when they have listing
        /// data.
        /// </summary>
        public ResultHelper(bool IsSuccess, string ErrorMessage = null)
        {
            this.IsSuccess = IsSuccess;
            this.ErrorMessage = ErrorMessage;
            this.DBHelperData = null;
        }
    }
    public class ResultHelperDBData
    {
        public List<ResultTableData> TablesList { get; set; }
        public List<string> OwnersOrLibrariesList { get; set; }
        /// <summary>
        /// FilterOwner and StartingOwner are left out of XmlSerializer output, so only the table
        /// and owner lists are serialized.
        /// </summary>
        [XmlIgnore]
        public string FilterOwner { get; set; }
        [XmlIgnore]
        public string StartingOwner { get; set; }
        public ResultHelperDBData()
        {
            this.FilterOwner = null;
        }

    }
}
