/*
 * Builds the full rule set for a control's properties in its constructor. Each call maps a
 * PropType, or for RootValue a PropertyValidationId, to a rule instance. Some property types
 * receive more than one rule, such as Name, NodeId and NodeParentid, and Color for text controls.
 * Which Color rules are added depends on the container's model type when the set is constructed.
 * Rules that need the control itself get the container through their constructor or their
 * DataElement property.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Common;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IOForms;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    // Scenarios	108772,108774
    internal class ControlPropertiesValidationRulesSet : ValidationRulesSet
    {
        public ControlPropertiesValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
        {
            this.AddValidationRule(PropType.TabOrder, new ControlTabOrderValidationRule());
            this.AddValidationRule(PropType.Multiline, new ControlMultilineValidationRule());
            AddValidationRule(PropType.DisplayField, new ControlDisplayFieldValidationRule());
            AddValidationRule(PropType.LinkField, new ControlLinkFieldValidationRule());

            // These three rules take the container in their constructor, and the explicit cast to
            // IPropertyListContainer throws InvalidCastException if the container does not
            // implement it.
            AddValidationRule(PropType.SelectProgram, new ControlSelectProgramValidationRule((IPropertyListContainer)propListContainer));
            AddValidationRule(PropType.PrgtskNum, new ControlPrgTskNumValidationRule((IPropertyListContainer)propListContainer));
            AddValidationRule(PropType.LineWidth, new ValidationRules.Common.LineWidthValidationRule());
            AddValidationRule(PropType.LineWidthTemp, new ValidationRules.Common.LineWidthTempValidationRule());
            AddValidationRule(PropType.SortColumn, new ControlSortColumnValidationRule((IPropertyListContainer)propListContainer));
            AddValidationRule(PropType.ChoiceColumns, new ControlChoiceColumnsValidationRule());
            AddValidationRule(PropType.Data, new ControlAttributeMgVarValidationRule());

            // NodeId and NodeParentid each get the same pair of rules, an attribute rule and a
            // current-task variable rule.
            AddValidationRule(PropType.NodeId, new ControlAttributeMgVarValidationRule());
            AddValidationRule(PropType.NodeId, new VariableFromCurrentTaskValidationRule());

            AddValidationRule(PropType.NodeParentid, new ControlAttributeMgVarValidationRule());
            AddValidationRule(PropType.NodeParentid, new VariableFromCurrentTaskValidationRule());
            AddValidationRule(PropType.Font, new FontValidationRule());

            // The model type is read once, here. A text control gets a range rule bounded by 1 and
            // 999 plus a print-attribute rule for Color, while every other control gets
            // ColorValidationRule. A set built for one control does not switch if the model type
            // later changes.
            if (PropertyListContainer.PropList.ModelType.IsTextCtrl())
            {
                AddValidationRule(PropType.Color, new LegalRangeValidationRule(1, 999));
                AddValidationRule(PropType.Color, new PrintAttributeValidationRule());
            }
            else
            {
                AddValidationRule(PropType.Color, new ColorValidationRule());
            }
            
            // The remaining color properties all use ColorValidationRule, each with its own
            // instance; three of them are registered with the extra false argument.
            AddValidationRule(PropType.FocusColor, new ColorValidationRule());
            AddValidationRule(PropType.DisabledColor, new ColorValidationRule());
            AddValidationRule(PropType.DividerColor, new ColorValidationRule());
            AddValidationRule(PropType.GradientColor, new ColorValidationRule());
            AddValidationRule(PropType.AlternatingBgColor, new ColorValidationRule());
            AddValidationRule(PropType.RowHighlightColor, new ColorValidationRule());
            AddValidationRule(PropType.HoveringColor, new ColorValidationRule());
            AddValidationRule(PropType.VisitedColor, new ColorValidationRule());
            AddValidationRule(PropType.TitleColor, new ColorValidationRule());
            AddValidationRule(PropType.HotTrackColor, new ColorValidationRule());
            AddValidationRule(PropType.SelectedTabColor, new ColorValidationRule());
            AddValidationRule(PropType.BorderColor, new ColorValidationRule());
            AddValidationRule(PropType.BorderFocusColor, new ColorValidationRule());
            AddValidationRule(PropType.HintColor, new ColorValidationRule(), false);
            AddValidationRule(PropType.RowBgColor, new ColorValidationRule(), false);
            AddValidationRule(PropType.InactiveRowHighlightColor, new ColorValidationRule(), false);
            // Border widths take bounds 0 and 99999, while corner radius and, further down, title
            // padding take 0 and 999.
            AddValidationRule(PropType.BorderFocusWidth, new LegalRangeValidationRule(0, 99999));
            AddValidationRule(PropType.MobileBorderWidth, new LegalRangeValidationRule(0, 99999));

            AddValidationRule(PropType.CornerRadius, new LegalRangeValidationRule(0, 999));
            AddValidationRule(PropType.Hint, new TextLengthValidationRule(500), false);

            // Position and size use the coordinate rule rather than a fixed range, as RowHeight
            // does below.
            AddValidationRule(PropType.Left, new ControlCordinateValidationRule());
            AddValidationRule(PropType.Top, new ControlCordinateValidationRule());
            AddValidationRule(PropType.Width, new ControlCordinateValidationRule());
            AddValidationRule(PropType.Height, new ControlCordinateValidationRule());
            // File-name properties use TextLengthValidationRule with 259, the same value used for
            // DatasourceDbName.
            AddValidationRule(PropType.ImageFilename, new TextLengthValidationRule(259));
            AddValidationRule(PropType.SoundFilename, new TextLengthValidationRule(259));
            AddValidationRule(PropType.HtmlFile, new TextLengthValidationRule(259));
            AddValidationRule(PropType.ActivexFilename, new TextLengthValidationRule(259));
            AddValidationRule(PropType.Text, new TextLengthValidationRule(500));
            AddValidationRule(PropType.Name, new TextLengthValidationRule(30));
            AddValidationRule(PropType.ObjectType, new TextLengthValidationRule(260));
            AddValidationRule(PropType.Label, new ControlLabelValidationRule());
            AddValidationRule(PropType.DotnetObject, new ControlDotnetObjectValidationRule());
            AddValidationRule(PropType.Model, new ControlModelValidationRule());
            AddValidationRule(PropType.Format, new Field.VariablePictureValidationRule());
            AddValidationRule(PropType.ColumnTitle, new TextLengthValidationRule(300));
            AddValidationRule(PropType.RowHeight, new ControlCordinateValidationRule());
            AddValidationRule(PropType.FrameName, new TextLengthValidationRule(30));

            // RootValue is registered through a PropertyValidationId marked IsForExpression, and
            // its rule is the only one here given both DataElement and PropType directly.
            AddValidationRule(new PropertyValidationId() { PropType = PropType.RootValue, IsForExpression = true }, new ControlRootValueValidationRule() { DataElement = (IPropertyListContainer)propListContainer, PropType = PropType.RootValue });
            AddValidationRule(PropType.TitlePadding, new LegalRangeValidationRule(0, 999));
            AddValidationRule(PropType.ZoomButtonColor, new ColorValidationRule());
            // Name already has a TextLengthValidationRule of 30 above; this adds a second rule for
            // the same property.
            AddValidationRule(PropType.Name, new ControlControlNameValidationRule());

            AddValidationRule(PropType.FrozenColumnsDivColor, new ColorValidationRule());
            // SourceTable reuses the data-source rule and is qualified because this file does not
            // import the DataSources namespace.
            this.AddValidationRule(PropType.SourceTable, new ValidationRules.DataSources.SourceTableValidationRule());
        }
    }
}
