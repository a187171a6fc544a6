using com.torrimex.util.Xml;
using Xunit;

namespace Enterprise.Tests.ComTorrimex
{
    public class XmlParserTests
    {
        // The walk the runtime's web service request reader makes: peek a tag, read element values,
        // step over closing tags.
        [Fact]
        public void WalksTagsAndReadsElementValues()
        {
            var parser = new XmlParser("<Ranges><Name><Min>a&amp;b</Min><Max/></Name></Ranges>");

            Assert.Equal("Ranges", parser.getNextTag());
            Assert.Equal("Ranges", parser.getNextTag());
            parser.setCurrIndex2EndOfTag();
            Assert.Equal("Name", parser.getNextTag());
            parser.setCurrIndex2EndOfTag();
            Assert.Equal("Min", parser.getNextTag());
            Assert.Equal("a&b", parser.GetCurrentElementValue());
            Assert.Equal("Max", parser.getNextTag());
            Assert.Equal("", parser.GetCurrentElementValue());
            Assert.Equal("/Name", parser.getNextTag());
            parser.setCurrIndex2EndOfTag();
            Assert.Equal("/Ranges", parser.getNextTag());
            parser.setCurrIndex2EndOfTag();
            Assert.Null(parser.getNextTag());
        }

        [Fact]
        public void SkipsAttributesWhenNamingATag()
        {
            var parser = new XmlParser("<task id=\"1\">");
            Assert.Equal("task", parser.getNextTag());
            parser.setCurrIndex(parser.getXMLdata().IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, parser.getCurrIndex()) + 1);
            Assert.Equal(parser.getXMLdata().Length, parser.getCurrIndex());
        }

        [Fact]
        public void SaxParserReportsElementsInOrder()
        {
            var handler = new RecordingHandler();
            new MgSAXParser(handler).Parse("<assemblies><assembly path=\"a.dll\">x</assembly><empty/></assemblies>");
            Assert.Equal("+assemblies +assembly(a.dll) -assembly=x +empty() -empty= -assemblies=", handler.Log.Trim());
        }

        private class RecordingHandler : MgSAXHandlerInterface
        {
            public string Log = "";

            public void startElement(string elementName, System.Collections.Specialized.NameValueCollection attributes)
            {
                Log += "+" + elementName + (attributes.Count > 0 || elementName == "empty" ? "(" + attributes["path"] + ")" : "") + " ";
            }

            public void endElement(string elementName, string elementValue)
            {
                Log += "-" + elementName + "=" + elementValue + " ";
            }
        }
    }
}
