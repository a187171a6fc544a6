/*
 * Holds the data for publishing an API and is serialized to and from XML under the root
 * PublishAPIData: the project, service, machine, alias and URL, metadata IDs, a list of endpoint
 * models, the authentication choices and the selected endpoint. Only the PublishAPIHelperList and
 * SelectedEndpoint setters raise PropertyChanged, so a bound view sees later changes to the other
 * properties only if it reads them again. The full constructor fills the collections and the
 * selected endpoint, while the parameterless one leaves them null for the serializer or the caller
 * to set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torrimex.iBolt.Common.APIManagement.Model;
using System.Xml.Serialization;


namespace Torrimex.iBolt.Common.APIManagement.ViewModel
{
    [Serializable]
    [XmlRoot("PublishAPIData")]
    public class PublishAPIHelperViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Backing field for SelectedEndpoint; because that property is public, read/write and has
        /// no XmlIgnore, XmlSerializer writes it under its own name, SelectedEndpoint.
        /// </summary>
        private PublishAPIHelperModel selectedEndpoint;

        private List<PublishAPIHelperModel> _publishAPIHelperList;
        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each item as its own repeated
        /// PublishAPIHelperList element, with no wrapping element around them.
        /// </summary>
        [XmlElement("PublishAPIHelperList")]
        public List<PublishAPIHelperModel> PublishAPIHelperList
        {
            get { return _publishAPIHelperList; }
            set
            {
                _publishAPIHelperList = value;
                OnPropertyChanged("PublishAPIHelperList");
            }
        }
        private ObservableCollection<AuthenticationTypes> _authTypeList;
        /// <summary>
        /// Each authentication choice is written as a repeated AuthTypeList element in the same
        /// flat form.
        /// </summary>
        [XmlElement("AuthTypeList")]
        public ObservableCollection<AuthenticationTypes> AuthTypeList
        {
            get { return _authTypeList; }
            // No change notification is raised, so a view bound to the old collection keeps
            // showing it after the collection is replaced.
            set
            {
                _authTypeList = value;
            }
        }
        private string _projectPath;
        [XmlElement("ProjectPath")]
        public string ProjectPath
        {
            get { return _projectPath; }
            set
            {
                _projectPath = value;
            }
        }
        private string _serviceName;
            [XmlElement("ServiceName")]
        public string ServiceName
        {
            get { return _serviceName; }
            set
            {
                _serviceName = value;
            }
        }
        private string _machineName;
           [XmlElement("MachineName")]
        public string MachineName
        {
            get { return _machineName; }
            set
            {
                _machineName = value;
            }
        }
        private string _aliasName;
        [XmlElement("AliasName")]
        public string AliasName
        {
            get { return _aliasName; }
            set
            {
                _aliasName = value;
            }
        }
        public PublishAPIHelperModel SelectedEndpoint
        {
            get { return selectedEndpoint; }
            set
            {
                selectedEndpoint = value;
                // Raises the notification through a lambda that names the property, while the
                // PublishAPIHelperList setter passes the name as a string.
                OnPropertyChanged(() => SelectedEndpoint);
            }
        }
        private string _url;
           [XmlElement("URL")]
        public string URL
        {
            get { return _url; }
            set
            {
                _url = value;
            }
        }

        private string _metaDataAPIName;
        [XmlElement("MetaDataAPIName")]
        public string MetaDataAPIName
        {
            get { return _metaDataAPIName; }
            set
            {
                _metaDataAPIName = value;
            }
        }
        private string _metaDataAPIID;
        [XmlElement("MetaDataAPIID")]
        public string MetaDataAPIID
        {
            get { return _metaDataAPIID; }
            set
            {
                _metaDataAPIID = value;
            }
        }
        private string _metaDataID;
        [XmlElement("MetaDataID")]
        public string MetaDataID
        {
            get { return _metaDataID; }
            set
            {
                _metaDataID = value;
            }
        }

        /// <summary>
        /// Used by XmlSerializer; the lists and SelectedEndpoint stay null until deserialization or
        /// the caller fills them.
        /// </summary>
        public PublishAPIHelperViewModel()
        {
        }
        public PublishAPIHelperViewModel(string projectPath,string serviceName,string machineName,string aliasName, string metaDataAPIName, string metaDataAPIID, string metaDataID)
        {
            // Assigning through the property raises PropertyChanged for PublishAPIHelperList.
            this.PublishAPIHelperList = new List<PublishAPIHelperModel>();
            // These three IDs must match the codes handled by EnumExtensions.ToAuthTypeEnum. An ID
            // not listed there is rejected.
            this.AuthTypeList = new ObservableCollection<AuthenticationTypes>() { new AuthenticationTypes("OPEN", "Open (Keyless)"), new AuthenticationTypes("BASIC", "Basic Auth"), new AuthenticationTypes("AUTHTOKEN", "Auth Token") };
            this.ProjectPath = projectPath;
            this.ServiceName = serviceName;
            this.MachineName = machineName;
            this.AliasName = aliasName;
            // Starts with an empty endpoint model rather than null, and the setter raises
            // PropertyChanged.
            this.SelectedEndpoint = new PublishAPIHelperModel();
            // URL is not a constructor argument, so it starts as an empty string instead of null.
            this.URL = String.Empty;
            this.MetaDataAPIName = metaDataAPIName;
            this.MetaDataAPIID = metaDataAPIID;
            this.MetaDataID = metaDataID;

        }

    }
}
