/*
 * Represents a right as a repository item stored in the native RGHT record: name, key, public flag
 * and public name, comment, and its folder through HeaderIsn. Conversions map fields one to one,
 * turning the native fPublic char into a bool and back, and the comment char array into a string.
 * Column attributes order the visible grid columns as Name, Key, Public, PublicName and Comment,
 * with PickListName hidden and qualified by component. Of the properties, only Name raises a
 * change notification.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;

using System;

namespace TorriMex.Studio.Repositories.Rights
{
    internal class Right : RepositoryItem<RGHT>, IItemName, IPublicNameProperty, IPickListName
    {
        /// <summary>
        /// Backs Name; writing it directly skips trimming and the change notification.
        /// </summary>
        public string name;

        [ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s")]
        public string PickListName
        {
            get
            {
                return ProjectManager.Instance.MainComponent.GetNameWithComponent(this.ComponentGlobalIsn, this.Name);
            }
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        public string Name
        {
            get { return name; }
            set
            {
                string prevVal = this.Name;
                // Trailing spaces are trimmed, and an unchanged value raises no "Name"
                // notification. A null value throws.
                string newVal = value.TrimEnd();
                if (!newVal.Equals(prevVal))
                {
                    this.name = newVal;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        #region IItemName implementation

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 2, IsVisible = true, MaxLength = 10)]
        public string Key
        {
            get;
            set;
        }
        #endregion

        #region IPublicName implementation
        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 3, ControlType = ControlTypes.CheckBox, HeaderResourceKey = "Public_s", IsVisible = true)]
        public bool IsPublic
        {
            get;
            set;
        }
        #endregion

        public override int HeaderIsn
        {
            get;
            set;
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 4, IsVisible = true, MaxLength = 30)]
        public string PublicName
        {
            get;
            set;
        }

        [PropertyUsedInHashCode]
        [ColumnProperties(DisplayIndex = 5, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        public override string Comment
        {
            get;
            set;
        }

        #region ConvertionXXX methods
        protected override void ConvertFromDllElement(RGHT dllElement)
        {
            this.Isn = dllElement.isn;
            // Set through the field so that loading raises no Name notification.
            this.name = dllElement.name;
            this.Key = dllElement.key;
            // Any fPublic value other than 1 reads as not public.
            this.IsPublic = dllElement.fPublic == 1;
            this.HeaderIsn = dllElement.Isn_Folder;
            this.PublicName = dllElement.public_name;
            this.Comment = StringUtils.GetUnicodeString(new string(dllElement.Comment));
            this.ComponentGlobalIsn = dllElement.ComponentGlobalIsn;
        }

        protected override void ConvertToDllElement(RGHT dllElement)
        {
            dllElement.isn = this.Isn;
            dllElement.name = this.Name;
            dllElement.key = this.Key;
            // Written back as char 1 or 0, the values that loading maps.
            dllElement.fPublic = (char)(this.IsPublic ? 1 : 0);
            dllElement.Isn_Folder = this.HeaderIsn;
            dllElement.public_name = this.PublicName;
            // Copies into the existing native buffer from index 0. A comment longer than the
            // buffer makes CopyTo throw ArgumentOutOfRangeException.
            this.Comment.CopyTo(0, dllElement.Comment, 0, this.Comment.Length);
        }
        #endregion

        public override string ToString()
        {
            // For example, "(Right: 12, Admin)".
            return String.Format("(Right: {0}, {1})", Isn, Name);
        }

        #region IValidatableProperties implementation
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new RightValidationRulesSet(this);
        }
        #endregion
    }
}
