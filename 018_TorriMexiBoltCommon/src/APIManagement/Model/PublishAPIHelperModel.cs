using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common.APIManagement
{
    /// <summary>
    /// One endpoint of a service as the API publishing dialog lists it: what is sent to the API
    /// manager and what comes back (ID, IsPublished "Yes"/"No", the auth token).
    /// </summary>
    [Serializable]
    public class PublishAPIHelperModel : PropertyChangedBase
    {
        private string _isPublished;
        private string _authenticationType;
        private string _authToken;

        public string ID { get; set; }
        public string APIID { get; set; }
        public string APIName { get; set; }
        public string APIURL { get; set; }
        public string EndpointName { get; set; }
        public string ListenPath { get; set; }
        public string TargetURL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public string IsPublished
        {
            get { return _isPublished; }
            set { _isPublished = value; OnPropertyChanged("IsPublished"); }
        }

        public string AuthenticationType
        {
            get { return _authenticationType; }
            set { _authenticationType = value; OnPropertyChanged("AuthenticationType"); }
        }

        public string AuthToken
        {
            get { return _authToken; }
            set { _authToken = value; OnPropertyChanged("AuthToken"); }
        }
    }
}
