/*
 * Gives the process one lazily created ComponentsMap object, reached through Instance. The class
 * holds no data of its own beyond that shared access point.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.CRR;
using log4net;

namespace TorriMex.Studio.Project
{
    public sealed class ComponentsMap
    {
        private static ComponentsMap instance;
       
        public static ComponentsMap Instance
        {
            get                         
            {                           
                if (instance == null)   
                {                       
                    lock (typeof(ComponentsMap))
                    {
                        // Second null test inside the lock. Two threads can both pass the outer
                        // test, but only the first to take the lock creates the object.
                        if (instance == null)
                        {
                            instance = new ComponentsMap();
                        }
                    }
                }
                return instance;              
            }
        }

        private ComponentsMap()
        {

        }

    }
}
