using System;
using System.IO;
using System.Reflection;

namespace SeldaNexExample
{
    /// <summary>
    /// Calls the .NET services as the Studio does and prints each reply:
    /// mono SeldaNexExample.exe [assembly.dll [type [method]]]
    /// (by default SeldaNex.dll itself, its type SeldaNex.SeldaNex and method LoadAssembly).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string path = args.Length > 0 ? Path.GetFullPath(args[0]) : typeof(SeldaNex.SeldaNex).Assembly.Location;
            string typeName = args.Length > 1 ? args[1] : "SeldaNex.SeldaNex";
            string method = args.Length > 2 ? args[2] : "LoadAssembly";
            string name = AssemblyName.GetAssemblyName(path).Name;
            string typeNamespace = typeName.Contains(".") ? typeName.Substring(0, typeName.LastIndexOf('.')) : "";

            SeldaNex.SeldaNex services = new SeldaNex.SeldaNex();
            string gac = services.AssembliesList();
            Print("AssembliesList (first lines)", string.Join(Environment.NewLine, gac.Split('\n'), 0, Math.Min(6, gac.Split('\n').Length)));
            Print("LoadAssembly " + path, services.LoadAssembly(path, true));
            Print("AssemblyProperties " + name, services.AssemblyProperties(name));
            Print("GetTypesList " + typeNamespace + " (types)", services.GetTypesList(typeNamespace, (int)(SeldaNex.ElementTypes.TypeInfo | SeldaNex.ElementTypes.Namespace), false, true));
            Print("GetTypesList " + typeName + " (methods)", services.GetTypesList(typeName, (int)SeldaNex.ElementTypes.Method, false, true));
            Print("GetSignature " + typeName + "." + method, services.GetSignature(typeName, method, (int)SeldaNex.ElementTypes.Method, false, true));
            Print("GetTypeDescription " + typeName + "." + method + "(Alpha)", services.GetTypeDescription(typeName, method,
                "<ParametersSiganture><list><MagicTypeDesciption><storageAttr>Alpha</storageAttr></MagicTypeDesciption></list></ParametersSiganture>"));
            Print("IsAssignableFrom System.Object <- Numeric", services.IsAssignableFrom(
                "<MagicTypeDesciption><storageAttr>BlobDotNet</storageAttr><DotNetTypeName>System.Object</DotNetTypeName></MagicTypeDesciption>",
                "<MagicTypeDesciption><storageAttr>Numeric</storageAttr></MagicTypeDesciption>", false));
            Print("GetCompatibleMgType System.String", services.GetCompatibleMgType("System.String").ToString());
            Print("CompileCode (check only)", services.CompileCode("public class Snippet { public int Twice(int i) { return i * 2; } }", true, "CSharp", false, null, "v4.0"));
            Print("CompileCode (with an error)", services.CompileCode("public class Snippet { int Twice() { return x; } }", true, "CSharp", false, null, "v4.0"));
            Print("UnLoadAssembly " + name, services.UnLoadAssembly(name));
            Print("IsAssemblyLoaded " + name, services.IsAssemblyLoaded(name).ToString());
        }

        static void Print(string call, string reply)
        {
            Console.WriteLine("== " + call);
            Console.WriteLine(reply);
            Console.WriteLine();
        }
    }
}
