using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace TorriMex.Integration.UserComponents
{
    #region FlatFileEncoding
    /// <summary>
    /// Holds Flat File Encoding type:
    /// ANSI:        - totalSize = count 
    /// Unicode:     - totalSize = count * 2.
    /// UTF8:        - totalSize = count * 3
    /// default:     - EncodingType.ANSI.
    /// </summary>
    public enum FlatFileEncoding
    {
        /// <summary>ANSI</summary>
        Ansi = EncodingType.Ansi,
        
        /// <summary>UNICODE</summary>
        Unicode = EncodingType.Unicode,

        /// <summary>UTF8</summary>
        UTF8 = EncodingType.Binary
    };
    #endregion FlatFileEncoding

    #region FlatFileSchemaInfo
    /// <summary>
    /// Inherit from schema info and contains schema information related to a FlatFile schema type.
    /// </summary>
    public class FlatFileSchemaInfo : SchemaInfo
    {
        /// <summary>
        /// Initialize the class members with default values:
        /// CreateHeaderLine = false, DelimitedPositional = 1, Delimiter = ",",
        /// IncludeDelimterInData = false,AppendData = false,
        /// DataEncoding = FlatFileEncoding.ANSI, Lines = empty list.
        /// </summary>
        public FlatFileSchemaInfo()
        {
            // The constructor sets every setting except RecordDelimter, which stays null until
            // assigned.
            CreateHeaderLine        = false;
            // Default 1 selects delimited layout; 0 means fixed positional, and any other integer
            // is accepted without check.
            DelimitedPositional     = DelimitedPositionalType.Delimited;
            // Comma by default; a tab is given as the string "\t".
            Delimiter               = ",";
            IncludeDelimterInData   = false;
            AppendData              = false;
            // Ansi maps to EncodingType.Ansi, value 0, so a zeroed instance and a constructed one
            // agree on encoding.
            DataEncoding            = FlatFileEncoding.Ansi;
            // Starts empty rather than null, so callers may add lines at once; the public setter
            // can still replace it with null.
            Lines                   = new List<FlatFileRecordArguments>();
        }

       /// <summary>
       ///  Gets or sets the Indication if to create header line as the 1st line in the 
       /// flat file csv or txt
       /// </summary>
       public bool CreateHeaderLine 
       { 
           get; 
           set; 
        }
        
       /// <summary>
       /// Gets or sets delimited / positional flag. 
       /// 0 = fixed positional, 1 = delimited 
       /// </summary>
       public int DelimitedPositional 
       { 
           get; 
           set; 
        }
       
       /// <summary>
       ///  Gets or sets the delimiter, TAB = "\t"
       /// </summary>
       public string Delimiter 
       { 
           get; 
           set; 
       }

       /// <summary>
       /// Gets or sets the Delimiter separating records
       /// </summary>
       public string RecordDelimter
       {
           get; 
           set; 
        }

       /// <summary>
       /// Gets or sets Indication the delimiter is as part of the data
       /// </summary>
       public bool IncludeDelimterInData 
       { 
           get; 
           set; 
        }
       
       /// <summary>
       /// Gets or sets the Indication to append data to current file
       /// </summary>
       public bool AppendData 
       { 
           get; 
           set; 
        }

       /// <summary>
       /// Gets or sets the data encoding: ANSI, Unicode or UTF8
       /// </summary>
       public FlatFileEncoding DataEncoding 
       { 
           get; 
           set; 
        }

        /// <summary>
        /// Gets or sets the user component output schema raw description.
        /// </summary>
        public List<FlatFileRecordArguments> Lines
        {
            get;
            set;
        }
   }
   #endregion
}
