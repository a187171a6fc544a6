/*
 * Per-property rule objects for a form designer's control property grid. Each class reads the
 * control's property list (list) and the view model (viewModel, Control) to decide whether one
 * property is read-only, visible, mergeable, can take an expression, or which editor or converter
 * the grid uses; a few also apply side effects in SetData. Several tests recur across classes: a
 * top-level control on a frame-set form, checked against FrameVertical; a source table that has a
 * component element; and more than one selected component. Paired tree flags such as ShowFullRow
 * and ShowLines lock each other, and each one's SetData clears the other. No class keeps state
 * beyond its constructor inputs, except the cached table id in the field-selection editors.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Height rules for a control. The base class gets the vertical axis and PropType.Height, so
    /// coordinate handling such as the inherit check works on Y.
    /// </summary>
    public class ControlHeightCoordinateStrategy : ControlCoordinateStrategy, IPropertyReadOnly, IPropertyHasExpression, IPropertyMergable, IAllowInherit
    {
        public ControlHeightCoordinateStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(Axis.VERTICAL, pvm.Control, pvm, list, PropType.Height) { }

        /// <summary>
        /// defaultReadOnly is ignored. A top-level control on a rich-client or GUI frame-set form
        /// with FrameVertical set returns true at once. Apart from that, only the Gui0 combo-box
        /// test below can make the result true.
        /// </summary>
        public override bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            if (Control != null)
            {
                if((Control.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                    || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
                    && Control.ContainerParent == null && list.FrameVertical)
                {
                    return true;
                }               
            }
            if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null
                && list.Placement.DY > 0 && Control.ParentForm != null && Control.ParentForm.ControlIsTableSon(Control))
            {
                isReadOnly = false;
            }
            // A Gui0 combo box whose Style3d is anything but FLAT gets a read-only height.
            if (list.ModelType.IsGui0Ctrl() && list.ModelType.IsComboBox()
                && list.Style3d != ControlStyle.FLAT)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        /// <summary>
        /// Starts from the caller's default. The same frame-set test as IsReadOnly forces true and
        /// returns at once, before the table-child test can run.
        /// </summary>
        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            var hasExpression = defaultHasExpression;
            if (Control != null)
            {
                if ((Control.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                    || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
                    && Control.ContainerParent == null && list.FrameVertical)
                {
                    return true;
                }
            }
            // A control that sits in a table (ControlIsTableSon) and whose Placement.DY is above
            // zero cannot take a height expression, even when the default allows one.
            if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null
                && list.Placement.DY > 0 && Control.ParentForm != null && Control.ParentForm.ControlIsTableSon(Control))
            {
                hasExpression = false;
            }
            return hasExpression;
        }

        /// <summary>
        /// A null Control counts as mergeable. Any control whose parent form is a rich-client or
        /// GUI frame-set returns false, whatever its container or FrameVertical.
        /// </summary>
        public bool IsPropertyMergable()
        {
            if (Control == null)
                return true;

            if (Control.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                    || Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
                    return false;
            return true;
        }

        /// <summary>
        /// Passes the default straight to the base coordinate helper, so height follows the same
        /// inherit rule as the other coordinates.
        /// </summary>
        public bool AllowInherit(bool defaultValue)
        {
            return CheckIfInheritIsAllowForCordinate(defaultValue);
        }
    }

    /// <summary>
    /// Minimum width. This is read-only for a top-level frame-set control when the frame is not
    /// vertical, the reverse of the minimum-height test, which uses FrameVertical.
    /// </summary>
    public class ControlMinimumWidthStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyDisplay
    {
        public ControlMinimumWidthStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Control is used without a null check here, so this strategy expects the view model
            // to hold a control.
            if (viewModel.Control.ParentForm != null)
            {
                if ((viewModel.Control.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                    || viewModel.Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
                    && viewModel.Control.ContainerParent == null && !list.FrameVertical)
                {
                    return true;
                }
            }
            return false;
        }

        public TypeConverter GetConverter()
        {
            // Values are shown through a converter built for the horizontal axis from the parent
            // form's property list, so the display depends on the form, not on the control.
            return new FormMinimumHeightWidthDisplayConverter(Axis.HORIZONTAL, viewModel.Control.ParentForm.PropList);
        }
    }

    /// <summary>
    /// Minimum height. This mirrors ControlMinimumWidthStrategy, but it locks when FrameVertical is
    /// set and its converter uses the vertical axis.
    /// </summary>
    public class ControlMinimumHeightStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyDisplay
    {
        public ControlMinimumHeightStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (viewModel.Control.ParentForm != null)
            {
                // Locks only a control with no container parent on a rich-client or GUI frame-set
                // form whose frame is vertical.
                if ((viewModel.Control.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                    || viewModel.Control.ParentForm.PropList.ModelType.IsGUIFrameSet())
                    && viewModel.Control.ContainerParent == null && list.FrameVertical)
                {
                    return true;
                }
            }
            return false;
        }

        public TypeConverter GetConverter()
        {
            return new FormMinimumHeightWidthDisplayConverter(Axis.VERTICAL, viewModel.Control.ParentForm.PropList);
        }
    }

    /// <summary>
    /// Horizontal placement uses the same lock as minimum width: a top-level frame-set control when
    /// FrameVertical is off.
    /// </summary>
    public class ControlHorizontalPlacementStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlHorizontalPlacementStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            ControlData data = viewModel.Control;
            // Unlike the minimum-size strategies, a missing control or parent form simply leaves
            // the property editable.
            if (data != null && data.ParentForm != null)
            {
                if ((data.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                   || data.ParentForm.PropList.ModelType.IsGUIFrameSet())
                   && data.ContainerParent == null && !list.FrameVertical)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Vertical placement uses the same lock as minimum height: a top-level frame-set control when
    /// FrameVertical is on.
    /// </summary>
    public class ControlVerticalPlacementStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlVerticalPlacementStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            ControlData data = viewModel.Control;
            if (data != null && data.ParentForm != null)
            {
                if ((data.ParentForm.PropList.ModelType.IsRichClientFrameSet()
                   || data.ParentForm.PropList.ModelType.IsGUIFrameSet())
                   && data.ContainerParent == null && list.FrameVertical)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Image file name. It is read-only on control kinds or styles that the checks below treat as
    /// showing no image, and it is edited through a file-open dialog.
    /// </summary>
    public class ControlImageFilenameStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor
    {
        /// <summary>
        /// Kept only so GetEditor can hand it to the file editor.
        /// </summary>
        IPropertyListContainer container;

        public ControlImageFilenameStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) 
        {
            this.container = container;
        }

        /// <summary>
        /// The checks only ever set the flag to true; none clears it. Example: a raised-3D radio
        /// button in a rich-client control hits two checks and is still just read-only.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadonly = false;
            // Buttons accept an image only with the PICTURE or PICTUREANDTEXT style.
            if (list.ModelType.IsButton() && list.ButtonStyle != CtrlButtonTypeGui.PICTURE && list.ButtonStyle != CtrlButtonTypeGui.PICTUREANDTEXT)
            {
                isReadonly = true;
            }
            // Tabs accept an image only when IsTabSysTabControl32 is true.
            if (list.ModelType.IsTab() && !list.IsTabSysTabControl32())
            {
                isReadonly = true;
            }
            if (list.ModelType.IsRadio())
            {
                if (list.Style3d.Raised3D())
                {
                    isReadonly = true;
                }
                // A rich-client radio drawn with the button appearance is locked even when it is
                // not raised 3D.
                if (list.ModelType.IsRichClientCtrl() && list.RadioButtonAppearance == RbAppearance.RB_APPEARANCE_BUTTON)
                {
                    isReadonly = true;
                }
            }
            if (list.ModelType.IsCheckBox() && list.Style3d.Raised3D())
            {
                isReadonly = true;
            }
            return isReadonly;
        }

        /// <summary>
        /// Builds a new editor on each call. The dialog data holds the supported-image filter and
        /// the FileOpen_s resource and goes to the editor through extraData.
        /// </summary>
        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            var data = new FileDialogData(FileDialogFilter.AllImageSuppoted(), Resources.FileOpen_s);
            return new FileUIEditor(container, PropType.ImageFilename) { extraData = data };            
        }
    }

    /// <summary>
    /// Display field. It is picked with a field-number editor scoped to the control's source table,
    /// and it is locked while no usable table is set or several components are selected.
    /// </summary>
    public class ControlDisplayFieldStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor
    {
        IPropertyListContainer container;
        /// <summary>
        /// Set only by GetEditor when the model has a SourceTable property; otherwise it keeps what
        /// an earlier call stored, and it is null before the first such call.
        /// </summary>
        ComplexIsn dbhIsn = null;

        public ControlDisplayFieldStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) 
        {
            this.container = container;
        }

        /// <summary>
        /// Reads the table from container.PropList, not from list. A value that is not a ComplexIsn
        /// makes the cast throw; a null value passes through and reaches the editor as null.
        /// </summary>
        public virtual System.Drawing.Design.UITypeEditor GetEditor()
        {
            if (list.IsPropertyExistsInModel(PropType.SourceTable))
            { 
                dbhIsn = (ComplexIsn)container.PropList.GetPropertyValue(PropType.SourceTable); 
            }
            return new FldNumSelectionUIEditor(container, PropType.DisplayField, dbhIsn); 
        }

        /// <summary>
        /// All checks accumulate into one flag, so their order does not change the result.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadonly = false;
            // No source table, or one with no component element behind it, leaves nothing to pick
            // a field from.
            if (list.SourceTable == null)
            {
                isReadonly = true;
            }
            else if(!ComponentElementReference.HasComponentElement(list.SourceTable))
            {
                isReadonly = true;
            }
            // A .NET control needs its data-source property name before a field can be bound.
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                isReadonly = true;
            }
            // Applies only when the container is a ControlData. More than one selected component
            // on its parent form locks the field, so multi-selection cannot edit it.
            if (container is ControlData && ((ControlData)container).ParentForm.GetSelectedComponentsData().Count > 1)
            { 
                isReadonly = true;
            }
            return isReadonly;
        }
    }

    /// <summary>
    /// Link field. It shares the display-field rules and adds an autocomplete rule for edit
    /// controls.
    /// </summary>
    public class ControlLinkFieldStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor
    {
        IPropertyListContainer container;
        ComplexIsn dbhIsn = null;

        public ControlLinkFieldStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        /// <summary>
        /// Unlike the display-field strategy, this reads SourceTable from list. The cast and
        /// caching behave the same way.
        /// </summary>
        public System.Drawing.Design.UITypeEditor GetEditor()
        {
            if (list.IsPropertyExistsInModel(PropType.SourceTable))
            { 
                dbhIsn = (ComplexIsn)list.GetPropertyValue(PropType.SourceTable);
            }
            return new FldNumSelectionUIEditor(container, PropType.LinkField, dbhIsn); 
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadonly = false;
            if (list.SourceTable == null)
            {
                isReadonly = true;
            }
            else if (!ComponentElementReference.HasComponentElement(list.SourceTable))
            {
                isReadonly = true;
            }
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                isReadonly = true;
            }
            // An edit control with autocomplete turned off returns true at once. That can happen
            // through either property, AutocompleteMode set to NONE or AutocompleteModeForWc
            // false, and each counts only when that property exists in the model.
            if (list.ModelType.IsEdit())
            {
                if ((list.IsPropertyExistsInModel(PropType.AutocompleteMode) && list.AutocompleteMode == MgAutocompleteMode.NONE) ||
                    (list.IsPropertyExistsInModel(PropType.AutocompleteModeForWc) && !list.AutocompleteModeForWc))//WC
                {
                    return true;
                }
            }
            if (container is ControlData && ((ControlData)container).ParentForm.GetSelectedComponentsData().Count > 1)
            {
                isReadonly = true;
            }
            return isReadonly;
        }
    }

    /// <summary>
    /// Index (data-source key). It uses the same read-only rules as the link field but a key editor
    /// instead of a field picker.
    /// </summary>
    public class ControlIndexStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor
    {
        IPropertyListContainer container;

        public ControlIndexStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            this.container = container;
        }

        /// <summary>
        /// A new key editor bound to the container and PropType.Index is built on each call.
        /// </summary>
        public virtual System.Drawing.Design.UITypeEditor GetEditor()
        { return new DataSourceKeyUIEditor(container, PropType.Index); }

        /// <summary>
        /// These are the same checks in the same order as ControlLinkFieldStrategy.IsReadOnly, so a
        /// change to one usually needs to be made in both.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadonly = false;
            if (list.SourceTable == null)
            {
                isReadonly = true;
            }
            else if (!ComponentElementReference.HasComponentElement(list.SourceTable))
            {
                isReadonly = true;
            }
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                isReadonly = true;
            }
            if (list.ModelType.IsEdit())
            {
                if ((list.IsPropertyExistsInModel(PropType.AutocompleteMode) && list.AutocompleteMode == MgAutocompleteMode.NONE) ||
                    (list.IsPropertyExistsInModel(PropType.AutocompleteModeForWc) && !list.AutocompleteModeForWc))//WC
                {
                    return true;
                }
            }
            if (container is ControlData && ((ControlData)container).ParentForm.GetSelectedComponentsData().Count > 1)
            {
                isReadonly = true;
            }
            return isReadonly;
        }
    }

    /// <summary>
    /// Field range count. It uses the link-field read-only rules, a range editor, and a range
    /// display converter.
    /// </summary>
    public class ControlFieldRangeCntStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyUIEditor, IPropertyDisplay
    {
        IPropertyListContainer container;

        public ControlFieldRangeCntStrategy(IPropertyListContainer Container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) 
        { 
            container = Container; 
        }

        public virtual System.Drawing.Design.UITypeEditor GetEditor()
        { return new FieldRangeUIEditor(container, PropType.FieldRangeCnt); }

        /// <summary>
        /// Explicit interface implementation: the converter is reachable only through an
        /// IPropertyDisplay reference, not through the class type.
        /// </summary>
        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new FieldRangeDisplayConverter();
        }

        /// <summary>
        /// Source table, .NET data source, edit-control autocomplete, and multi-selection checks,
        /// as in the link-field strategy.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadonly = false;
            if (list.SourceTable == null)
            {
                isReadonly = true;
            }
            else if (!ComponentElementReference.HasComponentElement(list.SourceTable))
            {
                isReadonly = true;
            }
            if (list.ModelType.IsCtrlDOTNet() && string.IsNullOrEmpty(list.DnControlDataSourceProperty))
            {
                isReadonly = true;
            }
            if (list.ModelType.IsEdit())
            {
                if ((list.IsPropertyExistsInModel(PropType.AutocompleteMode) && list.AutocompleteMode == MgAutocompleteMode.NONE) ||
                    (list.IsPropertyExistsInModel(PropType.AutocompleteModeForWc) && !list.AutocompleteModeForWc))//WC
                {
                    return true;
                }
            }
            if (container is ControlData && ((ControlData)container).ParentForm.GetSelectedComponentsData().Count > 1)
            {
                isReadonly = true;
            }
            return isReadonly;
        }
    }

    /// <summary>
    /// AllowMultiMarking is editable in a model, or when the control's task header has type TIP;
    /// every other control gets it locked.
    /// </summary>
    public class ControlAllowMultiMarkingStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlAllowMultiMarkingStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            // Outside a model this reads Control.Task.TaskHeader, so the control must belong to a
            // task.
            if (!viewModel.IsModel && viewModel.Control.Task.TaskHeader.TaskType != TaskFlow.TIP)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }
    }

    /// <summary>
    /// MarkingColumn follows the same rule as AllowMultiMarking: editable only in a model or a TIP
    /// task.
    /// </summary>
    public class ControlMarkingColumnStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlMarkingColumnStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            if (!viewModel.IsModel && viewModel.Control.Task.TaskHeader.TaskType != TaskFlow.TIP)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }
    }

    /// <summary>
    /// KeepWidth is locked only for a table control with TableInWindow set.
    /// </summary>
    public class ControlKeepWidthStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlKeepWidthStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            var isReadOnly = false;
            if (list.ModelType.IsTable() && list.TableInWindow)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }
    }

    /// <summary>
    /// ShowFullRow on Gui0 or rich-client tree controls cannot be on together with ShowLines;
    /// ControlShowLinesStrategy enforces the other direction.
    /// </summary>
    public class ControlShowFullRowStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public ControlShowFullRowStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        /// <summary>
        /// Locked while ShowLines is on. Example: a rich-client tree with ShowLines true shows
        /// ShowFullRow as read-only.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    if (list.ShowLines)
                    {
                        isReadOnly = true;
                    }
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// The old and new values are ignored. If ShowLines is on, ShowFullRow is forced to false
        /// and its expression removed, so a stale expression cannot turn it back on.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    if (list.ShowLines)
                    {
                        list.ShowFullRow = false;
                        list.ResetPropertyExpression(PropType.ShowFullRow);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of ControlShowFullRowStrategy: ShowLines is locked and cleared while ShowFullRow is
    /// on.
    /// </summary>
    public class ControlShowLinesStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public ControlShowLinesStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    if (list.ShowFullRow)
                    {
                        isReadOnly = true;
                    }
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// Same condition as IsReadOnly. With ShowFullRow on, ShowLines becomes false and its
        /// expression is dropped.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    if (list.ShowFullRow)
                    {
                        list.ShowLines = false;
                        list.ResetPropertyExpression(PropType.ShowLines);
                    }
                }
            }
        }
    }

    /// <summary>
    /// LinesAtRoot on Gui0 or rich-client trees depends on ShowButtons and ShowLines.
    /// </summary>
    public class ControlLinesAtRootStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public ControlLinesAtRootStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    // All three properties must exist in the model before their values are read.
                    // The lock applies only when both ShowButtons and ShowLines are off; if either
                    // is on, LinesAtRoot stays editable.
                    if (list.IsPropertyExistsInModel(PropType.ShowButtons) && list.IsPropertyExistsInModel(PropType.ShowLines) && list.IsPropertyExistsInModel(PropType.LinesAtRoot) 
                        && !list.ShowButtons && !list.ShowLines)
                    {
                        isReadOnly = true;
                    }
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// Under the same condition as IsReadOnly, LinesAtRoot is forced to false and its
        /// expression reset.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.ModelType.IsTree())
            {
                if (list.ModelType.IsGui0Ctrl() || list.ModelType.IsRichClientCtrl())
                {
                    if (list.IsPropertyExistsInModel(PropType.ShowButtons) && list.IsPropertyExistsInModel(PropType.ShowLines) && list.IsPropertyExistsInModel(PropType.LinesAtRoot) 
                        && !list.ShowButtons && !list.ShowLines)
                    {
                        list.LinesAtRoot = false;
                        list.ResetPropertyExpression(PropType.LinesAtRoot);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Column placement. It is governed by the parent form's table: its Layer, its Columns count,
    /// and ShowLastDivider.
    /// </summary>
    public class ControlColumnPlacementStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyHasExpression
    {
        public ControlColumnPlacementStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        /// <summary>
        /// Only non-model column controls with a parent form are checked. Without IsHebrew, the
        /// rule applies when the table's Layer equals its Columns count; with IsHebrew, when Layer
        /// is 1. In that case placement is locked unless ShowLastDivider is on. Example: Columns 4,
        /// Layer 4, ShowLastDivider false gives read-only.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (list.ModelType.IsColumn() && !viewModel.IsModel && viewModel.Control.ParentForm != null)
            {
                ControlData tableData = viewModel.Control.ParentForm.Table;
                if (PropListBaseExtention.IsHebrew(tableData.PropList))
                {
                    if (tableData.PropList.Layer == 1)
                    {
                        isReadOnly = !tableData.PropList.ShowLastDivider;
                    }
                }
                else if (tableData.PropList.Layer == tableData.PropList.Columns)
                {
                    isReadOnly = !tableData.PropList.ShowLastDivider;
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// Uses the same Layer test as IsReadOnly, but without the model check. When it matches,
        /// the result is ShowLastDivider itself, replacing the default in either direction.
        /// </summary>
        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            var hasExpression = defaultHasExpression;
            if (list.ModelType.IsColumn() && viewModel.Control.ParentForm != null)
            {
                ControlData tableData = viewModel.Control.ParentForm.Table;
                if (PropListBaseExtention.IsHebrew(tableData.PropList))
                {
                    if (tableData.PropList.Layer == 1)
                    {
                        hasExpression = tableData.PropList.ShowLastDivider;
                    }
                }
                else if (tableData.PropList.Layer == tableData.PropList.Columns)
                {
                    hasExpression = tableData.PropList.ShowLastDivider;
                }
            }
            return hasExpression;
        }
    }

    /// <summary>
    /// COM class. It is editable only in a model and hidden on ActiveX controls.
    /// </summary>
    public class ControlComClassStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public ControlComClassStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (!viewModel.IsModel)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        /// <summary>
        /// The default visibility is ignored: any non-ActiveX control shows the property.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            if (list.ModelType.IsActiveX())
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// AllowParking. It is locked for controls that are not bound to a main record variable, and
    /// both value and expression writes go through the view model's radio-control setter.
    /// </summary>
    public class ControlAllowParkingStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData, ISetPropertyExpression
    {
        public ControlAllowParkingStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // Models, subforms and .NET controls skip every check and stay editable.
            if (!viewModel.IsModel && !list.IsSubForm() && !list.ModelType.IsCtrlDOTNet())
            {
                // A DataVee of NONE_VAL or a nonzero DataParent locks first. Only if neither holds
                // is the main-record-variable test reached.
                if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL || list.DataParent() != 0)
                {
                    isReadOnly = true;
                }
                else if (!viewModel.Control.ControlDataIsRecMainVariable())
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// The last argument false marks a value write; SetExpression passes true for an expression
        /// write.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            viewModel.SetRadioControlProperty(PropType.AllowParking, oldValue, newValue, false);
        }

        public void SetExpression(object oldValue, object newValue)
        {
            viewModel.SetRadioControlProperty(PropType.AllowParking, oldValue, newValue, true);
        }
    }

    /// <summary>
    /// AllowedDirection. Image controls in rich-client settings are locked, and SetData pins them
    /// to FOLLOW_PARENT.
    /// </summary>
    public class ControlAllowedDirectionStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
        public ControlAllowedDirectionStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        /// <summary>
        /// Nothing is locked in a model. The subform block checks a rich-client parent form for
        /// images, then DataVee, DataParent and the main record variable. Rich-client image
        /// controls are locked even on subforms.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (!viewModel.IsModel)
            {
                if (!list.IsSubForm())
                {
                    if (list.ModelType.IsImage() && viewModel.Control.ParentForm.PropList.ModelType.IsRichClient())
                    {
                        isReadOnly = true;
                    }
                    if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL || list.DataParent() != 0)
                    {
                        isReadOnly = true;
                    }
                    else if (!viewModel.Control.ControlDataIsRecMainVariable())
                    {
                        isReadOnly = true;
                    }
                }
                if (list.ModelType.IsImage() && list.ModelType.IsRichClientCtrl())
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// In a model nothing happens. Otherwise the image cases write FOLLOW_PARENT to list first,
        /// and then the original oldValue and newValue still go to SetRadioControlProperty as a
        /// value write.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (!viewModel.IsModel)
            {
                if (!list.IsSubForm() && list.ModelType.IsImage() && viewModel.Control.ParentForm.PropList.ModelType.IsRichClient())
                {
                    list.AllowedDirection = AllowedDirectionType.FOLLOW_PARENT;
                }
                if (list.ModelType.IsImage() && list.ModelType.IsRichClientCtrl())
                {
                    list.AllowedDirection = AllowedDirectionType.FOLLOW_PARENT;
                }
                viewModel.SetRadioControlProperty(PropType.AllowedDirection, oldValue, newValue, false);
            }
        }
    }

    /// <summary>
    /// TabIn. It uses the AllowParking binding checks plus a sequential-flow task check, with value
    /// and expression writes routed through the view model.
    /// </summary>
    public class ControlTabInStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData, ISetPropertyExpression
    {
        public ControlTabInStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // Unlike AllowParking, .NET controls are not exempt here.
            if (!viewModel.IsModel && !list.IsSubForm())
            {
                // The else-if chain stops at the first match: DataVee or DataParent, then
                // TaskHasSeqFlow on the control's task, then the main-record-variable test.
                if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL || list.DataParent() != 0)
                {
                    isReadOnly = true;
                }
                else if (viewModel.Control.Task.TaskHasSeqFlow())
                {
                    isReadOnly = true;
                }
                else if (!viewModel.Control.ControlDataIsRecMainVariable())
                {
                    isReadOnly = true;
                }
            }
            return isReadOnly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            viewModel.SetRadioControlProperty(PropType.TabIn, oldValue, newValue, false);
        }

        public void SetExpression(object oldValue, object newValue)
        {
            viewModel.SetRadioControlProperty(PropType.TabIn, oldValue, newValue, true);
        }
    }

    /// <summary>
    /// Border. It is read-only on plain Gui0 statics, hidden on Gui0 group controls and on statics
    /// without rich text, and it shifts a table's children when set.
    /// </summary>
    public class ControlBorderStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData
    {
        public ControlBorderStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // Only Gui0 static controls that are not rich text are locked.
            if (list.ModelType.IsGui0Ctrl() && list.ModelType.IsStatic() && !list.IsRichText())
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Visibility uses EnableRich, while IsReadOnly uses IsRichText.
            if (list.IsGui0GroupControl() ||
                (list.ModelType.IsStatic() && !list.EnableRich))
            {
                return false;
            }
            return defaultVisibility;
        }

        /// <summary>
        /// For a table that has children, the children are moved on both Left and Top. newValue is
        /// cast to bool, so the call expects a boolean value.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (oldValue != newValue && viewModel.Control.IsTable && viewModel.Control.Children.Count > 0)
            {
                ControlData data = viewModel.Control;
                data.MoveChildControlsForBorder(PropType.Left, (bool)newValue);
                data.MoveChildControlsForBorder(PropType.Top, (bool)newValue);
            }
        }
    }

    /// <summary>
    /// ParkOnClick is locked outside a model when DataVee is NONE_VAL; DataParent and other binding
    /// tests are not consulted.
    /// </summary>
    public class ControlParkOnClickStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlParkOnClickStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (!viewModel.IsModel && list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }
    }

    /// <summary>
    /// HotTrack is locked only on tab controls for which IsTabSysTabControl32 is false, the same
    /// tab test used for the image file name.
    /// </summary>
    public class ControlHotTrackStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlHotTrackStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            if (list.ModelType.IsTab() && !list.IsTabSysTabControl32())
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }
    }
}
