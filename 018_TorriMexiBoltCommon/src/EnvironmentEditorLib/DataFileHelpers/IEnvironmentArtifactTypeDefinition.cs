/*
 * Read-only contract for an artifact type's name, description, help key, key bytes, help entries
 * and property definitions.
 */
using System.Collections.Generic;

namespace EnvironmentEditorLib.DataFileHelpers
{
    public interface IEnvironmentArtifactTypeDefinition
    {
        string RS_Type_Name { get; }
        string RS_Type_Description { get; }
        string RS_Type_HelpKey { get; }
        byte[] EncryptionKey { get; }
        List<RS_Help> HelpersCollection { get; }
        List<RS_Property_Definition> PropertiesDefinitionCollection { get; }
    }
}
