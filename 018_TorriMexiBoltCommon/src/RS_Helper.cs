using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Class RS_Helper.
    /// </summary>
    [Serializable]
    [XmlRoot("RS_HELP")]
    public class RS_Helper
    {
        /// <summary>
        /// The m_ help identifier
        /// </summary>
        private string m_HelpID;
        /// <summary>
        /// The m_ help name
        /// </summary>
        private string m_HelpName;
        /// <summary>
        /// The m_ comp name
        /// </summary>
        private string m_CompName;
        /// <summary>
        /// The m_ public name
        /// </summary>
        private string m_PublicName;
        /// <summary>
        /// The m_ type comp
        /// </summary>
        private string m_TypeComp;
        /// <summary>
        /// The m_ BLOB
        /// </summary>
        private string m_BLOB;
        /// <summary>
        /// Gets or sets the help identifier.
        /// </summary>
        /// <value>The help identifier.</value>
        public string HelpID
        {
            // All members are public read/write strings, so XmlSerializer maps each one to a child
            // element with the same name. Renaming a property changes the stored format and stops
            // existing files from loading into it.
            get { return this.m_HelpID; }
            set { this.m_HelpID = value; }
        }
        /// <summary>
        /// Gets or sets the name of the help.
        /// </summary>
        /// <value>The name of the help.</value>
        public string HelpName
        {
            get { return this.m_HelpName; }
            set { this.m_HelpName = value; }
        }
        /// <summary>
        /// Gets or sets the name of the comp.
        /// </summary>
        /// <value>The name of the comp.</value>
        public string CompName
        {
            get { return this.m_CompName; }
            set { this.m_CompName = value; }
        }
        /// <summary>
        /// Gets or sets the name of the public.
        /// </summary>
        /// <value>The name of the public.</value>
        public string PublicName
        {
            get { return this.m_PublicName; }
            set { this.m_PublicName = value; }
        }
        /// <summary>
        /// Gets or sets the type comp.
        /// </summary>
        /// <value>The type comp.</value>
        public string TypeComp
        {
            get { return this.m_TypeComp; }
            set { this.m_TypeComp = value; }
        }
        /// <summary>
        /// Gets or sets the BLOB.
        /// </summary>
        /// <value>The BLOB.</value>
        public string BLOB
        {
            // Read and written as plain element text, like every other member here, with no
            // encoding step in this class.
            get { return this.m_BLOB; }
            set { this.m_BLOB = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RS_Helper"/> class.
        /// </summary>
        public RS_Helper()
        {
        }
    }
    }
