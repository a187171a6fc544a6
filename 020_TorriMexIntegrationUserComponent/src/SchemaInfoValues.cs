namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Values of FlatFileSchemaInfo.DelimitedPositional, which is an int (1 = delimited).
    /// </summary>
    public static class DelimitedPositionalType
    {
        public const int Delimited = 1;
    }

    /// <summary>
    /// Values of the obsolete SchemaInfo.DataDestinationType, an int that ignores what it is given.
    /// </summary>
    public static class DataDestinationType
    {
        public const int MSTR = 0;
    }
}
