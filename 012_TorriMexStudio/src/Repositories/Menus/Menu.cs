/*
 * Represents one menu header row backed by a StudioDllWrapper.MENU record. Name, EntryName and
 * Comment appear as grid columns and take part in the item's hash code. The two conversion methods
 * copy these fields between the record and this object when data moves to and from the DLL.
 * MenuDetails stays null until MenusRepository.GetItemDetails loads the menu fully.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;

using TorriMex.Studio.Builders;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Repositories.Menus
{
    public class Menu : RepositoryItem<StudioDllWrapper.MENU>, IItemName, IPickListName
    {
        private string name;
        [ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s")]
        public string PickListName
        {
            get
            {
                // Qualifies Name with the owning component, looked up through the main component
                // by ComponentGlobalIsn.
                return ProjectManager.Instance.MainComponent.GetNameWithComponent(ComponentGlobalIsn, Name);
            }
        }

        [ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode()]
        public string Name
        {
            get { return name; }
            set
            {
                var oldName = Name;
                // Trailing whitespace is dropped, so assigning "File  " over "File" counts as no
                // change and raises no PropertyChanged. A null value cannot be trimmed, so the
                // setter expects a string.
                string newName = value.TrimEnd();
                if (!newName.Equals(oldName))
                {
                    name = newName;
                    OnPropertyChanged("Name");
                }
            }
        }

        [ColumnProperties(DisplayIndex = 2, IsVisible = true, MaxLength = 30)]
        [PropertyUsedInHashCode()]
        public string EntryName { get; set; }

        [ColumnProperties(DisplayIndex = 3, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
        [PropertyUsedInHashCode()]
        public override string Comment { get; set; }

        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Assigned by MenusRepository.GetItemDetails when the menu is first fully loaded, and
        /// closed by MenusRepository.Close.
        /// </summary>
        public MenuDetails MenuDetails { get; set; }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new MenuValidationRulesSet(this);
        }

        #region helper functions

        #region transformations
        protected override void ConvertFromDllElement(StudioDllWrapper.MENU Menu)
        {
            Isn = Menu.Isn_;
            Name = Menu.Name_;
            EntryName = Menu.EntryName_;
            // The record holds the comment as a char array; the whole array becomes a string
            // before the Unicode conversion.
            Comment = StringUtils.GetUnicodeString(new string(Menu.Comment_));
        }

        protected override void ConvertToDllElement(StudioDllWrapper.MENU Menu)
        {
            Menu.Isn_ = Isn;
            Menu.Name_ = Name;
            Menu.EntryName_ = EntryName;
            // Writes the comment into the front of the record's existing char array, so the
            // comment must fit in that array or String.CopyTo throws.
            Comment.CopyTo(0, Menu.Comment_, 0, Comment.Length);
        }
        #endregion transformations

        #endregion helper functions

    }
}
