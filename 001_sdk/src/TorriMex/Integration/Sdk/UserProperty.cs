namespace TorriMex.Integration.Sdk.Db
{
    /// <summary>
    /// A user property of a flow: a named value that a step sets and the flow reads back.
    /// </summary>
    public class UserProperty
    {
        private object value;

        public UserProperty(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void setBlob(byte[] blob)
        {
            value = blob;
        }

        public byte[] getBlob()
        {
            return value as byte[];
        }

        public void setLogical(bool logical)
        {
            value = logical;
        }

        public bool getLogical()
        {
            return value is bool && (bool)value;
        }
    }
}
