using System;

namespace TorriMex.Studio
{
    /// <summary>
    /// Define here all the tool{package}-related GUIDs that we need to reference
    /// </summary>
    public static class Guids
    {
        /// <summary>
        /// Guid for studio package
        /// </summary>
        public const string guidStudioMainPackageString = "8bf3cdfa-638b-41f7-9266-ade9c8e021fd";

        /// <summary>
        /// Guids used to create the Magic Studio project
        /// </summary>
        public const string guidProjectFactoryString = "7C65038C-1B2F-41E1-A629-BED71D161F6F";
        
        /// <summary>
        /// GUIDs are kept as string constants because attributes accept only compile-time
        /// constants. The Guid fields below are parsed from them.
        /// </summary>
        public const string guidProjectNodeString = "6FC514F7-6F4D-4FD4-95ED-F37F61E798EF";

        public const string guidGeneralPropertyPageString = "5F9F1697-2E61-4c10-9AD2-94FA2A9BAAE8";


        /// <summary>
        /// This is the COM class id of the application properties page through its Guid attribute.
        /// Changing it changes the page's identity to the shell.
        /// </summary>
        public const string guidApplicationPropertyPageString = "800DF92D-6DE5-48A9-8F7D-668CD3D976F0";


        /// <summary>
        /// Guid describing .Mg* file type
        /// </summary>
        public const string guidProjectFileItemString = "D7EDB436-6F5A-4EF4-9E3F-67C15C2FA301";
        
        /// <summary>
        /// Guid used for editors factory for general .MG* files
        /// </summary>
        public const string guidRepositoryEditorFactoryString = "FC63AC90-69B2-470F-998C-CB9CEE7A7048";

        /// <summary>
        /// Command set under which the application properties page registers its zoom command.
        /// </summary>
        public const string guidMagicStudioCmdSetStr = "9156638f-0730-4e4b-93c3-096ffce831e5";

        /// <summary>
        /// Repository navigation buttons
        /// </summary>
        public const string guidRepositoryNavigationCmdSetStr = "B28E6786-32BE-418F-A4DC-6BFBD7615FF4";

        /// <summary>
        /// Extended Layout buttons
        /// </summary>
        public const string guidExtendedLayoutCmdSetStr = "33DF0A35-D286-4847-8B69-661E51274A9E";
        
        /// <summary>
        /// GUIDs for Task Tree (PaneTask) base tool window.
        /// </summary>
        public const string guidTaskTreeWindowPane = "A78D6132-4AC6-4902-A79F-DDDDD9168E27";

        /// <summary>
        /// GUIDs for Checker (PaneChecker) base tool window.
        /// </summary>
        public const string guidCheckerWindowPane = "C328DC8D-9C0B-4BE7-9704-4967A178C9EF";

        /// <summary>
        /// GUIDs for Variables Toolbox (VariableToolbox) base tool window.
        /// </summary>
        public const string guidVariableToolboxWindowPane = "50B678C2-9929-4D65-A6EF-5D6617EC1BC9";

        /// <summary>
        /// GUID for the models toolbox tool window.
        /// </summary>
        public const string guidModelsToolboxWindowPane = "C231765E-4D67-41D6-9ABD-73771F78975C";
        
        /// <summary>
        /// GUIDs for mobile preview tool window.
        /// </summary>
        public const string guidMobilePreviewPane = "F3E890F2-DAD9-411A-A2B4-258E24893561";  
        
        /// <summary>
        /// GUIDs for Toolbox (xxx) base tool window.
        /// </summary>
        public const string guidToolboxPane = "B1E99781-AB81-11D0-B683-00AA00A3EE26";
        public const string guidDocumentOutlinePane = "25F7E850-FFA1-11D0-B63F-00A0C922E851";

        /// <summary>
        /// GUIDs for integration (PaneIntegration) base tool window.
        /// </summary>
        public const string guidIntegrationPane = "C7825E0C-0CBF-4424-8C8B-F8A64E1ADEBB";

        /// <summary>
        /// GUIDs for integration (PaneIntegration) base tool window.
        /// </summary>
        public const string guidBreakPointIntegrationPane = "02C373D2-2565-4517-B0E5-2AD9BADDEF04";

        /// <summary>
        /// GUIDs for checkerIntegration (CheckerIntegration) base tool window.
        /// </summary>
        public const string guidCheckerIntegrationPane = "C08F89B9-79D3-4CCC-82A1-12355AA3F2D6";

        /// <summary>
        /// GUIDs for CRFIntegration (CRFIntegration) base tool window.
        /// </summary>
        public const string guidCRFIntegrationPane = "CFFCF43B-AB40-48C9-AF71-BE38E1DFD66A";        

        /// <summary>
        /// These are parsed when the class is first used. A malformed string would make every
        /// member of Guids fail with a type initialization error.
        /// </summary>
        public static readonly Guid guidProjectFactory = new Guid(guidProjectFactoryString);

        public static readonly Guid guidRepositoryEditorFactory = new Guid(guidRepositoryEditorFactoryString);
        public static readonly Guid guidMagicStudioCmdSet = new Guid(guidMagicStudioCmdSetStr);

        /// <summary>
        /// Repository navigation buttons
        /// </summary>
        public static readonly Guid guidRepositoryNavigationCmdSet = new Guid(guidRepositoryNavigationCmdSetStr);

        /// <summary>
        /// Extended Layout buttons
        /// </summary>
        public static readonly Guid guidExtendedLayoutCmdSet = new Guid(guidExtendedLayoutCmdSetStr);

        /// <summary>
        /// This command set has no string constant, so it cannot be referenced from an attribute.
        /// </summary>
        public static readonly Guid guidTestingCmdSet = new Guid("9E837C2B-B200-4F83-B313-9B410F89C95E");
        
        
        // The Options dialog page ID
        public static Guid guidMagicOptionsCmdSet = new System.Guid("E345B1DB-6B70-424F-B583-3963D79B5545");
        /// <summary>
        /// Property Browser name, used to get the name of the property browser window,
        /// which is used to ensure there are no focus issues
        /// </summary>
        public const string PropertyBrowserObjectKindString = "{74946810-37A0-11D2-A273-00C04F8EF4FF}";
    }
}
