namespace com.torrimex.util.Xml
{
    /// <summary>
    /// Characters and strings of the XML the runtime reads with <see cref="XmlParser"/>.
    /// </summary>
    public static class XMLConstants
    {
        public const string TAG_OPEN = "<";
        public const string TAG_CLOSE = "/>";
        public const string END_TAG = "</";
        public const string CLOSING_ANGLE_BRACKET = ">";
    }
}
