using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace SeldaNex
{
    internal static class XMLUtils
    {
        private static readonly Dictionary<String, XmlSerializer> serializers = new Dictionary<String, XmlSerializer>();

        /// <summary>
        /// A StringWriter whose XML declaration names the given encoding.
        /// </summary>
        private class EncodedStringWriter : StringWriter
        {
            private readonly Encoding encoding;

            internal EncodedStringWriter(Encoding encoding)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return encoding; }
            }
        }

        internal static String SerializeReply(Reply reply, Type dataType, String rootName)
        {
            return SerializeReply(reply, dataType, rootName, Encoding.Unicode);
        }

        /// <summary>
        /// Writes the reply under the root element rootName (Reply when empty). dataType is the type of
        /// reply.data, made known to the serializer so that data is written xsi-typed.
        /// </summary>
        internal static String SerializeReply(Reply reply, Type dataType, String rootName, Encoding encoding)
        {
            XmlSerializer serializer;
            String key = dataType + "/" + rootName;
            lock (serializers)
            {
                // Serializers made with extra types are not cached by the framework: each one would
                // generate a new assembly.
                if (!serializers.TryGetValue(key, out serializer))
                {
                    Type[] extraTypes = dataType == null ? new Type[0] : new Type[] { dataType };
                    XmlRootAttribute root = String.IsNullOrEmpty(rootName) ? null : new XmlRootAttribute(rootName);
                    serializer = new XmlSerializer(typeof(Reply), null, extraTypes, root, null);
                    serializers.Add(key, serializer);
                }
            }
            using (StringWriter writer = new EncodedStringWriter(encoding))
            {
                serializer.Serialize(writer, reply);
                return writer.ToString();
            }
        }

        internal static Object Deserialze(String xml, Type type)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
