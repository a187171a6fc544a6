using System.Linq;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Inherit from schema info and contains schema information related to an JSon schema type.
    /// </summary>
    public class JSonSchemaInfo : SchemaInfo
    {
        /// <summary>
        /// Same encoding strings as XMLSchemaInfo; JSonEncoding is compared as plain text against
        /// them.
        /// </summary>
        public const string UTF_8 = "Unicode(UTF-8)";
        public const string UNICODE = "Unicode(UTF-16)";        
        public const string ANSI = "Ansi";

        /// <summary>
        /// Default class ctor. Will initialize class members with default values:
        /// JSonEncoding = Unicode(UTF-8), AlwayCreateNodes = false, JSonValidation = false.
        /// </summary>
        public JSonSchemaInfo()
        {
            // RecursionDepth is not set here and so stays 0, which the property comment calls not
            // allowed; callers must assign it.
            JSonEncoding = UTF_8;
            // Off by default, so empty (null) nodes are left out unless enabled.
            AlwayCreateNodes = false;
            JSonValidation = false;
        }

        /// <summary>
        /// Gets or sets the JSon schema file path - used for validation
        /// </summary>
        public string JSonSchemaFilePath 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the JSon encoding
        /// </summary>
        public string JSonEncoding 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets if to always create nodes even if they are empty (null)
        /// </summary>
        public bool AlwayCreateNodes
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether to validate the JSon contents
        /// </summary>
        public bool JSonValidation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets what is the recursion depth when constructing the JSon
        /// 0 - not allowed
        /// 1 - meaning complete class with no nested
        /// 2 - meaning construct class with one level of nested properties
        /// and so on
        /// </summary>
        public int RecursionDepth
        {
            get;
            set;
        }
    }
}
