/*
 * Describes one property entry for XmlSerializer, with Property as the root element name. Each
 * value is a public read/write string backed by a private field, with no checks or conversion.
 * Because nothing is parsed, flags such as ReadOnly, Mandatory and encrypted, and numeric-looking
 * values such as DisplaySequenceID, hold whatever text the XML carries. An absent element leaves
 * its property null.
 */
using System.Xml.Serialization;

namespace EnvironmentEditorLib.DataFileHelpers
{
    /// <summary>
    /// XmlRoot only sets the element name when this type is the document root; when it is nested in
    /// another serialized type, the enclosing member's name applies instead.
    /// </summary>
    [XmlRoot("Property")]
    public class RS_Property_Definition
    {
        /// <summary>
        /// These backing fields hold the raw text, while the serializer reads and writes through
        /// the public properties; private fields alone are not serialized.
        /// </summary>
        private string m_ID;
        private string m_Name;
        private string m_Type;
        private string m_Picture;
        private string m_ReadOnly;
        private string m_Mandatory;
        private string m_TooltipDescription;
        private string m_ValueSelectionType;
        private string m_LogicalNameSupport;
        private string m_ItemList;
        private string m_DisplayList;
        private string m_LinkedParameterID;
        private string m_encrypted;

        private string m_DefaultValue;
        private string m_Visibility;
        /// <summary>
        /// DependentParameterID and DependentParameterValues are stored independently, and nothing
        /// here checks that one is set when the other is.
        /// </summary>
        private string m_DependentParameterID;
        private string m_DependentParameterValues;
        private string m_FromResourceID;
        private string m_DisplaySequenceID;

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        public string Picture
        {
            get { return m_Picture; }
            set { m_Picture = value; }
        }
        public string ReadOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }
        public string Mandatory
        {
            get { return m_Mandatory; }
            set { m_Mandatory = value; }
        }
        public string TooltipDescription
        {
            get { return m_TooltipDescription; }
            set { m_TooltipDescription = value; }
        }
        public string ValueSelectionType
        {
            get { return m_ValueSelectionType; }
            set { m_ValueSelectionType = value; }
        }
        public string LogicalNameSupport
        {
            get { return m_LogicalNameSupport; }
            set { m_LogicalNameSupport = value; }
        }
        public string ItemList
        {
            get { return m_ItemList; }
            set { m_ItemList = value; }
        }
        public string DisplayList
        {
            get { return m_DisplayList; }
            set { m_DisplayList = value; }
        }
        public string LinkedParameterID
        {
            get { return m_LinkedParameterID; }
            set { m_LinkedParameterID = value; }
        }
        /// <summary>
        /// The lowercase name is used as it stands, so by default the serialized element is also
        /// named encrypted in lowercase. XML names match case-sensitively, so Encrypted would not
        /// bind to it.
        /// </summary>
        public string encrypted
        {
            get { return m_encrypted; }
            set { m_encrypted = value; }
        }
        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }
        public string Visibility
        {
            get { return m_Visibility; }
            set { m_Visibility = value; }
        }
        public string DependentParameterID
        {
            get { return m_DependentParameterID; }
            set { m_DependentParameterID = value; }
        }
        public string DependentParameterValues
        {
            get { return m_DependentParameterValues; }
            set { m_DependentParameterValues = value; }
        }
        public string FromResourceID
        {
            get { return m_FromResourceID; }
            set { m_FromResourceID = value; }
        }
        /// <summary>
        /// This is kept as a string, so any ordering by it must parse it first; a plain text
        /// comparison would put "10" before "2".
        /// </summary>
        public string DisplaySequenceID
        {
            get { return m_DisplaySequenceID; }
            set { m_DisplaySequenceID = value; }
        }
    }
}
