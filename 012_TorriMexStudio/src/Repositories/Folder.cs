/*
 * Wraps a native FOLDER_ITEM record as a folder row of a repository, holding its name, web-module
 * settings, load-on-demand flag and a count of the items filed under it. The owning repository
 * supplies the folder's position: PrecedingItem asks the owner for the last item shown before this
 * folder, and PrecedingItemDisplayIndex turns that item's Isn into a display index through the
 * owner's item collection. ItemsCount is loaded from nItem and then kept in step by ItemAdded and
 * ItemRemoved, which RepositoryItemHierarchyBuilder calls when nodes are inserted or removed under
 * a folder.
 */
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories;
using System;

namespace TorriMex.Studio.Repositories
{
    public class Folder : TableDataElementBase<FOLDER_ITEM>, IItemName
    {
        /// <summary>
        /// Repository that created this folder. PrecedingItem and PrecedingItemDisplayIndex go
        /// through it, so it must be set before either is read.
        /// </summary>
        private RepositoryBase owner;
        private string name;
        private bool isWebModule;
        private string webModuleName;
        private bool loadOnDemand;

        public Folder(MagicObjects magicObjects, RepositoryBase owner)
        {
            Init(magicObjects);
            this.owner = owner;
        }

        private void Init(MagicObjects magicObjects)
        {
            this.MagicObjects = magicObjects;
            this.ItemsCount = 0;
        }

        public MagicObjects MagicObjects
        {
            get;
            set;
        }

        public override int Isn
        {
            get;
            set;
        }

        public override int HeaderIsn
        {
            // A folder is its own header, so reading or writing HeaderIsn reads or writes Isn and
            // the two are always equal.
            get { return Isn; }
            set { Isn = value; }
        }

        [PropertyUsedInHashCode]
        public string Name
        {
            get { return name; }
            // Trims both ends. A null value throws here, unlike WebModuleName, which accepts null.
            set { name = value.Trim(); }
        }

        [PropertyUsedInHashCode]
        public bool IsWebModule
        {
            get { return isWebModule; }
            set
            {
                if (isWebModule != value)
                    isWebModule = value;
            }
        }

        public string CalcWebModuleName()
        {
            string moduleName = WebModuleName;
            // Falls back to Name when the folder is not a web module or has no module name of its
            // own. For example, IsWebModule true with WebModuleName "Sales" yields "Sales", while
            // IsWebModule false yields Name even though "Sales" is set.
            if (!isWebModule || String.IsNullOrEmpty(WebModuleName))
                moduleName = Name;
            return moduleName;
        }

        [PropertyUsedInHashCode]
        public string WebModuleName
        {
            get { return webModuleName; }
            set { webModuleName = (value != null) ? value.Trim() : value; }
        }

        [PropertyUsedInHashCode]
        public bool LoadOnDemand
        {
            get { return loadOnDemand; }
            set
            {
                if (loadOnDemand != value)
                    loadOnDemand = value;
            }
        }

        public int PrecedingItemDisplayIndex
        {
            get
            {
                // With no preceding item, such as the first folder when there are no root items
                // before it, the index is 0.
                if (PrecedingItem == null)
                    return 0;
                return owner.DataElementCollection.Isn2DisplayIdx(PrecedingItem.Isn);
            }
        }

        public ITableElement PrecedingItem
        {
            get { return owner.FindPrecedingItem(this); }
        }

        /// <summary>
        /// Starts at 0 and is overwritten from nItem on load. RepositoryBase.CanDeleteLine lets a
        /// folder be deleted only while this is 0.
        /// </summary>
        public int ItemsCount
        {
            get;
            private set;
        }

        public void ItemAdded()
        {
            ItemsCount++;
        }

        public void ItemRemoved()
        {
            ItemsCount--;
        }

        #region ConvertionXXX methods
        protected override void ConvertFromDllElement(FOLDER_ITEM folderItem)
        {
            this.Isn = folderItem.isn;
            this.Name = folderItem.name;
            this.ItemsCount = folderItem.nItem;
            this.IsWebModule = folderItem.IsWebModule;
            // Assigned through the field, so the native value is kept without the trimming that
            // the WebModuleName setter applies.
            this.webModuleName = folderItem.WebModuleName;
            this.LoadOnDemand = folderItem.LoadOnDemand;
        }

        protected override void ConvertToDllElement(FOLDER_ITEM folderItemData)
        {
            folderItemData.isn = this.Isn;
            folderItemData.name = this.Name;
            folderItemData.nItem = this.ItemsCount;
            folderItemData.IsWebModule = this.IsWebModule;
            folderItemData.WebModuleName = this.webModuleName;
            folderItemData.LoadOnDemand = this.LoadOnDemand;
        }
        #endregion

        #region IValidatableProperties implementation
        public override ValidationRulesSet CreateValidationRulesSet()
        {
            // Folder validation uses a FolderValidationRulesSet bound to this instance.
            return new FolderValidationRulesSet(this);
        }
        #endregion
    }
}
