// Stand-in for ActiproSoftware.SyntaxEditor.Addons.DotNet.Net20 (commercial, not served). No C# or
// VB parser and no member resolution are rebuilt: the languages carry their names and the resolver
// keeps the names of the assemblies it was given.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
    public class CSharpSyntaxLanguage : SyntaxLanguage
    {
        public CSharpSyntaxLanguage()
            : base("C#")
        {
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.VB
{
    public class VBSyntaxLanguage : SyntaxLanguage
    {
        public VBSyntaxLanguage()
            : base("VB.NET")
        {
        }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public class DotNetProjectResolver : IDisposable
    {
        private readonly List<string> externalReferences = new List<string>();

        public IList<string> ExternalReferences
        {
            get { return externalReferences; }
        }

        public void AddExternalReferenceForMSCorLib()
        {
            AddExternalReferenceForSystemAssembly("mscorlib");
        }

        public void AddExternalReferenceForSystemAssembly(string assemblyName)
        {
            if (!externalReferences.Contains(assemblyName))
            {
                externalReferences.Add(assemblyName);
            }
        }

        public void Dispose()
        {
            externalReferences.Clear();
        }
    }
}
