/*
 * Defines the XML-serializable shape of S3 results: Amazons3Response holds an ID attribute plus
 * message, storage, ETag, modification date, size and owner as string elements, and Responses is a
 * list of them.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace torrimex.amazons3.sdk
{
    [System.Serializable]
    public class Amazons3Response
    {
        [XmlAttribute]
        public string ID { get; set; }

        [XmlElement]
        public string MESSAGE { get; set; }
        
        [XmlElement]
        public string STORAGE { get; set; }
        
        [XmlElement]
        public string ETAG { get; set; }
        
        [XmlElement]
        public string LASTMODIFIEDDATE { get; set; }
        
        [XmlElement]
        public string SIZE { get; set; }
        
        [XmlElement]
        public string OWNERID { get; set; }
    }

    [System.Serializable]
    public class Responses : List<Amazons3Response>
    { }
}
