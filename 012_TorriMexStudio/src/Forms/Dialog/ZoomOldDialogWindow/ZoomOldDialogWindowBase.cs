/*
 * Opens an old-style property dialog through the native studio wrapper and reports whether it
 * returned true. The arguments sent depend on the collection handle given at construction. A
 * non-zero handle sends the container's Isn and a property type code, while zero sends the
 * property list's own handle with PropType. A flag on MainWindowHelper marks the dialog as open
 * while the call runs.
 */
using System.Windows;

using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Forms.Dialog.ZoomOldDialogWindow
{
    class ZoomOldDialogWindowBase : ISelectionDialog
    {
        protected IPropertyListContainer container;
        private PropListBase list;
        /// <summary>
        /// Zero, as set by the first constructor, selects the property-list path in ShowDialog.
        /// </summary>
        private int handelCollection;
        private int IntegrationDialogWindowId { get; set; }
        public virtual PropType PropType { get; set; }

        private void Init(IPropertyListContainer container, PropListBase list, PropType propType, int handelCollection)
        {
            this.container = container;
            this.list = list;
            PropType = propType;
            this.handelCollection = handelCollection;
        }

        #region Ctor
        public ZoomOldDialogWindowBase(IPropertyListContainer container, PropListBase list, PropType propType)
        {
            Init(container, list, propType, 0);
        }
       

        public ZoomOldDialogWindowBase(IPropertyListContainer container, int handelCollection,
                                    PropListBase list, PropType propType)
        {
            Init(container, list, propType, handelCollection);
        }

        public ZoomOldDialogWindowBase(IPropertyListContainer container, int handelCollection, 
                                       PropListBase list, PropType propType, int IntegrationDialogWindowId)
        {
            Init(container, list, propType, handelCollection);
            this.IntegrationDialogWindowId = IntegrationDialogWindowId;
        }

        #endregion

        #region Methods
        public bool? ShowDialog()
        {
            MainWindowHelper.OldStudioDialogIsOpened = true;
            bool isOk = false;
            if (handelCollection != 0)
            {
                int isn = 0;
                // Containers that are not table elements send an Isn of 0.
                if (container is ITableElement)
                {
                    isn = ((ITableElement)container).Isn;
                }
                // A positive integration window id is sent negated in place of the property type,
                // so 7 is sent as -7; otherwise PropType is sent.
                int propType = IntegrationDialogWindowId > 0 ? IntegrationDialogWindowId * -1 : (int)PropType;

                isOk = StudioDllWrapper.Instance.ShowOldDialogForProperty(
                                (int)MainWindowHelper.CurrentWindowHwnd,
                                    handelCollection, isn, propType);
            }
            else
            {
                // This path requires the list to be a MagicPropList.
                MagicPropList MpropList = (MagicPropList)list;
                isOk = StudioDllWrapper.Instance.ShowOldDialogForProperty(
                    (int)MainWindowHelper.CurrentWindowHwnd, MpropList.Handle, 0, (int)PropType);
            }

            MainWindowHelper.OldStudioDialogIsOpened = false;
            return isOk;
        }
        #endregion

        public object SelectedItem
        {
            // Also requires the list to be a MagicPropList, whichever constructor was used.
            get { return ((MagicPropList)list).ComClass; }
        }
    }
}
