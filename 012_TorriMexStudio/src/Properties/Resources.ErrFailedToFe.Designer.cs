namespace TorriMex.Studio.Properties {
    using System;
    
    
    public partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to Failed to create the Studio lock, data path is:
        ///%s.
        /// </summary>
        public static string ERR_FAILED_CREATE_STUDIO_LOCK_s {
            get {
                return ResourceManager.GetString("ERR_FAILED_CREATE_STUDIO_LOCK_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: %s.
        ///Failed to acquire a lock to the object in version control..
        /// </summary>
        public static string ERR_LM_CHECKOUT_s {
            get {
                return ResourceManager.GetString("ERR_LM_CHECKOUT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application structure is corrupted %s.
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_MAINMNU_APPCORRUPTED_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_APPCORRUPTED_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to create source %s.
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_MAINMNU_FAILED_TO_CREATE_SOURCE_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_FAILED_TO_CREATE_SOURCE_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to find the application license file %s.
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_MAINMNU_NO_REGISTRATION_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_NO_REGISTRATION_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find object/object not available (%s), it may not be in GUI, view rights are required to open the object.
        ///.
        /// </summary>
        public static string ERR_MAINMNU_NO_RIGHT_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_NO_RIGHT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to version control %s.
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_MAINMNU_NO_VERSION_CONTROL_CONNECT_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_NO_VERSION_CONTROL_CONNECT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read the object(%s). The object uid does not exist in the source.
        ///.
        /// </summary>
        public static string ERR_MAINMNU_READ_OBJECT_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_READ_OBJECT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to open the source %s.
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_MAINMNU_STR_OPEN_s {
            get {
                return ResourceManager.GetString("ERR_MAINMNU_STR_OPEN_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location of object source %s.
        ///Is improper or unsupported. Most likely it is the reason this object cannot be checked.
        ///
        ///Contact your System Administrator..
        /// </summary>
        public static string ERR_SRCMGR_INVALID_WORKING_FOLDER_s {
            get {
                return ResourceManager.GetString("ERR_SRCMGR_INVALID_WORKING_FOLDER_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to erase the coversheet &apos;%s&apos;..
        /// </summary>
        public static string ErrErase_s {
            get {
                return ResourceManager.GetString("ErrErase_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to erase all the coversheets..
        /// </summary>
        public static string ErrEraseAll_s {
            get {
                return ResourceManager.GetString("ErrEraseAll_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to error.
        /// </summary>
        public static System.Drawing.Bitmap Error {
            get {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;b color=&quot;red&quot;&gt;Error:&lt;/b&gt;.
        /// </summary>
        public static string Error_s {
            get {
                return ResourceManager.GetString("Error_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to uses non allowed storage type %s.
        /// </summary>
        public static string ErrorAllowedStorageType_s {
            get {
                return ResourceManager.GetString("ErrorAllowedStorageType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Control type %s doesnt support .NET field model..
        /// </summary>
        public static string ErrorAttributeDotNetIsntSupportedForControl_s {
            get {
                return ResourceManager.GetString("ErrorAttributeDotNetIsntSupportedForControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, .NET attribute can&apos;t be specified if the real field is not a .NET data view or a .NET static class attribute..
        /// </summary>
        public static string ErrorDotNetFieldModelNotSupportedForRealField_s {
            get {
                return ResourceManager.GetString("ErrorDotNetFieldModelNotSupportedForRealField_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, In order to use the multiline attribute on blob controls please select Attributes RTF model..
        /// </summary>
        public static string ErrorEditControlAttributeBlobMultiLine_s {
            get {
                return ResourceManager.GetString("ErrorEditControlAttributeBlobMultiLine_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error, Empty range is not allowed..
        /// </summary>
        public static string ErrorEmptyRange_s {
            get {
                return ResourceManager.GetString("ErrorEmptyRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to exists. Changes will update it based on the form file name state..
        /// </summary>
        public static string ErrorFormClassChange_s {
            get {
                return ResourceManager.GetString("ErrorFormClassChange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is reserved for internal use..
        /// </summary>
        public static string ErrorFunctionNameReserved_s {
            get {
                return ResourceManager.GetString("ErrorFunctionNameReserved_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to uses illegal attribute for control type %s..
        /// </summary>
        public static string ErrorInvalidAttributeForControl_s {
            get {
                return ResourceManager.GetString("ErrorInvalidAttributeForControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - invalid Expression Type.
        /// </summary>
        public static string ErrorInvalidExpression_s {
            get {
                return ResourceManager.GetString("ErrorInvalidExpression_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - data type could not be evaluated..
        /// </summary>
        public static string ErrorInvalidtype_s {
            get {
                return ResourceManager.GetString("ErrorInvalidtype_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - value is invalid..
        /// </summary>
        public static string ErrorInvalidValue_s {
            get {
                return ResourceManager.GetString("ErrorInvalidValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error List.
        /// </summary>
        public static string ErrorList_s {
            get {
                return ResourceManager.GetString("ErrorList_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string ErrorMessage_s {
            get {
                return ResourceManager.GetString("ErrorMessage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Selected node type supports the following data types %s..
        /// </summary>
        public static string ErrorNodeTypeSupportedDataType_s {
            get {
                return ResourceManager.GetString("ErrorNodeTypeSupportedDataType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Control type %s doesnt support any other field model besides RTF. Select Attributes RTF model..
        /// </summary>
        public static string ErrorNonRTFModelForRTFControl_s {
            get {
                return ResourceManager.GetString("ErrorNonRTFModelForRTFControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Control type %s support only RTF field model..
        /// </summary>
        public static string ErrorNotAllowedStorageType_s {
            get {
                return ResourceManager.GetString("ErrorNotAllowedStorageType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error - When specifying range the minimum and maximum values should be different..
        /// </summary>
        public static string ErrorOneVlaueInRange_s {
            get {
                return ResourceManager.GetString("ErrorOneVlaueInRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error, Only positive value is accepted..
        /// </summary>
        public static string ErrorOnlyPositiveValueAccepted_s {
            get {
                return ResourceManager.GetString("ErrorOnlyPositiveValueAccepted_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is out of range..
        /// </summary>
        public static string ErrorOutOfRange_s {
            get {
                return ResourceManager.GetString("ErrorOutOfRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is out of range, The range of positive values is from 0.000000001 to 1.7976931348623157 e+308..
        /// </summary>
        public static string ErrorOutOfRangeFloat_s {
            get {
                return ResourceManager.GetString("ErrorOutOfRangeFloat_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is out of range..
        /// </summary>
        public static string ErrorOutOfRangeIncludingZero_s {
            get {
                return ResourceManager.GetString("ErrorOutOfRangeIncludingZero_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Table control row height can&apos;t be 0..
        /// </summary>
        public static string ErrorRowHeightIs0_s {
            get {
                return ResourceManager.GetString("ErrorRowHeightIs0_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Control type %s doesnt support RTF field model..
        /// </summary>
        public static string ErrorRTFModelForNonRTFControl_s {
            get {
                return ResourceManager.GetString("ErrorRTFModelForNonRTFControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to errors.
        /// </summary>
        public static System.Drawing.Bitmap errors {
            get {
                object obj = ResourceManager.GetObject("errors", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Errors_s {
            get {
                return ResourceManager.GetString("Errors_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s: String is too long for Edit Control.
        /// </summary>
        public static string ErrorStringIsTooLong_s {
            get {
                return ResourceManager.GetString("ErrorStringIsTooLong_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s: Error value should be %s..
        /// </summary>
        public static string ErrorSupportedType_s {
            get {
                return ResourceManager.GetString("ErrorSupportedType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Table control width can&apos;t be 0..
        /// </summary>
        public static string ErrorTableWidthIs0_s {
            get {
                return ResourceManager.GetString("ErrorTableWidthIs0_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to create a temporary file in folder %s..
        /// </summary>
        public static string ErrorTempFolder_s {
            get {
                return ResourceManager.GetString("ErrorTempFolder_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid string syntax.
        /// </summary>
        public static string ErrorTestString_s {
            get {
                return ResourceManager.GetString("ErrorTestString_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s: Error invalid value..
        /// </summary>
        public static string ErrorTitleInvalidValue_s {
            get {
                return ResourceManager.GetString("ErrorTitleInvalidValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - number %s is out of range..
        /// </summary>
        public static string ErrorVariableOutOfRange_s {
            get {
                return ResourceManager.GetString("ErrorVariableOutOfRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Vector field model can be specified only in vector controls or real field..
        /// </summary>
        public static string ErrorVectorFieldModelNotSupportedForRealField_s {
            get {
                return ResourceManager.GetString("ErrorVectorFieldModelNotSupportedForRealField_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s, Error, Control type %s doesnt support vectors..
        /// </summary>
        public static string ErrorVectorIsntSupportedForControl_s {
            get {
                return ResourceManager.GetString("ErrorVectorIsntSupportedForControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task is aborted..
        /// </summary>
        public static string ErrStrategy_Abort_s {
            get {
                return ResourceManager.GetString("ErrStrategy_Abort_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Try to recover from error..
        /// </summary>
        public static string ErrStrategy_Recover_s {
            get {
                return ResourceManager.GetString("ErrStrategy_Recover_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %s. Variable must be from a task, do nothing and log error message..
        /// </summary>
        public static string ErrVariableMustBeFromTask_s {
            get {
                return ResourceManager.GetString("ErrVariableMustBeFromTask_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluate.
        /// </summary>
        public static string Evaluate_s {
            get {
                return ResourceManager.GetString("Evaluate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string Event_s {
            get {
                return ResourceManager.GetString("Event_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event handler is for a button..
        /// </summary>
        public static string EventButton_s {
            get {
                return ResourceManager.GetString("EventButton_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events &amp; Parameters.
        /// </summary>
        public static string EventListDialogTitle_s {
            get {
                return ResourceManager.GetString("EventListDialogTitle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter.
        /// </summary>
        public static string EventParameter_s {
            get {
                return ResourceManager.GetString("EventParameter_s", resourceCulture);
            }
        }
        
        public static string EventProgramList_s {
            get {
                return ResourceManager.GetString("EventProgramList_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to events .
        /// </summary>
        public static System.Drawing.Bitmap events {
            get {
                object obj = ResourceManager.GetObject("events", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        public static string Events_s {
            get {
                return ResourceManager.GetString("Events_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string EventType_s {
            get {
                return ResourceManager.GetString("EventType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event value.
        /// </summary>
        public static string EventValue_s {
            get {
                return ResourceManager.GetString("EventValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Parameter data type is incompatible with the other event handler&apos;s parameters..
        /// </summary>
        public static string EvntParamErrTypeMixup_s {
            get {
                return ResourceManager.GetString("EvntParamErrTypeMixup_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Parameters lists don&apos;t match exactly, different numbers of arguments..
        /// </summary>
        public static string EvtParamWarnParamMiscount_s {
            get {
                return ResourceManager.GetString("EvtParamWarnParamMiscount_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string Exclamation_s {
            get {
                return ResourceManager.GetString("Exclamation_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude from home.
        /// </summary>
        public static string ExcludeFromView_s {
            get {
                return ResourceManager.GetString("ExcludeFromView_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute SQL statement (SELECT not allowed).
        /// </summary>
        public static string ExecSql_s {
            get {
                return ResourceManager.GetString("ExecSql_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute.
        /// </summary>
        public static string Execute_s {
            get {
                return ResourceManager.GetString("Execute_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to ExecuteChecker.
        /// </summary>
        public static System.Drawing.Bitmap ExecuteChecker {
            get {
                object obj = ResourceManager.GetObject("ExecuteChecker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to Executing.
        /// </summary>
        public static System.Drawing.Bitmap Executing {
            get {
                object obj = ResourceManager.GetObject("Executing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executive.
        /// </summary>
        public static string Executive_s {
            get {
                return ResourceManager.GetString("Executive_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string Exit_s {
            get {
                return ResourceManager.GetString("Exit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit Studio.
        /// </summary>
        public static string ExitDesc_s {
            get {
                return ResourceManager.GetString("ExitDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit Studio.
        /// </summary>
        public static string ExitMagic_s {
            get {
                return ResourceManager.GetString("ExitMagic_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quit Studio and return to the operating system.
        /// </summary>
        public static string ExitSystemDesc_s {
            get {
                return ResourceManager.GetString("ExitSystemDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Experiment.
        /// </summary>
        public static string Exp_s {
            get {
                return ResourceManager.GetString("Exp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand all nodes.
        /// </summary>
        public static string ExpandAll_s {
            get {
                return ResourceManager.GetString("ExpandAll_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expanded.
        /// </summary>
        public static string ExpandedNode_s {
            get {
                return ResourceManager.GetString("ExpandedNode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expanded View.
        /// </summary>
        public static string ExpandedView_s {
            get {
                return ResourceManager.GetString("ExpandedView_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expanded View of &apos;%s&apos; expression.
        /// </summary>
        public static string ExpandedViewOfExpression_s {
            get {
                return ResourceManager.GetString("ExpandedViewOfExpression_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand the current node.
        /// </summary>
        public static string ExpandNodeDesc_s {
            get {
                return ResourceManager.GetString("ExpandNodeDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Application Properties.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_APPLICATIONPROP_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_APPLICATIONPROP_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Components.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_COMPONENT_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_COMPONENT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Data Files(Server).
        /// </summary>
        public static string EXPORT_PROGRESSBAR_DATA_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_DATA_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Help Files.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_HELP_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_HELP_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Menus.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_MENU_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_MENU_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Models.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_MODELS_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_MODELS_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Programs.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_PROGRAM_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_PROGRAM_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to    Rights.
        /// </summary>
        public static string EXPORT_PROGRESSBAR_RIGHTS_s {
            get {
                return ResourceManager.GetString("EXPORT_PROGRESSBAR_RIGHTS_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export_s {
            get {
                return ResourceManager.GetString("Export_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to locate destination export folder. Check permissions on the folder..
        /// </summary>
        public static string EXPORT_STR_ERR_DST_s {
            get {
                return ResourceManager.GetString("EXPORT_STR_ERR_DST_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error writing to export file, please check permissions (%s).
        /// </summary>
        public static string EXPORT_STR_FILE_ERROR_s {
            get {
                return ResourceManager.GetString("EXPORT_STR_FILE_ERROR_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting....
        /// </summary>
        public static string Exporting_s {
            get {
                return ResourceManager.GetString("Exporting_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With Model.
        /// </summary>
        public static string ExportWithModel_s {
            get {
                return ResourceManager.GetString("ExportWithModel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expose.
        /// </summary>
        public static string Expose_s {
            get {
                return ResourceManager.GetString("Expose_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error evaluating expression, please check your expression, you might need to escape string quotes (It should be &quot;&quot;).
        /// </summary>
        public static string EXPRESSION_PARSING_ERROR_s {
            get {
                return ResourceManager.GetString("EXPRESSION_PARSING_ERROR_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression.
        /// </summary>
        public static string Expression_s {
            get {
                return ResourceManager.GetString("Expression_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression List.
        /// </summary>
        public static string ExpressionList_s {
            get {
                return ResourceManager.GetString("ExpressionList_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized Bitmap similar to expression rules.
        /// </summary>
        public static System.Drawing.Bitmap ExpressionRules {
            get {
                object obj = ResourceManager.GetObject("ExpressionRules", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression Rules.
        /// </summary>
        public static string ExpressionRules_s {
            get {
                return ResourceManager.GetString("ExpressionRules_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - cannot call the main program..
        /// </summary>
        public static string ExptabErrCallMainPrg_s {
            get {
                return ResourceManager.GetString("ExptabErrCallMainPrg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - this call is not allowed..
        /// </summary>
        public static string ExptabErrCallprogNotAllowed_s {
            get {
                return ResourceManager.GetString("ExptabErrCallprogNotAllowed_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - program cannot be found, check the name..
        /// </summary>
        public static string ExptabErrCallprogNotAppear_s {
            get {
                return ResourceManager.GetString("ExptabErrCallprogNotAppear_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - expression cannot appear both inside and outside the condition..
        /// </summary>
        public static string ExptabErrCndrangeInside_s {
            get {
                return ResourceManager.GetString("ExptabErrCndrangeInside_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - cannot use this condition..
        /// </summary>
        public static string ExptabErrCndrangeNotAllowed_s {
            get {
                return ResourceManager.GetString("ExptabErrCndrangeNotAllowed_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Expression is too complex..
        /// </summary>
        public static string ExptabErrComplex_s {
            get {
                return ResourceManager.GetString("ExptabErrComplex_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - date-time object is not valid in Msql condition..
        /// </summary>
        public static string ExptabErrDatetimeInMsql_s {
            get {
                return ResourceManager.GetString("ExptabErrDatetimeInMsql_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - bad decimal point..
        /// </summary>
        public static string ExptabErrExpcalcInvalid_s {
            get {
                return ResourceManager.GetString("ExptabErrExpcalcInvalid_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Expected %s here..
        /// </summary>
        public static string ExptabErrExpected_s {
            get {
                return ResourceManager.GetString("ExptabErrExpected_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - expected here..
        /// </summary>
        public static string ExptabErrExpected1_s {
            get {
                return ResourceManager.GetString("ExptabErrExpected1_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - index can&apos;t be out of range %s, its min value %d, max value %d..
        /// </summary>
        public static string ExptabErrExpOutOfRange_s {
            get {
                return ResourceManager.GetString("ExptabErrExpOutOfRange_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to in [%s, %s]: - invalid form..
        /// </summary>
        public static string ExptabErrForm_s {
            get {
                return ResourceManager.GetString("ExptabErrForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - function available in JAPAN .NET only!.
        /// </summary>
        public static string ExptabErrJpnOnlyFunc_s {
            get {
                return ResourceManager.GetString("ExptabErrJpnOnlyFunc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Unknown form or value..
        /// </summary>
        public static string ExptabErrLiteralVal_s {
            get {
                return ResourceManager.GetString("ExptabErrLiteralVal_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - missing expression..
        /// </summary>
        public static string ExptabErrMissExp_s {
            get {
                return ResourceManager.GetString("ExptabErrMissExp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - data type mismatch..
        /// </summary>
        public static string ExptabErrMixup_s {
            get {
                return ResourceManager.GetString("ExptabErrMixup_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - expression too complex, it cannot exceed 20 nesting levels..
        /// </summary>
        public static string ExptabErrNestingLimit_s {
            get {
                return ResourceManager.GetString("ExptabErrNestingLimit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - function not supported by MySQL Databases..
        /// </summary>
        public static string ExptabErrNotMsqlFunc_s {
            get {
                return ResourceManager.GetString("ExptabErrNotMsqlFunc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - unknown operator..
        /// </summary>
        public static string ExptabErrOperator_s {
            get {
                return ResourceManager.GetString("ExptabErrOperator_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Too deep an expression..
        /// </summary>
        public static string ExptabErrOperNextTooDeep_s {
            get {
                return ResourceManager.GetString("ExptabErrOperNextTooDeep_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - invalid number of parameters..
        /// </summary>
        public static string ExptabErrParams_s {
            get {
                return ResourceManager.GetString("ExptabErrParams_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - recursive call not allowed..
        /// </summary>
        public static string ExptabErrRecursiveCall_s {
            get {
                return ResourceManager.GetString("ExptabErrRecursiveCall_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - not allowed on the right side of =&gt; operator..
        /// </summary>
        public static string ExptabErrRight_s {
            get {
                return ResourceManager.GetString("ExptabErrRight_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - unused expression: ignored..
        /// </summary>
        public static string ExptabErrUnusedExp_s {
            get {
                return ResourceManager.GetString("ExptabErrUnusedExp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - invalid variable..
        /// </summary>
        public static string ExptabErrVar_s {
            get {
                return ResourceManager.GetString("ExptabErrVar_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - bad date, or numeric overflow..
        /// </summary>
        public static string ExptabStrErrDate_s {
            get {
                return ResourceManager.GetString("ExptabStrErrDate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Expression not used..
        /// </summary>
        public static string ExptabStrErrExpNotused_s {
            get {
                return ResourceManager.GetString("ExptabStrErrExpNotused_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - user-defined %s can&apos;t accept variable parameters..
        /// </summary>
        public static string ExptabStrErrWarnParam_s {
            get {
                return ResourceManager.GetString("ExptabStrErrWarnParam_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Variable used from more than one handler..
        /// </summary>
        public static string ExptabStrVarFrmMoreHand_s {
            get {
                return ResourceManager.GetString("ExptabStrVarFrmMoreHand_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Variable not allowed in this scope..
        /// </summary>
        public static string ExptabStrVarOutOfScope_s {
            get {
                return ResourceManager.GetString("ExptabStrVarOutOfScope_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External.
        /// </summary>
        public static string External_s {
            get {
                return ResourceManager.GetString("External_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a new external event.
        /// </summary>
        public static string ExternalEventDesc_s {
            get {
                return ResourceManager.GetString("ExternalEventDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ext. Event.
        /// </summary>
        public static string ExtEvent_s {
            get {
                return ResourceManager.GetString("ExtEvent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ext. File.
        /// </summary>
        public static string ExtFile_s {
            get {
                return ResourceManager.GetString("ExtFile_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom module does not specify a class factory, or class factory does not implement ICustomModuleFactory..
        /// </summary>
        public static string FactoryNotFound_s {
            get {
                return ResourceManager.GetString("FactoryNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fade.
        /// </summary>
        public static string Fade_s {
            get {
                return ResourceManager.GetString("Fade_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAVE FAILED.
        /// </summary>
        public static string FailedToSave {
            get {
                return ResourceManager.GetString("FailedToSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to False.
        /// </summary>
        public static string False_s {
            get {
                return ResourceManager.GetString("False_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fast.
        /// </summary>
        public static string Fast_s {
            get {
                return ResourceManager.GetString("Fast_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fatal Error.
        /// </summary>
        public static string Fatal_s {
            get {
                return ResourceManager.GetString("Fatal_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string FeAbortDbg_s {
            get {
                return ResourceManager.GetString("FeAbortDbg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters and Local Variables.
        /// </summary>
        public static string FeActlist_s {
            get {
                return ResourceManager.GetString("FeActlist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Annotation Editor.
        /// </summary>
        public static string FeApg_s {
            get {
                return ResourceManager.GetString("FeApg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application.
        /// </summary>
        public static string FeAppliaction_s {
            get {
                return ResourceManager.GetString("FeAppliaction_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authorization.
        /// </summary>
        public static string FeAuth_s {
            get {
                return ResourceManager.GetString("FeAuth_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoComplete.
        /// </summary>
        public static string FeAutoComplete_s {
            get {
                return ResourceManager.GetString("FeAutoComplete_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autodraw.
        /// </summary>
        public static string FeAutodraw_s {
            get {
                return ResourceManager.GetString("FeAutodraw_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bookmark.
        /// </summary>
        public static string FeBookmark_s {
            get {
                return ResourceManager.GetString("FeBookmark_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check.
        /// </summary>
        public static string FeCheck_s {
            get {
                return ResourceManager.GetString("FeCheck_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment for Object.
        /// </summary>
        public static string FeCmt4obj_s {
            get {
                return ResourceManager.GetString("FeCmt4obj_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse all nodes.
        /// </summary>
        public static string FeCollapseAll_s {
            get {
                return ResourceManager.GetString("FeCollapseAll_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data View.
        /// </summary>
        public static string FeDataview_s {
            get {
                return ResourceManager.GetString("FeDataview_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Control Properties.
        /// </summary>
        public static string FeDefaults_s {
            get {
                return ResourceManager.GetString("FeDefaults_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display Tabbing Order.
        /// </summary>
        public static string FeDisplayTabbing_s {
            get {
                return ResourceManager.GetString("FeDisplayTabbing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display Tab Z-Order.
        /// </summary>
        public static string FeDisplayZorder_s {
            get {
                return ResourceManager.GetString("FeDisplayZorder_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        public static string FeEvents_s {
            get {
                return ResourceManager.GetString("FeEvents_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute Without Recompilation.
        /// </summary>
        public static string FeExec_s {
            get {
                return ResourceManager.GetString("FeExec_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute Without Recompilation from Web Browser.
        /// </summary>
        public static string FeExecFromBrowser_s {
            get {
                return ResourceManager.GetString("FeExecFromBrowser_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand All.
        /// </summary>
        public static string FeExpandAll_s {
            get {
                return ResourceManager.GetString("FeExpandAll_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Experiments.
        /// </summary>
        public static string FeExps_s {
            get {
                return ResourceManager.GetString("FeExps_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find &amp; Replace.
        /// </summary>
        public static string FeFindReplace_s {
            get {
                return ResourceManager.GetString("FeFindReplace_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text To Find.
        /// </summary>
        public static string FeFindText_s {
            get {
                return ResourceManager.GetString("FeFindText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit To Sizes.
        /// </summary>
        public static string FeFitToSizes_s {
            get {
                return ResourceManager.GetString("FeFitToSizes_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function List.
        /// </summary>
        public static string FeFnclist_s {
            get {
                return ResourceManager.GetString("FeFnclist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Form.
        /// </summary>
        public static string FeForm_s {
            get {
                return ResourceManager.GetString("FeForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Form.
        /// </summary>
        public static string FeForms_s {
            get {
                return ResourceManager.GetString("FeForms_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Form List.
        /// </summary>
        public static string FeFormsList_s {
            get {
                return ResourceManager.GetString("FeFormsList_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Current Window Default.
        /// </summary>
        public static string FeGetdef_s {
            get {
                return ResourceManager.GetString("FeGetdef_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Check Wizard.
        /// </summary>
        public static string FeGlbcheck_s {
            get {
                return ResourceManager.GetString("FeGlbcheck_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Goto Definition (Advanced).
        /// </summary>
        public static string FeGotoDef_s {
            get {
                return ResourceManager.GetString("FeGotoDef_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Matching Parenthesis.
        /// </summary>
        public static string FeGotoMatch_s {
            get {
                return ResourceManager.GetString("FeGotoMatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Goto References.
        /// </summary>
        public static string FeGotoRef_s {
            get {
                return ResourceManager.GetString("FeGotoRef_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal Controls Spacing (Horizontal).
        /// </summary>
        public static string FeHorEqSpacing_s {
            get {
                return ResourceManager.GetString("FeHorEqSpacing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit I/O Files.
        /// </summary>
        public static string FeIofiles_s {
            get {
                return ResourceManager.GetString("FeIofiles_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Function Keys.
        /// </summary>
        public static string FeKbdlist_s {
            get {
                return ResourceManager.GetString("FeKbdlist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string FeLoad_s {
            get {
                return ResourceManager.GetString("FeLoad_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locate in Current.
        /// </summary>
        public static string FeLocate_s {
            get {
                return ResourceManager.GetString("FeLocate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu Picker.
        /// </summary>
        public static string FeMenuform_s {
            get {
                return ResourceManager.GetString("FeMenuform_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Backward.
        /// </summary>
        public static string FeMoveBackward_s {
            get {
                return ResourceManager.GetString("FeMoveBackward_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Control To Front.
        /// </summary>
        public static string FeMoveBringToFront_s {
            get {
                return ResourceManager.GetString("FeMoveBringToFront_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Forward.
        /// </summary>
        public static string FeMoveForward_s {
            get {
                return ResourceManager.GetString("FeMoveForward_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object List.
        /// </summary>
        public static string FeNamelist_s {
            get {
                return ResourceManager.GetString("FeNamelist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CIB Invoke.
        /// </summary>
        public static string FeoCibInvoke_s {
            get {
                return ResourceManager.GetString("FeoCibInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COM Invoke.
        /// </summary>
        public static string FeoComInvoke_s {
            get {
                return ResourceManager.GetString("FeoComInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COM Object Wizard.
        /// </summary>
        public static string FeoComponents_s {
            get {
                return ResourceManager.GetString("FeoComponents_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Properties.
        /// </summary>
        public static string FeoCtl_s {
            get {
                return ResourceManager.GetString("FeoCtl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EJB Invoke.
        /// </summary>
        public static string FeoEjbInvoke_s {
            get {
                return ResourceManager.GetString("FeoEjbInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export/Import.
        /// </summary>
        public static string FeoExpimp_s {
            get {
                return ResourceManager.GetString("FeoExpimp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Files (Server).
        /// </summary>
        public static string FeoFiles_s {
            get {
                return ResourceManager.GetString("FeoFiles_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help Files.
        /// </summary>
        public static string FeoHelp_s {
            get {
                return ResourceManager.GetString("FeoHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Java Invoke.
        /// </summary>
        public static string FeoJavaInvoke_s {
            get {
                return ResourceManager.GetString("FeoJavaInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menus.
        /// </summary>
        public static string FeoMenu_s {
            get {
                return ResourceManager.GetString("FeoMenu_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Models.
        /// </summary>
        public static string FeoModels_s {
            get {
                return ResourceManager.GetString("FeoModels_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External Event.
        /// </summary>
        public static string FeoPrefEvents_s {
            get {
                return ResourceManager.GetString("FeoPrefEvents_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programs Protection.
        /// </summary>
        public static string FeoProgs_s {
            get {
                return ResourceManager.GetString("FeoProgs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Client Deploy.
        /// </summary>
        public static string FeoRcDplyInvoke_s {
            get {
                return ResourceManager.GetString("FeoRcDplyInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security.
        /// </summary>
        public static string FeoRights_s {
            get {
                return ResourceManager.GetString("FeoRights_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checker Maximize.
        /// </summary>
        public static string FeoShowChecker_s {
            get {
                return ResourceManager.GetString("FeoShowChecker_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string FeoShowPropsheet_s {
            get {
                return ResourceManager.GetString("FeoShowPropsheet_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Work Window.
        /// </summary>
        public static string FeoShowWork_s {
            get {
                return ResourceManager.GetString("FeoShowWork_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Invoke.
        /// </summary>
        public static string FeoWebInvoke_s {
            get {
                return ResourceManager.GetString("FeoWebInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .NET Invoke.
        /// </summary>
        public static string FeoXcgInvoke_s {
            get {
                return ResourceManager.GetString("FeoXcgInvoke_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tasks.
        /// </summary>
        public static string FePerformTab_s {
            get {
                return ResourceManager.GetString("FePerformTab_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string FeProperties_s {
            get {
                return ResourceManager.GetString("FeProperties_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rights List.
        /// </summary>
        public static string FeRghtslist_s {
            get {
                return ResourceManager.GetString("FeRghtslist_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string FeSaveProgram_s {
            get {
                return ResourceManager.GetString("FeSaveProgram_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string FeSearch_s {
            get {
                return ResourceManager.GetString("FeSearch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Previous.
        /// </summary>
        public static string FeSearchPrev_s {
            get {
                return ResourceManager.GetString("FeSearchPrev_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Control To Back.
        /// </summary>
        public static string FeSendToBack_s {
            get {
                return ResourceManager.GetString("FeSendToBack_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Structure.
        /// </summary>
        public static string FeShowexp_s {
            get {
                return ResourceManager.GetString("FeShowexp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch between Code and Tree View.
        /// </summary>
        public static string FeShowExpTooltip_s {
            get {
                return ResourceManager.GetString("FeShowExpTooltip_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort.
        /// </summary>
        public static string FeSort_s {
            get {
                return ResourceManager.GetString("FeSort_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Form.
        /// </summary>
        public static string FeSqlForm_s {
            get {
                return ResourceManager.GetString("FeSqlForm_s", resourceCulture);
            }
        }
    }
}
