/*
 * Repository of a component's menus. It lazily loads each menu's details, forbids inserting header
 * lines, limits copying to menu rows, and opens differently for components. GetItemDetails
 * attaches a MenuDetails to a Menu on first request, and Close closes those details before closing
 * the repository itself.
 */
using System;
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Repositories.Menus
{
	internal class MenusRepository : Repository<Menu>
	{
		public MenusRepository(ComponentBase componentBase) : base(DllObjectType.Menus, componentBase)
		{
		}

        internal override DllObjectType FolderType
        {
            get { return DllObjectType.Folders; }
        }
		
        protected override string ItemTypeName
		{
			get { return Resources.Menu_s; }
		}

        /// <summary>
        /// Returns true only when this call created the details. Example: the first call for isn 12
        /// builds MenuDetails, marks the menu FULLY loaded and returns true. A second call returns
        /// false but still outputs the same details. An unknown isn returns false with a null
        /// value.
        /// </summary>
        public override bool GetItemDetails(int isn, out object retValue)
        {
            bool loaded = false;
            retValue = null;
            Menu Menu = GetByIsn(isn);
            if (Menu != null)
            {
                if (Menu.Load != LoadedValues.FULLY)
                {
                    Menu.MenuDetails = new MenuDetails(Menu, Menu.Isn, SetDirty);
                    Menu.Load = LoadedValues.FULLY;
                    loaded = true;
                }

                retValue = Menu.MenuDetails;
            }
            return loaded;
        }

        /// <summary>
        /// Header lines can never be inserted in this repository, before or after the current item.
        /// </summary>
        internal override bool CanCreateHeaderLine( ITableElement CurrentItem)
		{
			return false;
		}

        internal override bool CanCreateHeaderLineBefore( ITableElement CurrentItem)
		{
			return false;
		}

		public override void Close()
		{
			// Only menus whose details were loaded have a MenuDetails to close; the rest are
			// skipped.
			foreach(Menu element in dataElementCollection)
			{
				if (element.MenuDetails != null)
					element.MenuDetails.Close();
			}
			base.Close();
		}

        /// <summary>
        /// Every manipulation is allowed except create-as-copy, which needs the current item to be
        /// a Menu.
        /// </summary>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool result = true;
            switch (lineManipulationType)
            {
                case LineManipulationType.LM_CREATE_AS_COPY:
                    result = (CurrentItem is Menu);
                    break;
            }
            return result;
        }

        public override bool SupportMultiSelection()
        {
            return true;
        }

        /// <summary>
        /// In a component, the menus are opened as a child collection of the project's component
        /// map, keyed by the component's global isn and this object type. Otherwise the base
        /// repository opening is used.
        /// </summary>
        public override void Open()
        {
            if (ComponentBase.IsComponent)
            {
                IntPtr parentIsnList;
                StudioDllWrapper.Instance.OpenChildCollection(ProjectManager.Instance.ComponentMap.Handle, Handle, ComponentBase.ComponentGlobalIsn, (int)DllObjectType, out parentIsnList);
            }
            else
            {
                base.Open();
            }
        }
    }
}
