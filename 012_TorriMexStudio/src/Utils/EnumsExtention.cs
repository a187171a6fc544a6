/*
 * Classifies designer model types, storage attribute types, control styles, verify modes, trigger
 * types and zoom types through extension methods, so callers can write modelType.IsButton()
 * instead of comparing enum values inline. Most predicates are plain equality tests. The family
 * tests such as IsModelCtrl, IsRichClientCtrl, IsGui0Ctrl, IsGui1Ctrl, IsWebClientCtrl and
 * IsTextCtrl compare ranges and so depend on the declaration order of Property.ModelType.
 * Composite predicates such as IsGui, IsChoice and IsSupportedForHybridStudio call the narrower
 * ones, so a change to a narrow test changes them too. The last methods turn one enum into a
 * localized title or a Project.ZoomType.
 */
using TorriMex.Studio;

namespace TorriMex.Studio.Utils
{
    public static class EnumsExtention
    {
        /// <summary>
        /// Returns the union of six clauses. Each range clause, such as
        /// CtrlWebClientLine..CtrlWebClientColumn, accepts every member declared between its
        /// bounds, so inserting or reordering enum members silently changes the result. The values
        /// named one by one, such as CtrlBrowserHyperText, CtrlGui0Tree, CtrlGui0Activex,
        /// CtrlGui0Dotnet and CtrlGui0Browser, are accepted wherever they are declared.
        /// </summary>
        public static bool IsModelCtrl(this Property.ModelType modelType)
        {
            return (modelType >= Property.ModelType.CtrlGui0Radio && modelType <= Property.ModelType.CtrlBrowserText)
                || (modelType == Property.ModelType.CtrlBrowserHyperText || modelType == Property.ModelType.CtrlGui0Tree || modelType == Property.ModelType.CtrlGui0Activex)
                || (modelType >= Property.ModelType.CtrlRichClientEdit && modelType <= Property.ModelType.CtrlRichClientDotnet)
                || (modelType >= Property.ModelType.CtrlFuncFloatTime_PW && modelType <= Property.ModelType.CtrlTaskChoiceLine)
                || (modelType == Property.ModelType.CtrlGui0Dotnet || modelType == Property.ModelType.CtrlGui0Browser)
                || (modelType >= Property.ModelType.CtrlWebClientLine && modelType <= Property.ModelType.CtrlWebClientColumn);
        }

