/*
 * Represents a help entry as a repository item converted to and from the native HLP record: name,
 * help type, public name, comment and the Isn of its folder, kept as HeaderIsn. Column attributes
 * decide how each property appears in the repository grid, and PickListName qualifies the name
 * with its component for pick lists. Changes to Name and HelpTypes raise property-change
 * notifications. The HelpType notification carries the new value, which
 * HelpsRepository.ScreenPropertyChanged uses to write the element back to the native layer.
 * Loading assigns fields directly, so it raises no notifications.
 */
using com.torrimex.util;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;

using System;

namespace TorriMex.Studio.Repositories.Helps
{
    internal class Help : RepositoryItem<HLP>, IItemName, IPublicNameProperty, IComment, IPickListName
    {
        private string name;
        private HelpType helpTypes;

        [ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s", MaxLength = 30)]
        public string PickListName
        {
            get 
            { 
                // Asks the main component to combine this item's component Isn with Name. The pick
                // list shows the result instead of the bare name.
                return ProjectManager.Instance.MainComponent.GetNameWithComponent(this.ComponentGlobalIsn, this.Name); 
            }
        }

        [ColumnProperties(LayoutWeight =  1, DisplayIndex = 2, IsVisible = false, HeaderResourceKey = "Type_s")]
        public string Description
        {
            // Shows the enum member name of HelpTypes as text.
            get { return HelpTypes.ToString(); }
        }

        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string Name
        {
            get { return name; }
            set
            {
                string prevVal = this.Name;
                // Only trailing spaces are removed, and a null value throws. The notification
                // names "PropList" rather than "Name", and it is skipped when the trimmed value
                // equals the current one.
                string newVal = value.TrimEnd();
                if (!newVal.Equals(prevVal))
                {
                    this.name = newVal;
                    this.OnPropertyChanged("PropList");
                }
            }
        }

        public override string PropertyListTitle
        {
            get
            {
                return this.Name;
            }
        }

        [ColumnProperties(DisplayIndex = 2, ControlType = ControlTypes.ComboBox, IsVisible = true, HeaderResourceKey = "Type_s")]
        [PropertyUsedInHashCode]
        public HelpType HelpTypes
        {
            get { return helpTypes; }
            set
            {
                if (helpTypes != value)
                {
                    helpTypes = value;
                    // Passes the new value with a null old value. HelpsRepository matches the
                    // "HelpType" name to write the element back.
                    OnPropertyChanged("HelpType", helpTypes, null);
                }
            }
        }

        public override int HeaderIsn
        {
            get;
            set;
        }


        [ColumnProperties(DisplayIndex = 3, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode]
        public string PublicName
        {
            get;
            set;
        }

        public override int? PropertiesParentHandle
        {
            get
            {
                // The properties view is parented to the help repository of the component that
                // owns this item, looked up by ComponentGlobalIsn.
                ComponentBase cb = ProjectManager.Instance.GetComponent(this.ComponentGlobalIsn);
                return cb.HelpsRepository.Handle;
            }
        }

        public override PropertiesViewModel CreatePropertiesViewModel()
        {
            return new HelpPropertiesViewModel(this);
        }

        [ColumnProperties(DisplayIndex = 4, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        [PropertyUsedInHashCode]
        public override string Comment
        {
            get;
            set;
        }
        #region ConvertionXXX methods
        protected override void ConvertFromDllElement(HLP help)
        {
            this.Isn = help.isn;
            // Fields are set directly, bypassing the setters, so loading neither trims nor raises
            // change notifications.
            this.name = help.name;
            // The native record stores the type as a char, which is cast to the enum by its
            // numeric value.
            this.helpTypes = (HelpType)help.Type;
            this.HeaderIsn = help.Isn_Folder;
            this.PublicName = help.public_name;
            // The comment arrives as a char array. It is made into a string and then passed
            // through StringUtils.GetUnicodeString.
            this.Comment = StringUtils.GetUnicodeString(new string(help.Comment));
            this.ComponentGlobalIsn = help.ComponentGlobalIsn;
        }

        protected override void ConvertToDllElement(HLP help)
        {
            help.isn = this.Isn;
            help.name = this.Name;
            // Reverses the load cast by narrowing the enum value to a char.
            help.Type = (char)this.HelpTypes;
            help.Isn_Folder = this.HeaderIsn;
            help.public_name = this.PublicName;
            // Copies the comment's characters into the existing native buffer from index 0. A
            // comment longer than the buffer makes CopyTo throw ArgumentOutOfRangeException.
            this.Comment.CopyTo(0, help.Comment, 0, this.Comment.Length);
        }
        #endregion

        #region IValidatableProperties implementation
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new HelpValidationRulesSet(this);
        }
        #endregion
    }
}
