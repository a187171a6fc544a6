/*
 * Adds bulk operations over the element managers inherited from ComponentBase. Save, reload and
 * refresh can be applied to every registered manager, or to chosen object types looked up through
 * FindElementManager. The main program's document can be reloaded on its own, and item names can
 * be qualified with their component's name.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
 
namespace TorriMex.Studio.Project
{
    public class MainComponent : ComponentBase
    {
        //methods of manager - for the saving possibility
        public void SaveElementManagers()
        {
            // Managers are visited in the map's own order, and each is saved in turn. An exception
            // from one stops the ones after it.
            foreach (ElementManager mgr in elementManagers.Values)
            {
                mgr.Save();
            }
        }
        
        //methods of manager - for the reload possibility
        public void ReloadElementManagers()
        {
            foreach (ElementManager mgr in elementManagers.Values)
            {
                mgr.ReloadDocData(false);
            }
        }
        

        //methods of manager - for the refresh possibility only
        public void RefreshElementManagers()
        {
            foreach (ElementManager mgr in elementManagers.Values)
            {
                mgr.RefreshElement();
            }
        }

        /// <summary>
        /// Keys with no registered manager are skipped. Passing no keys does nothing.
        /// </summary>
        public void ReloadElements(params DllObjectType[] keys)
        {
            foreach (DllObjectType key in keys)
            {
                ElementManager mgr = FindElementManager(key);
                if (mgr != null)
                {
                    mgr.ReloadDocData(false);
                }
            }
        }        

        public void RefreshElements(params DllObjectType[] keys)
        {
            foreach (DllObjectType key in keys)
            {
                ElementManager mgr = FindElementManager(key);
                if (mgr != null)
                {
                    mgr.RefreshElement();
                }
            }
        }

     
        /// <summary>
        /// Reloads only the main program, leaving every other manager untouched. Nothing happens
        /// when MainProgram is null.
        /// </summary>
        public void ReloadMainProgram()
        {
            if (MainProgram != null)
            {
                MainProgram.ReloadDocData(false);
            }
        }

        //this method returns the name of the item in the format of component.itemName
        public string GetNameWithComponent(int ComponentGlobalIsn, string nameItem)
        {
            string nameItemWithComponentName = nameItem;
            // Example: an Isn of 3 whose header is named Lib, with nameItem Calc, gives Lib.Calc.
            // An Isn of zero or below, or a missing header, returns Calc unchanged.
            if (ComponentGlobalIsn > 0)
            {
                ComponentHeader componentHeader = ComponentsRepository.GetComponentHeader(ComponentGlobalIsn);
                if (componentHeader != null)
                    nameItemWithComponentName = componentHeader.Name + "." + nameItem;
            }

            return nameItemWithComponentName;
        }

    }   
}
