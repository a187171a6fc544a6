using System;

namespace SeldaNex
{
    /// <summary>
    /// The .NET services that the Studio calls. Replies are XML strings of a Reply: its data and its
    /// Result.
    /// </summary>
    public interface IDotNetServices
    {
        String AssembliesList();
        String LoadAssembly(String path, Boolean sync);
        void AllowSpecialName();
        Boolean IsValidAssembly(String path);
        String UnLoadAssembly(String name);
        String GetTypesList(String typeName, int filter, Boolean isStatic, Boolean wait);
        String AssemblyProperties(String name);
        String GetTypeDescription(String typeName, String name, String signature);
        String GetSignature(String typeName, String name, int elementType, Boolean isStatic, Boolean wait);
        String GetBrowsableProperties(String typeName);
        String IsAssignableFrom(String typeName1xml, String typeName2xml, Boolean isExplicit);
        String CompileCode(String code, Boolean checkOnly, String language, Boolean mobile, String compactFrameworkPath, String clrVersion);
        String CompileFile(String codeFilePath, String language, String assemblyPath, String clrVersion);
        Boolean IsValidLanguageIndependentIdentifier(String str);
        Char GetCompatibleMgType(String typeName);
        bool IsAssemblyLoaded(String assemblyName);
    }
}
