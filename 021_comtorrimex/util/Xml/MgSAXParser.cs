using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Xml;

namespace com.torrimex.util.Xml
{
    /// <summary>
    /// Receives the elements that <see cref="MgSAXParser"/> reads, in document order.
    /// </summary>
    public interface MgSAXHandlerInterface
    {
        /// <summary>An element opens; its attributes by name.</summary>
        void startElement(String elementName, NameValueCollection attributes);

        /// <summary>An element closes; its own text (the text directly inside it, trimmed).</summary>
        void endElement(String elementName, String elementValue);
    }

    /// <summary>
    /// An event-driven XML reader: each element of the document is handed to the handler as it
    /// opens and as it closes.
    /// </summary>
    public class MgSAXParser
    {
        private readonly MgSAXHandlerInterface _handler;

        public MgSAXParser(MgSAXHandlerInterface handler)
        {
            _handler = handler;
        }

        public void Parse(String xmlContent)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, IgnoreComments = true };
            var texts = new System.Collections.Generic.Stack<StringBuilder>();

            using (XmlReader reader = XmlReader.Create(new StringReader(xmlContent), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            String name = reader.Name;
                            bool isEmpty = reader.IsEmptyElement;
                            var attributes = new NameValueCollection();
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    attributes.Add(reader.Name, reader.Value);
                                } while (reader.MoveToNextAttribute());
                                reader.MoveToElement();
                            }
                            _handler.startElement(name, attributes);
                            if (isEmpty)
                                _handler.endElement(name, String.Empty);
                            else
                                texts.Push(new StringBuilder());
                            break;

                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            if (texts.Count > 0)
                                texts.Peek().Append(reader.Value);
                            break;

                        case XmlNodeType.EndElement:
                            _handler.endElement(reader.Name, texts.Pop().ToString().Trim());
                            break;
                    }
                }
            }
        }
    }
}