        /// <summary>
        /// Feeds IsGui, so widening this test also widens IsGui and everything that relies on it.
        /// </summary>
        public static bool IsRichClientCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // The range covers rich client controls declared between Edit and Dotnet. RichEdit and
            // RichText are checked separately because the range need not include them.
            return (modelType >= TorriMex.Studio.Property.ModelType.CtrlRichClientEdit && modelType <= TorriMex.Studio.Property.ModelType.CtrlRichClientDotnet)
                  || (modelType == Property.ModelType.CtrlRichClientRichEdit || modelType == Property.ModelType.CtrlRichClientRichText)
                  || (modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientDotnet);
        }
        /// <summary>
        /// The only family test for web client controls; single web client kinds have their own
        /// equality predicates further down, such as IsWebClientButton and IsWebClientImage.
        /// </summary>
        public static bool IsWebClientCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // Membership is purely positional, so a new web client control must be declared
            // between Line and Column to be recognised.
            return (modelType >= TorriMex.Studio.Property.ModelType.CtrlWebClientLine && modelType <= TorriMex.Studio.Property.ModelType.CtrlWebClientColumn);
        }
        /// <summary>
        /// Only TaskruleLogicUnit qualifies; unlike the control family tests no range is involved.
        /// </summary>
        public static bool IsTaskRuleLogicUnit(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.TaskruleLogicUnit);
        }

        /// <summary>
        /// The single-kind button and image predicates below each match exactly one member, while
        /// IsButton and IsImage cover the same kind across every family.
        /// </summary>
        public static bool IsRichClientButton(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == Property.ModelType.CtrlRichClientPushButton);
        }
        public static bool IsWebClientButton(this Property.ModelType modelType)
        {
            return (modelType == Property.ModelType.CtrlWebClientButton);
        }

        public static bool IsWebClientImage(this Property.ModelType modelType)
        {
            return (modelType == Property.ModelType.CtrlWebClientImage);
        }

        /// <summary>
        /// Each rich client predicate from here to IsRichClientRadio matches one member only. For
        /// the family-wide equivalent use the generic test, e.g. IsListBox also matches the
        /// Browser, Gui0, Html and WebClient listboxes.
        /// </summary>
        public static bool IsRichClientlistBox(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientListbox;
        }
        public static bool IsRichClientComboBox(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientCombobox;
        }
        public static bool IsRichClientImage(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientImage;
        }

        public static bool IsRichClientSubform(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientSubform;
        }

        public static bool IsRichClientEdit(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientEdit;
        }
        public static bool IsRichClientLabel(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientLabel;
        }
        public static bool IsRichClientGroup(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientGroup;
        }
        public static bool IsRichClientTab(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientTab;
        }

        public static bool IsRichClientCheckBox(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientCheckbox;
        }
        public static bool IsRichClientRadio(this Property.ModelType modelType)
        {
            return modelType == Property.ModelType.CtrlRichClientRadio;
        }
        /// <summary>
        /// Matches browser controls only; the browser form itself is tested by IsBrowser.
        /// </summary>
        public static bool IsBrowserCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // The range covers browser controls declared between Radio and Text, and HyperText is
            // added by name. Keep the enum order in mind when adding browser types.
            return (modelType >= TorriMex.Studio.Property.ModelType.CtrlBrowserRadio && modelType <= TorriMex.Studio.Property.ModelType.CtrlBrowserText)
            || (modelType == Property.ModelType.CtrlBrowserHyperText);
        }
        /// <summary>
        /// A form-level test that is true only for FormBrowser and never for a browser control.
        /// </summary>
        public static bool IsBrowser(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == Property.ModelType.FormBrowser;
        }
        /// <summary>
        /// CtrlGui0Browser and CtrlGui0Dotnet are also matched individually by IsCtrlGUI0Browser
        /// and IsCtrlDOTNet, so both paths must stay in step if those types move.
        /// </summary>
        public static bool IsGui0Ctrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // The range covers Gui0 controls up to RichEdit, and the types named after it are
            // accepted wherever they sit in the enum.
            return (modelType >= TorriMex.Studio.Property.ModelType.CtrlGui0Radio && modelType <= TorriMex.Studio.Property.ModelType.CtrlGui0RichEdit)
                  || (modelType == Property.ModelType.CtrlGui0Tree)
                  || (modelType == Property.ModelType.CtrlGui0Activex)
                  || (modelType == Property.ModelType.CtrlGui0Subform)
                  || (modelType == Property.ModelType.CtrlGui0Dotnet)
                  || (modelType == Property.ModelType.CtrlGui0Browser);
        }
        /// <summary>
        /// IsGui does not call this test, so a Gui1 control counts as GUI there only if it also
        /// satisfies one of the two tests IsGui uses.
        /// </summary>
        public static bool IsGui1Ctrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // Gui1 controls are recognised only when declared between Static and RichEdit.
            return modelType >= TorriMex.Studio.Property.ModelType.CtrlGui1Static && modelType <= TorriMex.Studio.Property.ModelType.CtrlGui1RichEdit;
        }
        /// <summary>
        /// True when either family test holds. A value that fails both ranges and every named
        /// clause, such as any Gui1 or web client control not covered there, returns false.
        /// </summary>
        public static bool IsGui(this TorriMex.Studio.Property.ModelType modelType)
        {
            return IsRichClientCtrl(modelType) || IsGui0Ctrl(modelType);
        }

        /// <summary>
        /// A cross-family test for plain edit controls in seven families. Rich text edits are
        /// handled by IsRtfEdit, so CtrlGui0RichEdit returns false here.
        /// </summary>
        public static bool IsEdit(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserEdit || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlEdit || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Edit
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Edit || modelType == TorriMex.Studio.Property.ModelType.CtrlTextEdit || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientEdit 
                || modelType == Property.ModelType.CtrlWebClientEdit;
        }
        public static bool IsTextCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            // Text controls are recognised only when declared between Static and Line.
            return (modelType >= TorriMex.Studio.Property.ModelType.CtrlTextStatic && modelType <= TorriMex.Studio.Property.ModelType.CtrlTextLine);
        }
        /// <summary>
        /// Counts label-like controls as static, including CtrlBrowserHyperText,
        /// CtrlRichClientLabel and CtrlWebClientLabel. A hypertext control therefore passes both
        /// IsStatic and IsHyperText.
        /// </summary>
        public static bool IsStatic(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlStatic || modelType == TorriMex.Studio.Property.ModelType.CtrlTextStatic
                || modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserHyperText || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Static
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Static || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientLabel
                || modelType == Property.ModelType.CtrlWebClientLabel;
        }
        /// <summary>
        /// Only the Gui0 slider is recognised; no other family has a slider member in this test.
        /// </summary>
        public static bool IsSlider(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Slider;
        }

        /// <summary>
        /// Only CtrlGui0Ole2 matches.
        /// </summary>
        public static bool IsOle(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Ole2;
        }
        /// <summary>
        /// Line controls from six families are listed by name, so a new family's line kind must be
        /// added here explicitly.
        /// </summary>
        public static bool IsLine(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlTextLine ||
                modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Line || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Line
                || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientLine || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlLine
                || modelType == Property.ModelType.CtrlWebClientLine;                
        }
        /// <summary>
        /// Three tab kinds. IsTab feeds IsChoice, so each tab also counts as a choice control.
        /// </summary>
        public static bool IsTab(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Tab || modelType == Property.ModelType.CtrlRichClientTab
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientTab;
        }
        /// <summary>
        /// Five radio kinds, one per family listed; all of them also pass IsChoice.
        /// </summary>
        public static bool IsRadio(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserRadio || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Radio
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlRadio || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientRadio
                || modelType == Property.ModelType.CtrlWebClientRadio;
        }
        /// <summary>
        /// Five column kinds by name; there is no range, so position in the enum does not matter
        /// here.
        /// </summary>
        public static bool IsColumn(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Column
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Column
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlColumn
                || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientColumn
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientColumn;
        }
        /// <summary>
        /// Two ActiveX kinds, Gui0 and Html; CtrlGui0Activex is also named in IsModelCtrl and
        /// IsGui0Ctrl.
        /// </summary>
        public static bool IsActiveX(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Activex || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlActivex;
        }
        /// <summary>
        /// Four rich edit kinds, none of which match IsEdit, so callers that want any editable text
        /// control must test both.
        /// </summary>
        public static bool IsRtfEdit(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlRichEdit || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1RichEdit
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0RichEdit || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientRichEdit;
        }
        /// <summary>
        /// Push buttons in four families plus CtrlWebClientButton, whose name follows a different
        /// pattern. IsGui0Button, IsRichClientButton and IsWebClientButton each pick out one of
        /// these.
        /// </summary>
        public static bool IsButton(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserPushButton || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0PushButton
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlPushButton || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientPushButton
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientButton;
        }
        /// <summary>
        /// CtrlHtmlSound also counts as an image, so code that branches on IsImage treats sound
        /// controls the same way.
        /// </summary>
        public static bool IsImage(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserImage || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Image
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Image || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientImage
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlSound || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlImage
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientImage;
        }
        /// <summary>
        /// Six table kinds matched by name; IsCtrlWebClientTable picks out the web client one
        /// alone.
        /// </summary>
        public static bool IsTable(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserTable || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Table
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui1Table || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientTable
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlTable || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientTable;
        }
        /// <summary>
        /// Five checkbox kinds; IsRichClientCheckBox matches only the rich client one.
        /// </summary>
        public static bool IsCheckBox(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserCheckbox || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Checkbox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlCheckbox || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientCheckbox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientCheckbox;
        }
        
        /// <summary>
        /// Five listbox kinds; this test feeds IsChoice.
        /// </summary>
        public static bool IsListBox(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserListbox || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Listbox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlListbox || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientListbox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientListbox);
        }
        /// <summary>
        /// Five combobox kinds; this test also feeds IsChoice.
        /// </summary>
        public static bool IsComboBox(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserCombobox || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Combobox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlCombobox || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientCombobox
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientCombobox;
        }
        /// <summary>
        /// The frame predicates here test control-level frames; IsFrameSetCtrl combines CtrlRcFrame
        /// and CtrlFramesetFrame, while IsFrameSet tests form types.
        /// </summary>
        public static bool IsRCFrame(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlRcFrame;
        }
        public static bool IsGUIFrame(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Frame;
        }
        public static bool IsFrameSetFrame(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlFramesetFrame;
        }
        public static bool IsCtrlRichClientRichText(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientRichText;
        }
        public static bool IsCtrlRichClientBrowser(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientBrowser;
        }
        public static bool IsCtrlWebClientTable(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientTable;
        }
        public static bool IsCtrlGUI0Browser(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Browser;
        }
        /// <summary>
        /// Matches .NET controls in both the Gui0 and the rich client family. CtrlRichClientDotnet
        /// is also the upper bound of the rich client range in IsRichClientCtrl.
        /// </summary>
        public static bool IsCtrlDOTNet(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Dotnet || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientDotnet;
        }
        /// <summary>
        /// Subform kinds in four families are matched by name.
        /// </summary>
        public static bool IsCtrlSubForm(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserSubform
                || modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Subform
                || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientSubform
                || modelType == TorriMex.Studio.Property.ModelType.CtrlWebClientSubform;
        }
        /// <summary>
        /// Two tree kinds; CtrlGui0Tree is also named in IsModelCtrl and IsGui0Ctrl.
        /// </summary>
        public static bool IsTree(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlGui0Tree || modelType == TorriMex.Studio.Property.ModelType.CtrlRichClientTree;
        }

        /// <summary>
        /// ALPHA and UNICODE both count as string storage. Every other attribute returns false,
        /// including BLOB and NUMERIC, which have their own tests.
        /// </summary>
        public static bool IsTypeOfString(this com.torrimex.util.StorageAttributeType attribute)
        {
            return (attribute == com.torrimex.util.StorageAttributeType.ALPHA ||
                    attribute == com.torrimex.util.StorageAttributeType.UNICODE);
        }

        public static bool IsTypeOfBlob(this com.torrimex.util.StorageAttributeType attribute)
        {
            return attribute == com.torrimex.util.StorageAttributeType.BLOB;
        }

        public static bool IsTypeOfNumeric(this com.torrimex.util.StorageAttributeType attribute)
        {
            return attribute == com.torrimex.util.StorageAttributeType.NUMERIC;
        }
        
        public static bool IsGui0Button(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.CtrlGui0PushButton);
        }
        /// <summary>
        /// A control is a choice when any of the four cross-family tests holds. For example,
        /// CtrlWebClientCombobox passes through IsComboBox and CtrlGui0Tab passes through IsTab.
        /// </summary>
        public static bool IsChoice(this TorriMex.Studio.Property.ModelType modelType)
        {
            return IsListBox(modelType) || IsTab(modelType) || IsComboBox(modelType) || IsRadio(modelType);
        }
        /// <summary>
        /// Any style other than FLAT counts, so NO_BORDER and WINSTYLE return true here even though
        /// they have their own predicates below.
        /// </summary>
        public static bool Is3D(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return (ctrlDim != com.torrimex.util.ControlStyle.FLAT);
        }

        /// <summary>
        /// Each style predicate from here on matches exactly one ControlStyle value.
        /// </summary>
        public static bool Sunken3D(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return ctrlDim == com.torrimex.util.ControlStyle.SUNKEN3D;
        }
        public static bool Raised3D(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return ctrlDim == com.torrimex.util.ControlStyle.RAISED3D;
        }
        public static bool Windows3d(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return ctrlDim == com.torrimex.util.ControlStyle.WINDOWS3D;
        }
        public static bool WindowsStyle(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return ctrlDim == com.torrimex.util.ControlStyle.WINSTYLE;
        }

        public static bool NoBorder(this com.torrimex.util.ControlStyle ctrlDim)
        {
            return ctrlDim == com.torrimex.util.ControlStyle.NO_BORDER;
        }


        /// <summary>
        /// Control-level frames only; form-level framesets are tested by IsFrameSet.
        /// </summary>
        public static bool IsFrameSetCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlFramesetFrame || modelType == TorriMex.Studio.Property.ModelType.CtrlRcFrame;
        }

        /// <summary>
        /// True for the rich client form and for its frameset form.
        /// </summary>
        public static bool IsRCFormOrFrameSet(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormRcFrameset || modelType == Property.ModelType.FormRichClient;
        }

        /// <summary>
        /// Matches a dedicated model type, whereas IsMDIForm detects MDI from the window type, so
        /// the two tests can disagree.
        /// </summary>
        public static bool IsRCMDIForm(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.FormRichClientMdiFrame);
        }

        public static bool IsHyperText(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlBrowserHyperText;
        }

        public static bool IsJavaCtrl(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.CtrlHtmlJava;
        }

        public static bool IsRichClientFrameSet(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormRcFrameset;
        }

        /// <summary>
        /// Three frameset forms across families; IsGUIFrameSet and IsRichClientFrameSet each pick
        /// out one of them.
        /// </summary>
        public static bool IsFrameSet(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormGui0Frameset ||
                   modelType == TorriMex.Studio.Property.ModelType.FormRcFrameset ||
                   modelType == TorriMex.Studio.Property.ModelType.FormFrameset;
        }

        public static bool IsMerge(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormMerge;
        }

        public static bool IsGUIFrameSet(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.FormGui0Frameset);
        }

        public static bool IsRichClient(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.FormRichClient);
        }

        public static bool IsWebClient(this TorriMex.Studio.Property.ModelType modelType)
        {
            return (modelType == TorriMex.Studio.Property.ModelType.FormWebClient);
        }

        /// <summary>
        /// True for the Gui0 form and its frameset form.
        /// </summary>
        public static bool IsGUI0OrGui0Frameset(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormGui0Frameset || modelType == TorriMex.Studio.Property.ModelType.FormGui0;
        }

        /// <summary>
        /// Maps a verify mode to a localized dialog title by resource key.
        /// </summary>
        public static string GetVerifyTitleByVerifyModeStrings(this com.torrimex.util.VerifyMode verifyMode)
        {
            string verifyTitle = "";

            // Modes that no case lists fall through the switch and return the initial empty
            // string.
            switch (verifyMode)
            {
                // Error and range verification share the same "Error_s" title.
                case com.torrimex.util.VerifyMode.ERROR_VERIFY:
                case com.torrimex.util.VerifyMode.RANGE_VERIFY:
                    verifyTitle = Localization.GetStringByKey("Error_s");
                    break;
                case com.torrimex.util.VerifyMode.WARNING_VERIFY:
                    verifyTitle = Localization.GetStringByKey("Warning_s");
                    break;
            }
            return verifyTitle;
        }

        /// <summary>
        /// Chooses which pick list applies to a trigger type.
        /// </summary>
        public static Project.ZoomType GetZoomType(this com.torrimex.util.TriggerType triggerType)
        {
            // This initial value also covers any trigger type that no case lists.
            Project.ZoomType zoomType = Project.ZoomType.Undefined;
            switch (triggerType)
            {
                // These trigger types are mapped explicitly to Undefined, the same result as an
                // unlisted type.
                case com.torrimex.util.TriggerType.NONE:
                case com.torrimex.util.TriggerType.RANGE:
                case com.torrimex.util.TriggerType.CONTROL_VALIDATION:
                    zoomType = Project.ZoomType.Undefined;
                    break;
                // Expression and picture triggers share the expression pick list.
                case com.torrimex.util.TriggerType.EXPRESSION:
                case com.torrimex.util.TriggerType.PICTURE:
                    zoomType = Project.ZoomType.SelectExpression;
                    break;
                case com.torrimex.util.TriggerType.INTERNAL_EVENT:
                    zoomType = Project.ZoomType.SelectInternalEvent;
                    break;
                case com.torrimex.util.TriggerType.SYSTEM_EVENT:
                    zoomType = Project.ZoomType.SelectSystemEvent;
                    break;
                case com.torrimex.util.TriggerType.USER_EVENT:
                    zoomType = Project.ZoomType.SelectUserEvent;
                    break;
                // A default value trigger opens the variable pick list.
                case com.torrimex.util.TriggerType.DEFAULT_VALUE:
                    zoomType = Project.ZoomType.SelectVariable;
                    break;
            }

            return zoomType;
        }
        /// <summary>
        /// Lists thirteen form model types by name. There is no range, so a new form type must be
        /// added here explicitly.
        /// </summary>
        public static bool IsForm(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormBrowser ||
                     modelType == TorriMex.Studio.Property.ModelType.FormFrameset ||
                     modelType == TorriMex.Studio.Property.ModelType.FormGui0 ||
                     modelType == TorriMex.Studio.Property.ModelType.FormGui0Frameset ||
                     modelType == TorriMex.Studio.Property.ModelType.FormGui1 ||
                     modelType == TorriMex.Studio.Property.ModelType.FormGuiDisplayMdiFrame ||
                     modelType == TorriMex.Studio.Property.ModelType.FormHtml ||
                     modelType == TorriMex.Studio.Property.ModelType.FormMerge ||
                     modelType == TorriMex.Studio.Property.ModelType.FormRcFrameset ||
                     modelType == TorriMex.Studio.Property.ModelType.FormRichClient ||
                     modelType == TorriMex.Studio.Property.ModelType.FormRichClientMdiFrame ||
                     modelType == TorriMex.Studio.Property.ModelType.FormText ||
                     modelType == TorriMex.Studio.Property.ModelType.FormWebClient;
        }
        public static bool IsHtmlForm(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormHtml;
        }
        public static bool IsFormTextBased(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormText;
        }

        public static bool IsFormGui1(this TorriMex.Studio.Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormGui1;
        }

        public static bool IsGui0(this Property.ModelType modelType)
        {
            return modelType == TorriMex.Studio.Property.ModelType.FormGui0;
        }

        /// <summary>
        /// Seven of the thirteen IsForm types qualify. FormBrowser, FormFrameset, FormHtml,
        /// FormMerge, FormGuiDisplayMdiFrame and FormRichClientMdiFrame do not.
        /// </summary>
        public static bool IsSupportedForHybridStudio(this Property.ModelType modelType)
        {
            return IsGui0(modelType) || IsRichClient(modelType) || IsGUIFrameSet(modelType) || IsRichClientFrameSet(modelType) || IsFormTextBased(modelType) || IsFormGui1(modelType) || IsWebClient(modelType);
        }
        /// <summary>
        /// Not an extension method, so call it as EnumsExtention.IsMDIForm(type, window). Both
        /// conditions must hold: FormGui0 with WindowType.MDI gives true and FormGui1 with MDI
        /// gives false. FormRichClientMdiFrame gives false whatever the window type, because only
        /// FormGui0 and FormRichClient pass the first test.
        /// </summary>
        public static bool IsMDIForm(Property.ModelType modelType, com.torrimex.util.WindowType windowType)
        {
            return ((IsGui0(modelType) || IsRichClient(modelType)) && windowType == com.torrimex.util.WindowType.MDI);
        }
        /// <summary>
        /// Builds the pick list title key from the zoom type name.
        /// </summary>
        public static string GetTitle(this TorriMex.Studio.Project.ZoomType zoomType)
        {
            // For example, ZoomType.SelectVariable yields the key "SelectVariablePickListTitle_s".
            string title = Localization.GetStringByKey(string.Format("{0}{1}", zoomType.ToString(), "PickListTitle_s"));

            // Only an exact empty string from the lookup triggers the fixed fallback title.
            if (title == "")
            {
                title = "NotImplemenetedTitle";
            }
            return title;
        }
    }
}
