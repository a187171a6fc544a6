/*
 * Loads the details of one menu, mainly its tree of entries, from the DLL. The constructor stores
 * the menu's Isn, builds an empty tree with a MenuEntryFactory, then calls Open and InitData in
 * that order. Open loads the menu object and opens the tree on the same Handle and Isn, and
 * SpecificInitData fills the tree. Close shuts the tree before the base manager.
 */
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.MenuEntires;
using System;
using System.Reflection;

namespace TorriMex.Studio.Repositories.Menus
{
    public class MenuDetails : SingleElementManager<Menu>
    {
        public DataElementTree<IMenuEntry> MenuTree { get; set; }
        
        public bool Loaded { get; set; }

        public int Isn { get; set; }

        public MenuDetails(Menu menu, int isn, SetDirtyDelegate setDirtyDelegate)
            : base(delegate () { return menu; }, DllObjectType.Menus, LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType))
        {
            // Isn must be set before Open runs, because Open passes it to the DLL.
            this.Isn = isn;
            MenuTree = new DataElementTree<IMenuEntry>(Log, new MenuEntryFactory());
            Open();
            InitData();
        }
        public override void Open()
        {
            IntPtr collection;
            // Loads the menu object into the collection. The returned collection pointer is native
            // memory owned by this method.
            StudioDllWrapper.Instance.OpenAndLoadObjectInCollection(Handle, 6, Isn, out collection);
            try
            {
                MenuTree.Open(Handle, Isn, DllObjectType.MenuTree);
            }
            finally
            {
                // Released in finally, so the pointer is freed even when opening the tree throws.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(collection);
            }
        }
        internal override void SpecificInitData()
        {
            MenuTree.InitData(true, true, null);
        }
        public override void Close()
        {
            // The tree is closed before base.Close.
            MenuTree.Close();
            base.Close();
        }

    }
}
