using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Shell.Interop
{
    /// <summary>
    /// Embedded interop type: the GUID and full name let this local copy stand in for the shell's
    /// __VSHPROPID4 enum, so it must keep that exact namespace, enum name and attribute values.
    /// </summary>
    [TypeIdentifier("2D19180A-E07A-4AB3-8E9A-D71A217CEC78", "Microsoft.VisualStudio.Shell.Interop.__VSHPROPID4")]
    public enum __VSHPROPID4
    {
        /// <summary>
        /// The .NET Framework version that is used for project assembly resolution if a project-specific
        /// framework is not specified.
        /// </summary>
        VSHPROPID_TargetFrameworkMoniker = (-2102),

        /// <summary> 
        /// If the item represents an external (non-Visual Studio native) item, the IVsExternalItem object for the item (may be NULL
        /// if the item represents a physical file or folder). If this property is not present and VSHPROPID_ExternalComponent is present,
        /// this object's IVsExternalComponent::CreateExternalItem method will be called to create the external item on demand, and the property
        /// will be added. If this is not implemented and the only object is the external component, the component will be pre-initialized with
        /// the hierarchy, website, and production itemid before it is handed back. Note that this use is obsolete - external items
        /// should be doing their own custom implementation, but if it is still around, it needs to work. 
        /// </summary>  
        VSHPROPID_ExternalItem = (-2103),

        /// <summary>
        /// Whether then web project supports properties related to ASP.NET managed providers.
        /// </summary>
        VSHPROPID_SupportsAspNetIntegration = (-2104), // Also in Legacy.

        /// <summary>
        /// Array of IVsComponentSelectorDataProvider objects that need to be queried in order to load
        /// the icon for designtime assembly dependencies (and other purposes).
        /// </summary>
        VSHPROPID_DesignTimeDependencies = (-2105),

        /// <summary>
        /// Array of IVsBuildDependency objects that get passed with the build actions.
        /// </summary>
        VSHPROPID_BuildDependencies = (-2106),

        // Summary:
        //     (Visual Studio 12) The type of build action associated with a particular
        //     file. Applies to both project and file nodes. Writing to this property has
        //     no effect—the value is read from the project file. To change the the
        //     type of build action, use GetEditPropertyID and SetEditData to change the
        //     value in the editable project file.

        /// <summary>
        /// Type of build associated with a particular file. Applies to both project and file nodes.  
        /// </summary>
        VSHPROPID_BuildAction = (-2107),

        /// <summary>
        /// Descriptive name (as opposed to editable name) used for allowing user to perform item operations in a C#/Basic like manner.
        /// </summary>
        VSHPROPID_DescriptiveName = (-2108),

        // Summary:
        //     The flag used to indicate that the project should be built on every F5
        //     launch ignoring the FastUpToDateCheck. If this property is void, then the
        //     FastUptoDate check should be honored.

        /// <summary>
        ///     The flag used to indicate that the project should be built on every F5
        ///     launch ignoring the FastUpToDateCheck. If this property is void, then the
        ///     FastUptoDate check should be honored.
        /// </summary>
        VSHPROPID_AlwaysBuildOnDebugLaunch = (-2109),

        /// <summary>
        /// Range: [-2109, -2129]
        /// </summary>
        VSHPROPID_FIRST4 = (-2109),
    }
}
