/*
 * Defines the base view model for task logic lines and PropertyLine, which holds the display
 * metadata of one property. The view model maps each PropType to a strategy object in the
 * inherited strategies table; subclasses call this constructor first and then add entries or
 * replace them. PropertyLine gets everything from the view model's GetMapDetails for its key. It
 * localizes the name, group and description only when the key is a PropType. It then picks the
 * type the editor shows, either the enum type or one derived from the data type.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.ComplexValues;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Program.CustomValidators;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules;
using TorriMex.Studio.Program.TaskItem;



namespace TorriMex.Studio.Property.PropertiesViewModels
{
    /// <summary>
    /// Handles the properties of a task line in task logic
    /// </summary>
    public class TaskLinePropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// Kept so GetClassName can read the line's object type; subclasses cannot reach it because
        /// it is private.
        /// </summary>
        private TaskLine line;

        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLinePropertiesViewModel(TaskLine line) : base(line)
        {
            this.line = line;

            // One strategy class serves both Variable and ReturnValue, and the PropType argument
            // tells the two apart; subclasses may replace the ReturnValue entry.
            strategies[PropType.Variable]       = new TaskRulesMgVarStrategy(line, PropType.Variable);
            strategies[PropType.ReturnValue]    = new TaskRulesMgVarStrategy(line, PropType.ReturnValue);
            strategies[PropType.Picture]        = new PictureStrategy(line);
            strategies[PropType.Condition]      = new TaskRulesConditionStrategy(line);
            strategies[PropType.LogicLevel]     = new TaskRulesLogicLevelStrategy(line);
            strategies[PropType.Returns]        = new TaskRulesReturnsStrategy(line);
            strategies[PropType.Text]           = new TaskRulesTextStrategy(line);
        }

        /// <summary>
        /// The class name is the line's ObjectType rendered as text; a null value formats as an
        /// empty string.
        /// </summary>
        public override String GetClassName()
        {
            return string.Format("{0}", line.ObjectType);
        }

      
    }
   

      /// <summary>
      /// Describes one row of a property list: labels, group, flags, the shown type, and the
      /// converter and editor attached to it.
      /// </summary>
      public class PropertyLine
    {
        #region Public Properties

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        /// <summary>
        /// Read-only is the inverse of the map's Enabled flag and is set only in the constructor.
        /// </summary>
        public bool IsReadOnly { get; private set; }
        public bool EnableEdit { get; private set; }
        /// <summary>
        /// The constructor replaces typeof(object) here with typeof(string).
        /// </summary>
        public Type PropertyType { get; set; }//returns EnumType if such exists or DataTypeToPropType(dataType) if not
        
        
        public bool HasExpression { get; set; }
        public bool HasData { get; private set; }
        public bool AllowInheritence { get; private set; }
        public bool IsVisible { get; private set; }
        
        public System.ComponentModel.TypeConverter converter;

        public UITypeEditor editor;

        /// <summary>
        /// The key may be a PropType or some other object; Name is its ToString, so a PropType key
        /// yields the enum member name, and a null key would make Name throw.
        /// </summary>
        private object propType;
        /// <summary>
        /// Holds the same list instance as the map details, not a copy, so changes to one show in
        /// the other.
        /// </summary>
        internal List<object> allowedEnumValues;
        private readonly PropertiesViewModel viewModel;
        public object PropType { get { return propType; } }
        public string Name { get { return propType.ToString(); } }

        public ComplexValue ComplexValue { get; set; }

        #endregion

        #region Constructors

        public PropertyLine(PropertiesViewModel viewModel, object propType)
        {
            // Checked before anything else; only PropType keys get their text keys localized
            // below.
            var isModelPropType = propType is PropType;

            this.propType = propType;
            this.viewModel = viewModel;
            MapDetails mapDetails = viewModel.GetMapDetails(propType);

            // A null name or description key becomes an empty string, while Group is copied as is
            // and may stay null.
            DisplayName = mapDetails.NameKey != null ? mapDetails.NameKey : "";
            Description = mapDetails.DescriptionKey != null ? mapDetails.DescriptionKey : "";
            Group = mapDetails.GroupKey;
            IsReadOnly = !mapDetails.Enabled;
            EnableEdit = mapDetails.EnableEdit;
            HasExpression = mapDetails.HasExpression;
            HasData = mapDetails.WithData;
            IsVisible = mapDetails.VisibleInModel;
            // The enum type wins when present; otherwise the data type is mapped, e.g. EnumType
            // null and DataType Sshort give typeof(short).
            PropertyType = (mapDetails.EnumType == null) ? DataTypeToPropType(mapDetails.DataType) : (mapDetails.EnumType);
            ComplexValue = new ComplexValue();
            allowedEnumValues = mapDetails.allowedEnumValues;
            AllowInheritence = mapDetails.AllowInheritence;


            // DisplayName, Group and Description hold resource keys up to this point and are
            // replaced by their localized strings.
            if (isModelPropType)
            {
                DisplayName = TorriMex.Studio.Utils.Localization.GetStringByKey(DisplayName);
                Group = TorriMex.Studio.Utils.Localization.GetStringByKey(Group);
                Description = TorriMex.Studio.Utils.Localization.GetStringByKey(Description);
            }
            // Every data type with no specific mapping comes back as object; turning it into
            // string makes the row edit as plain text, e.g. DataTypes.MgVar gives object and then
            // string.
            if (PropertyType.Equals(typeof(object)))
            {
                PropertyType = typeof(string);
            }


        }

      
        /// <summary>
        /// Maps a stored data type to the type the property editor works with. Several data types
        /// share one type: ObjectIsn and Slong both give long, Schar and Uchar both give char, and
        /// ZString and UnicodeStr both give string.
        /// </summary>
        internal static Type DataTypeToPropType(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.ObjectIsn: //#5618
                    return typeof(long);
                case DataTypes.Sshort:
                    return typeof(short);
                case DataTypes.Ushort:
                    return typeof(ushort);
                case DataTypes.Slong:
                    return typeof(long);
                case DataTypes.Ulong:
                    return typeof(ulong);
                case DataTypes.Schar:
                case DataTypes.Uchar:
                    return typeof(char);
                case DataTypes.PublicObject:
                    return typeof(ComplexIsn);
                case DataTypes.ZString:
                    return typeof(string);
                case DataTypes.Boolean:
                    return typeof(bool);
                case DataTypes.NumType:
                    return typeof(int);
                case DataTypes.Placement:
                    return typeof(Placement);
                case DataTypes.UnicodeStr:
                    return typeof(string);
                // The listed kinds and any value not named above fall through to object, which the
                // constructor then turns into string.
                case DataTypes.None:
                case DataTypes.ListValue:
                case DataTypes.LenString:
                case DataTypes.Action:
                case DataTypes.HyperData:
                case DataTypes.Cookie:
                case DataTypes.MergeData:
                case DataTypes.MergeEvents:
                case DataTypes.MgVar:
                case DataTypes.ArgList:
                case DataTypes.Value:
                case DataTypes.PosLen:
                case DataTypes.FldPhysical:
                case DataTypes.Trigger:
                case DataTypes.Buffer:
                case DataTypes.Typelib:
                case DataTypes.ClassidEx:
                case DataTypes.TaskElementReference:
                case DataTypes.CustomProperties:
                default:
                    return typeof(object);
            }
        }
        #endregion

    }

}
