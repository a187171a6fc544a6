/*
 * Works out which S3 operation an XML payload asks for by searching the whole document for eight
 * fixed element names. It returns the first one found in a fixed priority order, or an empty
 * string when none is present. The caller compares this result with the same literal names, so the
 * two lists must be kept in step.
 */
using System.IO;
using System.Xml;

namespace torrimex.amazons3.sdk
{
    class Operation
    {
        public static string GetOperation(byte[] payload)
        {
            XmlDocument doc = new XmlDocument();
            // With a null resolver, the document does not fetch external resources such as DTDs or
            // entities while loading.
            doc.XmlResolver = null;
            string operation = "";
            // A null payload or malformed XML throws here, before any operation name is chosen.
            using (MemoryStream stream = new MemoryStream(payload))
            {
                doc.Load(stream);
            }

            XmlElement rootNode = doc.DocumentElement;

            // The "//" path searches all descendants of the document, so a matching element nested
            // at any depth counts; names are case-sensitive.
            XmlNode putfilenode = rootNode.SelectSingleNode("//putFile");
            XmlNode getobjectnode = rootNode.SelectSingleNode("//GetObject");
            XmlNode listingobjectsnode = rootNode.SelectSingleNode("//ListingObjects");
            XmlNode deleteobjectsnode = rootNode.SelectSingleNode("//DeleteObjects");
            XmlNode uploaddirectorynode = rootNode.SelectSingleNode("//UploadDirectory");
            XmlNode downloaddirectorynode = rootNode.SelectSingleNode("//DownloadDirectory");
            XmlNode createbucketnode = rootNode.SelectSingleNode("//CreateBucket");
            XmlNode deletebucketnode = rootNode.SelectSingleNode("//DeleteBucket");

            // Earlier names win: a payload holding both GetObject and DeleteBucket elements
            // returns "GetObject".
            if (putfilenode != null)
                operation = "putFile";
            else if (getobjectnode != null)
                operation = "GetObject";
            else if (listingobjectsnode != null)
                operation = "ListingObjects";
            else if (deleteobjectsnode != null)
                operation = "DeleteObjects";
            else if (uploaddirectorynode != null)
                operation = "UploadDirectory";
            else if (downloaddirectorynode != null)
                operation = "DownloadDirectory";
            else if (createbucketnode != null)
                operation = "CreateBucket";
            else if (deletebucketnode != null)
                operation = "DeleteBucket";

            // An empty string means none of the eight elements was present.
            return operation;
        }
    }
}
