/*
 * Holds an XML-serializable authentication choice (an ID code plus display text), a static
 * converter from ID codes to AuthTypeEnum, and a result holder with an ID, an error code and a
 * message. The ID strings stored in AuthenticationTypes are the ones ToAuthTypeEnum converts, so
 * an entry whose ID is outside its three cases makes the conversion throw.
 */
using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common.APIManagement.Model
{
    /// <summary>
    /// Serialized under the root element AuthenticationTypes, with the ID and description as the
    /// child elements AuthTypeID and AuthTypeDesc.
    /// </summary>
    [Serializable]
    [XmlRoot("AuthenticationTypes")]
    public class AuthenticationTypes
    {

        private string _authTypeId;
        [XmlElement("AuthTypeID")]
        public string AuthTypeID
        {
            get { return _authTypeId; }
            set
            {
                _authTypeId = value;
            }
        }
        private string _authTypeDesc;
        
        [XmlElement("AuthTypeDesc")]
        public string AuthTypeDesc
        {
            get { return _authTypeDesc; }
            set
            {
                _authTypeDesc = value;
            }
        }
 
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public AuthenticationTypes()
        {
        }
         /// <summary>
         /// Assigns through the properties rather than the fields, so both values go through the
         /// same setters that deserialization uses.
         /// </summary>
         public AuthenticationTypes(string authID, string authDesc)
        {
            this.AuthTypeID = authID;
            this.AuthTypeDesc = authDesc;
        }
    }
    /// <summary>
    /// Convert enum values
    /// </summary>
    static class EnumExtensions
    {
       
        /// <summary>
        /// Matching is exact and case-sensitive. Null, unknown or differently cased codes are
        /// rejected with an ArgumentException.
        /// </summary>
        public static AuthTypeEnum ToAuthTypeEnum(string AuthType)
        {
            switch (AuthType)
            {
                case "OPEN":
                    return AuthTypeEnum.OPEN;
                case "BASIC": 
                    return AuthTypeEnum.BASIC;
                case "AUTHTOKEN": 
                    return AuthTypeEnum.AUTHTOKEN;
                default:
                    // The second argument names the method parameter, so the exception's ParamName
                    // is "AuthType".
                    throw new ArgumentException("Unknown authentication type code.", "AuthType");
            }
        }
    }
    public  class ResultModel
    {
        private string _resultID;
        public string ResultID
        {
            get { return _resultID; }
            set
            {
                _resultID = value;
            }
        }
        private int _errorCode;
         public int ErrorCode
        {
            get { return _errorCode; }
            set
            {
                _errorCode = value;
            }
        }
        private string _message;
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
            }
        }
        /// <summary>
        /// Starts with empty strings instead of null for ResultID and Message, and with ErrorCode
        /// set to 0.
        /// </summary>
        public ResultModel()
        {
            ResultID = String.Empty;
            ErrorCode = 0;
            Message = String.Empty;
        }
    }
}
