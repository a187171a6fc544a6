#pragma warning disable 1591

namespace TorriMex.Studio.Properties {
    using System;
    
    public partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to Incremental.
        /// </summary>
        public static string TaskruleStrIncremental_s {
            get {
                return ResourceManager.GetString("TaskruleStrIncremental_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input XSD.
        /// </summary>
        public static string TaskruleStrInputXsd_s {
            get {
                return ResourceManager.GetString("TaskruleStrInputXsd_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I/O.
        /// </summary>
        public static string TaskruleStrIo_s {
            get {
                return ResourceManager.GetString("TaskruleStrIo_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level.
        /// </summary>
        public static string TaskruleStrLevel_s {
            get {
                return ResourceManager.GetString("TaskruleStrLevel_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lock.
        /// </summary>
        public static string TaskruleStrLock_s {
            get {
                return ResourceManager.GetString("TaskruleStrLock_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logic scope.
        /// </summary>
        public static string TaskruleStrLogicScope_s {
            get {
                return ResourceManager.GetString("TaskruleStrLogicScope_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        public static string TaskruleStrMessage_s {
            get {
                return ResourceManager.GetString("TaskruleStrMessage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message ID.
        /// </summary>
        public static string TaskruleStrMessageId_s {
            get {
                return ResourceManager.GetString("TaskruleStrMessageId_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        public static string TaskruleStrMode_s {
            get {
                return ResourceManager.GetString("TaskruleStrMode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object.
        /// </summary>
        public static string TaskruleStrObject_s {
            get {
                return ResourceManager.GetString("TaskruleStrObject_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option.
        /// </summary>
        public static string TaskruleStrOption_s {
            get {
                return ResourceManager.GetString("TaskruleStrOption_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS Command.
        /// </summary>
        public static string TaskruleStrOsCommand_s {
            get {
                return ResourceManager.GetString("TaskruleStrOsCommand_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output XSD.
        /// </summary>
        public static string TaskruleStrOutputXsd_s {
            get {
                return ResourceManager.GetString("TaskruleStrOutputXsd_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page.
        /// </summary>
        public static string TaskruleStrPage_s {
            get {
                return ResourceManager.GetString("TaskruleStrPage_s", resourceCulture);
            }
        }
      
        /// <summary>
        ///   Looks up a localized string similar to Priority.
        /// </summary>
        public static string TaskruleStrPriority_s {
            get {
                return ResourceManager.GetString("TaskruleStrPriority_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prog ID.
        /// </summary>
        public static string TaskruleStrProgId_s {
            get {
                return ResourceManager.GetString("TaskruleStrProgId_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prog Name.
        /// </summary>
        public static string TaskruleStrProgName_s {
            get {
                return ResourceManager.GetString("TaskruleStrProgName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pub Prog. Name.
        /// </summary>
        public static string TaskruleStrPubProgName_s {
            get {
                return ResourceManager.GetString("TaskruleStrPubProgName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reason Code.
        /// </summary>
        public static string TaskruleStrReasonCode_s {
            get {
                return ResourceManager.GetString("TaskruleStrReasonCode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result.
        /// </summary>
        public static string TaskruleStrResult_s {
            get {
                return ResourceManager.GetString("TaskruleStrResult_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result File.
        /// </summary>
        public static string TaskruleStrResultFile_s {
            get {
                return ResourceManager.GetString("TaskruleStrResultFile_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retain Focus.
        /// </summary>
        public static string TaskruleStrRetainFocus_s {
            get {
                return ResourceManager.GetString("TaskruleStrRetainFocus_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Code.
        /// </summary>
        public static string TaskruleStrReturnCode_s {
            get {
                return ResourceManager.GetString("TaskruleStrReturnCode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Ref Name.
        /// </summary>
        public static string TaskruleStrReturnRefName_s {
            get {
                return ResourceManager.GetString("TaskruleStrReturnRefName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns.
        /// </summary>
        public static string TaskruleStrReturns_s {
            get {
                return ResourceManager.GetString("TaskruleStrReturns_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Value.
        /// </summary>
        public static string TaskruleStrReturnValue_s {
            get {
                return ResourceManager.GetString("TaskruleStrReturnValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service.
        /// </summary>
        public static string TaskruleStrService_s {
            get {
                return ResourceManager.GetString("TaskruleStrService_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show.
        /// </summary>
        public static string TaskruleStrShow_s {
            get {
                return ResourceManager.GetString("TaskruleStrShow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOAP Action.
        /// </summary>
        public static string TaskruleStrSoapAction_s {
            get {
                return ResourceManager.GetString("TaskruleStrSoapAction_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync Data.
        /// </summary>
        public static string TaskruleStrSyncData_s {
            get {
                return ResourceManager.GetString("TaskruleStrSyncData_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task ID.
        /// </summary>
        public static string TaskruleStrTaskId_s {
            get {
                return ResourceManager.GetString("TaskruleStrTaskId_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP.
        /// </summary>
        public static string TaskruleStrUdp_s {
            get {
                return ResourceManager.GetString("TaskruleStrUdp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP Type.
        /// </summary>
        public static string TaskruleStrUdpType_s {
            get {
                return ResourceManager.GetString("TaskruleStrUdpType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string TaskruleStrUnit_s {
            get {
                return ResourceManager.GetString("TaskruleStrUnit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update With.
        /// </summary>
        public static string TaskruleStrUpdateWith_s {
            get {
                return ResourceManager.GetString("TaskruleStrUpdateWith_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string TaskruleStrValue_s {
            get {
                return ResourceManager.GetString("TaskruleStrValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable.
        /// </summary>
        public static string TaskruleStrVariable_s {
            get {
                return ResourceManager.GetString("TaskruleStrVariable_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buttons.
        /// </summary>
        public static string TaskruleStrVrfButtons_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfButtons_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Button.
        /// </summary>
        public static string TaskruleStrVrfDefaultButton_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfDefaultButton_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display.
        /// </summary>
        public static string TaskruleStrVrfDisplay_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfDisplay_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Log Append.
        /// </summary>
        public static string TaskruleStrVrfErrorLogAppend_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfErrorLogAppend_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string TaskruleStrVrfImage_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfImage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Value.
        /// </summary>
        public static string TaskruleStrVrfReturnValue_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfReturnValue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string TaskruleStrVrfTitle_s {
            get {
                return ResourceManager.GetString("TaskruleStrVrfTitle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wait.
        /// </summary>
        public static string TaskruleStrWait_s {
            get {
                return ResourceManager.GetString("TaskruleStrWait_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input XSD.
        /// </summary>
        public static string TaskruleStrWebsInputXsd_s {
            get {
                return ResourceManager.GetString("TaskruleStrWebsInputXsd_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Namespace.
        /// </summary>
        public static string TaskruleStrWebsNamespace_s {
            get {
                return ResourceManager.GetString("TaskruleStrWebsNamespace_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation.
        /// </summary>
        public static string TaskruleStrWebsOperation_s {
            get {
                return ResourceManager.GetString("TaskruleStrWebsOperation_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output XSD.
        /// </summary>
        public static string TaskruleStrWebsOutputXsd_s {
            get {
                return ResourceManager.GetString("TaskruleStrWebsOutputXsd_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style.
        /// </summary>
        public static string TaskruleStrWebsStyle_s {
            get {
                return ResourceManager.GetString("TaskruleStrWebsStyle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Tree.
        /// </summary>
        public static string TaskTree_s {
            get {
                return ResourceManager.GetString("TaskTree_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task Type.
        /// </summary>
        public static string TaskType_s {
            get {
                return ResourceManager.GetString("TaskType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Variables.
        /// </summary>
        public static string TaskVariables_s {
            get {
                return ResourceManager.GetString("TaskVariables_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beginning Of Line.
        /// </summary>
        public static string TblBegline_s {
            get {
                return ResourceManager.GetString("TblBegline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beginning Of Page.
        /// </summary>
        public static string TblBegpage_s {
            get {
                return ResourceManager.GetString("TblBegpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beginning Of Table.
        /// </summary>
        public static string TblBegtbl_s {
            get {
                return ResourceManager.GetString("TblBegtbl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate.
        /// </summary>
        public static string TbleDuplicate_s {
            get {
                return ResourceManager.GetString("TbleDuplicate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Of Line.
        /// </summary>
        public static string TblEndline_s {
            get {
                return ResourceManager.GetString("TblEndline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Of Page.
        /// </summary>
        public static string TblEndpage_s {
            get {
                return ResourceManager.GetString("TblEndpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Of Table.
        /// </summary>
        public static string TblEndtbl_s {
            get {
                return ResourceManager.GetString("TblEndtbl_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string TbleOverwrite_s {
            get {
                return ResourceManager.GetString("TbleOverwrite_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Relocate.
        /// </summary>
        public static string TbleRelocate_s {
            get {
                return ResourceManager.GetString("TbleRelocate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Row.
        /// </summary>
        public static string TblGotoRow_s {
            get {
                return ResourceManager.GetString("TblGotoRow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Error.
        /// </summary>
        public static string TblNxtErr_s {
            get {
                return ResourceManager.GetString("TblNxtErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Field.
        /// </summary>
        public static string TblNxtfld_s {
            get {
                return ResourceManager.GetString("TblNxtfld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Line.
        /// </summary>
        public static string TblNxtline_s {
            get {
                return ResourceManager.GetString("TblNxtline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Page.
        /// </summary>
        public static string TblNxtpage_s {
            get {
                return ResourceManager.GetString("TblNxtpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program to Event Handler conversion is not supported..
        /// </summary>
        public static string TblprgConvertion_s {
            get {
                return ResourceManager.GetString("TblprgConvertion_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Field.
        /// </summary>
        public static string TblPrvfld_s {
            get {
                return ResourceManager.GetString("TblPrvfld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Line.
        /// </summary>
        public static string TblPrvline_s {
            get {
                return ResourceManager.GetString("TblPrvline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous Page.
        /// </summary>
        public static string TblPrvpage_s {
            get {
                return ResourceManager.GetString("TblPrvpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string Text_s {
            get {
                return ResourceManager.GetString("Text_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text based.
        /// </summary>
        public static string TextBased_s {
            get {
                return ResourceManager.GetString("TextBased_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Dialog.
        /// </summary>
        public static string TextDialogTitle_s {
            get {
                return ResourceManager.GetString("TextDialogTitle_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Textual Filter.
        /// </summary>
        public static string TextFilter_s {
            get {
                return ResourceManager.GetString("TextFilter_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Theme.
        /// </summary>
        public static string Theme_s {
            get {
                return ResourceManager.GetString("Theme_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t load theme configuration file.
        /// </summary>
        public static string ThemeConfigFileLoadFailErrorMsg_s {
            get {
                return ResourceManager.GetString("ThemeConfigFileLoadFailErrorMsg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick.
        /// </summary>
        public static string Thick_s {
            get {
                return ResourceManager.GetString("Thick_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thin.
        /// </summary>
        public static string Thin_s {
            get {
                return ResourceManager.GetString("Thin_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3D.
        /// </summary>
        public static string ThreeD_s {
            get {
                return ResourceManager.GetString("ThreeD_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3D Sunken.
        /// </summary>
        public static string ThreeDSunken_s {
            get {
                return ResourceManager.GetString("ThreeDSunken_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ThreeFramesBottom {
            get {
                object obj = ResourceManager.GetObject("ThreeFramesBottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ThreeFramesLeft {
            get {
                object obj = ResourceManager.GetObject("ThreeFramesLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ThreeFramesRight {
            get {
                object obj = ResourceManager.GetObject("ThreeFramesRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ThreeFramesTop {
            get {
                object obj = ResourceManager.GetObject("ThreeFramesTop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tiled.
        /// </summary>
        public static string Tiled_s {
            get {
                return ResourceManager.GetString("Tiled_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap time {
            get {
                object obj = ResourceManager.GetObject("time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Options.
        /// </summary>
        public static string Time_Options_s {
            get {
                return ResourceManager.GetString("Time_Options_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Picture.
        /// </summary>
        public static string Time_Picture_s {
            get {
                return ResourceManager.GetString("Time_Picture_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Time_s {
            get {
                return ResourceManager.GetString("Time_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HMSH.
        /// </summary>
        public static string TimeHmsh_s {
            get {
                return ResourceManager.GetString("TimeHmsh_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Integer.
        /// </summary>
        public static string TimeInteger_s {
            get {
                return ResourceManager.GetString("TimeInteger_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Magic.
        /// </summary>
        public static string TimeMagic_s {
            get {
                return ResourceManager.GetString("TimeMagic_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timer.
        /// </summary>
        public static string Timer_s {
            get {
                return ResourceManager.GetString("Timer_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String.
        /// </summary>
        public static string TimeString_s {
            get {
                return ResourceManager.GetString("TimeString_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap TitleBackground {
            get {
                object obj = ResourceManager.GetObject("TitleBackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title Bar.
        /// </summary>
        public static string TitleBar_s {
            get {
                return ResourceManager.GetString("TitleBar_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string To_s {
            get {
                return ResourceManager.GetString("To_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To:.
        /// </summary>
        public static string To_with_colon_s {
            get {
                return ResourceManager.GetString("To_with_colon_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Entry.
        /// </summary>
        public static string ToEntry_s {
            get {
                return ResourceManager.GetString("ToEntry_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To First Child.
        /// </summary>
        public static string ToFirstChildDesc_s {
            get {
                return ResourceManager.GetString("ToFirstChildDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle Breakpoint.
        /// </summary>
        public static string ToggleBreakpoint_s {
            get {
                return ResourceManager.GetString("ToggleBreakpoint_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle Toolkit.
        /// </summary>
        public static string ToggleToolkit_s {
            get {
                return ResourceManager.GetString("ToggleToolkit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Next Sibling.
        /// </summary>
        public static string ToNextSiblingDesc_s {
            get {
                return ResourceManager.GetString("ToNextSiblingDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tool.
        /// </summary>
        public static string Tool_s {
            get {
                return ResourceManager.GetString("Tool_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toolbox.
        /// </summary>
        public static string Toolbox_s {
            get {
                return ResourceManager.GetString("Toolbox_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ToolImages {
            get {
                object obj = ResourceManager.GetObject("ToolImages", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ToolImagesCont {
            get {
                object obj = ResourceManager.GetObject("ToolImagesCont", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap ToolImagesCont2 {
            get {
                object obj = ResourceManager.GetObject("ToolImagesCont2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toolkit.
        /// </summary>
        public static string Toolkit_s {
            get {
                return ResourceManager.GetString("Toolkit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tooltip.
        /// </summary>
        public static string Tooltip_s {
            get {
                return ResourceManager.GetString("Tooltip_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        public static string Top_s {
            get {
                return ResourceManager.GetString("Top_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Prev. Sibling.
        /// </summary>
        public static string ToPrevSiblingDesc_s {
            get {
                return ResourceManager.GetString("ToPrevSiblingDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        public static string TransAbort_s {
            get {
                return ResourceManager.GetString("TransAbort_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction.
        /// </summary>
        public static string Transaction_s {
            get {
                return ResourceManager.GetString("Transaction_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before Task.
        /// </summary>
        public static string TransBegin_BeforeTask_s {
            get {
                return ResourceManager.GetString("TransBegin_BeforeTask_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string TransBegin_Group_s {
            get {
                return ResourceManager.GetString("TransBegin_Group_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string TransBegin_None_s {
            get {
                return ResourceManager.GetString("TransBegin_None_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On Lock.
        /// </summary>
        public static string TransBegin_OnLock_s {
            get {
                return ResourceManager.GetString("TransBegin_OnLock_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix.
        /// </summary>
        public static string TransBegin_Prefix_s {
            get {
                return ResourceManager.GetString("TransBegin_Prefix_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suffix.
        /// </summary>
        public static string TransBegin_Suffix_s {
            get {
                return ResourceManager.GetString("TransBegin_Suffix_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string TransBegin_Update_s {
            get {
                return ResourceManager.GetString("TransBegin_Update_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commit.
        /// </summary>
        public static string TransCommit_s {
            get {
                return ResourceManager.GetString("TransCommit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translation.
        /// </summary>
        public static string Translation_s {
            get {
                return ResourceManager.GetString("Translation_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Within Active Deferred.
        /// </summary>
        public static string TransMode_Deferred_WithinActiveDeferred_s {
            get {
                return ResourceManager.GetString("TransMode_Deferred_WithinActiveDeferred_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nested New.
        /// </summary>
        public static string TransMode_NestedNewDeffered_s {
            get {
                return ResourceManager.GetString("TransMode_NestedNewDeffered_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Transaction.
        /// </summary>
        public static string TransMode_None_s {
            get {
                return ResourceManager.GetString("TransMode_None_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Physical.
        /// </summary>
        public static string TransMode_Physical_s {
            get {
                return ResourceManager.GetString("TransMode_Physical_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Within Active Transaction.
        /// </summary>
        public static string TransMode_WithinActiveTrans_s {
            get {
                return ResourceManager.GetString("TransMode_WithinActiveTrans_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string TransOpen_s {
            get {
                return ResourceManager.GetString("TransOpen_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transparent.
        /// </summary>
        public static string Transparent_s {
            get {
                return ResourceManager.GetString("Transparent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree.
        /// </summary>
        public static string Tree_s {
            get {
                return ResourceManager.GetString("Tree_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clipboard Paste As Sibling.
        /// </summary>
        public static string TreeClipPasteAsSib_s {
            get {
                return ResourceManager.GetString("TreeClipPasteAsSib_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse.
        /// </summary>
        public static string TreeCollapse_s {
            get {
                return ResourceManager.GetString("TreeCollapse_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse Toolkit.
        /// </summary>
        public static string TreeCollapseTk_s {
            get {
                return ResourceManager.GetString("TreeCollapseTk_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Child.
        /// </summary>
        public static string TreeCreChild_s {
            get {
                return ResourceManager.GetString("TreeCreChild_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Father.
        /// </summary>
        public static string TreeCrefather_s {
            get {
                return ResourceManager.GetString("TreeCrefather_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Son.
        /// </summary>
        public static string TreeCreson_s {
            get {
                return ResourceManager.GetString("TreeCreson_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string TreeDelete_s {
            get {
                return ResourceManager.GetString("TreeDelete_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand.
        /// </summary>
        public static string TreeExpand_s {
            get {
                return ResourceManager.GetString("TreeExpand_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand Toolkit.
        /// </summary>
        public static string TreeExpandTk_s {
            get {
                return ResourceManager.GetString("TreeExpandTk_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap treeimages64x16 {
            get {
                object obj = ResourceManager.GetObject("treeimages64x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move To First Child.
        /// </summary>
        public static string TreeMovetoFirstchild_s {
            get {
                return ResourceManager.GetString("TreeMovetoFirstchild_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move To Next Sibling.
        /// </summary>
        public static string TreeMovetoNextsibling_s {
            get {
                return ResourceManager.GetString("TreeMovetoNextsibling_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move To Parent.
        /// </summary>
        public static string TreeMovetoParent_s {
            get {
                return ResourceManager.GetString("TreeMovetoParent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move To Prev. Sibling.
        /// </summary>
        public static string TreeMovetoPrevsibling_s {
            get {
                return ResourceManager.GetString("TreeMovetoPrevsibling_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string TreeOverwrite_s {
            get {
                return ResourceManager.GetString("TreeOverwrite_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relocate.
        /// </summary>
        public static string TreeRelocate_s {
            get {
                return ResourceManager.GetString("TreeRelocate_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string TreeRename_s {
            get {
                return ResourceManager.GetString("TreeRename_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename Rt.
        /// </summary>
        public static string TreeRenameRt_s {
            get {
                return ResourceManager.GetString("TreeRenameRt_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return.
        /// </summary>
        public static string TreeReturn_s {
            get {
                return ResourceManager.GetString("TreeReturn_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection Changing.
        /// </summary>
        public static string TreeSelchanging_s {
            get {
                return ResourceManager.GetString("TreeSelchanging_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trigger.
        /// </summary>
        public static string Trigger_s {
            get {
                return ResourceManager.GetString("Trigger_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger field must be greater than zero.
        /// </summary>
        public static string TriggerFail_s {
            get {
                return ResourceManager.GetString("TriggerFail_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Type.
        /// </summary>
        public static string TriggerType_s {
            get {
                return ResourceManager.GetString("TriggerType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Determine the event that will trigger the incoming message to be sent, such as Change, Zoom or Any in case of a forms.
        /// </summary>
        public static string TriggerTypeHelp_s {
            get {
                return ResourceManager.GetString("TriggerTypeHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a number. Messages are sent when the value in the trigger field changes to the number specified here.
        /// </summary>
        public static string TriggerValueHelp_s {
            get {
                return ResourceManager.GetString("TriggerValueHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trim Text.
        /// </summary>
        public static string Trim_text_s {
            get {
                return ResourceManager.GetString("Trim_text_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to True.
        /// </summary>
        public static string True_s {
            get {
                return ResourceManager.GetString("True_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control: &apos;{0}&apos; has no property (Refresh hidden) and no FieldRef.  Controls must have either a data field with ID=0 or the Refresh hidden property on the form or a control in the form.  A refresh hidden control is not mapped to a task variable, it is simply refreshed from datastore if there is a corresponding FieldRef..
        /// </summary>
        public static string TskErrSfcontrolNameForRefreshHidden_s {
            get {
                return ResourceManager.GetString("TskErrSfcontrolNameForRefreshHidden_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Tree Upper Bound MUST be LONG or MEMO .
        /// </summary>
        public static string TskhdrStrErrJoinResident_s {
            get {
                return ResourceManager.GetString("TskhdrStrErrJoinResident_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task bounds for Join should be RECORD or LONG.
        /// </summary>
        public static string TskhdrStrErrJoinSql_s {
            get {
                return ResourceManager.GetString("TskhdrStrErrJoinSql_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task Lower Bound MUST be LONG within Order Update Block. Change the type of Task Lower Bound in Task {0}.
        /// </summary>
        public static string TskhdrStrErrMsqlResident_s {
            get {
                return ResourceManager.GetString("TskhdrStrErrMsqlResident_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Perform Operations On Entire Tree When Either No Root Or Subtree Range.
        /// </summary>
        public static string TskhdrStrErrPosRngOnTree_s {
            get {
                return ResourceManager.GetString("TskhdrStrErrPosRngOnTree_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [%1] call has more than allowed number of parameters..
        /// </summary>
        public static string TskrStrWarTooManyParams_s {
            get {
                return ResourceManager.GetString("TskrStrWarTooManyParams_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2D.
        /// </summary>
        public static string TwoD_s {
            get {
                return ResourceManager.GetString("TwoD_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap TwoFramesHorizontal {
            get {
                object obj = ResourceManager.GetObject("TwoFramesHorizontal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap TwoFramesVertical {
            get {
                object obj = ResourceManager.GetObject("TwoFramesVertical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Two Way.
        /// </summary>
        public static string TwoWay_s {
            get {
                return ResourceManager.GetString("TwoWay_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type_s {
            get {
                return ResourceManager.GetString("Type_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP.
        /// </summary>
        public static string UDP_s {
            get {
                return ResourceManager.GetString("UDP_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unavailable Server.
        /// </summary>
        public static string UnavailableServer_s {
            get {
                return ResourceManager.GetString("UnavailableServer_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to send a request to the server at address: &apos;{0}&apos;. Please verify that the chosen environments and servers are are active..
        /// </summary>
        public static string UnavailableServerDesc_s {
            get {
                return ResourceManager.GetString("UnavailableServerDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undefined.
        /// </summary>
        public static string Undefined_s {
            get {
                return ResourceManager.GetString("Undefined_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo Editing.
        /// </summary>
        public static string UndoEditingDesc_s {
            get {
                return ResourceManager.GetString("UndoEditingDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap unicode {
            get {
                object obj = ResourceManager.GetObject("unicode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode Picture.
        /// </summary>
        public static string Unicode_Picture_s {
            get {
                return ResourceManager.GetString("Unicode_Picture_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode.
        /// </summary>
        public static string Unicode_s {
            get {
                return ResourceManager.GetString("Unicode_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode Blob.
        /// </summary>
        public static string UnicodeBlob_s {
            get {
                return ResourceManager.GetString("UnicodeBlob_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode String.
        /// </summary>
        public static string UnicodeString_s {
            get {
                return ResourceManager.GetString("UnicodeString_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unicode Zstring.
        /// </summary>
        public static string UnicodeZstring_s {
            get {
                return ResourceManager.GetString("UnicodeZstring_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unindent.
        /// </summary>
        public static string UnindentDesc_s {
            get {
                return ResourceManager.GetString("UnindentDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unipaas Component Properties.
        /// </summary>
        public static string UnipaasComponentProperties_s {
            get {
                return ResourceManager.GetString("UnipaasComponentProperties_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique.
        /// </summary>
        public static string Unique_s {
            get {
                return ResourceManager.GetString("Unique_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique Key.
        /// </summary>
        public static string UniqueKey_s {
            get {
                return ResourceManager.GetString("UniqueKey_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknow Column.
        /// </summary>
        public static string UnknowColumn_s {
            get {
                return ResourceManager.GetString("UnknowColumn_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown .
        /// </summary>
        public static string Unknown_s {
            get {
                return ResourceManager.GetString("Unknown_s", resourceCulture);
            }
        }


        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap UnLink {
            get {
                object obj = ResourceManager.GetObject("UnLink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmapped.
        /// </summary>
        public static string Unmapped_s {
            get {
                return ResourceManager.GetString("Unmapped_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmark All.
        /// </summary>
        public static string Unmarkall_s {
            get {
                return ResourceManager.GetString("Unmarkall_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmark All.
        /// </summary>
        public static string UnMarkAllDesc_s {
            get {
                return ResourceManager.GetString("UnMarkAllDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap up {
            get {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string Update_s {
            get {
                return ResourceManager.GetString("Update_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Loose.
        /// </summary>
        public static string UpdateFail_s {
            get {
                return ResourceManager.GetString("UpdateFail_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        public static string URL_s {
            get {
                return ResourceManager.GetString("URL_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Default.
        /// </summary>
        public static string UseDefault_s {
            get {
                return ResourceManager.GetString("UseDefault_s", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string User_s {
            get {
                return ResourceManager.GetString("User_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act1.
        /// </summary>
        public static string UserAct1_s {
            get {
                return ResourceManager.GetString("UserAct1_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act10.
        /// </summary>
        public static string UserAct10_s {
            get {
                return ResourceManager.GetString("UserAct10_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act11.
        /// </summary>
        public static string UserAct11_s {
            get {
                return ResourceManager.GetString("UserAct11_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act12.
        /// </summary>
        public static string UserAct12_s {
            get {
                return ResourceManager.GetString("UserAct12_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act13.
        /// </summary>
        public static string UserAct13_s {
            get {
                return ResourceManager.GetString("UserAct13_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act14.
        /// </summary>
        public static string UserAct14_s {
            get {
                return ResourceManager.GetString("UserAct14_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act15.
        /// </summary>
        public static string UserAct15_s {
            get {
                return ResourceManager.GetString("UserAct15_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act16.
        /// </summary>
        public static string UserAct16_s {
            get {
                return ResourceManager.GetString("UserAct16_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act17.
        /// </summary>
        public static string UserAct17_s {
            get {
                return ResourceManager.GetString("UserAct17_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act18.
        /// </summary>
        public static string UserAct18_s {
            get {
                return ResourceManager.GetString("UserAct18_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act19.
        /// </summary>
        public static string UserAct19_s {
            get {
                return ResourceManager.GetString("UserAct19_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act2.
        /// </summary>
        public static string UserAct2_s {
            get {
                return ResourceManager.GetString("UserAct2_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act20.
        /// </summary>
        public static string UserAct20_s {
            get {
                return ResourceManager.GetString("UserAct20_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act3.
        /// </summary>
        public static string UserAct3_s {
            get {
                return ResourceManager.GetString("UserAct3_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act4.
        /// </summary>
        public static string UserAct4_s {
            get {
                return ResourceManager.GetString("UserAct4_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act5.
        /// </summary>
        public static string UserAct5_s {
            get {
                return ResourceManager.GetString("UserAct5_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act6.
        /// </summary>
        public static string UserAct6_s {
            get {
                return ResourceManager.GetString("UserAct6_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act7.
        /// </summary>
        public static string UserAct7_s {
            get {
                return ResourceManager.GetString("UserAct7_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act8.
        /// </summary>
        public static string UserAct8_s {
            get {
                return ResourceManager.GetString("UserAct8_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Act9.
        /// </summary>
        public static string UserAct9_s {
            get {
                return ResourceManager.GetString("UserAct9_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Action.
        /// </summary>
        public static string UserAction_s {
            get {
                return ResourceManager.GetString("UserAction_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Defined.
        /// </summary>
        public static string UserDefined_s {
            get {
                return ResourceManager.GetString("UserDefined_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap UserEvents {
            get {
                object obj = ResourceManager.GetObject("UserEvents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Userevents.
        /// </summary>
        public static string UserEvents_s {
            get {
                return ResourceManager.GetString("UserEvents_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Events.
        /// </summary>
        public static string UserEventsView_s {
            get {
                return ResourceManager.GetString("UserEventsView_s", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
