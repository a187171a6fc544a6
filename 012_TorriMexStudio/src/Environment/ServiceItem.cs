using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// holds an item in the Service table. which is a list of services manager by the mgrql
    /// </summary>
    public class ServiceItem : TableDataElementBase<StudioDllWrapper.ServiceItem>, IItemName
    {
        /// <summary>
        /// there is only one header item for those elements - so we return a default isn.
        /// </summary>
        public override int HeaderIsn { get; set; }

        /// <summary>
        /// item Isn.
        /// </summary>
        public override int Isn { get; set; }


        #region Column Fields

        /// <summary>
        /// the service name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// the service Server
        /// </summary>
        public string Server { get; set; }

        #endregion

        /// <summary>
        /// marshal data item for input from  object manger 
        /// </summary>
        /// <param name="dllElement">marshalled data item</param>
        protected override void ConvertFromDllElement(StudioDllWrapper.ServiceItem dllElement)
        {
            // Only Isn, Name and Server are loaded. HeaderIsn is never assigned in this class, so
            // it stays 0, the single shared default.
            Isn = dllElement.isn;
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            Server = MarshalObject.UnmarshalAndFreeAnsi(dllElement.serverName);
        }

        protected override void ConvertToDllElement(StudioDllWrapper.ServiceItem dllElement)
        {
            dllElement.isn = Isn;
            dllElement.name = Marshal.StringToCoTaskMemAnsi(Name);
            dllElement.serverName = Marshal.StringToCoTaskMemAnsi(Server);
        }
    }
}
