/*
 * Models one control placed on a designer form: its identity comes from a DLL element (Isn and
 * IsnFather), and its kind, geometry and other settings come from its property list. The control
 * finds related controls by looking up Isn values in the owning form's control list,
 * ParentForm.ControlsDataMEM. ParentIsn is the stored linked parent. ContainerParentIsn is worked
 * out from the linked parent chain and from bounding-rectangle overlap, and it drives coordinate
 * conversion and table membership. The control also offers designer operations: moving child
 * controls, fitting size to an image, and building the handler command entries from the task's
 * breaks that match this control.
 */
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using RefreshEventHandler = TorriMex.Studio.DataElement.RefreshEventHandler;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using PropertyValueChangedEventArgs = TorriMex.Studio.Property.PropertyValueChangedEventArgs;

namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// A control row of a task table, bound to a DIT element, that takes part in the form designer
    /// as a selectable component with its own property list. Two instances are equal only if the
    /// base comparison matches and they belong to the same form.
    /// </summary>
    public class ControlData : TaskTableDataElementBase<StudioDllWrapper.DIT>, IDesignerComponentData, IPropertyListContainer, ISelectableObject, IPropertiesFilter, IItemName
    {
        #region Properties

        #region Public Properties
        #region Isn
        /// <summary>
        /// Copied to and from the DLL element. It is also the key every lookup in
        /// ParentForm.ControlsDataMEM matches on, so it must be unique within the form.
        /// </summary>
        public override int Isn { get; set; }
        #endregion

        #region ParentForm
        /// <summary>
        /// Set by the constructor. ContainerParent, LinkedParent, Children, the coordinate helpers
        /// and the size helpers all dereference it, so it must not be null.
        /// </summary>
        public FormData ParentForm { get; set; }
        #endregion

        #region ParentIsn
        /// <summary>
        /// Isn of container and linked
        /// </summary>
        public int ParentIsn { get; set; }
        #endregion

        #region ContainerParentIsn
        /// <summary>
        /// Zero means the control has no container and sits on the form itself. This value is not
        /// stored in the DLL element; it is recalculated by ComputeAndSetContainerParentIsn. It can
        /// differ from ParentIsn, which is what IsLinkedControl reports.
        /// </summary>
        public int ContainerParentIsn { get; set; }
        #endregion
        #endregion

        #region Protected Properties

        #region HeaderIsn
        /// <summary>
        /// Controls have no header row, so the getter always returns 0 and the setter discards what
        /// it is given.
        /// </summary>
        public override int HeaderIsn
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }
        #endregion

        #region PropertyListTitle
        /// <summary>
        /// Chooses a title by precedence: column title first, then Name, then frame name, then
        /// text-control content. Line breaks in a column title are flattened, so "First\r\nName"
        /// becomes "First Name".
        /// </summary>
        public override string PropertyListTitle
        {
            get
            {
                if (PropList.IsPropertyExistsInModel(PropType.ColumnTitle))
                {
                    return PropList.ColumnTitle.Replace("\r\n", " ");
                }
                else if (PropList.IsPropertyExistsInModel(PropType.Name))
                {
                    return Name;
                }
                else if (PropList.ModelType.IsFrame())
                {
                    return PropList.FrameName;
                }
                else if (PropList.ModelType.IsTextCtrl() || PropList.ModelType.IsGui1Ctrl())
                {
                    return GetPropertyListTitleForTextCtrl();
                }

                return "TODO - name";
            }
        }

        /// <summary>
        /// Static text, and Gui1 static that is not rich text, shows its Text (or empty if the
        /// model has no Text property). Edits show their Format. Any other text control gets an
        /// empty title.
        /// </summary>
        private string GetPropertyListTitleForTextCtrl()
        {
            if ((PropList.ModelType == ModelType.CtrlTextStatic || (PropList.ModelType == ModelType.CtrlGui1Static && !PropList.IsGui1RichTextControl())))
            {
                return PropList.IsPropertyExistsInModel(PropType.Text) ? PropList.Text : String.Empty;
            }
            else if (PropList.ModelType == ModelType.CtrlTextEdit || PropList.ModelType == ModelType.CtrlGui1Edit)
            {
                return PropList.Format;
            }

            return String.Empty;
        }
        #endregion
        #endregion

        #region Private Properties
        /// <summary>
        /// These flags read the model type from the current property list on each call, so they
        /// follow a change of the Model property at once. IsGroup is the one that asks the property
        /// list itself rather than its model type.
        /// </summary>
        public bool IsSubForm
        {
            get
            {
                return PropList.ModelType.IsCtrlSubForm();
            }
        }

        public bool IsFramesetCtrl
        {
            get
            {
                return PropList.ModelType.IsFrameSetCtrl();
            }
        }

        public bool IsStatic
        {
            get
            {
                return PropList.ModelType.IsStatic();
            }
        }

        public bool IsTable
        {
            get
            {
                return PropList.ModelType.IsTable();
            }
        }

        public bool IsTree
        {
            get
            {
                return PropList.ModelType.IsTree();
            }
        }

        public bool IsButton
        {
            get
            {
                return PropList.ModelType.IsButton();
            }
        }

        public bool IsCheckBox
        {
            get
            {
                return PropList.ModelType.IsCheckBox();
            }
        }

        public bool IsColumn
        {
            get
            {
                return PropList.ModelType.IsColumn();
            }
        }

        public bool IsChoiceControl
        {
            get
            {
                return PropList.ModelType.IsChoice();
            }
        }

        public bool IsEdit
        {
            get
            {
                return PropList.ModelType.IsEdit();
            }
        }

        public bool IsWebClientTable
        {
            get
            {
                return PropList.ModelType.IsCtrlWebClientTable();
            }
        }

        /// <summary>
        /// True for both the rich client browser model and the GUI0 browser model.
        /// </summary>
        public bool IsBrowserControl
        {
            get
            {
                return PropList.ModelType.IsCtrlRichClientBrowser() || PropList.ModelType.IsCtrlGUI0Browser();
            }
        }

        public bool IsRichClientComboBox
        {
            get
            {
                return PropList.ModelType.IsRichClientComboBox();
            }
        }

        public bool IsBrowserIFrame
        {
            get
            {
                return PropList.ModelType == ModelType.CtrlBrowserIframe;
            }
        }

        public bool IsOpaque
        {
            get
            {
                return PropList.ModelType == ModelType.CtrlBrowserOpaque;
            }
        }

        public bool IsListBox
        {
            get
            {
                return PropList.ModelType.IsListBox();
            }
        }

        public bool IsGroup
        {
            get
            {
                return PropList.IsStaticGroup();
            }
        }

        public bool IsRichEdit
        {
            get
            {
                return PropList.ModelType.IsRtfEdit();
            }
        }

        /// <summary>
        /// Checks only the immediate container. IsDescendentOfTable checks every level.
        /// </summary>
        public bool IsTableChild
        {
            get
            {
                return ContainerParent != null && ContainerParent.IsTable;
            }
        }

        /// <summary>
        /// Walks up the container chain until a table is found or the chain ends. Each step
        /// resolves ContainerParent again through a search of the form's control list.
        /// </summary>
        public bool IsDescendentOfTable
        {
            get
            {
                ControlData ancestorControl = ContainerParent;
                while (ancestorControl != null)
                {
                    if (ancestorControl.IsTable)
                    {
                        return true;
                    }

                    ancestorControl = ancestorControl.ContainerParent;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the Layer of the ancestor that sits directly under a table, or this control's
        /// own Layer when its container is a table. Returns '\0' when no table is above it,
        /// including for a control placed directly on the form.
        /// </summary>
        public char AncestorLayer
        {
            get
            {
                char retVal;
                ControlData ancestorControl;

                // A direct child of a table is itself the control that sits under the table, so
                // its own Layer is returned.
                if (IsTableChild)
                {
                    retVal = PropList.Layer;
                    return retVal;
                }

                // Example: control C lies in group G, and G lies in table T. C.ContainerParent is
                // G, and G.ContainerParent is T, which is a table, so G's Layer is returned.
                ancestorControl = this.ContainerParent;
                while (ancestorControl?.ContainerParent != null)
                {
                    if (ancestorControl.ContainerParent.IsTable)
                    {
                        retVal = ancestorControl.PropList.Layer;
                        return retVal;
                    }

                    ancestorControl = ancestorControl.ContainerParent;
                }

                // if we not find the ancestor we want to return null
                retVal = '\0';
                return retVal;
            }
        }

        public bool IsImage
        {
            get
            {
                return PropList.ModelType.IsImage();
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, any image control qualifies on its own. A
        /// button qualifies only if its style shows an image.
        /// </summary>
        public bool HasImage
        {
            get
            {
                return IsImage || IsButton && (PropList.ButtonStyle == CtrlButtonTypeGui.BUTTON_AND_IMAGE || PropList.ButtonStyle == CtrlButtonTypeGui.IMAGE_TEXT);
            }
        }

        public bool IsLine
        {
            get
            {
                return PropList.ModelType.IsLine();
            }
        }

        /// <summary>
        /// Only these controls report Children. For every other control, Children is null.
        /// </summary>
        public bool IsContainerControl
        {
            get
            {
                return IsTable || IsSimpleContainer;
            }
        }


        public bool IsSimpleContainer
        {
            get
            {
                return PropList.IsGroupControl() || PropList.ModelType.IsTab() || PropList.ModelType.IsFrame();
            }
        }

        public bool IsTab
        {
            get
            {
                return PropList.ModelType.IsTab();
            }
        }

        public bool IsDotNet
        {
            get
            {
                return PropList.ModelType.IsCtrlDOTNet();
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Events

        #region OnRefreshProperties
        /// <summary>
        /// Raised the first time Properties loads, and again when a variable this control is bound
        /// to through Data reports a change (UpdateAsDataProperties).
        /// </summary>
        public event RefreshEventHandler RefreshProperties;


        /// <summary>
        /// Provided by whoever hosts the control on the design surface. GetOffset falls back to 0
        /// when nothing is subscribed.
        /// </summary>
        public event GetClientAreaOffsetInPixels GetClientAreaOffset;


        private void OnRefreshProperties()
        {
            if (RefreshProperties != null)
            {
                RefreshProperties();
            }
        }
        #endregion

        #endregion

        #region Public

        #region GetOffset
        /// <summary>
        /// Asks the subscriber for the client-area offset of this control's Isn along the given
        /// axis. If several handlers are attached, the multicast call returns the last handler's
        /// value.
        /// </summary>
        public int GetOffset(Axis axis)
        {
            int offset = 0;

            if (GetClientAreaOffset != null)
            {
                offset = GetClientAreaOffset(axis, Isn);
            }

            return offset;
        }
        #endregion

        #endregion

        #region IDesignerComponentData Members
        public override object Properties
        {
            get
            {
                // Whether the properties field was still null is captured before base.Properties
                // loads it. This lets RefreshProperties fire only on the first successful load,
                // not on every read.
                bool isFirstTime = properties == null;

                object propertiesObject = base.Properties;

                if (propertiesObject != null && isFirstTime)
                {
                    OnRefreshProperties();
                }

                return propertiesObject;
            }
        }

        /// <summary>
        /// Resolves the container by searching the form's control list for ContainerParentIsn. It
        /// yields null when no control carries that Isn, which is the usual outcome for 0.
        /// </summary>
        public ControlData ContainerParent
        {
            get
            {
                // While the property list has not been created, the container Isn is recomputed on
                // every read. After that, the stored value is used until
                // ComputeAndSetContainerParentIsn runs again.
                if (this.propList == null)
                {
                    ComputeAndSetContainerParentIsn();
                }

                return (ControlData)ParentForm.ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData)c).Isn == ContainerParentIsn);
            }
        }

        /// <summary>
        /// The control recorded in the DLL element as this one's father (IsnFather). It is chosen
        /// regardless of geometry.
        /// </summary>
        public ControlData LinkedParent
        {
            get
            {
                return (ControlData)ParentForm.ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData)c).Isn == ParentIsn);
            }
        }

        /// <summary>
        /// Example: ParentIsn is 5, and control 5 is a group that this control lies completely
        /// outside of. GetContainerControl then returns null, so ContainerParentIsn is 0 and this
        /// property is true.
        /// </summary>
        public bool IsLinkedControl
        {
            get
            {
                return ParentIsn != ContainerParentIsn;
            }
        }
        #endregion

        /// <summary>
        /// Tells whether the designer may shrink or grow the control to fit its content.
        /// Single-line edits, buttons, check boxes, images and non-tab choice controls can. Static
        /// text can only when it is plain, non-empty text of static type 0 or a rich client
        /// control. Tables can only with no 3D style. Everything else falls through to false.
        /// </summary>
        public bool CanFitSize
        {
            get
            {
                if (this.IsEdit)
                {
                    // Reads the propList field directly and casts it to MagicPropList to reach
                    // Multiline.
                    return !((MagicPropList)propList).Multiline;
                }
                else if (this.IsButton || this.IsCheckBox || this.IsImage)
                {
                    return true;
                }
                else if (this.IsChoiceControl && !this.IsTab)
                {
                    return true;
                }
                else if (this.IsStatic)
                {
                    if (PropList.StaticType == 0 || PropList.ModelType.IsRichClientCtrl())
                    {
                        if (!PropList.IsRichText() && !string.IsNullOrEmpty(PropList.Text))
                        {
                            return true;
                        }
                    }
                }
                else if (this.IsTable)
                {
                    if (PropList.IsPropertyExistsInModel(PropType.Style3d))
                    {
                        if (PropList.Style3d == ControlStyle.NONE)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// The control's task is taken from the form, so parentForm must not be null.
        /// </summary>
        public ControlData(FormData parentForm) : base(parentForm.Task)
        {
            ParentForm = parentForm;
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.DIT dllElement)
        {
            // Only Isn and the father Isn cross between the DLL element and this object.
            // ContainerParentIsn is always derived afterwards.
            Isn = dllElement.Isn;
            ParentIsn = dllElement.IsnFather;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.DIT dllElement)
        {
            dllElement.Isn = Isn;
            dllElement.IsnFather = ParentIsn;
        }

        /// <summary>
        /// Property requests are routed through the form's controls table, not through a table of
        /// the control's own.
        /// </summary>
        public override int? PropertiesParentHandle
        {
            get { return ParentForm.ControlsDataMEM.Handle; }
        }

        /// <summary>
        /// The first matching check wins, so the order matters. A frame set is tested before rich
        /// text, tree, label and line. Anything unmatched gets the general control view model.
        /// </summary>
        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            if (this.PropList.ModelType.IsFrame() && this.PropList.FrameType == FrameType.FRAME_SET)
                return new FrameSetControlViewModel(this);

            if (this.PropList.IsRtfText())
                return new RichTextControlViewModel(this);

            if (this.PropList.ModelType.IsTree())
                return new TreeControlViewModel(this);

            if (this.PropList.IsStaticText())
                return new LabelControlViewModel(this);

            if (this.PropList.ModelType == ModelType.CtrlTextLine)
                return new LineControlViewModel(this);

            return new ControlPropertiesViewModel(this);
        }

        /// <summary>
        /// The property list is bound to the task that owns the form.
        /// </summary>
        public override MagicPropList PropListFactory()
        {
            return new TaskElementPropList(this.Task);
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control.ControlPropertiesValidationRulesSet(this);
        }

        #region IsContainer
        /// <summary>
        /// Returns null, not an empty collection, for controls that cannot contain others.
        /// MoveChildControls and MoveChildControlsForBorder test for that null before iterating.
        /// </summary>
        public ICollection<IDesignerComponentData> Children
        {
            get
            {
                if (!IsContainerControl)
                {
                    return null;
                }

                return ParentForm.GetChildren(this);
            }
        }
        #endregion

        /// <summary>
        /// Forwards property list changes to this object's own PropertyChanged only when they
        /// matter to the designer. Any other kind of event args is ignored.
        /// </summary>
        public override void propListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is PropertyValueChangedEventArgs)
            {
                PropertyValueChangedEventArgs args = (PropertyValueChangedEventArgs)e;

                // A "PropertyExpression" notification is ignored unless it concerns the Data
                // property.
                if (!(string.Equals(e.PropertyName, "PropertyExpression") && args.PropType != PropType.Data))
                {
                    PropType propType = args.PropType;
                    // Changes to model, geometry, data binding, layer, source table, tab order,
                    // .NET object and autocomplete settings are always forwarded, because they can
                    // change layout or structure.
                    if (propType == PropType.Model
                        || propType == PropType.Left
                        || propType == PropType.Top
                        || propType == PropType.Width
                        || propType == PropType.Height
                        || propType == PropType.Data
                        || propType == PropType.Layer
                        || propType == PropType.SourceTable
                        || propType == PropType.TabOrder
                        || propType == PropType.DotnetObject
                        || propType == PropType.AutocompleteMode
                        || propType == PropType.AutocompleteModeForWc)
                    {
                        OnPropertyChanged(e);
                    }
                    else
                    {
                        // Other properties are forwarded only if the view model reports that they
                        // change how the control looks. The cast expects the view model created
                        // for this control to be a ControlPropertiesViewModel or a subclass of it.
                        if ((((ControlPropertiesViewModel)this.PropertiesViewModel).AffectAppearance(args.PropType)))
                        {
                            OnPropertyChanged(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when Data names a variable of this task itself (Parent 0) with a non-zero Isn,
        /// and that variable belongs to the task's record-main break.
        /// </summary>
        public bool ControlDataIsRecMainVariable()
        {
            TorriMex.Studio.Program.Break recMain = this.Task.RecordMain;
            if (this.PropList.Data != null)
            {
                Vee vee = (Vee)this.Task.CreateVariableReference(this.PropList.Data).ReferencedElement;
                if (vee != null && recMain != null && this.PropList.Data != null && this.PropList.Data.Parent == 0 && this.PropList.Data.Isn != 0 && vee.Break == recMain)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Frames keep their name in FrameName, and every other model uses Name. The column
        /// attribute caps the edited value at 30 characters.
        /// </summary>
        [ColumnProperties(HeaderResourceKey = "Name_s", MaxLength = 30)]
        public string Name
        {
            get
            {
                string name = string.Empty;

                if (this.PropList.ModelType.IsFrame())
                {
                    name = PropList.FrameName;
                }
                else
                {
                    name = PropList.Name;
                }

                return name;
            }
        }

        /// <summary>
        /// Shifts every descendant by delta along Left or Top. Each child is moved first, then its
        /// own children, recursively. For any other propType nothing moves, although the recursion
        /// still visits every level.
        /// </summary>
        public void MoveChildControls(PropType propType, long delta)
        {
            // The number of Get-Set property requests is reduced during the move by wrapping the suppression of property updating to the server
            // and also the breaking of the structure association.

            ICollection<IDesignerComponentData> children = this.Children;
            if (children != null)
            {
                foreach (ControlData childControl in children)
                {
                    using (new EventsSuppresser(childControl.PropList))
                    {
                        // A child is moved only if its model actually has the property, so
                        // children without a position are skipped but still recursed into.
                        if ((propType == PropType.Left) && (childControl.PropList.IsPropertyExistsInModel(PropType.Left)))
                        {
                            childControl.PropList.Left += delta;
                        }
                        else if ((propType == PropType.Top) && (childControl.PropList.IsPropertyExistsInModel(PropType.Top)))
                        {
                            childControl.PropList.Top += delta;
                        }
                    }

                    childControl.MoveChildControls(propType, delta);
                }
            }
        }

        /// <summary>
        /// Moves only the immediate children, with no recursion, by 2 pixels in the direction given
        /// by add. Unlike MoveChildControls, it works for any propType the child's model has.
        /// </summary>
        public void MoveChildControlsForBorder(PropType propType, bool add)
        {
            // The number of Get-Set property requests is reduced during the move by wrapping the suppression of property updating to the server
            // and also the breaking of the structure association.

            ICollection<IDesignerComponentData> children = this.Children;
            if (children != null)
            {
                foreach (ControlData childControl in children)
                {
                    using (new EventsSuppresser(childControl.PropList))
                    {
                        if (childControl.PropList.IsPropertyExistsInModel(propType))
                        {
                            // The value is converted to pixels using this container and form,
                            // adjusted, and converted back to units. Example: a child Left of 10
                            // pixels becomes 12 when add is true, or 8 when it is false.
                            int val = FormDesignerUtils.TransformUomToPix(this, ParentForm, propType, (long)childControl.PropList.GetPropertyValue(propType), false) + (add ? 2 : -2);

                            childControl.PropList.SetPropertyValue(propType, FormDesignerUtils.TransformPixToUom(this, ParentForm, propType, val, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the immediate container's Left and Top to a control-relative value; the offsets of
        /// higher containers are not added. Example: container Left 100 and value 20 give 120. For
        /// lines, Width and Height are shifted too, because a line's far end is kept as a
        /// coordinate, as CalculateLineRect's comparison of x with dx shows.
        /// </summary>
        public long ControlToFormCoordinate(PropType propType, long value)
        {
            if (ContainerParent != null)
            {
                if (propType == PropType.Left || (IsLine && propType == PropType.Width))
                {
                    value += ContainerParent.PropList.Left;
                }

                if (propType == PropType.Top || (IsLine && propType == PropType.Height))
                {
                    value += ContainerParent.PropList.Top;
                }
            }

            return value;
        }

        /// <summary>
        /// Reverses ControlToFormCoordinate for Left and Top only. Line Width and Height are
        /// returned unchanged here, and so are values for controls without a container.
        /// </summary>
        public long FormToControlCoordinate(PropType propType, long value)
        {
            if (ContainerParent != null)
            {
                if ((propType == PropType.Left) || (propType == PropType.Top))
                {
                    if (propType == PropType.Left)
                    {
                        value -= ContainerParent.PropList.Left;
                    }

                    if (propType == PropType.Top)
                    {
                        value -= ContainerParent.PropList.Top;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Returns the container's Left or Top, or 0 when there is no container or propType is
        /// neither of those.
        /// </summary>
        internal long GetContainerParentCoordinate(PropType propType)
        {
            long value = 0;

            if (ContainerParent != null)
            {
                if ((propType == PropType.Left) || (propType == PropType.Top))
                {
                    if (propType == PropType.Left)
                    {
                        value = ContainerParent.PropList.Left;
                    }

                    if (propType == PropType.Top)
                    {
                        value = ContainerParent.PropList.Top;
                    }
                }
            }

            return value;
        }

        public override bool Equals(object o)
        {
            // The cast runs only after base.Equals has succeeded, because && stops early. So o
            // must be a ControlData whenever the base comparison matches.
            return base.Equals(o) && ParentForm == ((ControlData)o).ParentForm;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds a fresh factory on each read, tied to the Trigger property, for the virtual
        /// properties made in CreatePropList.
        /// </summary>
        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                return new ButtonDataPropertyFactory(PropType.Trigger);
            }
        }

        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                return propertiesToBreak;
            }
        }

        /// <summary>
        /// The trigger parts that are exposed as separate virtual properties alongside Trigger.
        /// </summary>
        private static HashSet<PropType> propertiesToBreak = new HashSet<PropType>() { PropType.TriggerType, PropType.TriggerValue };

        /// <summary>
        /// Virtual TriggerType and TriggerValue properties are attached only when the model has a
        /// Trigger property. The other models get the base property list unchanged.
        /// </summary>
        public override Property.PropListBase CreatePropList()
        {
            MagicPropList propListObject = base.CreatePropList() as MagicPropList;
            if (propListObject.IsPropertyExistsInModel(PropType.Trigger))
            {
                propListObject.CreateVirtualProperties(this, PropertyFactory, VirtualPropertiesPartialCollection);
            }

            return propListObject;
        }

        /// <summary>
        /// Resizes the control to match its image file. It returns silently when the file name is
        /// empty, the translated path does not exist, or the converted size has a zero side.
        /// </summary>
        public void FitSizeToImage()
        {
            string filename = this.PropList.ImageFilename;
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            filename = StudioEnvironment.LogicalNameTranslate(filename);
            if (!File.Exists(filename))
            {
                return;
            }

            // Image.FromFile keeps the file locked until the image is disposed, which is why the
            // pixel size is read and the image disposed before any further work.
            Image img = Image.FromFile(filename);
            if (img == null)
            {
                return;
            }

            long imgWidth = img.Size.Width;
            long imgHeight = img.Size.Height;
            img.Dispose();

            // Pixel size is converted to the form's unit of measure with the form's horizontal and
            // vertical factors, so the comparison with Width and Height is made in the same units.
            imgWidth = (long)FormDesignerUtils.PixToUom(imgWidth, 1, ParentForm.PropList.HorizontalFactor, ParentForm.PropList.Uom, Axis.X);
            imgHeight = (long)FormDesignerUtils.PixToUom(imgHeight, 1, ParentForm.PropList.VerticalFactor, ParentForm.PropList.Uom, Axis.Y);

            // Stops here so the ratios below never divide by zero.
            if (imgWidth == 0 || imgHeight == 0)
            {
                return;
            }

            if (this.IsImage)
            {
                float hFactor = (float)this.PropList.Width / (float)imgWidth;
                float vFactor = (float)this.PropList.Height / (float)imgHeight;

                // ZOOM_IN uses the smaller ratio, and the other styles use the larger one.
                // Example: control 200x100 and image 100x100 give hFactor 2 and vFactor 1. ZOOM_IN
                // picks 1 and makes Width 100. ZOOM_OUT picks 2 and makes Height 200.
                float factor = this.PropList.ImageStyle == CtrlImageStyle.ZOOM_IN
                    ? Math.Min(hFactor, vFactor) : Math.Max(hFactor, vFactor);

                if (this.PropList.ImageStyle == CtrlImageStyle.RESIZE_IMAGE)
                {
                    this.PropList.Width = imgWidth;
                    this.PropList.Height = imgHeight;
                }
                else if (this.PropList.ImageStyle == CtrlImageStyle.ZOOM_IN || this.PropList.ImageStyle == CtrlImageStyle.ZOOM_OUT)
                {
                    // An exact float comparison is enough here, because factor was copied from one
                    // of the two ratios. Only the side that did not set the factor is changed,
                    // which keeps the image's aspect ratio.
                    if (factor == hFactor)
                    {
                        this.PropList.Height = (long)(imgHeight * factor);
                    }
                    else
                    {
                        this.PropList.Width = (long)(imgWidth * factor);
                    }
                }
            }
            else
            {
                // For a button, the image is a strip of PushButtonImagesNumber frames, so one
                // frame's width is used, rounded by adding 0.5 before truncation. Example: 120
                // units with 4 frames gives 30.5, which becomes 30.
                this.PropList.Width = (long)((float)imgWidth / (float)StudioEnvironment.EnvironmentItem.PushButtonImagesNumber + 0.5);
                this.PropList.Height = imgHeight;
            }
        }

        /// <summary>
        /// Widens the control by the width of its zoom button. That is one frame of the zoom image
        /// when it can be loaded, otherwise the measured width of a "..." button drawn in the
        /// control's font.
        /// </summary>
        public void AddZoomButtonImageWidth()
        {
            long imgWidth = 0;
            string filename = this.PropList.ZoomButtonImageFile;
            if (!string.IsNullOrEmpty(filename))
            {
                filename = StudioEnvironment.LogicalNameTranslate(filename);
                if (File.Exists(filename))
                {
                    Image img = Image.FromFile(filename);
                    if (img != null)
                    {
                        imgWidth = (long)FormDesignerUtils.PixToUom(img.Size.Width, 1, ParentForm.PropList.HorizontalFactor, ParentForm.PropList.Uom, Axis.X);
                        imgWidth = (long)((float)imgWidth / (float)StudioEnvironment.EnvironmentItem.PushButtonImagesNumber + 0.5);
                        img.Dispose();
                    }
                }
            }

            if (imgWidth == 0)
            {
                // Font numbers are 1-based while the collection is 0-based, so font 1 maps to
                // index 0.
                FontItem fontItem = StudioEnvironment.ApplicationFontItemCollection[((int)PropList.Font - 1)];
                imgWidth = ControlUtils.CalculateZoomPushButtonWidth(GuiDC.DummyForm, "...", fontItem.ToFont());
                imgWidth = (long)FormDesignerUtils.PixToUom(imgWidth, 1, ParentForm.PropList.HorizontalFactor, ParentForm.PropList.Uom, Axis.X);
            }

            this.PropList.Width += imgWidth;
        }

        /// <summary>
        /// Tells whether the given control may be made a child of this one. Sub forms never can be
        /// parents, a control cannot parent itself, and a control that is already a linked ancestor
        /// of this one is refused.
        /// </summary>
        public bool CanParent(ControlData control)
        {
            if (this.IsSubForm)
            {
                return false;                         // subform cannot parent control/frameset
            }

            if (this == control)
            {
                return false;                         // a control cannot be parent of itself
            }

            bool isControlALinkedDescendant = false;
            ControlData ascendant = this;
            // Climbs the linked parent chain from this control until ParentIsn is 0. Example: B's
            // ParentIsn is A's Isn, so CanParent on B with A as the argument stops at the first
            // step and returns false.
            while ((ascendant.ParentIsn != 0) && !isControlALinkedDescendant)
            {
                if (ascendant.ParentIsn == control.Isn)
                {
                    isControlALinkedDescendant = true;
                }
                else
                {
                    ascendant = ascendant.LinkedParent;
                }
            }

            if (isControlALinkedDescendant)
            {
                return false;                         // linkedParent is a descendant of a control - logic loop
            }

            return true;
        }

        /// <summary>
        /// Selects controls by linked parent (ParentIsn), not by geometric container. It can
        /// therefore differ from Children, which the form supplies.
        /// </summary>
        public List<ControlData> GetChildControls()
        {
            return (from component in ParentForm.ControlsDataMEM.Items.OfType<ControlData>() where component.ParentIsn == Isn select component).ToList();
        }

        /// <summary>
        /// Breaks whose Text equals this control's name at CONTROL or FROM_HANDLER level. Breaks
        /// with no text are excluded.
        /// </summary>
        public List<ITableElement> GetControlBreaks()
        {
            return (from x in this.Task.brkCollection.Items where (((x as Break).Text != null) && (x as Break).Text.Equals(this.PropList.Name))
                                                             && (((x as Break).Level == BrkLevel.CONTROL) || ((x as Break).Level == BrkLevel.FROM_HANDLER))
                    select x).ToList();
        }

        /// <summary>
        /// Breaks whose reference key equals this control's Data key at DATA or RECORD level.
        /// </summary>
        public List<ITableElement> GetDataBreaks()
        {
            ReferencedKey dataKey = this.PropList.Data;

            return (from x in this.Task.brkCollection.Items
                    where ((x as Break).Reference.ReferencedElementKey.Equals(dataKey) && ((x as Break).Level == BrkLevel.DATA || (x as Break).Level == BrkLevel.RECORD))
                    select x).ToList();
        }

        /// <summary>
        /// Supplied by the caller to turn one handler description into a command entry. A null
        /// break stands for an entry that creates a handler rather than jumping to one.
        /// </summary>
        public delegate object BuildCommand(Break brk, BrkLevel brkLevel, BrkType brkType, StudioCommand CreateCommand, StudioCommand GotoCommand, string name, ControlData control);

        /// <summary>
        /// Builds the handler command entries in a fixed order. First comes a button's trigger
        /// handler, then the fixed handler kinds in list order, then any remaining matching breaks,
        /// and finally a create entry for named controls. Breaks matched to an entry are removed
        /// from the pool, so each appears once.
        /// </summary>
        public List<object> BuildCommands(BuildCommand buildCommandDelegate)
        {
            var retList = new List<object>();
            var controlBreaks = this.GetBreaks();

            if (this.IsButton && PropList.Trigger != null && PropList.TriggerType != TriggerType.NO_TRIGGER)
            {
                // For a button with a trigger, the matching break must be a FROM_HANDLER break
                // whose trigger is similar to the button's. Only this entry passes the control
                // itself to the delegate.
                var brk = controlBreaks.Find(x => ((Break)x).Level == BrkLevel.FROM_HANDLER && ((Break)x).Type == buttonHandler.BrkType
                    && ((Break)x).Trigger != null && ((Break)x).Trigger.IsSimilarEvent((TriggerClass)PropList.Trigger)) as Break;

                retList.Add(buildCommandDelegate(brk, BrkLevel.FROM_HANDLER, buttonHandler.BrkType, buttonHandler.CreateCommandId,
                        buttonHandler.GotoCommandId, PropList.Name, this));

                if (brk != null)
                {
                    controlBreaks.Remove(brk);
                }
            }

            foreach (Handler handler in handlers)
            {
                if (!EventIsAllowed(handler))
                {
                    continue;
                }

                // Handler kinds at EVENT level are matched against FROM_HANDLER breaks. Among
                // those, only zoom-event breaks count.
                BrkLevel brkLevel = (handler.BrkLevel == BrkLevel.EVENT) ? BrkLevel.FROM_HANDLER : handler.BrkLevel;

                Break brk;
                if (brkLevel == BrkLevel.FROM_HANDLER)
                {
                    brk = controlBreaks.Find(x => ((Break)x).Level == brkLevel && ((Break)x).Type == handler.BrkType
                    && ((Break)x).Trigger != null && ((Break)x).Trigger.InternalEventCode == Events.Zoom) as Break;
                }
                else
                {
                    brk = controlBreaks.Find(x => ((Break)x).Level == brkLevel && ((Break)x).Type == handler.BrkType) as Break;
                }

                // For DATA level, an existing break suppresses the handler entry and stays in the
                // pool. It is then listed with the leftovers below under a placeholder go-to
                // command.
                bool IsAllowToContinue = !(brkLevel == BrkLevel.DATA && brk != null);
                if (IsAllowToContinue)
                {
                    retList.Add((buildCommandDelegate(brk, brkLevel, handler.BrkType, handler.CreateCommandId,
                        handler.GotoCommandId, IsSubForm ? string.Empty : PropList.Name, null)));
                }

                if (brk != null && IsAllowToContinue)
                {
                    controlBreaks.Remove(brk);
                }
            }

            // Leftover breaks get consecutive go-to commands counted up from the placeholder.
            // Example: three leftovers get the placeholder, the placeholder plus 1 and the
            // placeholder plus 2.
            StudioCommand gotoCommandId = StudioCommand.GoToHandlerPlaceHolder;
            foreach (Break brk in controlBreaks)
            {
                retList.Add(buildCommandDelegate(brk, brk.Level, brk.Type, 0, gotoCommandId, PropList.Name, null));
                gotoCommandId++;
            }

            if (!string.IsNullOrEmpty(this.PropList.Name))
            {
                retList.Add(buildCommandDelegate(null, BrkLevel.FROM_HANDLER, BrkType.CreateDataControl, StudioCommand.CreateHandler, 0, IsSubForm ? string.Empty : PropList.Name, null));
            }

            return retList;
        }

        /// <summary>
        /// Describes one handler kind: the break level and type it matches, and the commands that
        /// create it or go to it. Equals compares only level and type.
        /// </summary>
        private class Handler
        {
            internal BrkLevel BrkLevel;
            internal BrkType BrkType;
            internal StudioCommand CreateCommandId;
            internal StudioCommand GotoCommandId;

            public override bool Equals(object obj)
            {
                Handler otherHandler = (Handler)obj;
                return otherHandler.BrkLevel == BrkLevel && otherHandler.BrkType == BrkType;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// The list order sets the order of entries in BuildCommands: zoom event, prefix,
        /// verification, suffix, then variable change.
        /// </summary>
        private static List<Handler> handlers = new List<Handler>()
        {
            new Handler() { BrkLevel = BrkLevel.EVENT, BrkType = BrkType.CreateDataControl, CreateCommandId = StudioCommand.CreateEventZoom,
                GotoCommandId = StudioCommand.GoToEventZoom },
            new Handler() { BrkLevel = BrkLevel.CONTROL, BrkType = BrkType.SpecString_P, CreateCommandId = StudioCommand.CreateControlPrefix,
                GotoCommandId = StudioCommand.GoToControlPrefix },
            new Handler() { BrkLevel = BrkLevel.CONTROL, BrkType = BrkType.Verify, CreateCommandId = StudioCommand.CreateControlVerification,
                GotoCommandId = StudioCommand.GoToControlVerification },
            new Handler() { BrkLevel = BrkLevel.CONTROL, BrkType = BrkType.SpecString_S, CreateCommandId = StudioCommand.CreateControlSuffix,
                GotoCommandId = StudioCommand.GoToControlSuffix },
            new Handler() { BrkLevel = BrkLevel.DATA, BrkType = BrkType.CallingProgram, CreateCommandId = StudioCommand.CreateVariableChange,
                GotoCommandId = StudioCommand.GoToVariableChange }
        };

        /// <summary>
        /// Used by BuildCommands only for buttons that have a trigger set.
        /// </summary>
        private static Handler buttonHandler = new Handler()
        {
            BrkLevel = BrkLevel.EVENT,
            BrkType = BrkType.CreateDataControl,
            CreateCommandId = StudioCommand.CreateButtonEventHandler,
            GotoCommandId = StudioCommand.GoToButtonEventHandler,
        };

        /// <summary>
        /// Collects the pool of breaks that BuildCommands assigns. For a GUI0 push button with a
        /// trigger, it adds the task's breaks matching that trigger and name. Control breaks not
        /// already present come next. Data breaks are added when Data refers to a variable of this
        /// task with a positive Isn, without a duplicate check.
        /// </summary>
        private List<ITableElement> GetBreaks()
        {
            var controlBreaks = new List<ITableElement>();

            // Search for event & data breaks
            if (PropList.ModelType == ModelType.CtrlGui0PushButton && PropList.Trigger != null)
            {
                TriggerClass trigger = (PropList.Trigger as TriggerClass);
                if (trigger != null)
                {
                    controlBreaks.AddRange(this.Task.GetMatchingBreaks(trigger, this.PropList.Name));
                }
            }

            // Search for control breaks
            foreach (Break controlBreak in GetControlBreaks())
            {
                if (!controlBreaks.Contains(controlBreak))
                {
                    controlBreaks.Add(controlBreak);
                }
            }

            // Search for data breaks
            if (PropList.IsPropertyExistsInModel(PropType.Data) && (PropList.Data != null) && PropList.Data.Isn > 0 && PropList.Data.Parent == 0)
            {
                List<ITableElement> dataBreaks = GetDataBreaks();
                if (dataBreaks != null)
                {
                    controlBreaks.AddRange(dataBreaks);
                }
            }

            return controlBreaks;
        }

        /// <summary>
        /// Decides whether a handler kind is offered for this control. When Data resolves to a
        /// field, a control without a name is offered only DATA handlers. DATA and EVENT are always
        /// allowed, CONTROL only in non-batch tasks, and RECORD only in batch tasks for non-BLOB
        /// fields.
        /// </summary>
        private bool EventIsAllowed(Handler handler)
        {
            bool isAtlVariable = false;
            if (this.PropList.IsPropertyExistsInModel(PropType.Data) && PropList.Data != null)
            {
                Vee vee = Task.veeCollection.ByIsn(PropList.Data.Isn) as Vee;
                Fld fld = this.Task.GetFldByVee(vee);
                if (fld != null)
                {
                    if (string.IsNullOrEmpty(PropList.Name) && handler.BrkLevel != BrkLevel.DATA)
                    {
                        return false;
                    }

                    if ((handler.BrkLevel == BrkLevel.RECORD) && (fld.Attr != StorageAttributeType.BLOB) && Task.IsTaskBatch)
                    {
                        isAtlVariable = true;
                    }

                    if (handler.BrkLevel == BrkLevel.DATA || (handler.BrkLevel == BrkLevel.EVENT) || ((handler.BrkLevel == BrkLevel.CONTROL) && !this.Task.IsTaskBatch) || isAtlVariable)
                    {
                        return true;
                    }

                    return false;
                }
            }

            // Without a field, EVENT is always allowed. CONTROL is allowed only for input-like
            // controls in a non-batch task, and DATA is not allowed at all.
            bool needHandlers = this.IsEdit || this.IsButton || this.IsImage || this.IsChoiceControl || this.IsCheckBox || this.IsRichEdit;
            if ((handler.BrkLevel == BrkLevel.EVENT) || (needHandlers && (handler.BrkLevel == BrkLevel.CONTROL) && !this.Task.IsTaskBatch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the Isn of the control's geometric container, or 0 when GetContainerControl finds
        /// none.
        /// </summary>
        public void ComputeAndSetContainerParentIsn()
        {
            ControlData containerControl = GetContainerControl();

            if (containerControl != null)
            {
                ContainerParentIsn = containerControl.Isn;
            }
            else
            {
                ContainerParentIsn = 0;
            }
        }

        /// <summary>
        /// Finds the container starting from the linked parent. A frame set parent is always
        /// accepted, and so is a parent that contains this control. A container parent that does
        /// not contain it ends the search with null. Otherwise the search moves to the parent's own
        /// container and accepts it if this control's box overlaps it.
        /// </summary>
        private ControlData GetContainerControl()
        {
            var data = (ControlData)ParentForm.ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData)c).Isn == ParentIsn);
            if (data == null)
            {
                return null;
            }

            if (data.PropList.ModelType.IsFrame() && data.PropList.FrameType == FrameType.FRAME_SET)
            {
                return data;
            }

            if (IsContained())
            {
                return data;
            }

            if (data.IsContainerControl)
            {
                // ancestor is a container control, but the given control is not contained in the ancestor
                return null;
            }

            var container = data.GetContainerControl();
            if (container != null)
            {
                Rect thisBounds = Rect.Empty;
                Rect containerBounds = Rect.Empty;

                if (this.IsLine)
                {
                    thisBounds = GetBoxForLine();
                }
                else
                {
                    thisBounds = FormDesignerUtils.GetBox(this.PropList);
                }

                containerBounds = FormDesignerUtils.GetBox(container.PropList);

                // Any overlap counts as containment here, not only full enclosure.
                if (!Rect.Intersect(thisBounds, containerBounds).IsEmpty)
                {
                    // ancestor contains the control
                    return container;
                }
            }

            return null;
        }

        /// <summary>
        /// A table parent always contains its linked children. A group, tab or frame parent
        /// contains them only if their bounding boxes overlap. Example: a group at 0,0 sized
        /// 100x100 contains a control at 90,90 sized 20x20, even though part of it lies outside.
        /// </summary>
        private bool IsContained()
        {
            bool isContained = false;

            ControlData container = (ControlData)ParentForm.ControlsDataMEM.Items.FirstOrDefault(c => ((ControlData)c).Isn == ParentIsn);

            if (container != null && container.IsContainerControl)
            {
                if (container.IsSimpleContainer)
                {
                    Rect thisBounds = Rect.Empty;
                    if (this.IsLine)
                    {
                        thisBounds = GetBoxForLine();
                    }
                    else
                    {
                        thisBounds = FormDesignerUtils.GetBox(this.PropList);
                    }

                    // check that the bounding rect of the control is contained in the bounding rect of the container control
                    if (!Rect.Intersect(thisBounds, FormDesignerUtils.GetBox(container.PropList)).IsEmpty)
                    {
                        isContained = true;
                    }
                }
                else
                {
                    isContained = true;
                }
            }

            return isContained;
        }

        /// <summary>
        /// Builds the bounding Rect for a line from its MG box after passing the box to
        /// CalculateLineRect. When dy is negative, dy and y trade places in the Rect constructor.
        /// </summary>
        public Rect GetBoxForLine()
        {
            Rect rect = Rect.Empty;
            MG_BOX mgBox = FormDesignerUtils.GetMGBox(this.PropList);

            this.CalculateLineRect(mgBox);

            if (mgBox.dy < 0)
            {
                rect = new Rect(mgBox.x, mgBox.dy, mgBox.dx, mgBox.y);
            }
            else
            {
                rect = new Rect(mgBox.x, mgBox.y, mgBox.dx, mgBox.dy);
            }

            return rect;
        }

        /// <summary>
        /// Gives a zero-thickness line some thickness. A RAISED 3D line gets 2 units on the flat
        /// side. Other lines are centred on their position by line width. Example: a horizontal
        /// line at y 10 with width 3 gives y 9 and dy 12, and with no LineWidth property (width 1)
        /// it gives y 10 and dy 11.
        /// </summary>
        private void CalculateLineRect(MG_BOX mgBox)
        {
            int lineWidth;

            if (this.PropList.IsPropertyExistsInModel(PropType.Style3d) && this.PropList.Style3d == ControlStyle.RAISED)
            {
                // in the case of sunken line we must set height and width with the specific size (verified by runtime).
                // we must do it because if the line is vertical, the line will be shown with width 0 and if the line is  
                // horizontal, the line will show with height 0. it is according to runtime definition
                if (mgBox.y == mgBox.dy)
                {
                    mgBox.dy = mgBox.y + 2;
                }
                if (mgBox.x == mgBox.dx)
                {
                    mgBox.dx = mgBox.x + 2;
                }
            }
            else
            {
                lineWidth = !(this.PropList.IsPropertyExistsInModel(PropType.LineWidth)) ? 1 : this.PropList.LineWidth;

                if (mgBox.y == mgBox.dy)
                {
                    mgBox.y -= (lineWidth / 2);
                    mgBox.dy = mgBox.y + lineWidth;
                }
                if (mgBox.x == mgBox.dx)
                {
                    mgBox.x -= (lineWidth / 2);
                    mgBox.dx = mgBox.x + lineWidth;
                }
            }
        }

        /// <summary>
        /// Triggers a property refresh only when the changed variable is the one this control is
        /// bound to through Data.
        /// </summary>
        public void UpdateAsDataProperties(MgVar mgVar)
        {
            if (PropList.IsPropertyExistsInModel(PropType.Data)
                && PropList.Data != null
                && PropList.Data.Equals(mgVar.ReferencedElementKey))
            {
                OnRefreshProperties();
            }
        }

        /// <summary>
        /// Layer 0 shows the control on every tab. Otherwise the zero-based selectedIndex must
        /// match the one-based Layer, so index 0 shows layer 1.
        /// </summary>
        public bool IsVisible(int selectedIndex)
        {
            if (this.PropList.Layer == 0)
            {
                return true;
            }
            else if (selectedIndex + 1 == this.PropList.Layer)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A non-column child of a table counts as a header child when its top lies within
        /// titleHeight of the table's top. Example: table Top 100, titleHeight 20 and child Top 115
        /// give 15, which is less than 20, so the result is true.
        /// </summary>
        public bool IsTableHeaderChild(long titleHeight)
        {
            bool isTableHeaderChild = false;

            if (this.IsTableChild && !this.IsColumn)
            {
                isTableHeaderChild = (this.PropList.Top - this.ContainerParent.PropList.Top) < titleHeight;
            }

            return isTableHeaderChild;
        }

        public bool DeferChangeItemProperty { get; set; }

        #endregion
    }
}
