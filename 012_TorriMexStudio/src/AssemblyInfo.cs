using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("TorriMex.Studio")]
[assembly: AssemblyDescription("xpi Studio")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Vendor Ltd.")]
[assembly: AssemblyProduct("xpi Studio")]
[assembly: AssemblyCopyright("Copyright © Example Vendor Ltd. 2016")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("CD71E53F-D791-4450-9471-A5BFF7C10A91")]
[assembly: AssemblyVersion("4.11.1.341")]
[assembly: ThemeInfo(
    ResourceDictionaryLocation.None, //where theme specific resource dictionaries are located
                                     //(used if a resource is not found in the page, 
                                     // or application resource dictionaries)     
    ResourceDictionaryLocation.SourceAssembly //where the generic resource dictionary is located
                                              //(used if a resource is not found in the page, 
                                              // app, or any theme specific resource dictionaries)
    )]
