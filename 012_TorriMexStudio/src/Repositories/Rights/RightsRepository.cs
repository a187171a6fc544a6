/*
 * Manages the Right items of a component on the native Rights collection, with folders from the
 * Folders collection and Resources.Right_s as the item type name. A component opens its rights as
 * a child collection of the component map, keyed by the component's global Isn; otherwise the base
 * open is used. Grid commands may delete a line or insert one before the current line, and
 * multi-selection is allowed. Unlike HelpsRepository, it adds no screen-property handling.
 */
using com.torrimex.util;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using System;

namespace TorriMex.Studio.Repositories.Rights
{
    internal class RightsRepository : Repository<Right>
    {
        public RightsRepository(ComponentBase componentBase, bool onlyExposedItems)
            : base(DllObjectType.Rights, componentBase, onlyExposedItems) { }


        internal override DllObjectType FolderType
        {
            get
            {
                return DllObjectType.Folders;
            }
        }

        protected override string ItemTypeName
        {
            get { return Resources.Right_s; }
        }

        public override void Open()
        {
            // Same component branch as for helps: the collection is opened under the component
            // map's handle with this repository's object type.
            if (ComponentBase.IsComponent)
            {
                IntPtr h;
                var comHandle = ProjectManager.Instance.ComponentMap.Handle;
                StudioDllWrapper.Instance.OpenChildCollection(comHandle, Handle,
                                                ComponentBase.ComponentGlobalIsn, (int)DllObjectType, out h);
            }
            else
            {
                base.Open(); // dataElementCollection.Open
            }
        }


        #region Command handling
        /// <summary>
        /// only Delete and CreateLineBefore are supported, move up/down are not
        /// </summary>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            // Starts refused, so MoveDown, MoveUp and any type not listed stay false.
            bool supportLineManipulation = false;
            switch (lineManipulationType)
            {
                case LineManipulationType.DeleteLine:
                case LineManipulationType.CreateLineBefore:
                    supportLineManipulation = true;
                    break;
                case LineManipulationType.MoveDown:
                    break;
            }

            return supportLineManipulation;
        }

        public override bool SupportMultiSelection()
        {
            return true;
        }
        #endregion
    }
}
