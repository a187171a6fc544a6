/*
 * Turns one designer form or control into a tree of plain objects for the web client generator, by
 * filling the public fields props, style, coordinates, hint, controlType and children. Every
 * constructor does all of its work at once by calling Build. Property values go through lookup
 * tables and GetPropertySerializationValue, which drops defaults and wraps expression or
 * multilingual values. Child objects are built recursively, and the rule for finding them depends
 * on whether the control is a tab folder, table, column or other container. Each tab folder gets
 * one synthetic child per tab page. After children are gathered, AddChildrenRowIndicator tags the
 * ones that share a visual line with a common id and sorts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;

using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Picture;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    /// <summary>
    /// A single node of the serialized tree. The public fields are the output, and they are
    /// complete once the constructor returns.
    /// </summary>
    public class ControlInfoForJson
    {
        /// <summary>
        /// Key written into a child's props. Its value is LINE_PROP followed by a y coordinate,
        /// such as "line120". CompareChildrenByLine strips LINE_PROP's length to parse the number
        /// back.
        /// </summary>
        private const string LINE_INDICATOR = "common_line_id";
        private const string LINE_PROP = "line";

        /// <summary>
        /// Written as "row_editing_type" for buttons inside a table. BuildRowEditingType chooses
        /// the value from the button's trigger.
        /// </summary>
        private enum RowEditingTypes
        {
            NoneRowEditing,
            EnterRowEditing,
            CancelRowEditing,
            SaveRowEditing
        }

        /// <summary>
        /// The designer item being serialized. For a tab page object it is the owning tab folder,
        /// not a page.
        /// </summary>
        private IDesignerComponentData componentData;
        /// <summary>
        /// Set only by the parameterless Build, so a tab page object keeps the enum's default value
        /// here.
        /// </summary>
        private ModelType modelType;
        /// <summary>
        /// Always allocated. Unlike style, coordinates and children, it is never null.
        /// </summary>
        public Dictionary<string, object> props = new Dictionary<string, object>();
        /// <summary>
        /// Created lazily by BuildStyle or BuildAlignment, and stays null when neither has a value
        /// to write.
        /// </summary>
        public Dictionary<string, object> style;
        /// <summary>
        /// Created lazily and filled by BuildCoordinates. The line grouping and sorting read "x",
        /// "y" and "height" from it as long values.
        /// </summary>
        public Dictionary<string, object> coordinates;
        public HintInfo hint;
        public string controlType;
        /// <summary>
        /// Stays null unless one of the child-adding methods runs.
        /// </summary>
        public List<ControlInfoForJson> children;
        /// <summary>
        /// Stops recursion into descendants when false. Tab folders still create their page
        /// objects, but those pages then get no children.
        /// </summary>
        private bool includeChildren = true;

        /// <summary>
        /// Style properties copied into style. A null name means the JSON key is the property's
        /// display name, lowercased with spaces turned into underscores.
        /// </summary>
        private Dictionary<PropType, string> serializedStyles = new Dictionary<PropType, string>
        {
            { PropType.Font, null },
            { PropType.Color, null },
            { PropType.Border, null },
            { PropType.FocusColor, null },
            { PropType.BorderColor, null },
            { PropType.Style3d, "border_style"},
            { PropType.LineDivider, null }
        };
        /// <summary>
        /// Properties copied into props by BuildProps, with the same naming rule as
        /// serializedStyles. Name and FormName both write the key "id".
        /// </summary>
        private Dictionary<PropType, string> serializedProps = new Dictionary<PropType, string>
        {
            { PropType.Name, "id" },
            { PropType.FormName, "id" },
            { PropType.Visible, null },
            { PropType.Enabled, null },
            { PropType.ButtonStyle, null },
            { PropType.Tooltip, null },
            { PropType.Hebrew, "rtol" },
            { PropType.TabIn, null },
            { PropType.TabOrder, null },
            { PropType.MustInput, "must_input" },
            { PropType.Modifiable, null },
            { PropType.AllowParking, null },
            { PropType.Password, "password_edit" },
            { PropType.SelectionMode, null },
            { PropType.Label, null },
            { PropType.Wallpaper, null },
            { PropType.Text, null },
            { PropType.RowHeight, "table_row_height" },
            { PropType.ColumnTitle, null },
            { PropType.TabControlSide, null },
            { PropType.WebStyle, null },
            { PropType.TitleHeight, "table_title_height" },
            { PropType.WindowType, null },
            { PropType.IsRouterOutlet, null },
            { PropType.DefaultOutlet, "default_outlet"},
            { PropType.WallpaperStyle, null},
            { PropType.SortColumn, null},
            { PropType.CustomProperties, "custom_properties" },
            { PropType.ShowZoomButton, "show_zoom_button"},
            { PropType.ZoomButtonTooltip, "zoom_button_tooltip"}
        };
        /// <summary>
        /// The JSON keys come from lowercased display names. Later code expects these to include
        /// "x", "y" and "height".
        /// </summary>
        private PropType[] serializedCoordinates = 
        {
            PropType.Left,
            PropType.Top,
            PropType.Width,
            PropType.Height
        };
        /// <summary>
        /// Properties that, under multilingual support and with data, are sent only as an
        /// expression marker instead of their literal value.
        /// </summary>
        private PropType[] multilingualProps =
        {
            PropType.Tooltip,
            PropType.Label,
            PropType.Hint,
            PropType.Text,
            PropType.Format,
            PropType.ColumnTitle
        };
        /// <summary>
        /// Model types missing from this map produce an object with only an empty props.
        /// FormWebClient is listed only so forms pass the check in Build, and a form's controlType
        /// stays null.
        /// </summary>
        private Dictionary<ModelType, MgControlType> ModelToControlType = new Dictionary<ModelType, MgControlType>
        {
            {ModelType.CtrlWebClientEdit, MgControlType.CTRL_TYPE_EDIT },
            {ModelType.CtrlWebClientLabel, MgControlType.CTRL_TYPE_LABEL },
            {ModelType.CtrlWebClientButton, MgControlType.CTRL_TYPE_PUSH_BUTTON },
            {ModelType.CtrlWebClientCombobox, MgControlType.CTRL_TYPE_COMBO },
            {ModelType.CtrlWebClientListbox, MgControlType.CTRL_TYPE_LIST },
            {ModelType.CtrlWebClientRadio, MgControlType.CTRL_TYPE_RADIO_BUTTON },
            {ModelType.CtrlWebClientImage, MgControlType.CTRL_TYPE_PICTURE},
            {ModelType.CtrlWebClientCheckbox, MgControlType.CTRL_TYPE_CHECK_BOX},
            {ModelType.CtrlWebClientGroup, MgControlType.CTRL_TYPE_GROUP_BOX},
            {ModelType.CtrlWebClientTab, MgControlType.CTRL_TYPE_TAB_FOLDER},
            {ModelType.CtrlWebClientTable, MgControlType.CTRL_TYPE_TABLE},
            {ModelType.CtrlWebClientColumn, MgControlType.CTRL_TYPE_COLUMN},
            {ModelType.CtrlWebClientSubform, MgControlType.CTRL_TYPE_SUBFORM},
            {ModelType.CtrlWebClientLine, MgControlType.CTRL_TYPE_HORIZONTAL_LINE},
            {ModelType.FormWebClient, MgControlType.CTRL_TYPE_UNKNOWN }
        };

        /// <summary>
        /// Builds the node at once. When includeChildren is false, only this control is serialized
        /// (a tab folder still gets its pages).
        /// </summary>
        public ControlInfoForJson(IDesignerComponentData item, bool includeChildren)
        {
            this.includeChildren = includeChildren;
            this.componentData = item;
            Build();
        }

        /// <summary>
        /// Default form that serializes the whole subtree.
        /// </summary>
        public ControlInfoForJson(IDesignerComponentData item) : this(item, true) { }

        /// <summary>
        /// Builds a synthetic tab page object for one layer (counted from 1) of the tab folder
        /// parentTab. When recursive is true, it collects that page's controls.
        /// </summary>
        public ControlInfoForJson(IDesignerComponentData parentTab, int layer, bool recursive)
        {
            includeChildren = recursive;
            this.componentData = parentTab;
            Build(layer);
        }

        /// <summary>
        /// The page's "id" is the tab folder's name, so all pages of one folder share it and differ
        /// only by "layer". 'Z' is the control type that marks a page.
        /// </summary>
        private void Build(int layer)
        {
            controlType = 'Z'.ToString();
            props["layer"] = layer;
            props["id"] = componentData.PropList.Name;

            // recursively add other children
            if (includeChildren && componentData.Children != null)
            {
                children = new List<ControlInfoForJson>();
                AddTabPageChildren(layer);
            }
        }

        /// <summary>
        /// Builds an ordinary control or form: props, style, coordinates, alignment, hint, then
        /// children. It returns early for unmapped model types.
        /// </summary>
        private void Build()
        {
            modelType = componentData.PropList.ModelType;

            if (!ModelToControlType.ContainsKey(modelType))
            {
                return;
            }

            if (modelType != ModelType.FormWebClient)
            {
                // The MgControlType's numeric value is used as a character code, giving a
                // one-character control type string.
                controlType = Convert.ToChar((int)ModelToControlType[modelType]).ToString();
            }

            // Saved so the finally block can restore the thread's UI culture.
            string langTag = Thread.CurrentThread.CurrentUICulture.Name;

            try
            {
                // In a Japanese environment with the UI culture exactly "ja-JP", the build runs
                // under en-US. Several JSON keys are taken from property display names, so those
                // names are read under en-US. ClearProperties(false) is called here and again in
                // finally.
                if (StudioEnvironment.IsJapanese)
                {
                    if (langTag.CompareTo("ja-JP") == 0)
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    }
                    componentData.ClearProperties(false);
                }

                BuildProps();
                BuildStyle();
                BuildCoordinates();
                BuildAlignment();
                BuildHint();

                // Tab folders always go through AddTabChildren. The others recurse only when
                // includeChildren is set: columns collect their in-cell controls, tables collect
                // only their columns, and everything else takes its direct children.
                ControlData controlData = componentData as ControlData;
                if (controlData != null && controlData.IsTab)
                {
                    AddTabChildren();
                }
                else if (includeChildren)
                {
                    if (controlData != null && controlData.IsColumn)
                    {
                        AddColumnChildren();
                        // Tables get no row indicator. Columns and standard containers group their
                        // children into lines.
                        AddChildrenRowIndicator();
                    }
                    else if (controlData != null && controlData.IsTable)
                    {
                        AddTableChildren();
                    }
                    else
                    {
                        AddStandardChildren();
                        AddChildrenRowIndicator();
                    } 
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Restores the saved culture only in the case where it was changed, even if
                // building threw.
                if (StudioEnvironment.IsJapanese)
                {
                    if (langTag.CompareTo("ja-JP") == 0)
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(langTag);
                    }
                    componentData.ClearProperties(false);
                }
            }
        }

        /// <summary>
        /// Add standard descendants including tables
        /// </summary>

        private void AddStandardChildren()
        {
            if (componentData.Children != null)
            {
                children = new List<ControlInfoForJson>();

                foreach (ControlData child in componentData.Children)
                {
                    children.Add(new ControlInfoForJson(child));
                }
            }
        }
         
        /// <summary>
        /// Only columns become a table's children. Controls placed inside columns are reached
        /// through AddColumnChildren.
        /// </summary>
        private void AddTableChildren()
        {
            if (componentData.Children != null)
            {
                children = new List<ControlInfoForJson>();

                foreach (ControlData child in componentData.Children)
                {
                    if (child.IsColumn)
                    {
                        children.Add(new ControlInfoForJson(child));
                    }
                }
            }
        }

        /// <summary>
        /// Scans every control of the parent form, not just the column's Children. It takes the
        /// table's non-column children whose Layer equals this column's Layer. The list is
        /// allocated even if nothing matches.
        /// </summary>
        private void AddColumnChildren()
        {
           children = new List<ControlInfoForJson>();
           foreach (ControlData child in ((ControlData)componentData).ParentForm.ControlsDataMEM.Items)
            {
                if (child.IsTableChild && !child.IsColumn && (child.PropList.Layer == componentData.PropList.Layer))
                {
                    children.Add(new ControlInfoForJson(child));
                }
            }
        }

        /// <summary>
        /// The number of tab pages comes from the entries in the folder's label. For example, a
        /// label that yields three entries creates pages with layers 1, 2 and 3, each built from
        /// the same folder data.
        /// </summary>
        private void AddTabChildren()
        {
            if (componentData.Children != null)
            {
                children = new List<ControlInfoForJson>();

                // Count the number of tab pages by counting the number of delimiters in the tab folder's label
                int count = ChoiceUtils.GetDisplayListFromString(((ControlData)componentData).PropList.Label).Count();

                for(int layer = 1; layer <= count; layer++)
                {
                    // create an object that represents the tab page
                    children.Add(new ControlInfoForJson(componentData, layer, includeChildren));
                }
            }
        }

        /// <summary>
        /// Runs on the tab folder's data, picking out the folder children that belong to this page,
        /// then groups them into lines.
        /// </summary>
        private void AddTabPageChildren(int layer)
        {
            foreach (ControlData child in componentData.Children)
            {
                // The **first** tab of every tab folder must contains all
                // the controls that are not belong to any specific tab.
                // child.Layer == 0 will be true for these controls
                if ((child.PropList.Layer == layer) || ((child.PropList.Layer == 0) && layer == 1))
                {
                    children.Add(new ControlInfoForJson(child));
                }
            }
            AddChildrenRowIndicator();
        }

        /// <summary>
        /// Writes props in a fixed order. The table-driven properties come first. Then special
        /// cases such as format, modifiable, validators and auto-complete add or overwrite keys.
        /// CustomValidator depends on this order, because it looks for a "validator" key set by
        /// SerializeFormat.
        /// </summary>
        private void BuildProps()
        {
            foreach (PropType propType in serializedProps.Keys)
            {
                SerializeProperty(propType);
            }

            SerializeTabOrder();
            SerializeFormat();
            SerializeModifiableSpecialCase();
            SerializeScrollBarSpecialCase();
            SerializeAttribute();
            SerializeCustomValidator();
            SerializeAutoCompleteMode();

            if (componentData is ControlData && ((ControlData)componentData).IsDescendentOfTable)
            {
                // Any control inside a table carries the form's table web style, so the client
                // knows the table's layout.
                var table =  ((ControlData)componentData).ParentForm.Table;
                props["is_table_child"] = true;
                props["web_style"] = table.PropList.WebStyle;

                // Celar folder row editing on button descendants 
                if (((ControlData)componentData).IsButton)
                {
                    // Only buttons inside a table get a row editing type.
                    props["row_editing_type"] = BuildRowEditingType();
                }
            }

            if (componentData is FormData)
            {
                // Forms also carry where their Angular component lives, its module name and a
                // unique component name.
                props["component_path"] = GetAngularComponentPath((FormData)componentData);
                props["module_name"] = GetModuleName();
                props["component_uniquename"] = GetAngularComponentUniqueName((FormData)componentData);
            }

            if (componentData is ControlData && ((ControlData)componentData).IsTable)
            {
                SerializeUnmodifiableDescendantsFlag();
            }
        }

        /// <summary>
        /// Finds the folder of the form's root task. It returns null for controls and when the
        /// header ISN is 0.
        /// </summary>
        private Folder GetFolder()
        {
            Folder folder = null;
            if (componentData is FormData)
            {
                int folderIsn = ((FormData)componentData).Task.Program.RootTask.TaskHeader.HeaderIsn;
                if (folderIsn != 0)
                {
                    folder = (Folder)ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.ByIsn(folderIsn);
                }
            }
            return folder;
        }
        /// <summary>
        /// Returns an empty string unless the folder is a web module. In that case it returns the
        /// folder's computed module name.
        /// </summary>
        public string GetModuleName()
        {
            string moduleName = "";
            Folder folder = GetFolder();
            if (folder != null && folder.IsWebModule)
            {
                moduleName = folder.CalcWebModuleName();
            }

            return moduleName;
        }
        /// <summary>
        /// Returns false when there is no folder, otherwise the folder's LoadOnDemand flag.
        /// </summary>
        public bool GetModuleIsLoadOnDemand()
        {
            bool moduleLoadOnDemand = false;
            Folder folder = GetFolder();
            if (folder != null)
            {
                moduleLoadOnDemand = folder.LoadOnDemand;
            }

            return moduleLoadOnDemand;
        }

        /// <summary>
        /// A plain folder adds "FolderName/" as a path prefix. A web module folder adds nothing
        /// here, because it shows up as module_name instead.
        /// </summary>
        public string GetComponentPath()
        {
            string path = "";
            Folder folder = GetFolder();
            if (folder != null && !folder.IsWebModule)
            {
                path = folder.Name + "/";
            }
            return path;
        }

        /// <summary>
        /// Appends each task name on the task path to the folder prefix. For example, folder
        /// "Orders" with tasks "Main" and "Edit" gives "Orders/Main/Edit/".
        /// </summary>
        private string GetAngularComponentPath(FormData formData)
        {
            string path = GetComponentPath();

            foreach (TaskHeader taskHeader in formData.Task.path) {
                path = path + taskHeader.Name +"/";
            }

            return path;
        }

        /// <summary>
        /// Joins the trimmed task names with "_", turns spaces and hyphens into underscores, and
        /// appends the form name. For example, "Main" and "Edit Line" with form "Form1" give
        /// "Main_Edit_Line_Form1". Concatenating onto the initial null yields just the string.
        /// </summary>
        private string GetAngularComponentUniqueName(FormData formData)
        {
            string name = null;
            foreach (TaskHeader taskHeader in formData.Task.path)
            {
                name = name + taskHeader.Name.Trim() + "_";
            }
            return name.Replace(' ', '_').Replace('-', '_') + formData.PropList.FormName;
        }

        /// <summary>
        /// Does nothing when the model lacks the property. The JSON key is the mapped name, or
        /// otherwise the display name lowercased with spaces turned into underscores. A null value
        /// writes no key.
        /// </summary>
        private void SerializeProperty(PropType propType)
        {
            if (componentData.PropList.IsPropertyExistsInModel(propType))
            {
                string propertyName = (serializedProps.ContainsKey(propType) && serializedProps[propType] != null) ? serializedProps[propType] : componentData.PropertiesViewModel.PropLines[propType].DisplayName.ToLower().Replace(' ', '_');

                // dont add label if it is expression
                bool addSimpleProp = true;
                // For a checkbox label that has an expression, addSimpleProp is passed as
                // skipDefaultValue. So that label is fetched without dropping a value equal to the
                // default.
                if ((modelType == ModelType.CtrlWebClientCheckbox) && (propType == PropType.Label) && componentData.PropertiesViewModel.PropertyHasExpression(propType))
                {
                    addSimpleProp = false;
                }
                object value = GetPropertySerializationValue(propType, addSimpleProp);
                if (value != null)
                {
                    props[propertyName] = value;
                }
            }
        }

        /// <summary>
        /// Sets "no_modifiable_descendants" only if every editable kind of table descendant has a
        /// Modifiable property that is false. Columns, statics, groups, buttons and images are
        /// ignored. The first modifiable control, or one lacking the property, ends the scan with
        /// no flag. With no qualifying controls, the flag is set.
        /// </summary>
        private void SerializeUnmodifiableDescendantsFlag()
        {
            foreach (ControlData child in ((ControlData)componentData).ParentForm.ControlsDataMEM.Items)
            {
                // Skip control, which should not be modifiable anyway
                if (child.IsDescendentOfTable && !child.IsColumn && !child.IsStatic && !child.IsGroup && !child.IsButton && !child.IsImage)
                {
                    if (!child.PropList.IsPropertyExistsInModel(PropType.Modifiable) || child.PropList.Modifiable)
                    {
                        return;
                    } 
                }
            }
            props["no_modifiable_descendants"] = true;
        }

        /// <summary>
        /// Tab order is sent only when the parent form uses AutoClient tabbing.
        /// </summary>
        private void SerializeTabOrder()
        {
            if (componentData is ControlData && ((ControlData)componentData).ParentForm.PropList.TabbingOrder == TabbingOrderType.AutoClient)
            {
                SerializeProperty(PropType.TabOrder);
            }
        }

        /// <summary>
        /// Edit controls whose modifiable value was not written get "modifiable": false when they
        /// have no data field, a zero ISN or a nonzero Parent.
        /// </summary>
        private void SerializeModifiableSpecialCase()
        {
            // We cancelled the 'modifiable' flag as it has no meaning for form.
            // However, edit control sets the flag default to false if data is calculated expression.
            // since the flag is mandatory in JSON, it is done here if it wasnt set

            if ((modelType == ModelType.CtrlWebClientEdit) && (!props.ContainsKey("modifiable")))
            {
                var data = componentData.PropList.Data;
                if (data == null || data.Isn == 0 || data.Parent != 0)
                {
                    props["modifiable"] = false;
                }
            }
        }

        /// <summary>
        /// Flat tables never send ScrollBar. All other table styles send it.
        /// </summary>
        private void SerializeScrollBarSpecialCase()
        {
            ControlData controlData = componentData as ControlData;
            if (controlData != null && controlData.IsTable && controlData.PropList.WebStyle != TableWebStyle.FLAT)
            {
                SerializeProperty(PropType.ScrollBar);
            }
        }

        /// <summary>
        /// Sends the format and, for edits bound to data, the client-side formatting hints
        /// (mgformat, mask, validator, currency, formatter, showsecs). Buttons and controls without
        /// data send the format itself. Edits with data send the format plus hints derived from the
        /// parsed picture and the field's range.
        /// </summary>
        private void SerializeFormat()
        {
            if (componentData.PropList.IsPropertyExistsInModel(PropType.Format))
            {
                if (componentData.PropList.ModelType == ModelType.CtrlWebClientButton)
                {
                    //This is a button with data, should send format even if its expression if it is local button.
                    bool controlHasData = componentData.PropList.GetPropertyExpression(PropType.Data) != 0 ||
                                                        componentData.PropList.GetPropertyValue(PropType.Data) != null;

                    string propertyName = componentData.PropertiesViewModel.PropLines[PropType.Format].DisplayName.ToLower();
                    // Buttons read the format without dropping default values.
                    object value = GetPropertySerializationValue(PropType.Format, skipDefaultValue: false);

                    // The format is withheld only when all three hold: it is inherited, the button
                    // has data, and the button style is not Local.
                    if (!(componentData.PropList.IsPropertyInherited(PropType.Format) && controlHasData && componentData.PropList.ButtonStyle != CtrlButtonTypeGui.Local))
                    {
                        props[propertyName] = value;
                    }
                }
                else 
                {
                    // No data expression and no data value: the control just sends its format, if
                    // there is one.
                    if (componentData.PropList.GetPropertyExpression(PropType.Data) == 0 &&
                        componentData.PropList.GetPropertyValue(PropType.Data) == null)
                    {
                        string propertyName = componentData.PropertiesViewModel.PropLines[PropType.Format].DisplayName.ToLower();
                        object value = GetPropertySerializationValue(PropType.Format);
                        if (value != null)
                        {
                            props[propertyName] = value;
                        }
                    }
                    else if (componentData.PropList.ModelType == ModelType.CtrlWebClientEdit)
                    {
                        bool range = false;
                        // DataVee above 0 means the edit is bound to a variable. Otherwise it is
                        // treated as a data expression and flagged "dataexp".
                        bool hasData = PropListBaseExtention.DataVee(componentData.PropList) > 0;
                        bool isParent = PropListBaseExtention.DataParent(componentData.PropList) > 0;
                        string propertyName = componentData.PropertiesViewModel.PropLines[PropType.Format].DisplayName.ToLower();
                        object value = GetPropertySerializationValue(PropType.Format);
                        if (hasData)
                        {
                            // Resolves the bound variable to its defining field, so that a
                            // non-empty Range can add "rangevalidator" below.
                            MgVar var = componentData.PropertiesViewModel.Task.CreateVariableReference();
                            var.ReferencedElementKey = new ReferencedKey(PropListBaseExtention.DataVee(componentData.PropList), PropListBaseExtention.DataParent(componentData.PropList));
                            Fld fld = var.DefiningFld();
                            range = fld != null && fld.PropList.Range != null && fld.PropList.Range.Length > 0;
                        }
                        else
                        {
                            props["dataexp"] = true;
                        }

                        switch (componentData.PropList.Attribute)
                        {
                            case StorageAttributeType.NUMERIC:
                                if (hasData && value != null)
                                {
                                    PictureData picData = new PictureData(componentData.PropList.Attribute, value.ToString(), componentData.PropertiesViewModel.Task, -1);
                                    props["mgformat"] = "mgFormat";
                                    if (range)
                                    {
                                        props["validator"] = "rangevalidator";
                                    }
                                    // minus is longer than 1 only when Sign1 is non-empty. The
                                    // picture counts as currency when any of these hold: commas,
                                    // decimals, the Left flag, a negative sign matching Sign3, or
                                    // a non-empty Sign2 equal to Sign4.
                                    string minus = "-" + picData.Sign1;
                                    if (picData.Comma || picData.PicDetails.Dec > 0 || picData.Left ||
                                    (minus.Length > 1 && minus.Equals(picData.Sign3)) || (picData.Sign2.Length > 0 && (picData.Sign2.Equals(picData.Sign4))))
                                    {
                                        props["currency"] = "currency";
                                    }
                                }
                                break;
                            case StorageAttributeType.ALPHA:
                            case StorageAttributeType.UNICODE:
                                if (hasData && value != null)
                                {
                                    PictureData picData = new PictureData(componentData.PropList.Attribute, value.ToString(), componentData.PropertiesViewModel.Task, -1);
                                    // Pictures longer than 100 mask characters plus mask size are
                                    // parsed again with size + 1 as the last argument. Any mask
                                    // character switches the hint from "mgFormat" to "mask".
                                    int size = picData.PicDetails.GetMaskChars() + picData.PicDetails.GetMaskSize();
                                    if (size > 100)
                                    {
                                        picData = new PictureData(componentData.PropList.Attribute, value.ToString(), componentData.PropertiesViewModel.Task, size + 1);
                                    }
                                    if (picData.PicDetails.GetMaskChars() > 0)
                                    {
                                        props["mask"] = "mask";
                                    }
                                    else
                                    {
                                        props["mgformat"] = "mgFormat";
                                    }
                                    if (range)
                                    {
                                        props["validator"] = "rangevalidator";
                                    }
                                }
                                break;
                            case StorageAttributeType.BOOLEAN:
                                // Bound boolean edits always get both the format hint and the
                                // range validator.
                                if (hasData)
                                {
                                    props["mgformat"] = "mgFormat"; 
                                    props["validator"] = "rangevalidator";
                                }
                                break;
                            case StorageAttributeType.DATE:
                            case StorageAttributeType.TIME:
                                {
                                    // Only controls whose Modifiable has no expression are
                                    // considered. They get a date or time formatter when there is
                                    // no data, the data has a parent, the control sits in a table,
                                    // or Modifiable is false.
                                    if ((componentData is ControlData) && componentData.PropList.IsPropertyExistsInModel(PropType.Modifiable) &&
                                        componentData.PropList.GetPropertyExpression(PropType.Modifiable) == 0)
                                    {
                                        object modifiable = GetPropertySerializationValue(PropType.Modifiable);
                                        if (!hasData || isParent || ((ControlData) componentData).IsTableChild || (modifiable != null && !(bool)modifiable))
                                        {
                                            props["formatter"] = componentData.PropList.Attribute == StorageAttributeType.TIME ? "magicTime" : "magicDate";
                                        }
                                        if (range)
                                        {
                                            props["validator"] = "rangevalidator";
                                        }
                                    }
                                    // Dates always get mgformat. Times get "showsecs" when "SS"
                                    // appears in the picture at a position after the first
                                    // character.
                                    if (componentData.PropList.Attribute == StorageAttributeType.DATE)
                                    {
                                        props["mgformat"] = "mgFormat";
                                    }
                                    else if (value != null)
                                    {
                                        PictureData photoPictureData =
                                            new PictureData(componentData.PropList.Attribute, value.ToString(), componentData.PropertiesViewModel.Task, -1);
                                        if (photoPictureData.PicDetails.Format != null && photoPictureData.PicDetails.Format.IndexOf("SS") > 0)
                                        {
                                            props["showsecs"] = true;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks "custom_validator" only for controls bound to data with a nonzero ISN. Edits other
        /// than date or time are skipped. Validators already set by SerializeFormat, such as
        /// rangevalidator, take priority.
        /// </summary>
        private void SerializeCustomValidator()
        {
            if (componentData.PropList.IsPropertyExistsInModel(PropType.CustomValidators) && componentData.PropList.Data != null && componentData.PropList.Data.Isn != 0)
            {
                if (componentData.PropList.ModelType == ModelType.CtrlWebClientEdit &&
                    componentData.PropList.Attribute != StorageAttributeType.DATE &&
                    componentData.PropList.Attribute != StorageAttributeType.TIME)
                {
                    // edit controls other than date and time don't get a custom validator
                }
                else if (GetPropertySerializationValue(PropType.CustomValidators) != null &&!props.ContainsKey("validator"))
                {
                    // if there is custom validator, then the control is not one of the common type numeric, boolean...
                    // we dont need to translate custom validator, only range.
                    props["validator"] = "custom_validator";
                }
            }
        }

        /// <summary>
        /// Only data-bound controls send their storage attribute. It is written as a one-character
        /// code taken from the attribute's numeric value.
        /// </summary>
        private void SerializeAttribute()
        {
            if ((componentData.PropList.IsPropertyExistsInModel(PropType.Attribute)) &&
                (componentData.PropList.Data != null) && (componentData.PropList.Data.Isn != 0))
            {
                string propertyName = componentData.PropertiesViewModel.PropLines[PropType.Attribute].DisplayName.ToLower();
                object value = GetPropertySerializationValue(PropType.Attribute);
                if (value != null)
                {
                    props[propertyName] = (char)(int)value;
                }
            }
        }

        /// <summary>
        /// Auto-complete mode is sent only for non-password edits with a simple alpha or unicode
        /// format whose data is not an expression. Any failed check returns without writing a key.
        /// </summary>
        private void SerializeAutoCompleteMode()
        {
            if (componentData.PropList.IsPropertyExistsInModel(PropType.AutocompleteModeForWc))
            {
                if (componentData.PropList.GetPropertyExpression(PropType.Password) != 0 ||
                       (bool)componentData.PropList.GetPropertyValue(PropType.Password))
                {
                    return;
                }
                if (!IsSimpleformatForAutocomplete(componentData as ControlData))
                {
                    return;
                }
                if (componentData.PropList.GetPropertyExpression(PropType.Data) != 0)
                {
                    return;
                }
                object value = GetPropertySerializationValue(PropType.AutocompleteModeForWc);
                if (value != null)
                {
                    props["auto_complete_mode"] = value;
                }
            }
        }

        /// <summary>
        /// A format is simple when every character is a digit or 'H', ignoring case. For example
        /// "30" and "h20" qualify, but "A20" does not. An empty format also counts as simple.
        /// </summary>
        private bool IsSimpleformatForAutocomplete(ControlData controlData)
        {
            StorageAttributeType attribute = controlData.PropList.Attribute;
            bool isSimpleFormat = (attribute == StorageAttributeType.ALPHA) || (attribute == StorageAttributeType.UNICODE);
            if (isSimpleFormat)
            {
                string format = controlData.PropList.Format.ToUpper();
                for (int i = 0; i < format.Length; i++)
                {
                    if (!char.IsDigit(format[i]) && format[i] != 'H')
                    {
                        isSimpleFormat = false;
                        break;
                    }
                }
            }
            return isSimpleFormat;
        }


        /// <summary>
        /// Same naming rule as SerializeProperty. style is created only when the first non-null
        /// value appears.
        /// </summary>
        private void BuildStyle()
        {
            foreach (var propType in serializedStyles.Keys)
            {
                if (componentData.PropList.IsPropertyExistsInModel(propType))
                {
                    string propertyName = serializedStyles[propType] == null ? componentData.PropertiesViewModel.PropLines[propType].DisplayName.ToLower().Replace(' ', '_') : serializedStyles[propType];
                    object value = GetPropertySerializationValue(propType);

                    if (value != null)
                    {
                        if (style == null)
                        {
                            style = new Dictionary<string, object>();
                        }
                        style[propertyName] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Only operation triggers are mapped: CancelEvent gives Cancel, EnterRowEditing gives
        /// Enter, and RtRefreshRecord gives Save. Any other trigger, or none, gives NoneRowEditing.
        /// </summary>
        private RowEditingTypes BuildRowEditingType()
        {
            RowEditingTypes type = RowEditingTypes.NoneRowEditing;
            
            TriggerClass trigger = (TriggerClass)componentData.PropList.Trigger;
            if (trigger != null && trigger.TriggerType == TriggerType.OPERATION)
            {
                switch (trigger.InternalEventCode)
                {
                    case Events.CancelEvent: 
                        type = RowEditingTypes.CancelRowEditing; 
                        break;
                    case Events.EnterRowEditing:
                        type = RowEditingTypes.EnterRowEditing;
                        break;
                    case Events.RtRefreshRecord:
                        type = RowEditingTypes.SaveRowEditing;
                        break;
                } 
            }
            return type;
        }

        /// <summary>
        /// Checked only through HorizontalAlignment, though VerticalAlignment is read too. The
        /// result is stored under style "alignment" when either value is non-null.
        /// </summary>
        private void BuildAlignment()
        {
            if (componentData.PropList.IsPropertyExistsInModel(PropType.HorizontalAlignment))
            {
                AlignmentInfo alignment = new AlignmentInfo();

                alignment.horizontal = (AlignmentTypeHori?)GetPropertySerializationValue(PropType.HorizontalAlignment);
                alignment.vertical = (AlignmentTypeVert?)GetPropertySerializationValue(PropType.VerticalAlignment);

                if (alignment.horizontal != null || alignment.vertical != null)
                {
                    if (style == null)
                    {
                        style = new Dictionary<string, object>();
                    }
                    style["alignment"] = alignment;
                }
            }
        }

        /// <summary>
        /// Every coordinate the model has is written. A missing value becomes (long)0, because the
        /// line grouping and sorting unbox these entries as long.
        /// </summary>
        private void BuildCoordinates()
        {
            foreach (var propType in serializedCoordinates)
            {
                if (componentData.PropList.IsPropertyExistsInModel(propType))
                {
                    string propertyName = componentData.PropertiesViewModel.PropLines[propType].DisplayName.ToLower();
                    object value = GetPropertySerializationValue(propType);
                    if (value == null)
                    {
                        value = (long)0;
                    }

                    if (coordinates == null)
                    {
                        coordinates = new Dictionary<string, object>();
                    }
                    coordinates[propertyName] = value;
                }
            }
        }

        /// <summary>
        /// A hint is created when its text is non-empty or it is flagged as multilingual or an
        /// expression. The text is sent together with that has_exp flag.
        /// </summary>
        private void BuildHint()
        {
            if (componentData.PropList.IsPropertyExistsInModel(PropType.Hint))
            {
                string hintContent = (string)componentData.PropertiesViewModel.GetPropertyValue(PropType.Hint);
                bool hasExpression = PropertyHasMultilingualValue(PropType.Hint) || componentData.PropList.GetPropertyExpression(PropType.Hint) != 0;
                if (!String.IsNullOrEmpty(hintContent) || hasExpression)
                {
                    hint = new HintInfo();
                    if (!String.IsNullOrEmpty(hintContent) || hasExpression)
                    {
                        hint.text = new ValueExp { value = hintContent, has_exp = hasExpression };
                    }
                }
            }
        }

        // propType: the type of the property
        // skipDefaultValue - if specified, will check if the value of the property
        //                    is the same as its default value and return null if so.
        private object GetPropertySerializationValue(PropType propType, bool skipDefaultValue=true)
        {
            // Returns null when there is nothing to send. It returns a ValueExp when the value is
            // an expression, multilingual or a tooltip, and otherwise the raw value.
            object value = null;
        
            // Custom properties are sent as a list of their names and skip every other rule here.
            if (propType == PropType.CustomProperties)
            {
                value = componentData.PropertiesViewModel.GetPropertyValue(propType);

                if (value is CustomPropertiesList)
                {
                    value = ((CustomPropertiesList)value).GetCustomPropertiesList().Select(x => x.Name).ToList();
                }

                return value;
            }

            bool hasData = componentData.PropertiesViewModel.PropertyHasData(propType);
            bool hasExpression = false;
            // FormName is never treated as an expression. For the rest, the stored expression id
            // must also be nonzero.
            if (componentData.PropertiesViewModel.PropertyHasExpression(propType) && propType != PropType.FormName)
            {
                // There is a problem with the dialog that is converting a constant to an expression.
                // In some controls, the value of the constant is set to be empty string
                // In Format and Picture, the pattern expression is constant which is set
                // to an empty string.  For these props we need to check the value instead of the expression flag
                hasExpression = componentData.PropList.GetPropertyExpression(propType) != 0; 
            }

            if (hasData)
            {
                value = componentData.PropertiesViewModel.GetPropertyValue(propType);

                if (skipDefaultValue)
                {
                    object defaultValue = StudioSystem.DefaultPropLists[modelType].GetPropertyValue(propType);
                    if (value == defaultValue)
                    {
                        // this is the default value, no need to send it
                        value = null;
                    } 
                }
            }

            // Tooltips with a value are always sent as ValueExp{value = null, has_exp = true}. For
            // example, tooltip "Save" becomes only the expression marker.
            if ((((propType == PropType.Tooltip) && value != null) || ((propType == PropType.ZoomButtonTooltip) && value != null)))
            {
                // the participant should handle "multilingual control tips" therefore the control tip will be
                // attached to the javascript object with "has_exp" set to TRUE.
                value = null;
                hasExpression = true;
            }

            // Multilingual properties are treated the same way, so the client resolves the
            // translated text.
            if (PropertyHasMultilingualValue(propType) && value != null)
            {
                value = null;
                hasExpression = true;
            }

            // An expression wins and is wrapped. Otherwise a value read from data is returned as
            // is.
            if (hasExpression || value != null)
            {
                if (hasExpression)
                {
                    return new ValueExp { value = value, has_exp = hasExpression };
                }
                else if (hasData)
                {
                    return value;
                }
                else
                {
                    return hasExpression;
                }
            }

            return null;
        }

        /// <summary>
        /// True only when the application has multilingual support, the property is in
        /// multilingualProps and it has data. An edit control's Format is always excluded.
        /// </summary>
        private bool PropertyHasMultilingualValue(PropType propType)
        {
            if (modelType == ModelType.CtrlWebClientEdit && propType == PropType.Format)
            {
                return false;
            }

            return ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.MultiLingualSupport && multilingualProps.Contains(propType) &&
                componentData.PropertiesViewModel.PropertyHasData(propType);
        }

        /// <summary>
        /// Groups children into visual lines. Each untagged child in turn tags itself (unless it
        /// sits in a browse-style table) and passes its tag to every later child on the same line.
        /// Children tagged this way are skipped as leaders. The list is then sorted. For example,
        /// children at y=100 (h=20), y=105 and y=200 get "line100", "line100" and "line200".
        /// </summary>
        private void AddChildrenRowIndicator()
        {
            // imporant: we count on the fact that children is sorted by hierarchy.
            // the table in the current layout should be before the columns themselves
            if (children != null)
            {
                for (int outerChildIndex = 0; outerChildIndex < children.Count; outerChildIndex++)
                {
                    if (!children[outerChildIndex].props.ContainsKey(LINE_INDICATOR))
                    {
                        if (AddRowIndicatorForSingleControl(children[outerChildIndex]))
                        {
                            children[outerChildIndex].props[LINE_INDICATOR] = LINE_PROP + children[outerChildIndex].coordinates["y"];
                        } 
                        
                        for (int innerChildIndex = outerChildIndex + 1; innerChildIndex < children.Count; innerChildIndex++)
                        {
                            if (ShowControlsOnTheSameLine(children[outerChildIndex], children[innerChildIndex]))
                            {
                                if (!children[outerChildIndex].props.ContainsKey(LINE_INDICATOR))
                                {
                                    children[outerChildIndex].props[LINE_INDICATOR] = LINE_PROP + children[outerChildIndex].coordinates["y"]; 
                                }
                                // The later child copies the leader's tag even when it is itself
                                // inside a browse-style table.
                                children[innerChildIndex].props[LINE_INDICATOR] = children[outerChildIndex].props[LINE_INDICATOR];

                            }
                        }
                    }
                }
                children.Sort(CompareChildrenByLine);
            }
        }

        /// <summary>
        /// True for controls outside a table, or inside a table whose web style is not BROWSE.
        /// </summary>
        private bool AddRowIndicatorForSingleControl(ControlInfoForJson child)
        {
            var childData = (ControlData)child.componentData;

            return !childData.IsDescendentOfTable || childData.ParentForm.Table.PropList.WebStyle != TableWebStyle.BROWSE;
        }

        /// <summary>
        /// When both children are tagged with different lines, the line number decides, so
        /// "line100" sorts before "line200". Otherwise x decides, then y.
        /// </summary>
        private static int CompareChildrenByLine(ControlInfoForJson x, ControlInfoForJson y)
        {
            if (x.props.ContainsKey(LINE_INDICATOR) && y.props.ContainsKey(LINE_INDICATOR))
            {
                int xInd = int.Parse(((string)x.props[LINE_INDICATOR]).Substring(LINE_PROP.Length));
                int yInd = int.Parse(((string)y.props[LINE_INDICATOR]).Substring(LINE_PROP.Length));
                if (xInd != yInd)
                {
                    return xInd.CompareTo(yInd);
                }
            }

            var xx = (long)x.coordinates["x"];
            var yx = (long)y.coordinates["x"];
            if (xx != yx)
            {
                return xx.CompareTo(yx);
            }
            return ((long)x.coordinates["y"]).CompareTo((long)y.coordinates["y"]);
        }

        /// <summary>
        /// Two controls share a line when their y values differ by less than 10 units, or when
        /// one's vertical span lies strictly inside the other's. For example, y=100 and y=108
        /// match. So do A at y=50 with h=200 and B at y=100 with h=20.
        /// </summary>
        private bool ShowControlsOnTheSameLine(ControlInfoForJson a, ControlInfoForJson b)
        {
            long yNumA = (long)a.coordinates["y"];
            long yNumB = (long)b.coordinates["y"];

            long heightNumA = (long)a.coordinates["height"];
            long heightNumB = (long)b.coordinates["height"];
            

            // same y coordiante as first control
            if (Math.Abs(yNumA - yNumB) < 10)
                return true;

            // inside other control's ycoord and ycoord + height
            if ((yNumA > yNumB) && (yNumA + heightNumA < yNumB + heightNumB))
                return true;

            // wraps other control's ycoord and ycoord + height
            if ((yNumA < yNumB) && (yNumA + heightNumA > yNumB + heightNumB))
                return true;

            return false;
        }

        /// <summary>
        /// Valid only for form nodes. For a control node, the cast throws an InvalidCastException.
        /// </summary>
        public string GetComponentTaskName()
        {
            return ((FormData)componentData).Task.Name;
        }
    }
}
