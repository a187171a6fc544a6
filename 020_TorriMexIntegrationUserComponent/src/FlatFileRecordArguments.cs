namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// This structure consists of the parameters required to define schema lines for Flat File Schema type
    /// </summary>
    public struct FlatFileRecordArguments
    {
        /// <summary>
        /// Gets or sets the line name. 
        /// </summary>
        public string Name 
        { 
            // As a struct, copies taken from the Lines list are independent, so editing a copy
            // does not change the stored line.
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the Magic data type: A, N, L, B, D, T
        /// </summary>
        public DataType Type 
        { 
            get; 
            set;
        }
        
        /// <summary>
        /// Gets or sets the line data string picture.
        /// </summary>
        public string Picture 
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// Gets or sets the line length.
        /// </summary>
        public int Lenght 
        { 
            // Defaults to 0 for a new struct; no check keeps it positive.
            get; 
            set; 
        }
        
        /// <summary>
        /// Gets or sets the line location in the record.
        /// </summary>
        public int From 
        { 
            // Defaults to 0; the shown code does not state whether positions start at 0 or 1.
            get; 
            set; 
        }     
    }
}
