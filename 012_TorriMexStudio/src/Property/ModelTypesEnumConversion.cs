/*
 * Maps the studio's ModelType values to the runtime ModelClass enum and back, and derives a
 * ControlType, plus a choice style for multi-option controls, from a model type.
 * ModelTypeToModelClass folds each form type and its control types into one class.
 * ModelClassToFormType goes the other way, but only five classes get a form type back. GetCtrlType
 * runs a chain of classification checks on ModelType in a fixed order. All three methods are
 * static and keep no state, so they can be called in any order.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    public static class ModelTypesEnumConversion
    {

        /// <summary>
        /// Each case group pairs a form type with the control types that belong to it, so a form
        /// and its controls give the same class. For example, CtrlGui0Edit and FormGui0 both give
        /// GUI_0, and Field gives FIELD. Any value not listed, such as CtrlHtmlHtml, falls through
        /// to INVALID_MODEL.
        /// </summary>
        public static com.torrimex.util.ModelClass ModelTypeToModelClass(ModelType modelType)
        {
            switch (modelType)
            {
                // The three help model types share the HELP class even though they are separate
                // model types.
                case ModelType.HelpWindows:
                case ModelType.HelpUrl:
                case ModelType.HelpInternal:
                    return com.torrimex.util.ModelClass.HELP;
                case ModelType.Field:
                    return com.torrimex.util.ModelClass.FIELD;

                // The GUI 0 frame and frameset types are missing from this group on purpose: they
                // map to ROOT_GUI_0 further down, not to GUI_0.
                case ModelType.FormGui0:
                case ModelType.CtrlGui0Radio:
                case ModelType.CtrlGui0Static:
                case ModelType.CtrlGui0Table:
                case ModelType.CtrlGui0Column:
                case ModelType.CtrlGui0Edit:
                case ModelType.CtrlGui0Tab:
                case ModelType.CtrlGui0Image:
                case ModelType.CtrlGui0Listbox:
                case ModelType.CtrlGui0Line:
                case ModelType.CtrlGui0Ole2:
                case ModelType.CtrlGui0PushButton:
                case ModelType.CtrlGui0Combobox:
                case ModelType.CtrlGui0Slider:
                case ModelType.CtrlGui0Checkbox:
                case ModelType.CtrlGui0RichEdit:
                case ModelType.CtrlGui0Tree:
                case ModelType.CtrlGui0Activex:
                case ModelType.CtrlGui0Subform:
                case ModelType.CtrlGui0Dotnet:
                case ModelType.CtrlGui0Browser:
                    return com.torrimex.util.ModelClass.GUI_0;

                case ModelType.FormGui1:
                case ModelType.CtrlGui1Static:
                case ModelType.CtrlGui1Table:
                case ModelType.CtrlGui1Column:
                case ModelType.CtrlGui1Edit:
                case ModelType.CtrlGui1Image:
                case ModelType.CtrlGui1Line:
                case ModelType.CtrlGui1RichEdit:
                    return com.torrimex.util.ModelClass.GUI_1;

                case ModelType.FormText:
                case ModelType.CtrlTextStatic:
                case ModelType.CtrlTextEdit:
                case ModelType.CtrlTextLine:
                    return com.torrimex.util.ModelClass.TEXT;

                case ModelType.FormRichClient:
                case ModelType.CtrlRichClientEdit:
                case ModelType.CtrlRichClientLabel:
                case ModelType.CtrlRichClientPushButton:
                case ModelType.CtrlRichClientCombobox:
                case ModelType.CtrlRichClientListbox:
                case ModelType.CtrlRichClientRadio:
                case ModelType.CtrlRichClientImage:
                case ModelType.CtrlRichClientCheckbox:
                case ModelType.CtrlRichClientGroup:
                case ModelType.CtrlRichClientTab:
                case ModelType.CtrlRichClientTable:
                case ModelType.CtrlRichClientColumn:
                case ModelType.CtrlRichClientSubform:
                case ModelType.CtrlRichClientBrowser:
                case ModelType.CtrlRichClientTree:
                case ModelType.CtrlRichClientRichEdit:
                case ModelType.CtrlRichClientRichText:
                case ModelType.CtrlRichClientLine:
                case ModelType.CtrlRichClientDotnet:
                    return com.torrimex.util.ModelClass.RICH_CLIENT;

                case ModelType.FormWebClient:
                case ModelType.CtrlWebClientLine:
                case ModelType.CtrlWebClientButton:
                case ModelType.CtrlWebClientCheckbox:
                case ModelType.CtrlWebClientCombobox:
                case ModelType.CtrlWebClientEdit:
                case ModelType.CtrlWebClientGroup:
                case ModelType.CtrlWebClientImage:
                case ModelType.CtrlWebClientLabel:
                case ModelType.CtrlWebClientListbox:
                case ModelType.CtrlWebClientRadio:
                case ModelType.CtrlWebClientSubform:
                case ModelType.CtrlWebClientTable:
                case ModelType.CtrlWebClientTab:
                    return com.torrimex.util.ModelClass.WEB_CLIENT;

                // The plain frameset and the rich-client frameset, together with their frame
                // controls, all give GUI_FRAMESET, so the class alone cannot tell which of the
                // four types was passed in.
                case ModelType.FormFrameset:
                case ModelType.CtrlFramesetFrame:
                case ModelType.FormRcFrameset:
                case ModelType.CtrlRcFrame:
                    return com.torrimex.util.ModelClass.GUI_FRAMESET;

                case ModelType.FormBrowser:
                case ModelType.CtrlBrowserRadio:
                case ModelType.CtrlBrowserTable:
                case ModelType.CtrlBrowserEdit:
                case ModelType.CtrlBrowserCheckbox:
                case ModelType.CtrlBrowserImage:
                case ModelType.CtrlBrowserListbox:
                case ModelType.CtrlBrowserCombobox:
                case ModelType.CtrlBrowserPushButton:
                case ModelType.CtrlBrowserSubform:
                case ModelType.CtrlBrowserHyperText:
                case ModelType.CtrlBrowserIframe:
                case ModelType.CtrlBrowserOpaque:
                    return com.torrimex.util.ModelClass.BROWSER;

                case ModelType.FormMerge:
                    return com.torrimex.util.ModelClass.MERGE_FORM;

                // The GUI 0 frameset and its frame control get their own ROOT_GUI_0 class,
                // separate from the GUI_0 class of ordinary GUI 0 forms and controls.
                case ModelType.FormGui0Frameset:
                case ModelType.CtrlGui0Frame:
                    return com.torrimex.util.ModelClass.ROOT_GUI_0;

                // Any model type with no case above, including the HTML control types, returns
                // INVALID_MODEL.
                default:
                    return com.torrimex.util.ModelClass.INVALID_MODEL;
            }
        }

        /// <summary>
        /// Only GUI_0, GUI_1, RICH_CLIENT, WEB_CLIENT and TEXT give back a form type, for example
        /// RICH_CLIENT becomes FormRichClient. Every other class gives TypeNone. So FormBrowser
        /// maps to BROWSER in ModelTypeToModelClass but comes back here as TypeNone, not
        /// FormBrowser.
        /// </summary>
        public static ModelType ModelClassToFormType(com.torrimex.util.ModelClass modelClass)
        {
            switch (modelClass)
            {
                case com.torrimex.util.ModelClass.GUI_0:
                    return ModelType.FormGui0;
                case com.torrimex.util.ModelClass.GUI_1:
                    return ModelType.FormGui1;
                case com.torrimex.util.ModelClass.RICH_CLIENT:
                    return ModelType.FormRichClient;
                case com.torrimex.util.ModelClass.WEB_CLIENT:
                    return ModelType.FormWebClient;
                case com.torrimex.util.ModelClass.TEXT:
                    return ModelType.FormText;
                // The two frameset classes return TypeNone by name, which is the same result the
                // default case would give them.
                case com.torrimex.util.ModelClass.GUI_FRAMESET:
                case com.torrimex.util.ModelClass.ROOT_GUI_0:
                    return ModelType.TypeNone;
                default:
                    return ModelType.TypeNone;
            }
        }

        /// <summary>
        /// The first check that matches decides the result, so a type that passes two checks gets
        /// the earlier one. For example, CtrlRichClientRichText comes out as Static. choiceStyle is
        /// written only when the result is Choice; in every other case it keeps the value the
        /// caller passed in.
        /// </summary>
        public static ControlType GetCtrlType(ModelType modelType, ref com.torrimex.util.ChoiceControlStyle choiceStyle)
        {
            ControlType ctrlType = ControlType.None;
            // Trees are checked first, so a tree type never reaches the later checks such as
            // IsListBox.
            if (modelType.IsTree())
            {
                ctrlType = ControlType.Tree;
            }
            else if (modelType.IsStatic() || modelType.IsRCFrame() || modelType.IsFrameSetFrame())
            {
                ctrlType = ControlType.Static;
            }
            else if (modelType.IsCtrlRichClientRichText())
            {
                ctrlType = ControlType.Static;
            }
            else if (modelType.IsCtrlRichClientBrowser() || modelType.IsCtrlGUI0Browser())
            {
                ctrlType = ControlType.Browser;
            }
            else if (modelType.IsCtrlDOTNet ())
            {
                ctrlType = ControlType.DotNet;
            }
            else if (modelType == ModelType.CtrlBrowserSubform || modelType == ModelType.CtrlRichClientSubform)
            {
                ctrlType = ControlType.SubForm;
            }
            else if (modelType == ModelType.CtrlBrowserIframe)
            {
                ctrlType = ControlType.IFrame;
            }
            else if (modelType == ModelType.CtrlBrowserOpaque)
            {
                ctrlType = ControlType.Opaque;
            }
            else if (modelType.IsEdit())
            { 
                ctrlType = ControlType.Edit;
            }
            else if (modelType.IsButton())
            {
                ctrlType = ControlType.Push;
            }
            else if (modelType == ModelType.CtrlRichClientGroup)
            {
                ctrlType = ControlType.Group;
            }
            else if (modelType.IsImage())
            {
                ctrlType = ControlType.Image;
            }
            else if (modelType.IsTable())
            {
                ctrlType = ControlType.Table;
            }
            else if (modelType.IsCheckBox())
            {
                ctrlType = ControlType.Check;
            }
            else if (modelType.IsListBox())
            {
                // List boxes, combo boxes, tabs and radios all give ControlType.Choice; only the
                // choiceStyle written back through ref tells them apart.
                ctrlType = ControlType.Choice;
                choiceStyle = com.torrimex.util.ChoiceControlStyle.LISTBOX;
            }
            else if (modelType.IsComboBox())
            {
                ctrlType = ControlType.Choice;
                choiceStyle = com.torrimex.util.ChoiceControlStyle.COMBOBOX;
            }
            else if (modelType.IsTab())
            {
                ctrlType = ControlType.Choice;
                choiceStyle = com.torrimex.util.ChoiceControlStyle.TAB;
            }
            else if (modelType.IsRadio())
            {
                ctrlType = ControlType.Choice;
                choiceStyle = com.torrimex.util.ChoiceControlStyle.RADIO;
            }
            else if (modelType.IsColumn())
            {
                ctrlType = ControlType.Column;
            }
            else if (modelType.IsSlider())
            {
                ctrlType = ControlType.Slider;
            }
            else if (modelType.IsOle())
            {
                ctrlType = ControlType.Ole;
            }
            else if (modelType.IsLine())
            {
                ctrlType = ControlType.Line;
            }
            else if (modelType == ModelType.CtrlHtmlHtml)
            {
                ctrlType = ControlType.Html;
            }
            else if (modelType == ModelType.CtrlHtmlJava)
            {
                ctrlType = ControlType.Jave;
            }
            else if (modelType.IsActiveX())
            {
                ctrlType = ControlType.ActiveX;
            }
            else if (modelType.IsRtfEdit())
            {
                ctrlType = ControlType.Rich;
            }
            else if (modelType == ModelType.CtrlGui0Subform)
            {
                ctrlType = ControlType.SubForm;
            }
            // A model type that matches no check returns ControlType.None, and choiceStyle is left
            // unchanged.
            return ctrlType;
        }
    }
}
