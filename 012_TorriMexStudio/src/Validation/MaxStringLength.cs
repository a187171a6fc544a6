namespace TorriMex.Studio.Validation
{
    /// <summary>
    /// Maximum lengths, in characters unless noted, used to limit entered text.
    /// </summary>
    public class MaxStringLength
    {
        public const int Index = 5;
        public const int Key = 10;
        public const int IODeviceName = 20;
        public const int Name = 30;
        public const int Name100 = 100;
        public const int LongerName = 31;
        public const int SubMenu = 100;
        public const int Remark = 128;
        /// <summary>
        /// Hint text is capped at 255 characters.
        /// </summary>
        public const int DatasourceHintText = 255;
        public const int DotNet = 256; //Issue 599863 Exposing .Net object name and assembly : increase the limit from 30 to 256 and 31 to 256 respectively.
        public const int ExternalString = 260;
        public const int NullDisplay = 300;
        public const int Comment = 1000;
        public const int HyperlinkUrl = 1025;
        public const int Expression = 2048;
        public const int DBSqlWhereWindow = 4000;
        /// <summary>
        /// SQL window limit in bytes, not characters.
        /// </summary>
        public const int SqlWindow = 7953;          //this number is stream size. in bytes. actual number is not greater than 7718
                                                    //due to unicode of xml.
        public const int HelpText = 500;
        public const int FullyQualifiedFileName = 259;
        public const int ObjectType = 260;
        /// <summary>
        /// Applies to the data source's database information setting.
        /// </summary>
        public const int DatabaseInformation = 200; //Issue 580948: SQL optimister: Allow MG datasource name maximum length to be 200
        public const int Range = 255;
        public const int DBType = 300;           // MAX_TYPE_DESC
        public const int NumericPictureSignSuffix = 5;//PIC_NUM_SIGN_SUFFIX_LEN;
        public const int LengthOfNumber = 9;//MAX_LENGTH_OF_NUMBER;
        public const int Character = 1;//CHAR_LEN;
        public const int ColumnTitleLength = 300;//TITLE_LEN;
    }
}
