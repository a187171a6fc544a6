namespace TorriMex.Studio.Properties
{
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Method {0} does not exist.
        /// </summary>
        public static string DnErrInvalidMethod_s {
            get {
                return ResourceManager.GetString("DnErrInvalidMethod_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type {0} is not a valid magic type.
        /// </summary>
        public static string DnErrInvalidType_s {
            get {
                return ResourceManager.GetString("DnErrInvalidType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To add an MDI child to your project, you must first add an MDI-derived form as your main form..
        /// </summary>
        public static string DnErrMdiFrameIsnotDefined_s {
            get {
                return ResourceManager.GetString("DnErrMdiFrameIsnotDefined_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Member {0} was not found in type {1}.
        /// </summary>
        public static string DnErrMemberNotFound_s {
            get {
                return ResourceManager.GetString("DnErrMemberNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The namespace or type or method {0} could not be found (are you missing a using directive or an assembly reference).
        /// </summary>
        public static string DnErrNamespaceOrTypeNotFound_s {
            get {
                return ResourceManager.GetString("DnErrNamespaceOrTypeNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No array initializer.
        /// </summary>
        public static string DnErrNoArrayInitializer_s {
            get {
                return ResourceManager.GetString("DnErrNoArrayInitializer_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No overload for method: {0} takes {1} arguments.
        /// </summary>
        public static string DnErrNoSignatureMatch_s {
            get {
                return ResourceManager.GetString("DnErrNoSignatureMatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument {0} is of type string and a constant, but a numeric image is expected..
        /// </summary>
        public static string DnErrNumericParameterExpected_s {
            get {
                return ResourceManager.GetString("DnErrNumericParameterExpected_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object type {0} is not defined.
        /// </summary>
        public static string DnErrObjectTypeNotDefined_s {
            get {
                return ResourceManager.GetString("DnErrObjectTypeNotDefined_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type parameter expected in parenthesis..
        /// </summary>
        public static string DnErrParenthesisExpected_s {
            get {
                return ResourceManager.GetString("DnErrParenthesisExpected_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property {0} is readonly.
        /// </summary>
        public static string DnErrPropIndexerReadOnly_s {
            get {
                return ResourceManager.GetString("DnErrPropIndexerReadOnly_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No public default constructor defined for class {0}.
        /// </summary>
        public static string DnErrPublicConstructorNotFound_s {
            get {
                return ResourceManager.GetString("DnErrPublicConstructorNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Argument {0} is not an array with the same number of dimensions..
        /// </summary>
        public static string DnErrRankMismatch_s {
            get {
                return ResourceManager.GetString("DnErrRankMismatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot modify readonly variable {0} in constructor.
        /// </summary>
        public static string DnErrReadonlyVarModifiedInConstructor_s {
            get {
                return ResourceManager.GetString("DnErrReadonlyVarModifiedInConstructor_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Type of {0} is incompatible with return format..
        /// </summary>
        public static string DnErrReturnTypeMismatch_s {
            get {
                return ResourceManager.GetString("DnErrReturnTypeMismatch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object type {0} is not defined.
        /// </summary>
        public static string DnErrRetvalObjectTypeNotDefined_s {
            get {
                return ResourceManager.GetString("DnErrRetvalObjectTypeNotDefined_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Method signature of {0} was not supplied with correct parameters..
        /// </summary>
        public static string DnErrSignatureNotSupplied_s {
            get {
                return ResourceManager.GetString("DnErrSignatureNotSupplied_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type {0} could not be found (are you missing a using directive or an assembly reference).
        /// </summary>
        public static string DnErrTypeNotFound_s {
            get {
                return ResourceManager.GetString("DnErrTypeNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmodifiable variable {0} cannot be passed as a Ref parameter.
        /// </summary>
        public static string DnErrUmodifiableVarNotPassedAsRef_s {
            get {
                return ResourceManager.GetString("DnErrUmodifiableVarNotPassedAsRef_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected characters ({0})..
        /// </summary>
        public static string DnErrUnExpected_s {
            get {
                return ResourceManager.GetString("DnErrUnExpected_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name {0} does not exist in the current context.
        /// </summary>
        public static string DnInvalidName_s {
            get {
                return ResourceManager.GetString("DnInvalidName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Password.
        /// </summary>
        public static string DocumentOpenPassword_s {
            get {
                return ResourceManager.GetString("DocumentOpenPassword_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specifies the string expression of up to 15 characters defining the open password. Any printable character can be used including space and special characters.
        ///NOTE: that you must enable the EncryptTable utility for the specified password to take effect..
        /// </summary>
        public static string DocumentOpenPasswordHelp_s {
            get {
                return ResourceManager.GetString("DocumentOpenPasswordHelp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outline.
        /// </summary>
        public static string DocumentOutline_s {
            get {
                return ResourceManager.GetString("DocumentOutline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Promote line.
        /// </summary>
        public static string DocumentOutlineDownButtonText_s {
            get {
                return ResourceManager.GetString("DocumentOutlineDownButtonText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Full name.
        /// </summary>
        public static string DocumentOutlineFullNameButtonText_s {
            get {
                return ResourceManager.GetString("DocumentOutlineFullNameButtonText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Demote line.
        /// </summary>
        public static string DocumentOutlineInButtonText_s {
            get {
                return ResourceManager.GetString("DocumentOutlineInButtonText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No outline defined.
        /// </summary>
        public static string DocumentOutlineNone_s {
            get {
                return ResourceManager.GetString("DocumentOutlineNone_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Demote line.
        /// </summary>
        public static string DocumentOutlineOutButtonText_s {
            get {
                return ResourceManager.GetString("DocumentOutlineOutButtonText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Hierarchical view.
        /// </summary>
        public static string DocumentOutlineShort_s {
            get {
                return ResourceManager.GetString("DocumentOutlineShort_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Promote line.
        /// </summary>
        public static string DocumentOutlineUpButtonText_s {
            get {
                return ResourceManager.GetString("DocumentOutlineUpButtonText_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        public static string Done_s {
            get {
                return ResourceManager.GetString("Done_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string Dot_s {
            get {
                return ResourceManager.GetString("Dot_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap dotnet {
            get {
                object obj = ResourceManager.GetObject("dotnet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DotNet_Control {
            get {
                object obj = ResourceManager.GetObject("DotNet_Control", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap dotnet_control_small1 {
            get {
                object obj = ResourceManager.GetObject("dotnet_control_small1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net.
        /// </summary>
        public static string Dotnet_s {
            get {
                return ResourceManager.GetString("Dotnet_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .NET Aliases.
        /// </summary>
        public static string DotNetAliases_s {
            get {
                return ResourceManager.GetString("DotNetAliases_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .NET Assemblies.
        /// </summary>
        public static string DotNetAssembliesFilter {
            get {
                return ResourceManager.GetString("DotNetAssembliesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net Component Properties.
        /// </summary>
        public static string DotnetComponentProperties_s {
            get {
                return ResourceManager.GetString("DotnetComponentProperties_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net Event.
        /// </summary>
        public static string DotNetEvent_s {
            get {
                return ResourceManager.GetString("DotNetEvent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assembly {0} is not in the Reference paths..
        /// </summary>
        public static string DotnetStrAssemblyNotInCrr_s {
            get {
                return ResourceManager.GetString("DotnetStrAssemblyNotInCrr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must select a concrete .Net control..
        /// </summary>
        public static string DotnetStrDontUseAbstractControl_s {
            get {
                return ResourceManager.GetString("DotnetStrDontUseAbstractControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net Cell Model is not allowed in .Net table..
        /// </summary>
        public static string DotnetStrErrDotnetCellModelNotAllowed_s {
            get {
                return ResourceManager.GetString("DotnetStrErrDotnetCellModelNotAllowed_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net Controls must subclass 'System.Windows.Controls.Control'..
        /// </summary>
        public static string DotnetStrMustInheritControl_s {
            get {
                return ResourceManager.GetString("DotnetStrMustInheritControl_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In .Net, programming-variable must refer to object..
        /// </summary>
        public static string DotnetStrMustRefferObj_s {
            get {
                return ResourceManager.GetString("DotnetStrMustRefferObj_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In .Net, expected Object Type error in programming-variable..
        /// </summary>
        public static string DotnetStrNotIdenticalObjectType_s {
            get {
                return ResourceManager.GetString("DotnetStrNotIdenticalObjectType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In .Net, expected programming-variable to be declare..
        /// </summary>
        public static string DotnetStrObjectMustbeDefine_s {
            get {
                return ResourceManager.GetString("DotnetStrObjectMustbeDefine_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In .Net, expected to be typed as Object in programming-variable..
        /// </summary>
        public static string DotnetStrObjectMustbeDotnet_s {
            get {
                return ResourceManager.GetString("DotnetStrObjectMustbeDotnet_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected (%s)..
        /// </summary>
        public static string DotnetStrRcTaskOnly_s {
            get {
                return ResourceManager.GetString("DotnetStrRcTaskOnly_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression syntax or parameters do not match..
        /// </summary>
        public static string DotnetStrSyntaxErr_s {
            get {
                return ResourceManager.GetString("DotnetStrSyntaxErr_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .Net Type.
        /// </summary>
        public static string DotNetType_s {
            get {
                return ResourceManager.GetString("DotNetType_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double.
        /// </summary>
        public static string Double_s {
            get {
                return ResourceManager.GetString("Double_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start dragging item.
        /// </summary>
        public static string DragBeginDesc_s {
            get {
                return ResourceManager.GetString("DragBeginDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drop item.
        /// </summary>
        public static string DropDesc_s {
            get {
                return ResourceManager.GetString("DropDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Button.
        /// </summary>
        public static string DSP_DIT_TEXT_BUTTON_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_BUTTON_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check box.
        /// </summary>
        public static string DSP_DIT_TEXT_CHECK_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_CHECK_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Combo box.
        /// </summary>
        public static string DSP_DIT_TEXT_COMBO_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_COMBO_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry box.
        /// </summary>
        public static string DSP_DIT_TEXT_EDIT_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_EDIT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List box.
        /// </summary>
        public static string DSP_DIT_TEXT_LIST_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_LIST_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio group.
        /// </summary>
        public static string DSP_DIT_TEXT_RADIO_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_RADIO_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tab control.
        /// </summary>
        public static string DSP_DIT_TEXT_TAB_s {
            get {
                return ResourceManager.GetString("DSP_DIT_TEXT_TAB_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display format attributes must be all text or all bitmap.
        /// </summary>
        public static string DspdefStrErrMixdisp_s {
            get {
                return ResourceManager.GetString("DspdefStrErrMixdisp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fields defined as default fomr buttons must be buttons..
        /// </summary>
        public static string DspErrDefaultBtnNonBtn_s {
            get {
                return ResourceManager.GetString("DspErrDefaultBtnNonBtn_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field selected as Default form button was not found on the form..
        /// </summary>
        public static string DspErrDefaultBtnNotFound_s {
            get {
                return ResourceManager.GetString("DspErrDefaultBtnNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong syntax for language-based expression.
        /// </summary>
        public static string DspErrSqlExp_s {
            get {
                return ResourceManager.GetString("DspErrSqlExp_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string DspRmnuStrFile_s {
            get {
                return ResourceManager.GetString("DspRmnuStrFile_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The submit command was used with no matching controlling link. Form&apos;s navigation may be incorrect..
        /// </summary>
        public static string DsptabSubmitWithNoLink_s {
            get {
                return ResourceManager.GetString("DsptabSubmitWithNoLink_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to prefix already used.
        /// </summary>
        public static string DupKey_s {
            get {
                return ResourceManager.GetString("DupKey_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate IDs are not allowed..
        /// </summary>
        public static string DuplicateForms_s {
            get {
                return ResourceManager.GetString("DuplicateForms_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string Edit_s {
            get {
                return ResourceManager.GetString("Edit_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Editing.
        /// </summary>
        public static string Editing_s {
            get {
                return ResourceManager.GetString("Editing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit node.
        /// </summary>
        public static string EditNodeDesc_s {
            get {
                return ResourceManager.GetString("EditNodeDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit text lines.
        /// </summary>
        public static string EditTextLines_s {
            get {
                return ResourceManager.GetString("EditTextLines_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflow text in tables on alignment.
        /// </summary>
        public static string EdtAlignAdjustTable_s {
            get {
                return ResourceManager.GetString("EdtAlignAdjustTable_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align bottom.
        /// </summary>
        public static string EdtAlignBottom_s {
            get {
                return ResourceManager.GetString("EdtAlignBottom_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align center vertically.
        /// </summary>
        public static string EdtAlignHcenterForm_s {
            get {
                return ResourceManager.GetString("EdtAlignHcenterForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center selected items vertically.
        /// </summary>
        public static string EdtAlignHcenterGroup_s {
            get {
                return ResourceManager.GetString("EdtAlignHcenterGroup_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align left.
        /// </summary>
        public static string EdtAlignLeft_s {
            get {
                return ResourceManager.GetString("EdtAlignLeft_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align right.
        /// </summary>
        public static string EdtAlignRight_s {
            get {
                return ResourceManager.GetString("EdtAlignRight_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align top.
        /// </summary>
        public static string EdtAlignTop_s {
            get {
                return ResourceManager.GetString("EdtAlignTop_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center horizontally.
        /// </summary>
        public static string EdtAlignVcenterForm_s {
            get {
                return ResourceManager.GetString("EdtAlignVcenterForm_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align selected items horizontally.
        /// </summary>
        public static string EdtAlignVcenterGroup_s {
            get {
                return ResourceManager.GetString("EdtAlignVcenterGroup_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To first field.
        /// </summary>
        public static string EdtBegfld_s {
            get {
                return ResourceManager.GetString("EdtBegfld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top of form.
        /// </summary>
        public static string EdtBegform_s {
            get {
                return ResourceManager.GetString("EdtBegform_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beginning of line.
        /// </summary>
        public static string EdtBegline_s {
            get {
                return ResourceManager.GetString("EdtBegline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To next line.
        /// </summary>
        public static string EdtBegnxtline_s {
            get {
                return ResourceManager.GetString("EdtBegnxtline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To first line.
        /// </summary>
        public static string EdtBegpage_s {
            get {
                return ResourceManager.GetString("EdtBegpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete next character.
        /// </summary>
        public static string EdtDelcurch_s {
            get {
                return ResourceManager.GetString("EdtDelcurch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete previous character.
        /// </summary>
        public static string EdtDelprvch_s {
            get {
                return ResourceManager.GetString("EdtDelprvch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To last field.
        /// </summary>
        public static string EdtEndfld_s {
            get {
                return ResourceManager.GetString("EdtEndfld_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To end of form.
        /// </summary>
        public static string EdtEndform_s {
            get {
                return ResourceManager.GetString("EdtEndform_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of line.
        /// </summary>
        public static string EdtEndline_s {
            get {
                return ResourceManager.GetString("EdtEndline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To last line.
        /// </summary>
        public static string EdtEndpage_s {
            get {
                return ResourceManager.GetString("EdtEndpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External editor.
        /// </summary>
        public static string EdtExteditor_s {
            get {
                return ResourceManager.GetString("EdtExteditor_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        public static string EdtMarkall_s {
            get {
                return ResourceManager.GetString("EdtMarkall_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to next character.
        /// </summary>
        public static string EdtMarknxtch_s {
            get {
                return ResourceManager.GetString("EdtMarknxtch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to next line.
        /// </summary>
        public static string EdtMarknxtline_s {
            get {
                return ResourceManager.GetString("EdtMarknxtline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to previous character.
        /// </summary>
        public static string EdtMarkprvch_s {
            get {
                return ResourceManager.GetString("EdtMarkprvch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to previous line.
        /// </summary>
        public static string EdtMarkprvline_s {
            get {
                return ResourceManager.GetString("EdtMarkprvline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to beginning of line.
        /// </summary>
        public static string EdtMarktobeg_s {
            get {
                return ResourceManager.GetString("EdtMarktobeg_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark to end of line.
        /// </summary>
        public static string EdtMarktoend_s {
            get {
                return ResourceManager.GetString("EdtMarktoend_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next character.
        /// </summary>
        public static string EdtNxtchar_s {
            get {
                return ResourceManager.GetString("EdtNxtchar_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next Line.
        /// </summary>
        public static string EdtNxtline_s {
            get {
                return ResourceManager.GetString("EdtNxtline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next page.
        /// </summary>
        public static string EdtNxtpage_s {
            get {
                return ResourceManager.GetString("EdtNxtpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next tab.
        /// </summary>
        public static string EdtNxttab_s {
            get {
                return ResourceManager.GetString("EdtNxttab_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To next word.
        /// </summary>
        public static string EdtNxtword_s {
            get {
                return ResourceManager.GetString("EdtNxtword_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous character.
        /// </summary>
        public static string EdtPrvchar_s {
            get {
                return ResourceManager.GetString("EdtPrvchar_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous line.
        /// </summary>
        public static string EdtPrvline_s {
            get {
                return ResourceManager.GetString("EdtPrvline_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous page.
        /// </summary>
        public static string EdtPrvpage_s {
            get {
                return ResourceManager.GetString("EdtPrvpage_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous tab.
        /// </summary>
        public static string EdtPrvtab_s {
            get {
                return ResourceManager.GetString("EdtPrvtab_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To previous word.
        /// </summary>
        public static string EdtPrvword_s {
            get {
                return ResourceManager.GetString("EdtPrvword_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add new Hyperlink.
        /// </summary>
        public static string EdtrAddhyper_s {
            get {
                return ResourceManager.GetString("EdtrAddhyper_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Hyperlink.
        /// </summary>
        public static string EdtrDelhyper_s {
            get {
                return ResourceManager.GetString("EdtrDelhyper_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get color.
        /// </summary>
        public static string EdtrGetcolor_s {
            get {
                return ResourceManager.GetString("EdtrGetcolor_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get font.
        /// </summary>
        public static string EdtrGetfont_s {
            get {
                return ResourceManager.GetString("EdtrGetfont_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle bullet list.
        /// </summary>
        public static string EdtrParabullet_s {
            get {
                return ResourceManager.GetString("EdtrParabullet_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paragraph center align.
        /// </summary>
        public static string EdtrParacenter_s {
            get {
                return ResourceManager.GetString("EdtrParacenter_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase indent.
        /// </summary>
        public static string EdtrParaindent_s {
            get {
                return ResourceManager.GetString("EdtrParaindent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paragraph left align.
        /// </summary>
        public static string EdtrParaleft_s {
            get {
                return ResourceManager.GetString("EdtrParaleft_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease indent.
        /// </summary>
        public static string EdtrParaoutdent_s {
            get {
                return ResourceManager.GetString("EdtrParaoutdent_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paragraph right align.
        /// </summary>
        public static string EdtrPararight_s {
            get {
                return ResourceManager.GetString("EdtrPararight_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Color.
        /// </summary>
        public static string EdtrSetcolor_s {
            get {
                return ResourceManager.GetString("EdtrSetcolor_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Font.
        /// </summary>
        public static string EdtrSetfont_s {
            get {
                return ResourceManager.GetString("EdtrSetfont_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease horizontally.
        /// </summary>
        public static string EdtSizeHgrow_s {
            get {
                return ResourceManager.GetString("EdtSizeHgrow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase horizontally.
        /// </summary>
        public static string EdtSizeHshrink_s {
            get {
                return ResourceManager.GetString("EdtSizeHshrink_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease vertically.
        /// </summary>
        public static string EdtSizeVgrow_s {
            get {
                return ResourceManager.GetString("EdtSizeVgrow_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase vertically.
        /// </summary>
        public static string EdtSizeVshrink_s {
            get {
                return ResourceManager.GetString("EdtSizeVshrink_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string EdtUndo_s {
            get {
                return ResourceManager.GetString("EdtUndo_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ellipse.
        /// </summary>
        public static string Ellipse_s {
            get {
                return ResourceManager.GetString("Ellipse_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail.
        /// </summary>
        public static string Email_s {
            get {
                return ResourceManager.GetString("Email_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emboss.
        /// </summary>
        public static string Emboss_s {
            get {
                return ResourceManager.GetString("Emboss_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dataview &quot;{0}&quot; is empty or does not contain source index ..
        /// </summary>
        public static string EmptyDataview_s {
            get {
                return ResourceManager.GetString("EmptyDataview_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dataview descriptor is empty or does not contain source index..
        /// </summary>
        public static string EmptyDataviewDesc_s {
            get {
                return ResourceManager.GetString("EmptyDataviewDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Form names list is empty.
        /// </summary>
        public static string EmptyFormNames_s {
            get {
                return ResourceManager.GetString("EmptyFormNames_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        public static string EmptyString {
            get {
                return ResourceManager.GetString("EmptyString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Draw lines.
        /// </summary>
        public static string EnableLine_s {
            get {
                return ResourceManager.GetString("EnableLine_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encrypt Tables.
        /// </summary>
        public static string EncryptTable_s {
            get {
                return ResourceManager.GetString("EncryptTable_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of field.
        /// </summary>
        public static string EndFieldDesc_s {
            get {
                return ResourceManager.GetString("EndFieldDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of line.
        /// </summary>
        public static string EndLineDesc_s {
            get {
                return ResourceManager.GetString("EndLineDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End link.
        /// </summary>
        public static string EndLink_s {
            get {
                return ResourceManager.GetString("EndLink_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After updating record.
        /// </summary>
        public static string EndMode_AfterUpdatingRecord_s {
            get {
                return ResourceManager.GetString("EndMode_AfterUpdatingRecord_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before entering record.
        /// </summary>
        public static string EndMode_BeforeEnteringRecord_s {
            get {
                return ResourceManager.GetString("EndMode_BeforeEnteringRecord_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Immediately when condition is changed.
        /// </summary>
        public static string EndMode_ImmediatelyWhenConditionIsChanged_s {
            get {
                return ResourceManager.GetString("EndMode_ImmediatelyWhenConditionIsChanged_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of row.
        /// </summary>
        public static string EndRowDesc_s {
            get {
                return ResourceManager.GetString("EndRowDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of form.
        /// </summary>
        public static string EndScreenDesc_s {
            get {
                return ResourceManager.GetString("EndScreenDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End of table.
        /// </summary>
        public static string EndTableDesc_s {
            get {
                return ResourceManager.GetString("EndTableDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End user functionality.
        /// </summary>
        public static string EndUserFunctionality_s {
            get {
                return ResourceManager.GetString("EndUserFunctionality_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct Abort Task.
        /// </summary>
        public static string EngineDirectAbortTask_s {
            get {
                return ResourceManager.GetString("EngineDirectAbortTask_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct According to End Strategy.
        /// </summary>
        public static string EngineDirectAsStrategy_s {
            get {
                return ResourceManager.GetString("EngineDirectAsStrategy_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct AutoRetry After.
        /// </summary>
        public static string EngineDirectAutoRetry_s {
            get {
                return ResourceManager.GetString("EngineDirectAutoRetry_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct Continue.
        /// </summary>
        public static string EngineDirectContinue_s {
            get {
                return ResourceManager.GetString("EngineDirectContinue_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct Ignore.
        /// </summary>
        public static string EngineDirectIgnore_s {
            get {
                return ResourceManager.GetString("EngineDirectIgnore_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct Rollback and Restart.
        /// </summary>
        public static string EngineDirectRollbackAndRestart_s {
            get {
                return ResourceManager.GetString("EngineDirectRollbackAndRestart_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct User to Retry After.
        /// </summary>
        public static string EngineDirectUserRetry_s {
            get {
                return ResourceManager.GetString("EngineDirectUserRetry_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter row editing.
        /// </summary>
        public static string EnterRowEditing_s {
            get {
                return ResourceManager.GetString("EnterRowEditing_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter row edit.
        /// </summary>
        public static string EnterRowEditingDesc_s {
            get {
                return ResourceManager.GetString("EnterRowEditingDesc_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to entire project.
        /// </summary>
        public static string EntireProject_s {
            get {
                return ResourceManager.GetString("EntireProject_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry Name.
        /// </summary>
        public static string EntryName_s {
            get {
                return ResourceManager.GetString("EntryName_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry Selection Exp.
        /// </summary>
        public static string EntrySelection_s {
            get {
                return ResourceManager.GetString("EntrySelection_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Missing project name. .
        /// </summary>
        public static string ENVCTL_STR_ERR_NO_PROJECT_NAME_s {
            get {
                return ResourceManager.GetString("ENVCTL_STR_ERR_NO_PROJECT_NAME_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Working folder is not defined in environment. .
        /// </summary>
        public static string ENVCTL_STR_ERR_NO_WORKING_FOLDER_s {
            get {
                return ResourceManager.GetString("ENVCTL_STR_ERR_NO_WORKING_FOLDER_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope-#10 (4.125&quot; x 9.5&quot; 104.8mm x 241.3mm).
        /// </summary>
        public static string Envelope10_s {
            get {
                return ResourceManager.GetString("Envelope10_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope-#11 (4.5&quot; x 10.397&quot; 114.3mm x 264.1mm).
        /// </summary>
        public static string Envelope11_s {
            get {
                return ResourceManager.GetString("Envelope11_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope-#9 (3.875&quot; x 8.875&quot; 98.4mm x 225.4mm).
        /// </summary>
        public static string Envelope9_s {
            get {
                return ResourceManager.GetString("Envelope9_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope B4 (9.843&quot; x 13.898&quot; 250mm x 353mm).
        /// </summary>
        public static string EnvelopeB4_s {
            get {
                return ResourceManager.GetString("EnvelopeB4_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope B5 (6.929&quot; x 9.843&quot; 176mm x 250mm).
        /// </summary>
        public static string EnvelopeB5_s {
            get {
                return ResourceManager.GetString("EnvelopeB5_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope C6 (4.488&quot; x 6.378&quot; 114mm x 162mm).
        /// </summary>
        public static string EnvelopeC6_s {
            get {
                return ResourceManager.GetString("EnvelopeC6_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope DL (4.331&quot; x 8.66&quot; 110mm x 220mm).
        /// </summary>
        public static string EnvelopeDL_s {
            get {
                return ResourceManager.GetString("EnvelopeDL_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Envelope Monarch (3.875&quot; x 7.5&quot; 98.4mm x 190.5mm).
        /// </summary>
        public static string EnvelopeMonarch_s {
            get {
                return ResourceManager.GetString("EnvelopeMonarch_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activities.
        /// </summary>
        public static string EnvoActs_s {
            get {
                return ResourceManager.GetString("EnvoActs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string EnvoApplic_s {
            get {
                return ResourceManager.GetString("EnvoApplic_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checker.
        /// </summary>
        public static string EnvoChecker_s {
            get {
                return ResourceManager.GetString("EnvoChecker_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colors.
        /// </summary>
        public static string EnvoColors_s {
            get {
                return ResourceManager.GetString("EnvoColors_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication.
        /// </summary>
        public static string EnvoComms_s {
            get {
                return ResourceManager.GetString("EnvoComms_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control.
        /// </summary>
        public static string EnvoDbase_s {
            get {
                return ResourceManager.GetString("EnvoDbase_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Databases and Tables.
        /// </summary>
        public static string EnvoDbms_s {
            get {
                return ResourceManager.GetString("EnvoDbms_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Environment.
        /// </summary>
        public static string EnvoEnv_s {
            get {
                return ResourceManager.GetString("EnvoEnv_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fonts.
        /// </summary>
        public static string EnvoFonts_s {
            get {
                return ResourceManager.GetString("EnvoFonts_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Groups.
        /// </summary>
        public static string EnvoGroups_s {
            get {
                return ResourceManager.GetString("EnvoGroups_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Html.
        /// </summary>
        public static string EnvoHtml_s {
            get {
                return ResourceManager.GetString("EnvoHtml_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string EnvoLang_s {
            get {
                return ResourceManager.GetString("EnvoLang_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging.
        /// </summary>
        public static string EnvoLogging_s {
            get {
                return ResourceManager.GetString("EnvoLogging_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log On.
        /// </summary>
        public static string EnvoLogon_s {
            get {
                return ResourceManager.GetString("EnvoLogon_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printer Log.
        /// </summary>
        public static string EnvoLogs_s {
            get {
                return ResourceManager.GetString("EnvoLogs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log setup.
        /// </summary>
        public static string EnvoLogsList_s {
            get {
                return ResourceManager.GetString("EnvoLogsList_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patterns.
        /// </summary>
        public static string EnvoPattrs_s {
            get {
                return ResourceManager.GetString("EnvoPattrs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printers.
        /// </summary>
        public static string EnvoPrns_s {
            get {
                return ResourceManager.GetString("EnvoPrns_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Text Application Colors.
        /// </summary>
        public static string EnvoRteAppColors_s {
            get {
                return ResourceManager.GetString("EnvoRteAppColors_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Text Application Fonts.
        /// </summary>
        public static string EnvoRteAppFonts_s {
            get {
                return ResourceManager.GetString("EnvoRteAppFonts_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Text Internal Colors.
        /// </summary>
        public static string EnvoRteIntColors_s {
            get {
                return ResourceManager.GetString("EnvoRteIntColors_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Text Internal Fonts.
        /// </summary>
        public static string EnvoRteIntFonts_s {
            get {
                return ResourceManager.GetString("EnvoRteIntFonts_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords.
        /// </summary>
        public static string EnvoSecrets_s {
            get {
                return ResourceManager.GetString("EnvoSecrets_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As Service.
        /// </summary>
        public static string EnvoSrvice_s {
            get {
                return ResourceManager.GetString("EnvoSrvice_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Servers.
        /// </summary>
        public static string EnvoSrvrs_s {
            get {
                return ResourceManager.GetString("EnvoSrvrs_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Studio Colors.
        /// </summary>
        public static string EnvoStudioColors_s {
            get {
                return ResourceManager.GetString("EnvoStudioColors_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Studio Fonts.
        /// </summary>
        public static string EnvoStudioFonts_s {
            get {
                return ResourceManager.GetString("EnvoStudioFonts_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Users.
        /// </summary>
        public static string EnvoUsers_s {
            get {
                return ResourceManager.GetString("EnvoUsers_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magic_0308: Entry Not Found.
        /// </summary>
        public static string EnvsrvrStrNotFound_s {
            get {
                return ResourceManager.GetString("EnvsrvrStrNotFound_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equal.
        /// </summary>
        public static string Equal_s {
            get {
                return ResourceManager.GetString("Equal_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///&lt;MG_CRLF&gt;
        ///&lt;MG_CRLF&gt;Do you wish to locate a project file manually ?.
        /// </summary>
        public static string ERR_APPICATION_EDPFILE_IS_NOT_EXIST_s {
            get {
                return ResourceManager.GetString("ERR_APPICATION_EDPFILE_IS_NOT_EXIST_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to open &quot;&lt;MG_FILE_NAME_s&gt;&quot;because it is either incompatible with current Studio version or corrupted..
        /// </summary>
        public static string ERR_APPICATION_INCOMPATIBLE_PROJECT_VERSION_s {
            get {
                return ResourceManager.GetString("ERR_APPICATION_INCOMPATIBLE_PROJECT_VERSION_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to open &quot;&lt;MG_FILE_NAME_s&gt;&quot;because it is either incompatible with current Studio version or corrupted..
        ///
        ///     What do you want to do?
        ///
        ///       Cancel - to cancel the project open operation.
        ///
        ///       Continue - to continue the project open operation..
        /// </summary>
        public static string ERR_APPICATION_INVALID_PROJECT_FILE_s {
            get {
                return ResourceManager.GetString("ERR_APPICATION_INVALID_PROJECT_FILE_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old Project version: &lt;MG_CRLF&gt;&lt;MG_CRLF&gt;Do you want to automatically convert&lt;MG_CRLF&gt;&lt;MG_CRLF&gt; &lt;MG_FILE_NAME_s&gt; &lt;MG_CRLF&gt;&lt;MG_CRLF&gt;to the current project version?&lt;MG_CRLF&gt;&lt;MG_CRLF&gt;Yes - to automaticly convert the project to current version..
        /// </summary>
        public static string ERR_APPLICATION_OLD_VERSION_s {
            get {
                return ResourceManager.GetString("ERR_APPLICATION_OLD_VERSION_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware protection device was not found..
        /// </summary>
        public static string ERR_CTLINFO_STR_PROTECTION_DEVICE_NOT_ATTACHEDs {
            get {
                return ResourceManager.GetString("ERR_CTLINFO_STR_PROTECTION_DEVICE_NOT_ATTACHEDs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to discovery version does not support version control project.  &lt;MG_CRLF&gt;.
        /// </summary>
        public static string ERR_DISCOVERY_VERSION_NOT_SUPPORT_VERSION_CONTROL_PROJECT_s {
            get {
                return ResourceManager.GetString("ERR_DISCOVERY_VERSION_NOT_SUPPORT_VERSION_CONTROL_PROJECT_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Express version does not support source control..
        /// </summary>
        public static string ERR_EXPRESS_VERSION_SOURCE_CONTROL_s {
            get {
                return ResourceManager.GetString("ERR_EXPRESS_VERSION_SOURCE_CONTROL_s", resourceCulture);
            }
        }
    }
}
