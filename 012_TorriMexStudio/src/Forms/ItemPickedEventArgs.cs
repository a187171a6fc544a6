/*
 * Event data holding a picked object and its description, settable only within this assembly.
 */
using System;
using System.Windows;


namespace TorriMex.Studio.Forms
{
    public class ItemPickedEventArgs : EventArgs
    {
        #region Temp
       
        public object PickedItem { get; internal set; }
        public string PickedItemDescription { get; internal set; }
        #endregion
    }
}
