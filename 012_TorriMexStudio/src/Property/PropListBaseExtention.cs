/*
 * Classifies a MagicPropListBase by answering yes/no questions about its ModelType and property
 * values, and looks up .NET assembly and type information for it. Most checks compare ModelType
 * against single values, inclusive enum ranges or ModelType helper methods, then some also test
 * property values such as StaticType bits, FieldStyle or Attribute. Before reading a property that
 * a model may lack, many checks first call IsPropertyExistsInModel and fall back to false or 0.
 * Higher-level checks such as IsStaticShape, IsComplexBlob and IsDataViewControl are built from
 * the simpler ones. The two .NET lookups search the list itself first, then its referenced model,
 * then the field that defines its DotnetObject variable.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control;
using com.torrimex.util;

namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Extension methods on MagicPropListBase and ModelType; they keep no state of their own and
    /// read everything from the list passed in.
    /// </summary>
    public static class PropListBaseExtention
    {
        #region Constants
        /// <summary>
        /// Bit flags tested against StaticType. Several shape checks combine them with bitwise AND,
        /// so one StaticType value can carry more than one flag.
        /// </summary>
        private const int CTRL_STATIC_TYPE_RECT				    = 1;
        private const int CTRL_STATIC_TYPE_ROUND_RECT		    = 2;
        private const int CTRL_STATIC_TYPE_ELLIPSE			    = 4;
        public  const int CTRL_STATIC_TYPE_NWSE_LINE		    = 8;
        public  const int CTRL_STATIC_TYPE_NESW_LINE		    = 16;
        private const int CTRL_STATIC_TYPE_HORI_LINE		    = 32;
        private const int CTRL_STATIC_TYPE_VERT_LINE		    = 64;
        private const int CTRL_STATIC_TYPE_GROUP			    = 128;

        /// <summary>
        /// 8 + 16 + 32 + 64 = 120, the four line flags together.
        /// </summary>
        private const int CONTROL_STATIC_WITH_LINE              = 120; //(CTRL_STATIC_TYPE_NWSE_LINE or CTRL_STATIC_TYPE_NESW_LINE or CTRL_STATIC_TYPE_HORI_LINE or CTRL_STATIC_TYPE_VERT_LINE)
        #endregion

        public static bool IsHyperButton(this MagicPropListBase list)
        {
            // A button counts as a hyper button only when its ButtonStyle is also Hyper; any other
            // button style gives false.
            return list.ModelType.IsButton() && (list.ButtonStyle == CtrlButtonTypeGui.Hyper);
        }

        public static bool IsButton(this MagicPropListBase list) { return list.ModelType.IsButton(); }
        public static bool IsComboBox(this MagicPropListBase list) { return list.ModelType.IsComboBox(); }
        public static bool IsTree(this MagicPropListBase list)
        { 
            // Only the RichClient and Gui0 tree model types count; no other property is consulted.
            return (list.ModelType == ModelType.CtrlRichClientTree
                    ||
                    list.ModelType == ModelType.CtrlGui0Tree);
        }

        // if it's RichText type or static rich text
        public static bool IsRichText(this MagicPropListBase list) 
        {
            // True for RTF edit models and for every case IsRtfText accepts.
            return 
                list.ModelType.IsRtfEdit()
                || 
                IsRtfText(list); 
        }
        public static bool IsRtfText(this MagicPropListBase list) 
        {
            // Covers statics with rich text enabled and the RichClient rich-text control type.
            return
                list.IsRtfTextAsStatic() 
                || list.ModelType.IsCtrlRichClientRichText();
        }

        public static bool IsRtfTextAsStatic(this MagicPropListBase list) 
        {
            // EnableRich is read only after the model is confirmed to have that property, so
            // statics without it give false.
            return
                list.ModelType.IsStatic()
                && 
                list.IsPropertyExistsInModel(PropType.EnableRich)
                && list.EnableRich;
        }

        public static void CopyPropertyFromParent(this MagicPropListBase list, PropType propType)
        {
            // Copies only when the property is inherited; a property the list holds itself is left
            // untouched.
            if (list.IsPropertyInherited(propType))
            {
                PropertyBase prop = list.GetPropertyFromAncestor(propType);
                list.CopyProperty(prop);
            }
        }
        
        public static int DataParent(this MagicPropListBase list)
        {
            // Returns 0 when the model lacks the Data property or Data is null, so 0 can mean
            // either no data or a parent value of 0.
            if (list.IsPropertyExistsInModel(PropType.Data))
            { 
                if (list.Data != null) return list.Data.Parent;
            }
            return 0;
        }
        public static int DataVee(this MagicPropListBase list)
        {
            // Same guard as DataParent, but returns the Isn of Data instead of its Parent.
            if (list.IsPropertyExistsInModel(PropType.Data))
            { 
                if (list.Data != null) return list.Data.Isn;
            }
            return 0;
        }

        public static bool IsTextStaticLines(this MagicPropListBase list)
        {
            // Mask is 1 | 32 | 64 = 97. StaticType 33 (rectangle plus horizontal line) gives 33 &
            // 97 = 33, so true; StaticType 8 (NWSE line) gives 8 & 97 = 0, so false.
            if (list.IsPropertyExistsInModel(PropType.StaticType))
                return ((list.StaticType & (CTRL_STATIC_TYPE_RECT | CTRL_STATIC_TYPE_HORI_LINE | CTRL_STATIC_TYPE_VERT_LINE))) != 0;
            return false;
        }

        public static bool IsStaticGroup(this MagicPropListBase list)
        { 
            // Uses equality, not a bit test, so StaticType 129 (group plus rectangle) is not a
            // group here.
            return list.ModelType.IsStatic() && list.StaticType == CTRL_STATIC_TYPE_GROUP;
        }

        public static bool IsFrame(this ModelType modelType)
        {
            // Extension on ModelType rather than on the list; only the Gui0 and RichClient frame
            // types match.
            return modelType == ModelType.CtrlGui0Frame || modelType == ModelType.CtrlRcFrame;
        }

        public static bool IsStaticRectangle (this MagicPropListBase list)
        { 
            // A static is a rectangle whenever bit 1 is set, whatever other bits accompany it.
            return list.ModelType.IsStatic() && (list.StaticType & CTRL_STATIC_TYPE_RECT) != 0;
        }

        public static bool IsStaticRoundRect (this MagicPropListBase list)
        { 
            return (list.StaticType & CTRL_STATIC_TYPE_ROUND_RECT) != 0;
        }

        public static bool IsStaticEllipse (this MagicPropListBase list)
        { 
            return (list.StaticType & CTRL_STATIC_TYPE_ELLIPSE) != 0;
        }

        /// <summary>
        /// A static with no shape bits at all (StaticType 0) is treated as text.
        /// </summary>
        public static bool IsStaticText (this MagicPropListBase list)
        { 
            return list.ModelType.IsStatic() && list.StaticType == 0;
        }

        // this should handle all static stuff except for image & text
        public static bool IsStaticShape (this MagicPropListBase list)
        {
            // Rich-text statics are excluded first, so a static with EnableRich set is never a
            // shape even if it has shape bits. Among the others, any one of the listed shape, line
            // or Gui1 group checks is enough.
            return 
                !(list.IsRtfTextAsStatic())
                &&
                (
                list.ModelType.IsStatic() 
                && 
                (
                    list.IsStaticEllipse()
                    || 
                    list.IsStaticRectangle()
                    || 
                    list.IsStaticRoundRect()
                    || 
                    list.IsTextStaticLines()
                    || 
                    list.IsNESWLine()
                    || 
                    list.IsNWSELine()
                    ||
                    list.IsGui1Group()
                )
                );
        }

        public static bool ModifiableEdit(this MagicPropListBase list)
        {
            // Needs both an edit model type and the Modifiable property set.
            return (list.ModelType.IsEdit() && list.Modifiable);
        }


        public static bool IsGui1Group(this MagicPropListBase list)
        {
            // Unlike IsStaticGroup, this is limited to the Gui1 static model type; StaticType must
            // still equal 128 exactly.
            return (list.ModelType == ModelType.CtrlGui1Static) && (list.StaticType == CTRL_STATIC_TYPE_GROUP);
        }

        public static bool IsGui1Image(this MagicPropListBase list)
        {
            return list.ModelType == ModelType.CtrlGui1Image;
        }

        public static bool IsTabSysTabControl32(this MagicPropListBase list)
        {
            // Style3d is read only when the tab model has it; the tab qualifies only if that style
            // reports Windows3d.
            return list.ModelType.IsTab()
                   && 
                   list.IsPropertyExistsInModel(PropType.Style3d) && list.Style3d.Windows3d();
        }

        public static bool IsRichClientButton(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientButton(); 
        }

        public static bool IsRichClientListBox(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientlistBox(); 
        }
        public static bool IsRichClientComboBox(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientComboBox(); 
        }

        public static bool IsRichClientImage(this MagicPropListBase list)
        {
            return list.ModelType.IsRichClientImage(); 
        }

        public static bool IsRichClientSubform(this MagicPropListBase list)
        {
            return list.ModelType.IsRichClientSubform(); 
        }

        public static bool IsSubForm (this MagicPropListBase list) 
        {
            // The four subform model types always match. Frame model types match only when
            // FrameType is StdSubform or Frame, so other frame kinds are not subforms.
            return 
                list.ModelType == ModelType.CtrlBrowserSubform
                ||
                list.ModelType == ModelType.CtrlGui0Subform
                || 
                list.ModelType == ModelType.CtrlRichClientSubform 
                || 
                list.ModelType == ModelType.CtrlWebClientSubform 
                ||
                ((list.ModelType == ModelType.CtrlRcFrame || list.ModelType == ModelType.CtrlGui0Frame) &&
                 ((list.FrameType == FrameType.StdSubform) ||
                  (list.FrameType == FrameType.Frame)));
        }

        public static bool IsRichClientEdit(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientEdit(); 
        }

        public static bool IsRichClientLabel(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientLabel(); 
        }

        public static bool IsRichClientGroup(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientGroup(); 
        }

        public static bool IsRichClientTab(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientTab(); 
        }

        public static bool IsRichClientCheckBoxMainStyleButton(this MagicPropListBase list)
        {
           // A RichClient check box counts only when its main style is Button.
           return list.ModelType.IsRichClientCheckBox() && list.CheckboxMainStyle == CheckboxMainStyle.Button;
        }

        public static bool IsRichClientRadioAppearanceButton(this MagicPropListBase list)
        {
            // A RichClient radio counts only when its appearance is Button.
            return list.ModelType.IsRichClientRadio() && list.RadioButtonAppearance == RbAppearance.Button;
        }

        public static bool IsRichClientForm(this MagicPropListBase list) 
        { 
            return (list.ModelType == ModelType.FormRichClient); 
        }


        public static bool IsWebClientForm(this MagicPropListBase list)
        {
            return (list.ModelType == ModelType.FormWebClient);
        }

        public static bool IsWebClientCtrl(this MagicPropListBase list)
        {
            // Inclusive range over the enum's integer values from CtrlWebClientLine to
            // CtrlWebClientColumn, so every web client control type must lie between those two
            // members.
            return ((int)list.ModelType >= (int)ModelType.CtrlWebClientLine && (int)list.ModelType <= (int)ModelType.CtrlWebClientColumn);
        }

        public static bool IsWebClientImage(this MagicPropListBase list)
        {
            return list.ModelType.IsWebClientImage();
        }

        public static bool IsWebClientButton(this MagicPropListBase list)
        {
            return list.ModelType.IsWebClientButton();
        }
            
        public static bool IsRichClientCheckBox(this MagicPropListBase list) 
        { 
            return list.ModelType.IsRichClientCheckBox(); 
        }

        public static bool IsModelHelp(this MagicPropListBase list)
        {
            // Inclusive enum range; help models are those declared from HelpInternal through
            // HelpTooltip.
            return list.ModelType >= ModelType.HelpInternal && list.ModelType <= ModelType.HelpTooltip; 
        }

        public static bool IsModelForm(this MagicPropListBase list)
        {
            // One inclusive range of form types plus four form types that lie outside it.
            return (list.ModelType >= ModelType.FormGui0 && list.ModelType <= ModelType.FormMerge) || 
                    (list.ModelType == ModelType.FormRichClient)              || 
                    (list.ModelType == ModelType.FormRcFrameset)              ||
                    (list.ModelType == ModelType.FormRichClientMdiFrame)      ||
                    (list.ModelType == ModelType.FormGui0Frameset);
        }

        public static bool IsModelCtrl (this MagicPropListBase list) 
        {
            // Mixes three inclusive ranges with three single types; the ranges depend on the
            // declaration order of ModelType.
            return
                list.ModelType >= ModelType.CtrlGui0Radio && list.ModelType <= ModelType.CtrlTextLine
                ||
                list.ModelType == ModelType.CtrlBrowserHyperText
                ||
                list.ModelType == ModelType.CtrlGui0Tree
                ||
                list.ModelType == ModelType.CtrlGui0Activex
                ||
                list.ModelType >= ModelType.CtrlHtmlRadio && list.ModelType <= ModelType.CtrlBrowserText
                ||
                list.ModelType >= ModelType.CtrlRichClientEdit && list.ModelType <= ModelType.CtrlRichClientDotnet;
        }

        public static bool IsModelField(this MagicPropListBase list)
        {
            return (list.ModelType == ModelType.Field);
        }

        public static bool IsModelTaskRule(this MagicPropListBase list)
        {
            // Matches exactly ten task rule model types.
            return (list.ModelType == ModelType.TaskruleLogicUnit || list.ModelType == ModelType.TaskruleRemark || list.ModelType == ModelType.TaskruleUpdate || list.ModelType == ModelType.TaskruleBlock ||
                    list.ModelType == ModelType.TaskruleVerify || list.ModelType == ModelType.TaskruleForm || list.ModelType == ModelType.TaskruleEvaluate || list.ModelType == ModelType.TaskruleRaiseEvent ||
                    list.ModelType == ModelType.TaskruleCallProg || list.ModelType == ModelType.TaskruleCallExt);
        }

        public static bool IsModelLogicUnit(this MagicPropListBase list)
        {
            return (list.ModelType == ModelType.TaskruleLogicUnit);
        }

        public static bool IsFieldPureBlob(this MagicPropListBase list)
        {
            // Each field-style check first requires a Field model, so a non-field list gives false
            // whatever its FieldStyle holds.
            return (list.IsModelField() && list.FieldStyle == FldStyle.PureBlob);
        }

        public static bool IsFieldActiveX(this MagicPropListBase list)
        {
            return (list.IsModelField() && list.FieldStyle == FldStyle.ActiveX);
        }

        public static bool IsFieldDotNet(this MagicPropListBase list)
        {
            return (list.IsModelField() && list.FieldStyle == FldStyle.DotNet);
        }

        public static bool IsFieldOle(this MagicPropListBase list)
        {
            return (list.IsModelField() && list.FieldStyle == FldStyle.Ole);
        }

        public static bool IsFieldVector(this MagicPropListBase list)
        {
            return (list.IsModelField() && list.FieldStyle == FldStyle.Vector);
        }

        public static bool IsFieldComObj(this MagicPropListBase list)
        {
            // ActiveX and OLE fields are both counted as COM objects.
            return (list.IsFieldActiveX() || list.IsFieldOle());
        }

        public static bool TypeLibIsEmpty(this MagicPropListBase list)
        {
            // Returns false for every list, so callers never see an empty type library from this
            // method.
            return false;
        }

        public static bool OleWithoutTypeLib(this MagicPropListBase list)
        {
            // Because TypeLibIsEmpty returns false, this reduces to Typelib being null.
            return ((list.Typelib == null) || (list.TypeLibIsEmpty()));
        }

        public static int ObjSubPathLen(this MagicPropListBase list)
        {
            // A null ObjSubPath is reported as length 0, the same as an empty one.
            if (list.ObjSubPath != null)
                return list.ObjSubPath.Length;
            else
                return 0;
        }

        public static bool ComClsIdIsZero(this MagicPropListBase list)
        {
            // The comparison is against a default-constructed ClsidEx, using whatever equality
            // ClsidEx defines.
            ClsidEx emptyClsidEx = new ClsidEx();

            if (list.ComClass == emptyClsidEx)
            {
                return true;
            }

            return false;
        }

        public static bool ClsIdExIsEmpty(this MagicPropListBase list)
        {
            // Null is tested first, so ComClsIdIsZero runs only on a non-null ComClass.
            return ((list.ComClass == null) || (list.ComClsIdIsZero()));
        }

        public static bool IsModelNull(this MagicPropListBase list)
        {
            // Short-circuit order guards each step: the outer Model, then its inner Model, then an
            // Isn of at least 1. Any missing link or an Isn of 0 or below counts as null.
            if ((list.Model != null) && (list.Model.Model != null) && (list.Model.Model.Isn > 0))
                return false;
            else
                return true;
        }

        // Checks whether this field is \H or \Hk.
        public static bool IsHebrew(this MagicPropListBase list)
        {
            // Each flag is read only when the model has that property, and either flag set gives
            // true.
            if ((list.IsPropertyExistsInModel(PropType.Hebrew) && list.Hebrew) || (list.IsPropertyExistsInModel(PropType.HebrewTemp) && list.HebrewTemp))
                return true;
            else
                return false;
        }

        /// <summary>
        /// IsActiveXOROLEBlob
        /// </summary>
        /// <returns></returns>
        public static bool IsActiveXOROLEBlob(this MagicPropListBase list)
        {
            // Needs PureBlob storage and an ActiveX or OLE field style; a PureBlob of any other
            // style gives false.
            if (list.Attribute == StorageAttributeType.PureBlob)
            {
                if (list.IsFieldActiveX() || list.IsFieldOle())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// IsVectorBlob
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsVectorBlob(this MagicPropListBase list)
        {
            // PureBlob storage with a Vector field style.
            if (list.Attribute == StorageAttributeType.PureBlob)
            {
                if (list.IsFieldVector())
                    return true;
            }

            return false;
        }

        public static bool IsDotNetBlob(this MagicPropListBase list)
        {
            // PureBlob storage with a DotNet field style.
            if (list.Attribute == StorageAttributeType.PureBlob)
            {
                if (list.IsFieldDotNet())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// IsComplexBlob
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsComplexBlob(this MagicPropListBase list)
        {
            // True when any of the three PureBlob kinds applies; storage attributes other than
            // PureBlob always give false.
            if (list.IsActiveXOROLEBlob() || list.IsVectorBlob() || list.IsDotNetBlob())
                return true;

            return false;
        }

        public static bool UpdateRealType(this MagicPropListBase list)
        {
            // Returns true for every list.
            return true;
        }

        /// <summary>
        /// FldCanBeModified
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool FldCanBeModified(this MagicPropListBase list)
        {
            // An ActiveX or OLE field with a class id set cannot be modified; all other fields,
            // and COM fields whose class id is null or zero, can.
            if (list.IsFieldActiveX() || list.IsFieldOle())
            {
                if (!list.ClsIdExIsEmpty())
                    return false;
            }

            return true;
        }

        public static bool IsGui0GroupControl(this MagicPropListBase list)
        {
            // IsStaticGroup already checks IsStatic, so the added condition that matters is the
            // Gui0 control check.
            if (list.IsStaticGroup() && list.ModelType.IsStatic() && list.ModelType.IsGui0Ctrl())
            {
                return true;
            }
            return false;
        }

        public static bool IsGui0RichTextControl(this MagicPropListBase list)
        {
            // A Gui0 static with rich text enabled.
            if (list.ModelType.IsGui0Ctrl() &&
                list.IsRtfTextAsStatic())
            {
                return true;
            }
            return false;
        }

        public static bool IsGui1RichTextControl(this MagicPropListBase list)
        {
            // A Gui1 static with rich text enabled.
            if (list.ModelType.IsGui1Ctrl() &&
                list.IsRtfTextAsStatic())
            {
                return true;
            }
            return false;
        }
        public static bool IsNESWLine(this MagicPropListBase list)
        {
            // Single-bit test, so other bits in StaticType do not affect the result.
            return ((list.StaticType & CTRL_STATIC_TYPE_NESW_LINE) == CTRL_STATIC_TYPE_NESW_LINE);
        }

        public static bool IsNWSELine(this MagicPropListBase list)
        {
            return ((list.StaticType & CTRL_STATIC_TYPE_NWSE_LINE) == CTRL_STATIC_TYPE_NWSE_LINE);
        }
        public static bool IsGroupControl(this MagicPropListBase list)
        {
            // Gui0 groups go through the static-group checks; RichClient and web client groups
            // match by model type alone.
            return list.IsGui0GroupControl() || list.ModelType == ModelType.CtrlRichClientGroup 
                                             || list.ModelType == ModelType.CtrlWebClientGroup;
        }

        public static bool IsDataViewControl(this MagicPropListBase list)
        {
            // Stays false unless a .NET type with a DataSource property is found.
            var result = false;
            MagicPropListBase propListBase = null;

            // With a DotnetObject set, the list must be a TaskElementPropList or the cast throws.
            // The type then comes from the field that defines the variable.
            if (list.DotnetObject != null)
            {
                var fld = ((TaskElementPropList)list).Task.CreateVariableReference(list.DotnetObject).DefiningFld();
                if (fld != null)
                    propListBase = fld.PropList;
            }
            else if (list.IsPropertyExistsInModel(PropType.Dataviewcontrol))
            {
                // Without a DotnetObject, the list itself is used only when its model has the
                // Dataviewcontrol property.
                propListBase = list;
            }

            if (propListBase != null && !string.IsNullOrEmpty(propListBase.RealObjectType))
            {
                // The assembly is looked up by the AssemblyId of the prop list the type name came
                // from, which may be the defining field rather than this list.
                var assembly = Project.ProjectManager.GetAssembly(propListBase.AssemblyId);
                // GetType returns null for an unknown type name, so the result is checked
                // before it is used.
                var type = assembly.GetType(propListBase.RealObjectType);

                // Property lookup is by name only, so a DataSource property of any type or
                // accessibility visible to GetProperty qualifies.
                if (type != null && type.GetProperty("DataSource") != null)
                {
                    result = true;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Search order: own id, then referenced model, then the field defining DotnetObject.
        /// Returns 0 when none gives an answer.
        /// </summary>
        public static ulong GetDotNetAssemblyId(this MagicPropListBase list)
        {
            //if this is model
            if (list.AssemblyId > 0)
            {
                // Any positive id ends the search at once.
                return list.AssemblyId;
            }

            //if this is ctrl from Model we need to check if this is taken from Model
            if (list.Model != null)
            {
                // Once the referenced element is a Model, its AssemblyId is returned even when
                // that id is 0, and the DotnetObject step is skipped.
                var model = list.Model.GetModelReference().ReferencedElement as Repositories.Models.Model;
                if (model != null)
                {
                    return model.PropList.AssemblyId;
                }
            }

            //if this is control
            if (list.DotnetObject != null)
            {
                // Requires a TaskElementPropList, as in IsDataViewControl.
                var fld = ((TaskElementPropList)list).Task.CreateVariableReference(list.DotnetObject).DefiningFld();
                if (fld != null)
                    return fld.PropList.AssemblyId;
            }

            // 0 means no assembly was found.
            return 0;
        }

        /// <summary>
        /// Same search order as GetDotNetAssemblyId, so both methods usually resolve the type name
        /// and its assembly from the same source.
        /// </summary>
        public static string GetDotNetObjectType(this MagicPropListBase list)
        {
            if (!String.IsNullOrEmpty(list.RealObjectType))
            {
                return list.RealObjectType;
            }

            //if this is ctrl from Model we need to check if this is taken from Model
            if (list.Model != null)
            {
                var model = list.Model.GetModelReference().ReferencedElement as Repositories.Models.Model;
                if (model != null)
                {
                    // A found model ends the search even when its RealObjectType is null or empty.
                    return model.PropList.RealObjectType;
                }
            }

            // Unlike GetDotNetAssemblyId, the DotnetObject step also requires the model to have
            // that property.
            if (list.IsPropertyExistsInModel(PropType.DotnetObject) && list.DotnetObject != null)
            {
                var fld = ((TaskElementPropList)list).Task.CreateVariableReference(list.DotnetObject).DefiningFld();
                if (fld != null)
                    return fld.PropList.RealObjectType;
            }

            // null means no type name was found.
            return null;
        }

        /// <summary>
        /// checks if this is an Edit with Image ZoomButton
        /// </summary>
        /// <returns></returns>
        public static bool IsEditWithImageZoomButton(this MagicPropListBase list)
        {
            // ZoomButtonStyle is compared only when the model has ShowZoomButton and the button is
            // shown.
            return list.IsPropertyExistsInModel(PropType.ShowZoomButton) && list.ShowZoomButton && list.ZoomButtonStyle == CtrlButtonTypeGui.Image;
        }
    }
}
