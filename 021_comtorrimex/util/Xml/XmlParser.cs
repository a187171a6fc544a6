using System;
using System.Text;

namespace com.torrimex.util.Xml
{
    /// <summary>
    /// A forward reader over an XML string that the runtime walks tag by tag. It keeps one index
    /// into the text: getNextTag looks at the next tag from that index without moving it,
    /// setCurrIndex2EndOfTag moves past the tag, and GetCurrentElementValue reads the text of the
    /// element whose opening tag is next and moves past its closing tag.
    /// </summary>
    public class XmlParser
    {
        private String _xmLdata;
        private int _currIndex;

        public XmlParser(String data)
        {
            _xmLdata = data ?? String.Empty;
            _currIndex = 0;
        }

        public String getXMLdata()
        {
            return _xmLdata;
        }

        public int getCurrIndex()
        {
            return _currIndex;
        }

        public void setCurrIndex(int index)
        {
            _currIndex = index;
        }

        /// <summary>
        /// The name of the next tag at or after the current index, with its leading '/' when it is a
        /// closing tag ("/Row"); null when no tag is left. The index does not move.
        /// </summary>
        public String getNextTag()
        {
            if (_currIndex < 0 || _currIndex >= _xmLdata.Length)
                return null;

            int start = _xmLdata.IndexOf(XMLConstants.TAG_OPEN, _currIndex, StringComparison.Ordinal);
            if (start == -1)
                return null;

            int end = start + 1;
            while (end < _xmLdata.Length)
            {
                char c = _xmLdata[end];
                if (Char.IsWhiteSpace(c) || c == '>' || (c == '/' && end > start + 1))
                    break;
                end++;
            }
            if (end >= _xmLdata.Length)
                return null;
            return _xmLdata.Substring(start + 1, end - start - 1);
        }

        /// <summary>
        /// Moves the index past the '>' that ends the next tag.
        /// </summary>
        public void setCurrIndex2EndOfTag()
        {
            int end = _xmLdata.IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, _currIndex, StringComparison.Ordinal);
            _currIndex = end == -1 ? _xmLdata.Length : end + 1;
        }

        /// <summary>
        /// Reads the text of the element whose opening tag is next, with its entities decoded, and
        /// moves the index past the element's closing tag. An empty element ("&lt;a/&gt;") gives "".
        /// </summary>
        public String GetCurrentElementValue()
        {
            int tagEnd = _xmLdata.IndexOf(XMLConstants.CLOSING_ANGLE_BRACKET, _currIndex, StringComparison.Ordinal);
            if (tagEnd == -1)
            {
                _currIndex = _xmLdata.Length;
                return String.Empty;
            }
            _currIndex = tagEnd + 1;
            if (_xmLdata[tagEnd - 1] == '/')
                return String.Empty;

            int valueEnd = _xmLdata.IndexOf(XMLConstants.END_TAG, _currIndex, StringComparison.Ordinal);
            if (valueEnd == -1)
                valueEnd = _xmLdata.Length;
            String value = _xmLdata.Substring(_currIndex, valueEnd - _currIndex);
            _currIndex = valueEnd;
            setCurrIndex2EndOfTag();
            return unescape(value);
        }

        /// <summary>
        /// Decodes the five predefined entities and numeric character references.
        /// </summary>
        public static String unescape(String text)
        {
            if (text.IndexOf('&') == -1)
                return text;

            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                int semi;
                if (c != '&' || (semi = text.IndexOf(';', i)) == -1)
                {
                    sb.Append(c);
                    continue;
                }
                String entity = text.Substring(i + 1, semi - i - 1);
                String decoded = null;
                switch (entity)
                {
                    case "lt": decoded = "<"; break;
                    case "gt": decoded = ">"; break;
                    case "amp": decoded = "&"; break;
                    case "quot": decoded = "\""; break;
                    case "apos": decoded = "'"; break;
                    default:
                        int code;
                        if (entity.StartsWith("#x") && Int32.TryParse(entity.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out code))
                            decoded = Char.ConvertFromUtf32(code);
                        else if (entity.StartsWith("#") && Int32.TryParse(entity.Substring(1), out code))
                            decoded = Char.ConvertFromUtf32(code);
                        break;
                }
                if (decoded == null)
                {
                    sb.Append(c);
                    continue;
                }
                sb.Append(decoded);
                i = semi;
            }
            return sb.ToString();
        }
    }
}
