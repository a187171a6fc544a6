/*
 * Fills a ModelsDataManager with two fixed catalogs. The first links each control model type to
 * the form model type it belongs to and a one-character attribute. The second describes each
 * designer control class: its toolbox caption, whether it is shown in the toolbox, and the model
 * types it may represent. Each public Register method is a flat list of calls that build a new
 * descriptor and pass it through a one-line wrapper to the manager given at construction, which is
 * the only state held here. Neither method reads from the manager or checks the other's entries,
 * so the two catalogs agree only as far as their hand-written lists do.
 */
using System.Collections.Generic;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.Models
{
    /// <summary>
    /// Holds no data of its own. Everything it describes goes into the shared ModelsDataManager, so
    /// whatever reads that manager sees these registrations.
    /// </summary>
    internal class ModelsDataRegistrator
    {
        /// <summary>
        /// The only field. Every registration goes here, so this class keeps no copy of what it
        /// registered and cannot report it back.
        /// </summary>
        private readonly ModelsDataManager modelsDataManager;

        /// <summary>
        /// The manager is stored as given, with no null check. A null argument only shows up as a
        /// NullReferenceException on the first Register call.
        /// </summary>
        public ModelsDataRegistrator(ModelsDataManager modelsDataManager)
        {
            this.modelsDataManager = modelsDataManager;
        }

        /// <summary>
        /// Registers 62 control model types, grouped by the form model type they belong to: 20
        /// under FormGui0, 7 under FormGui1, 3 under FormText, 1 under FormFrameset, 19 under
        /// FormRichClient and 12 under FormWebClient. Only control types are registered here; form
        /// types appear only in RegisterDesignerControlsData. Each call builds its own new
        /// ModelDescription. What happens when this method runs twice, or when a type is registered
        /// again, is decided by ModelsDataManager.RegisterModel.
        /// </summary>
        public void RegisterModels()
        {
            // A ModelAttr letter means something only together with FormModelType. No letter
            // repeats within any one form type's block, but letters recur across blocks, and the
            // same kind of control can get different letters. For example, a table is 'L' under
            // FormGui0, 'E' under FormGui1 and 'K' under FormRichClient and FormWebClient. The
            // letter 'E' alone is a Gui0 checkbox, a Gui1 table or a rich-client checkbox. Reusing
            // a letter inside one block would give two control types the same form-and-letter
            // pair.
            RegisterModel(Property.ModelType.CtrlGui0Radio, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'F' });
            RegisterModel(Property.ModelType.CtrlGui0Static, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'C' });
            RegisterModel(Property.ModelType.CtrlGui0Table, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'L' });
            RegisterModel(Property.ModelType.CtrlGui0Column, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'M' });
            RegisterModel(Property.ModelType.CtrlGui0Edit, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'B' });
            RegisterModel(Property.ModelType.CtrlGui0Tab, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'G' });
            RegisterModel(Property.ModelType.CtrlGui0Image, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'N' });
            RegisterModel(Property.ModelType.CtrlGui0Listbox, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'H' });
            RegisterModel(Property.ModelType.CtrlGui0Line, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'J' });
            RegisterModel(Property.ModelType.CtrlGui0Ole2, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'O' });
            RegisterModel(Property.ModelType.CtrlGui0PushButton, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'D' });
            RegisterModel(Property.ModelType.CtrlGui0Combobox, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'I' });
            RegisterModel(Property.ModelType.CtrlGui0Slider, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'K' });
            RegisterModel(Property.ModelType.CtrlGui0Checkbox, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'E' });
            RegisterModel(Property.ModelType.CtrlGui0RichEdit, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'P' });
            RegisterModel(Property.ModelType.CtrlGui0Tree, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'Q' });
            RegisterModel(Property.ModelType.CtrlGui0Activex, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'R' });
            RegisterModel(Property.ModelType.CtrlGui0Subform, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'S' });
            RegisterModel(Property.ModelType.CtrlGui0Dotnet, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'T' });
            RegisterModel(Property.ModelType.CtrlGui0Browser, new ModelDescription { FormModelType = Property.ModelType.FormGui0, ModelAttr = 'U' });
            
            // The FormGui1 block uses only the letters 'B' to 'H': edit 'B', static 'C', line 'D',
            // table 'E', column 'F', image 'G', rich edit 'H'. Beyond edit and static, its letters
            // do not line up with the Gui0 block above.
            RegisterModel(Property.ModelType.CtrlGui1Static, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'C' });
            RegisterModel(Property.ModelType.CtrlGui1Table, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'E' });
            RegisterModel(Property.ModelType.CtrlGui1Column, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'F' });
            RegisterModel(Property.ModelType.CtrlGui1Edit, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'B' });
            RegisterModel(Property.ModelType.CtrlGui1Image, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'G' });
            RegisterModel(Property.ModelType.CtrlGui1Line, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'D' });
            RegisterModel(Property.ModelType.CtrlGui1RichEdit, new ModelDescription { FormModelType = Property.ModelType.FormGui1, ModelAttr = 'H' });
            
            // Text forms use the same three letters as the matching Gui1 controls: edit 'B',
            // static 'C', line 'D'. A Gui0 line is 'J' instead.
            RegisterModel(Property.ModelType.CtrlTextStatic, new ModelDescription { FormModelType = Property.ModelType.FormText, ModelAttr = 'C' });
            RegisterModel(Property.ModelType.CtrlTextEdit, new ModelDescription { FormModelType = Property.ModelType.FormText, ModelAttr = 'B' });
            RegisterModel(Property.ModelType.CtrlTextLine, new ModelDescription { FormModelType = Property.ModelType.FormText, ModelAttr = 'D' });
            
            // The frameset form registers one control, the frame, at 'B'. The CtrlGui0Frame and
            // CtrlRcFrame types, which the designer data maps to frame controls, get no
            // ModelDescription in this method.
            RegisterModel(Property.ModelType.CtrlFramesetFrame, new ModelDescription { FormModelType = Property.ModelType.FormFrameset, ModelAttr = 'B' });
            
            // Rich-client letters match FormGui0 for the eight basic controls 'B' to 'I': edit,
            // label/static, push button, checkbox, radio, tab, listbox, combobox. After that they
            // diverge. A subform is 'S' under FormGui0 but 'N' here, and 'J' is a Gui0 line but a
            // rich-client group.
            RegisterModel(Property.ModelType.CtrlRichClientPushButton, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'D' });
            RegisterModel(Property.ModelType.CtrlRichClientEdit, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'B' });
            RegisterModel(Property.ModelType.CtrlRichClientLabel, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'C' });
            RegisterModel(Property.ModelType.CtrlRichClientCombobox, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'I' });
            RegisterModel(Property.ModelType.CtrlRichClientListbox, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'H' });
            RegisterModel(Property.ModelType.CtrlRichClientRadio, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'F' });
            RegisterModel(Property.ModelType.CtrlRichClientImage, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'M' });
            RegisterModel(Property.ModelType.CtrlRichClientCheckbox, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'E' });
            RegisterModel(Property.ModelType.CtrlRichClientGroup, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'J' });
            RegisterModel(Property.ModelType.CtrlRichClientTab, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'G' });
            RegisterModel(Property.ModelType.CtrlRichClientTable, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'K' });
            RegisterModel(Property.ModelType.CtrlRichClientColumn, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'L' });
            RegisterModel(Property.ModelType.CtrlRichClientSubform, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'N' });
            RegisterModel(Property.ModelType.CtrlRichClientBrowser, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'O' });
            RegisterModel(Property.ModelType.CtrlRichClientTree, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'P' });
            RegisterModel(Property.ModelType.CtrlRichClientRichEdit, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'S' });
            RegisterModel(Property.ModelType.CtrlRichClientRichText, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'T' });
            RegisterModel(Property.ModelType.CtrlRichClientLine, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'Q' });
            RegisterModel(Property.ModelType.CtrlRichClientDotnet, new ModelDescription { FormModelType = Property.ModelType.FormRichClient, ModelAttr = 'U' });
            
            // Web-client entries reuse the rich-client letter for every control the two blocks
            // share, for example button 'D', table 'K' and subform 'N'. The block has 12 entries
            // and no column, tree, browser, rich edit, rich text, line or .NET entry.
            RegisterModel(Property.ModelType.CtrlWebClientButton, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'D' });
            RegisterModel(Property.ModelType.CtrlWebClientEdit, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'B' });
            RegisterModel(Property.ModelType.CtrlWebClientLabel, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'C' });
            RegisterModel(Property.ModelType.CtrlWebClientCombobox, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'I' });
            RegisterModel(Property.ModelType.CtrlWebClientListbox, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'H' });
            RegisterModel(Property.ModelType.CtrlWebClientRadio, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'F' });
            RegisterModel(Property.ModelType.CtrlWebClientImage, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'M' });
            RegisterModel(Property.ModelType.CtrlWebClientCheckbox, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'E' });
            RegisterModel(Property.ModelType.CtrlWebClientGroup, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'J' });
            RegisterModel(Property.ModelType.CtrlWebClientTab, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'G' });
            RegisterModel(Property.ModelType.CtrlWebClientTable, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'K' });
            RegisterModel(Property.ModelType.CtrlWebClientSubform, new ModelDescription { FormModelType = Property.ModelType.FormWebClient, ModelAttr = 'N' });
        }

        /// <summary>
        /// Registers 31 designer control descriptors. Each names its designer class only as a Type,
        /// so no control is created here. The allowed lists overlap. CtrlGui1Static, for example,
        /// is listed by DesignerLabel, DesignerIOGroup, DesignerRichText and all three
        /// DesignerShape entries, and this class does not choose between them. Entries that leave
        /// ShownInToolbox unset take the default defined by DesignerControlTypeData.
        /// </summary>
        public void RegisterDesignerControlsData()
        {
            // Covers the static or label type of all five control families registered in
            // RegisterModels: Gui0, Gui1, text, rich-client and web-client.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Label_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerLabel),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Static,
                    Property.ModelType.CtrlGui1Static,
                    Property.ModelType.CtrlTextStatic,
                    Property.ModelType.CtrlRichClientLabel,
                    Property.ModelType.CtrlWebClientLabel
                }
            });
            
            // No web-client type is listed, in line with RegisterModels having no web-client line
            // type.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Line_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerLine),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Line,
                    Property.ModelType.CtrlRichClientLine,
                    Property.ModelType.CtrlGui1Line,
                    Property.ModelType.CtrlTextLine
                }
            });
            
            // The web-client model type is named CtrlWebClientButton, not PushButton like the
            // other two. A search for PushButton will not find it.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.PushButton_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerPushButton),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0PushButton,
                    Property.ModelType.CtrlRichClientPushButton,
                    Property.ModelType.CtrlWebClientButton
                }
            });
            
            // Two entries share the Edit caption. This one takes the Gui1 and text-form edits, and
            // the next takes the Gui0, rich-client and web-client edits. The two lists share no
            // type, so which designer class applies depends on the form family.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Edit_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTextBox),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui1Edit,
                    Property.ModelType.CtrlTextEdit
                }
            });

            // Has the same caption as the previous entry, so the caption alone does not show which
            // of the two edit entries is meant; CreatedControlType and AllowedModelTypes do.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Edit_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTextBoxExt),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Edit,
                    Property.ModelType.CtrlRichClientEdit,
                    Property.ModelType.CtrlWebClientEdit
                }
            });
            
            // Only Gui0, rich-client and web-client have tab model types in RegisterModels. Gui1
            // and text forms have none.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Tab_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTabControl),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Tab,
                    Property.ModelType.CtrlRichClientTab,
                    Property.ModelType.CtrlWebClientTab
                }
            });
            
            // Unlike most entries, the allowed types here are form model types, not control types.
            // Within this class, FormRichClientMdiFrame appears only in this list. This entry
            // shares its caption with the IODesignerForm entry, but the two lists are disjoint.
            // Each of those eight form types is therefore allowed by exactly one of the two form
            // designer classes.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Form_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerForm),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.FormGui0,
                    Property.ModelType.FormRichClient,
                    Property.ModelType.FormRichClientMdiFrame,
                    Property.ModelType.FormWebClient
                }
            });
            
            // FormMerge appears only in this entry. FormFrameset is the form type RegisterModels
            // uses for CtrlFramesetFrame.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Form_s,
                CreatedControlType = typeof(FormDesignerControls.IODesignerForm),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.FormGui1,
                    Property.ModelType.FormText,
                    Property.ModelType.FormFrameset,
                    Property.ModelType.FormMerge
                }
            });
            
            // Lists the table types of four families; text and frameset forms register no table.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Table_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTableControlPanel),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Table,
                    Property.ModelType.CtrlRichClientTable,
                    Property.ModelType.CtrlGui1Table,
                    Property.ModelType.CtrlWebClientTable
                }
            });
            
            // Each allowed type is the column partner of a table type in the previous entry, in
            // the same family order. ShownInToolbox is false here, as it is for ActiveX, OLE and
            // the generic Shape entry. The entry still maps the column types to
            // DesignerTableColumn.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Column_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTableColumn),
                ShownInToolbox = false,
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Column,
                    Property.ModelType.CtrlRichClientColumn,
                    Property.ModelType.CtrlGui1Column,
                    Property.ModelType.CtrlWebClientColumn
                }
            });
            
            // Combo boxes exist only for Gui0, rich-client and web-client forms in RegisterModels,
            // so those three are listed.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.ComboBox_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerFlexiHeightComboBox),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlRichClientCombobox,
                    Property.ModelType.CtrlGui0Combobox,
                    Property.ModelType.CtrlWebClientCombobox
                }
            });
            
            // Covers the same three families as the push button and combo box entries; Gui1 and
            // text forms register no checkbox.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.CheckBox_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerCheckBox),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Checkbox,
                    Property.ModelType.CtrlRichClientCheckbox,
                    Property.ModelType.CtrlWebClientCheckbox
                }
            });
            
            // Covers the radio types of the Gui0, rich-client and web-client families; none is
            // registered for Gui1 or text forms.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Radiobutton_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerRadioPanel),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Radio,
                    Property.ModelType.CtrlRichClientRadio,
                    Property.ModelType.CtrlWebClientRadio
                }
            });
            
            // Covers the listbox types of the same three families as the checkbox and radio
            // entries.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.ListBox_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerListBox),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Listbox,
                    Property.ModelType.CtrlRichClientListbox,
                    Property.ModelType.CtrlWebClientListbox
                }
            });

            // RegisterModels has no web-client tree, so only two families are listed.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Tree_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerTree),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Tree,
                    Property.ModelType.CtrlRichClientTree
                }
            });
            
            // FormGui0 registers no group model type, and this entry lists CtrlGui0Static for
            // Gui0, a type DesignerLabel and DesignerRichText also list. The Gui1 counterpart is
            // the DesignerIOGroup entry below, which shares this caption.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Group_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerGroup),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Static,
                    Property.ModelType.CtrlRichClientGroup,
                    Property.ModelType.CtrlWebClientGroup
                }
            });
            
            // Allows only Gui1 statics. It has the same caption as the previous group entry, but
            // the two lists share no type.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Group_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerIOGroup),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui1Static
                }
            });
            
            // Covers subforms for Gui0, rich-client and web-client. Their attribute letters differ
            // ('S' under FormGui0, 'N' under the other two), but one designer class serves all
            // three.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Subform_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerSubForm),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Subform,
                    Property.ModelType.CtrlRichClientSubform,
                    Property.ModelType.CtrlWebClientSubform
                }
            });
            
            // Hidden from the toolbox and tied to the single CtrlGui0Activex type.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.ActiveX_s,
                ShownInToolbox = false,
                CreatedControlType = typeof(FormDesignerControls.DesignerActiveX),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Activex
                }
            });
            
            // Covers images in four families, including Gui1. Text forms register no image.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.ImageControl_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerImageControl),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Image,
                    Property.ModelType.CtrlRichClientImage,
                    Property.ModelType.CtrlGui1Image,
                    Property.ModelType.CtrlWebClientImage
                }
            });

            // Lists only the rich-client and Gui0 browser types; RegisterModels has no browser for
            // the other families.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Browser_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerBrowser),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlRichClientBrowser,
                    Property.ModelType.CtrlGui0Browser
                }
            });
            
            // Covers rich edit for Gui0, rich-client and Gui1, the three families where
            // RegisterModels defines a rich edit type.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.RichEdit_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerRichEdit),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0RichEdit,
                    Property.ModelType.CtrlRichClientRichEdit,
                    Property.ModelType.CtrlGui1RichEdit
                }
            });
            
            // Rich-client has its own RichText model type, but Gui0 and Gui1 list their Static
            // types here. That adds one more designer candidate for those static types.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.RichText_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerRichText),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Static,
                    Property.ModelType.CtrlRichClientRichText,
                    Property.ModelType.CtrlGui1Static
                }
            });
            
            // The allowed types, FormGui0Frameset and FormRcFrameset, are form types that get no
            // entry from RegisterModels. They are distinct from FormFrameset, which RegisterModels
            // uses for CtrlFramesetFrame and which IODesignerForm lists.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Frameset_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerFormFrameSet),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.FormGui0Frameset,
                    Property.ModelType.FormRcFrameset
                }
            });
            
            // This entry and the next list the same two frame model types with different designer
            // classes and captions. CtrlGui0Frame and CtrlRcFrame therefore each have two
            // candidate designer controls.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.FramesetControl_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerFrameSet),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Frame,
                    Property.ModelType.CtrlRcFrame
                }
            });
            
            // Uses the same allowed list as the DesignerFrameSet entry above; only the caption and
            // created class differ.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Frame_s,
                CreatedControlType = typeof(FormDesignerControls.DesignerFrame),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Frame,
                    Property.ModelType.CtrlRcFrame
                }
            });
            
            // The only created type here whose name does not begin with Designer. It covers the
            // Gui0 and rich-client .NET model types, the two families RegisterModels defines them
            // for.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Dotnet_s,
                CreatedControlType = typeof(FormDesignerControls.DotNetControlWrapper),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Dotnet,
                    Property.ModelType.CtrlRichClientDotnet
                }
            });
            
            // OLE is kept out of the toolbox.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Ole_s,
                ShownInToolbox = false,
                CreatedControlType = typeof(FormDesignerControls.DesignerOle),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui0Ole2
                }
            });
            
            // Three entries create DesignerShape and differ only in caption, visibility and
            // allowed types. Ellipse allows Gui1 statics only, Rect allows Gui1 and text statics,
            // and the hidden Shape entry has the same types as Rect. Because CreatedControlType is
            // the same in all three, the caption is what tells them apart.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Ellipse_s,
                ShownInToolbox = true,
                CreatedControlType = typeof(FormDesignerControls.DesignerShape),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui1Static
                }
            });
            
            // Unlike Ellipse, this entry also allows CtrlTextStatic, so text forms get a rectangle
            // but no ellipse.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Rect_s,
                ShownInToolbox = true,
                CreatedControlType = typeof(FormDesignerControls.DesignerShape),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui1Static,
                    Property.ModelType.CtrlTextStatic
                }
            });
            
            // Set to false, like the OLE entry, while the two shape entries above set true
            // explicitly. Its allowed types match the Rect entry exactly.
            RegisterDesignerControl(new DesignerControlTypeData
            {
                ToolboxItemText = Resources.Shape_s,
                ShownInToolbox = false,
                CreatedControlType = typeof(FormDesignerControls.DesignerShape),
                AllowedModelTypes = new List<Property.ModelType>
                {
                    Property.ModelType.CtrlGui1Static,
                    Property.ModelType.CtrlTextStatic
                }
            });
        }

        /// <summary>
        /// Private pass-through with no validation of its own. A repeated or unexpected model type
        /// is handled, or not, only by ModelsDataManager.RegisterModel.
        /// </summary>
        private void RegisterModel(Property.ModelType modelType, ModelDescription modelDescription)
        {
            modelsDataManager.RegisterModel(modelType, modelDescription);
        }

        /// <summary>
        /// Public, unlike RegisterModel, so code holding this registrator can add designer entries
        /// beyond the fixed list. The descriptor is forwarded as is, with no null check here.
        /// </summary>
        public void RegisterDesignerControl(DesignerControlTypeData designerControlData)
        {
            modelsDataManager.RegisterDesignerControl(designerControlData);
        }
    }
}
