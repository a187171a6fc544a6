using System.Linq;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Inherit from schema info and contains schema information related to an XML schema type.
    /// </summary>
    public class XMLSchemaInfo : SchemaInfo
    {
        /// <summary>
        /// These strings are the values the constructor and callers assign to XMLEncoding; they are
        /// compared as plain text, so spelling must match exactly.
        /// </summary>
        public const string UTF_8 = "Unicode(UTF-8)";
        public const string UNICODE = "Unicode(UTF-16)";        
        public const string ANSI = "Ansi";

        /// <summary>
        /// Default class ctor. Will initialize class members with default values:
        /// AlwayCreateNodes = true, XMLENcoding = Unicode(UTF-8),RecursionDepth = 1
        /// XMLValidation = false, AppendData = false.
        /// </summary>
        public XMLSchemaInfo()
        {
            // Unlike JSonSchemaInfo, nodes are created by default here.
            AlwayCreateNodes = true;
            // Defaults to the UTF-8 string constant, not to an EncodingType value.
            XMLEncoding = UTF_8;
            // Depth 1 is the default, so recursive elements are parsed one level unless changed.
            RecursionDepth = 1;
            XMLValidation = false;
            AppendData = false;
        }

        /// <summary>
        /// Gets or sets the XSD schema path
        /// </summary>
        public string XSDSchemaFilePath 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the XML encoding
        /// </summary>
        public string XMLEncoding 
        { 
            get; 
            set; 
        }
 
        /// <summary>
        /// Gets or sets are xml should be written even if xml file should not contain an empty element.
        /// </summary>
        public bool AlwayCreateNodes 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the XSD root element (in case of multiple root elements in the XSD)
        /// </summary>
        /// <remarks>
        /// Optional Argument. When not supplied, the first root-element from the xsd is used.
        /// </remarks>
        public string XSDRoot
        {
            // Left null by the constructor, which the remarks treat as using the first root
            // element.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets in case XSD describes an XML element that has a recursive subelement,
        /// this is the depth to which to parse the XML information
        /// </summary>
        public int RecursionDepth
        {
            get;
            set;
        }        
        
        
        /// <summary>
        /// Gets or sets whether to validate the XML contents - this will still work with XSD1.0 (and XSD1.1 partially)
        /// </summary>
        public bool XMLValidation
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets whether to append data to an existing XML File.
        /// When this argument is used and the XML file does not exist it will be created.
        /// </summary>
        public bool AppendData
        {
            get;
            set;
        }

    }
}
