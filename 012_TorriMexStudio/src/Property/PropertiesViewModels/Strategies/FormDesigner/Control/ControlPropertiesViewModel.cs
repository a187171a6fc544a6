/*
 * Builds the properties view model for a form-designer control. The constructor maps each PropType
 * to a strategy object, adding data, node, variable-name, task-number, model-description and
 * .NET-object entries only when the edited object is not a model. GetClassName and GetDataString
 * produce the heading text and a short data summary. SetRadioControlProperty copies certain
 * property changes from one radio control to the other radio controls on its form that share the
 * same data, storing either a value or an expression as the caller asks.
 */
using System;
using System.Windows;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Adds the control-specific strategy table, display strings and radio-group propagation on top
    /// of ControlBasePropertiesViewModel.
    /// </summary>
    public class ControlPropertiesViewModel : ControlBasePropertiesViewModel
    {
        /// <summary>
        /// Yields null when the container is not a ControlData, because it uses the as operator.
        /// GetClassName and the public SetRadioControlProperty dereference it only when IsModel is
        /// false.
        /// </summary>
        public ControlData Control { get { return container as ControlData; } }

        public override bool IsControlObject
        {
            // Answers from IsModel alone: false for a model, true otherwise. The setter forwards
            // to the base property, but this getter never reads that stored value back.
            get
            {
                if (IsModel)
                    return false;
                return true;
            }
            set
            {
                base.IsControlObject = value;
            }
        }


        /// <summary>
        /// Fills the strategies table keyed by PropType. It reads container, list and IsModel as
        /// they stand after the base constructor has run, so those must already hold the edited
        /// object's data when this body executes.
        /// </summary>
        public ControlPropertiesViewModel(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
            // These seven keys exist only when editing a real control, not a model. None of them
            // is assigned again further down, so a model's table simply lacks them.
            if (!IsModel)
            {
                // The three data-related keys share one strategy class. Each instance is told
                // which property it serves through its PropType argument.
                strategies[PropType.Data] = new ControlDataStrategy(propertyListContainer, this, PropType.Data);
                strategies[PropType.NodeId] = new ControlDataStrategy(propertyListContainer, this, PropType.NodeId);
                strategies[PropType.NodeParentid] = new ControlDataStrategy(propertyListContainer, this, PropType.NodeParentid);
                strategies[PropType.VariableName] = new ControlVariableNameStrategy(this, list);
                strategies[PropType.PrgtskNum] = new ControlPrgTskNumStrategy(propertyListContainer, this, list);
                strategies[PropType.ModelDescription] = new ControlModelNameStrategy(container);
                strategies[PropType.DotnetObject] = new ControlDotnetObjectStrategy(propertyListContainer, this);
            }

            // other properties
            strategies[PropType.Model] = new ControlModelStrategy(container);
            // From here on every entry is registered for both models and controls, like the Model
            // entry just above.
            strategies[PropType.Name] = new ControlNameStrategy(propertyListContainer, this, list);
            strategies[PropType.Hebrew] = new ControlHebrewStrategy(this, list);
            strategies[PropType.HebrewTemp] = new ControlHebrewTempStrategy(this, list);
            strategies[PropType.Sort] = new ControlSortStrategy(this, list);
            strategies[PropType.LineWidth] = new ControlLineWidthStrategy(this, list);
            strategies[PropType.LineStyle] = new ControlLineStyleStrategy(this, list);
            strategies[PropType.LineWidthTemp] = new ControlLineWidthTempStrategy(this, list);
            strategies[PropType.TabOrder] = new ControlTabOrderStrategy(this, list);
            strategies[PropType.Left] = new ControlLeftCoordinateStrategy(this, list);
            strategies[PropType.Width] = new ControlWidthCoordinateStrategy(this, list);
            strategies[PropType.Top] = new ControlTopCoordinateStrategy(this, list);
            strategies[PropType.Height] = new ControlHeightCoordinateStrategy(this, list);
            // RowHeight uses the general ControlCoordinateStrategy, given its axis (Axis.Y) and
            // its PropType, instead of a per-property class like Left or Height. TitleHeight takes
            // the same argument list. Both receive Control, which is null if the container is not
            // a ControlData.
            strategies[PropType.RowHeight] = new ControlCoordinateStrategy(Axis.Y, Control, this, list, PropType.RowHeight);
            strategies[PropType.TitleHeight] = new ControlTitleHeightStrategy(Axis.Y, Control, this, list, PropType.TitleHeight);
            strategies[PropType.Placement] = new ControlPlacementStrategy(this, list);
            strategies[PropType.Format] = new ControlFormatStrategy(propertyListContainer, this, list);
            strategies[PropType.SourceTable] = new ControlSourceTableStrategy(propertyListContainer, this, list);
            strategies[PropType.Attribute] = new ControlAttributeStrategy(this, list);
            strategies[PropType.AutoWide] = new ControlAutoWideStrategy(this, list);
            strategies[PropType.AutoFit] = new ControlAutoFitStrategy(this, list);
            // Every ...Color entry in this constructor also receives propertyListContainer, while
            // most boolean and enum entries need only this view model and list.
            strategies[PropType.Color] = new ControlColorStrategy(propertyListContainer, this, list);
            strategies[PropType.FocusColor] = new ControlFocusColorStrategy(propertyListContainer, this, list);
            strategies[PropType.DisabledColor] = new ControlDisabledColorStrategy(propertyListContainer, this, list);
            strategies[PropType.DividerColor] = new ControlDividerColorStrategy(propertyListContainer, this, list);
            strategies[PropType.HintColor] = new ControlHintColorStrategy(propertyListContainer, this, list);
            strategies[PropType.Font] = new ControlFontStrategy(propertyListContainer, this, list);
            strategies[PropType.HoveringColor] = new ControlHoveringColorStrategy(propertyListContainer, this, list);
            strategies[PropType.VisitedColor] = new ControlVisitedColorStrategy(propertyListContainer, this, list);
            // HelpScr, Tooltip and Prompt share ControlHelpStrategy as separate instances told
            // apart only by the PropType passed. They get the container but not this view model or
            // list, and radio propagation below skips these same keys.
            strategies[PropType.HelpScr] = new ControlHelpStrategy(propertyListContainer, PropType.HelpScr);
            strategies[PropType.Tooltip] = new ControlHelpStrategy(propertyListContainer, PropType.Tooltip);
            strategies[PropType.ObjectProperties] = new ControlObjectPropertiesStrategy(this, list);
            strategies[PropType.ObjectType] = new ControlObjectTypeStrategy(this, list);
            strategies[PropType.Prompt] = new ControlHelpStrategy(propertyListContainer, PropType.Prompt);
            strategies[PropType.Style3d] = new ControlStyle3DStrategy(this, list);
            strategies[PropType.TableInWindow] = new ControlTableInWindowStrategy(this, list);
            strategies[PropType.ShowLastDivider] = new ControlShowLastDividerStrategy(this, list);
            strategies[PropType.Visual] = new ControlVisualStrategy(this, list);
            strategies[PropType.Password] = new ControlPasswordStrategy(this, list);
            strategies[PropType.ExpandWindow] = new ControlExpandWindowStrategy(this, list);
            // Like the help entries, SelectProgram is built from the container plus its own
            // PropType.
            strategies[PropType.SelectProgram] = new ControlSelectProgramStrategy(propertyListContainer, PropType.SelectProgram);
            strategies[PropType.SubformType] = new ControlSubformTypeStrategy(propertyListContainer, this, list);
            strategies[PropType.SelectMode] = new ControlSelectModeStrategy(this, list);
            strategies[PropType.Modifiable] = new ControlModifiableStrategy(this, list);
            strategies[PropType.TabControlSide] = new ControlTabControlSideStrategy(this, list);
            strategies[PropType.HorizontalAlignment] = new ControlHorizontalAlignmentStrategy(this, list);
            strategies[PropType.VerticalAlignment] = new ControlVerticalAlignmentStrategy(this, list);
            strategies[PropType.BorderStyle] = new ControlBorderStyleStrategy(this, list);
            strategies[PropType.ChoiceColumns] = new ControlChoiceColumnsStrategy(this, list);
            strategies[PropType.ScrollBar] = new ControlScrollBarStrategy(this, list);
            // ScrollBarTemp gets its own instance of the class used for ScrollBar, built with the
            // same arguments and no PropType, so both keys are served by the same class.
            strategies[PropType.ScrollBarTemp] = new ControlScrollBarStrategy(this, list);
            strategies[PropType.StaticType] = new ControlStaticTypeStrategy(propertyListContainer, this, list);
            strategies[PropType.EnableRich] = new ControlEnableRichStrategy(this, list);
            strategies[PropType.MustInput] = new ControlMustInputStrategy(this, list);
            strategies[PropType.AutoDropDown] = new ControlAutoDropDownStrategy(this, list);
            strategies[PropType.AllowDragging] = new ControlAllowDraggingStrategy(this,list);
            strategies[PropType.AllowDropping] = new ControlAllowDroppingStrategy(this,list);
            strategies[PropType.Text] = new ControlTextStrategy(this,list);
            strategies[PropType.Wallpaper] = new ControlWallpaperStrategy(this,list);
            strategies[PropType.ContextMenu] = new ControlContextMenuStrategy(propertyListContainer);
            strategies[PropType.ContextMenuOld1] = new ControlContextMenuOld1Strategy(this, list);
            strategies[PropType.LineDivider] = new ControlLineDividerStrategy(this,list);
            // Enabled, Visible and Multiline take list before this, the reverse of the argument
            // order used by most entries; keep that order when replacing them.
            strategies[PropType.Enabled] = new ControlEnableStrategy(list, this);
            strategies[PropType.Visible] = new ControlVisibleStrategy(list, this);
            strategies[PropType.Multiline] = new ControlMultiLineStrategy(list, this);
            strategies[PropType.MultilineVerticalScroll] = new ControlMultilineVerticalScrollStrategy(this, list);
            strategies[PropType.MultilineHorizontalScroll] = new ControlMultilineHorizontalScrollStrategy(this, list);
            strategies[PropType.MultilineWordwrapScroll] = new ControlMultilineWordwrapScrollStrategy(this,list);
            strategies[PropType.MultilineAllowCr] = new ControlMultilineAllowCrStrategy( this,list);
            strategies[PropType.ModifyInQuery] =new ControlModifyInQueryStrategy(this,list);
            strategies[PropType.VisibleLines] = new ControlVisibleLinesStrategy(this, list);
            strategies[PropType.Hyperlink] = new ControlHyperlinkStrategy(this, list);
            strategies[PropType.Parameters] = new ControlParametersStrategy(this, list, propertyListContainer);
            strategies[PropType.CustomProperties] = new ControlCustomPropertiesStrategy(this, list, propertyListContainer);
            strategies[PropType.CustomValidators] = new ControlCustomValidatorsStrategy(this, list, propertyListContainer);
            strategies[PropType.IsCached] = new ControlIsCachedStrategy(this, list);
            strategies[PropType.AutoRefresh] = new ControlAutoRefreshStrategy(this, list);
            strategies[PropType.DefaultOutlet] = new ControlDefaultOutletStrategy(this, list);
            strategies[PropType.RefreshWhenHidden] = new ControlRefreshWhenHiddenStrategy(this, list);
            strategies[PropType.TextType] = new ControlTextTypeStrategy(this, list);
            strategies[PropType.MinimumWidth] = new ControlMinimumWidthStrategy(this, list);
            strategies[PropType.MinimumHeight] = new ControlMinimumHeightStrategy(this, list);
            strategies[PropType.HorizontalPlacement] = new ControlHorizontalPlacementStrategy(this, list);
            strategies[PropType.VerticalPlacement] = new ControlVerticalPlacementStrategy(this, list);
            strategies[PropType.ImageFilename] = new ControlImageFilenameStrategy(propertyListContainer, this, list);
            strategies[PropType.DisplayField] = new ControlDisplayFieldStrategy(propertyListContainer, this, list);
            // The three ...Old keys get strategies built without arguments, so those strategies
            // get no view model, list or container from here. The newer DisplayField, LinkField
            // and Index entries take all three.
            strategies[PropType.DisplayFieldOld] = new ControlDisplayFieldOldStrategy();
            strategies[PropType.LinkField] = new ControlLinkFieldStrategy(propertyListContainer, this, list);
            strategies[PropType.LinkFieldOld] = new ControlLinkFieldOldStrategy();
            strategies[PropType.Index] = new ControlIndexStrategy(propertyListContainer, this, list);
            strategies[PropType.IndexOld] = new ControlIndexOldStrategy();
            strategies[PropType.FieldRangeCnt] = new ControlFieldRangeCntStrategy(propertyListContainer, this, list);
            strategies[PropType.AllowMultiMarking] = new ControlAllowMultiMarkingStrategy(this, list);
            strategies[PropType.MarkingColumn] = new ControlMarkingColumnStrategy(this, list);
            strategies[PropType.KeepWidth] = new ControlKeepWidthStrategy(this, list);
            strategies[PropType.ShowFullRow] = new ControlShowFullRowStrategy(this, list);
            strategies[PropType.ShowLines] = new ControlShowLinesStrategy(this, list);
            strategies[PropType.LinesAtRoot] = new ControlLinesAtRootStrategy(this, list);
            strategies[PropType.ColumnTitle] = new ControlColumnTitleStrategy(this, list);
            strategies[PropType.ColumnPlacement] = new ControlColumnPlacementStrategy(this, list);
            strategies[PropType.ComClass] = new ControlComClassStrategy(this, list);
            strategies[PropType.AllowParking] = new ControlAllowParkingStrategy(this, list);
            strategies[PropType.AllowedDirection] = new ControlAllowedDirectionStrategy(this, list);
            strategies[PropType.TabIn] = new ControlTabInStrategy(this,list);
            strategies[PropType.Border] = new ControlBorderStrategy(this, list);
            strategies[PropType.ParkOnClick] = new ControlParkOnClickStrategy(this, list);
            strategies[PropType.HotTrack] = new ControlHotTrackStrategy(this, list);
            strategies[PropType.TabControlTabsWidth] = new ControlTabControlTabsWidthStrategy(this, list);
            strategies[PropType.ImageListIndexes] = new ControlImageListIndexesStrategy(propertyListContainer, this, list);
            strategies[PropType.VisibleLayersList] = new ControlVisibleLayersListStrategy(this, list);
            strategies[PropType.RadioButtonAppearance] = new ControlRadioButtonAppearanceStrategy(this, list);
            strategies[PropType.RowHighlightColor] = new ControlRowHighlightColorStrategy(propertyListContainer, this, list);
            strategies[PropType.InactiveRowHighlightColor] = new ControlInactiveRowHighlightColorStrategy(propertyListContainer, this, list);
            strategies[PropType.AlternatingBgColor] = new ControlAlternatingBgColorStrategy(propertyListContainer, this, list);
            strategies[PropType.GradientColor] = new ControlGradientColorStrategy(propertyListContainer, this, list);
            strategies[PropType.GradientStyle] = new ControlGradientStyleStrategy(this, list);
            strategies[PropType.TopBorderMargin] = new ControlTopBorderMarginStrategy(this, list);
            strategies[PropType.SortColumn] = new ControlSortColumnStrategy(this, list);
            strategies[PropType.CheckboxMainStyle] = new ControlCheckBoxMainStyleStrategy(this, list);
            strategies[PropType.Columns] = new ControlColumnsStrategy(this, list);
            strategies[PropType.WrapText] = new ControlWrapTextStrategy(this, list);
            strategies[PropType.TitleColor] = new ControlTitleColorStrategy(propertyListContainer, this, list);
            strategies[PropType.HotTrackColor] = new ControlHotTrackColorStrategy(propertyListContainer, this, list);
            strategies[PropType.SelectedTabColor] = new ControlSelectedTabColorStrategy(propertyListContainer, this, list);
            strategies[PropType.FrozenColumnsDivColor] = new ControlFrozenColumnsColorStrategy(propertyListContainer, this, list);
            // Four image-index keys share ControlImageIndexStrategy, and the trailing PropType
            // tells each instance which index it serves.
            strategies[PropType.CollapsedImageidx] = new ControlImageIndexStrategy(propertyListContainer, this, list, PropType.CollapsedImageidx);
            strategies[PropType.ExpandedImageidx] = new ControlImageIndexStrategy(propertyListContainer, this, list, PropType.ExpandedImageidx);
            strategies[PropType.ParkedCollapsedImageidx] = new ControlImageIndexStrategy(propertyListContainer, this, list, PropType.ParkedCollapsedImageidx);
            strategies[PropType.ParkedImageidx] = new ControlImageIndexStrategy(propertyListContainer, this, list, PropType.ParkedImageidx);
            // The five Dn... keys each have a dedicated class that takes only this view model and
            // list.
            strategies[PropType.DnControlDataSourceProperty] = new ControlDataSourcePropertyNameStrategy(this, list);
            strategies[PropType.DnControlDisplayMemberProperty] = new ControlDisplayMemberPropertyNameStrategy(this, list);
            strategies[PropType.DnControlValueChangedEvent] = new ControlValueChangedEventnameStrategy(this, list);
            strategies[PropType.DnControlValueMemberProperty] = new ControlValueMemberPropertyNameStrategy(this, list);
            strategies[PropType.DnControlValueProperty] = new ControlValuePropertyNameStrategy(this, list);
            strategies[PropType.DisplayList] = new ControlDisplayListStrategy(propertyListContainer, this, list);
            strategies[PropType.Label] = new ControlLabelStrategy(propertyListContainer, this, list);
            strategies[PropType.Layer] = new ControlLayerStrategy(this, list);
            strategies[PropType.Trigger] = new ControlTriggerStrategy(this, list);
            strategies[PropType.TriggerType] = new ControlTriggerTypeStrategy(this, list);
            strategies[PropType.TriggerValue] = new ControlTriggerValueStrategy(this, list);
            strategies[PropType.RaiseAt] = new ControlRaiseAtStrategy(propertyListContainer, this, list);
            strategies[PropType.BottomPositionInterval] = new ControlBottomPositionIntervalStrategy(this, list);
            strategies[PropType.ActivexClass] = new ControlActiveXClassStrategy(this, list);
            strategies[PropType.ActivexDefault] = new ControlActiveXDefaultStrategy(this, list);
            strategies[PropType.Dataviewcontrol] = new ControlDataviewControlStrategy(this, list);
            strategies[PropType.DataviewcontrolFields] = new ControlDataviewControlFieldsStrategy(this, list);
            strategies[PropType.OpenPicker] = new ControlOpenPickerStrategy(this, list);
            // Like the ...Old entries, RootValue is constructed with no arguments.
            strategies[PropType.RootValue] = new ControlRootValueStrategy();
            strategies[PropType.ShowZoomButton] = new ControlShowZoomButtonStrategy(this, list);
            strategies[PropType.ZoomButtonStyle] = new ControlZoomButtonStyleStrategy(this, list);
            strategies[PropType.ZoomButtonColor] = new ControlZoomButtonColorStrategy(propertyListContainer, this, list);
            strategies[PropType.ZoomButtonImageFile] = new ControlZoomButtonImageFileStrategy(propertyListContainer, this, list);
            strategies[PropType.ZoomButtonTooltip] = new ControlZoomButtonTooltipStrategy(propertyListContainer);
            // UseDefaultWidth is served by the zoom-button image-width class, which ties that key
            // to the zoom-button group registered just above it.
            strategies[PropType.UseDefaultWidth] = new ControlZoomButtonImageWidth(propertyListContainer, this, list);
            strategies[PropType.BorderColor] = new ControlBorderColorStrategy(propertyListContainer, this, list);
            strategies[PropType.BorderFocusColor] = new ControlBorderFocusColorStrategy(propertyListContainer, this, list);
            strategies[PropType.MobileImageListFileName] = new ControlMobileImageListFileNameStrategy(propertyListContainer, this,list);
            strategies[PropType.MobileBorderWidth] = new ControlMobileBorderWidthStrategy(propertyListContainer, this, list);
            strategies[PropType.BorderFocusWidth] = new ControlBorderFocusWidthStrategy(propertyListContainer, this, list);
            strategies[PropType.CornerRadius] = new ControlCornerRadiusStrategy(propertyListContainer, this, list);
            strategies[PropType.AllowSuggestions] = new ControlAllowSuggestionsStrategy(this, list);
            // All five Ole... keys map to HiddenPropertyStrategy. Each gets a fresh instance, so
            // they share behaviour but not state.
            strategies[PropType.OleClass] = new HiddenPropertyStrategy(this, list);
            strategies[PropType.OleStoreAs] = new HiddenPropertyStrategy(this, list);
            strategies[PropType.OleDisplayAs] = new HiddenPropertyStrategy(this, list);
            strategies[PropType.OleUseFrameType] = new HiddenPropertyStrategy(this, list);
            strategies[PropType.OleAutoLinkUpdate] = new HiddenPropertyStrategy(this, list);
            strategies[PropType.TitlePadding] = new ControlTitlePaddingStrategy(this, list);
            strategies[PropType.ScrollBarThumb] = new ControlScrollBarThumbStrategy(this, list);
            strategies[PropType.RowBgColor] = new ControlRowBGColorStrategy(propertyListContainer, this, list);
            // Lock uses the subform lock strategy, which also receives the container, unlike most
            // boolean entries.
            strategies[PropType.Lock] = new ControlSubformLockStrategy(propertyListContainer,this, list);
            strategies[PropType.WebStyle] = new ControlWebStyleStrategy(this, list);
            strategies[PropType.IsRouterOutlet] = new ControlRouterOutletStrategy(this, list);
            strategies[PropType.OwnerDrawn] = new ControlOwnerDrawnStrategy(this, list);
            strategies[PropType.ServerReadAhead] = new ControlServerReadAheadStrategy(this, list);
            strategies[PropType.IsModal] = new ControlModalStrategy(this, list);
            strategies[PropType.BindingLevel] = new ControlBindingLevelStrategy(this, list);
        }

        // class name
        public override string GetClassName()
        {
            // Builds "<class> <kind>" text from two localized parts. A non-model static control
            // with subtype Group gives Resources.Group_s, a space, then Resources.Control_s. A
            // CtrlRcFrame gives its localized model-type name followed by Resources.Frame_s.
            string controlTypeStr;
            string classNameStr;
            // Only non-model static controls take their class name from the subtype; the
            // rich-client and web-client label types are excluded and fall through to the
            // model-type name. IsModel is tested first, so Control is never touched for a model.
            if (!IsModel && Control.PropList.ModelType.IsStatic()
                && Control.PropList.ModelType != ModelType.CtrlRichClientLabel
                && Control.PropList.ModelType != ModelType.CtrlWebClientLabel)
            {
                // Ellipse, Rectangle and Shape all map to the same Static_s text.
                switch (ModelsDataManager.GetControlSubType(Control.PropList))
                {
                    case ControlSubType.Group:
                        classNameStr = Properties.Resources.Group_s;
                        break;
                    case ControlSubType.Label:
                        classNameStr = Properties.Resources.Label_s;
                        break;
                    case ControlSubType.RichText:
                        classNameStr = Properties.Resources.RichText_s;
                        break;
                    case ControlSubType.Ellipse:
                    case ControlSubType.Rectangle:
                    case ControlSubType.Shape:
                        classNameStr = Properties.Resources.Static_s;
                        break;
                    default:
                        // An unmatched subtype gives an empty class name, so the result then
                        // begins with a space followed by the control-type word.
                        classNameStr = String.Empty;
                        break;
                }
            }
            else
                classNameStr = Utils.Localization.GetStringByDefaultKey(list.ModelType.ToString());

            // special case for frame control
            // since when it is shown in a containing control, containing control converter takes care of specifying
            //  it's generic container type, and thus we need to put here (for the container control) specific type ('Frame s Control' + containing control type)
            // in other places - return specific type only (i.e. 'Frame s Control')
            if (list.ModelType == ModelType.CtrlGui0Frame || list.ModelType == ModelType.CtrlRcFrame)
            {
                controlTypeStr = Properties.Resources.Frame_s;
            }
            else
            {
                controlTypeStr = Properties.Resources.Control_s;
            }

            // The two parts are joined with one space even when either part is empty.
            return String.Format("{0} {1}", classNameStr, controlTypeStr);
        }

        // return data in short string format
        public override string GetDataString()
        {
            // no need to show data for static controls
            if (list.IsPropertyExistsInModel(PropType.Data))
            {
                // The as cast gives null both for a missing value and for a value that is not a
                // ReferencedKey, and either case ends in the null return below.
                ReferencedKey refkey = GetPropertyValue(PropType.Data) as ReferencedKey;
                // The literal and the description are both resolved against this view model's Task
                // and joined by a single space.
                if (refkey != null)
                    return MgVar.ReferencedKey2Literal(this.Task, refkey) + " " + MgVar.ReferencedKey2Description(this.Task, refkey);
            }
            // Callers get null, not an empty string, when the model has no Data property or no
            // usable key.
            return null;
        }

        /// <summary>
        /// Mirrors a property change onto the other radio controls on the parent form that are
        /// bound to the same data. It runs only for a non-model radio control whose old and new
        /// values differ, with != on object comparing references. The caller's isExpression flag
        /// decides how the value is stored.
        /// </summary>
        public void SetRadioControlProperty(PropType propType, object oldValue, object newValue, bool isExpression)
        {
            if (IsModel == false && list.ModelType.IsRadio() && oldValue != newValue)
            {
                // control is typed ControlData, so overload resolution binds this call to the
                // private overload below and not back to this method.
                foreach (ControlData control in Control.ParentForm.GetRadioControlListWithSameData(Control))
                    SetRadioControlProperty(propType, control, newValue, isExpression);
            }
        }

        /// <summary>
        /// Filters by property. Only the ten keys in the middle group are written to the sibling
        /// control; the help-text keys and every other key return without writing anything.
        /// </summary>
        private void SetRadioControlProperty(
            PropType propType, ControlData control, object newValue, bool isExpression)
        {
            switch (propType)
            {
                case PropType.HelpScr:
                case PropType.HelpScrTk:
                case PropType.Tooltip:
                case PropType.Prompt:
                    // Help, tooltip and prompt texts stay per control, so this group returns
                    // exactly as the default case does.
                    return;

                case PropType.Model:
                case PropType.Name:
                case PropType.SelectProgram:
                case PropType.SelectMode:
                case PropType.ModifyInQuery:
                case PropType.TabIn:
                case PropType.AllowParking:
                case PropType.MustInput:
                case PropType.AllowedDirection:
                case PropType.Modifiable:
                    break;

                default:
                    return;
            }


            // The expression path unboxes newValue as an int, so it must then hold a boxed int;
            // anything else throws InvalidCastException.
            if (isExpression)
                control.PropList.SetPropertyExpression(propType, (int)newValue);
            else
                control.PropList.SetPropertyValue(propType, newValue);

        }



    }


}
