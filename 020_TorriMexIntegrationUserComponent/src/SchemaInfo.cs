using System;

namespace TorriMex.Integration.UserComponents
{
    #region SchemaInfo
    /// <summary>
    /// Represent schema information relvant to all schema types.
    /// </summary>
    public class SchemaInfo
    {
        /// <summary>
        /// Gets or sets the user component output schema name.
        /// </summary>
        public string SchemaName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a user component output schema description.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets default 0. Ignored. 
        /// </summary>
        [Obsolete("Obsolete property setting 'DataDestinationType'. Now in-effective, will default to 0",false)]
        public int DataDestinationType
        {
            get
            {
                // Always reports 0 whatever was assigned, so callers cannot read back a stored
                // destination.
                return 0;
            }
            // Assignments are discarded, which keeps older callers compiling while the value has
            // no effect.
            set
            {                
            }
        }
    }
    #endregion
}
