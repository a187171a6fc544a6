/*
 * Holds one help entry as plain string and int fields that XmlSerializer maps to and from an
 * RS_HELP element through the public properties. Each property passes its field through unchanged,
 * except HideInDebugMode, whose getter supplies a default.
 */
using System.Xml.Serialization;

namespace EnvironmentEditorLib.DataFileHelpers

{
    [XmlRoot("RS_HELP")]
    public class RS_Help
    {
        private string m_HelpID;
        private string m_HelpName;
        private string m_DllPath;

        private string m_ClassName;

        private string m_MethodName;

        /// <summary>
        /// Left at 0 when the XML has no Visibility element.
        /// </summary>
        private int m_Visibility;

        private string m_TypeComp;

        /// <summary>
        /// Kept as text; no encoding or decoding happens in this class.
        /// </summary>
        private string m_BLOB;

        private string m_HideInDebugMode;

        public string HelpID
        {
            get { return m_HelpID; }
            set { m_HelpID = value; }
        }

        public string HelpName
        {
            get { return m_HelpName; }
            set { m_HelpName = value; }
        }

        public string DllPath
        {
            get { return m_DllPath; }
            set { m_DllPath = value; }
        }

        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public string MethodName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }

        public int Visibility
        {
            get { return m_Visibility; }
            set { m_Visibility = value; }
        }

        public string TypeComp
        {
            get { return m_TypeComp; }
            set { m_TypeComp = value; }
        }

        public string BLOB
        {
            get { return m_BLOB; }
            set { m_BLOB = value; }
        }

        public string HideInDebugMode
        {
            // Null or empty reads as "true", so a missing value is serialized back out as "true".
            get { return (string.IsNullOrEmpty(m_HideInDebugMode)) ? "true" : m_HideInDebugMode; }
            set { m_HideInDebugMode = value; }
        }
    }
}
