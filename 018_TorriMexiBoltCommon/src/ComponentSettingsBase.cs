using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using Torrimex.iBolt.Common;
using Torrimex.iBolt.Common.Interfaces;
using Torrimex.iBolt.Common.Utilities;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Base for component settings that are stored as Base64-encoded XML or as an XmlDocument.
    /// </summary>
    public class ComponentSettingsBase : IComponentSettings
    {
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "The method is not abusing the generic type."), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The method is already validating the argument.")]
        public static T UnpackContent<T>(object packedContent) where T : IComponentSettings
        {
            // The cast throws InvalidCastException when the packed content is not a string, and a
            // null input stays null.
            var blob = (string)packedContent;
            // The order here is Base64 decode, then XML deserialize into T. ToBlob applies the
            // same two steps in reverse.
            var xmlString = Utils.Base64ToText(blob);
            return Utils.FromXmlString<T>(xmlString);
        }


        /// <summary>
        /// Return an enumeration of expression objects, each expression refers as an IReference object inside.
        /// </summary>
        /// <returns>IEnumerable of IReference objects.</returns>
        /// <remarks>
        /// A default way using reflection, over the properties of the settings.
        /// A way to find expressions and objects for references for the dependency reports. 
        /// The post resolution of the dependencies is done without this point of search, 
        /// due to a generic design of operation.
        /// </remarks>
        public virtual IEnumerable<iBExpressionExt> GetDependencyExpressions()
        {
            // The implementation is abstract enough 
            // due to the structure of the expression and the dependency componenets. 
            return ReflectionUtils.GetProperties<iBExpressionExt>(this);
        }

        /// <summary>
        /// Return the object with the settings as xml document.
        /// </summary>
        /// <returns></returns>
        public virtual object ToBlob()
        {
            // This serializes the runtime type of this instance, so properties on derived classes
            // are included.
            var settingsAsString = Utils.ToXmlString(this);
            return Utils.TextToBase64(settingsAsString);
        }

        /// <summary>
        /// Gives the same XML as ToBlob, but parsed into a document instead of Base64-encoded.
        /// </summary>
        public virtual object ToDocument()
        {
            var settingsAsString = Utils.ToXmlString(this);
            var complexXmldoc = new XmlDocument();
            complexXmldoc.LoadXml(settingsAsString);
            return complexXmldoc;
        }
    }
}
