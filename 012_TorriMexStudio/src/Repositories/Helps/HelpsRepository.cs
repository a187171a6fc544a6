/*
 * Manages the Help items of a component on the native Helps collection, with folders taken from
 * the Folders collection. A component opens its help data as a child collection of the component
 * map; otherwise the base open is used. When the help type is edited on screen, the change is
 * written back to the native element and then relayed to the collection's listeners.
 * GetMarshalPropertyType declares that the help type property is marshaled as a char.
 * Line-manipulation and multi-selection answers for the grid commands are also given here.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Repositories.Helps
{
    internal class HelpsRepository : Repository<Help>
    {
        public HelpsRepository(ComponentBase componentBase, bool onlyExposedItems)
            : base(DllObjectType.Helps, componentBase, onlyExposedItems) { }


        internal override DllObjectType FolderType
        {
            get
            {
                // A folder type other than None makes RepositoryBase.OpenFolderCollection build a
                // folder collection instead of skipping it.
                return DllObjectType.Folders;
            }
        }

        protected override string ItemTypeName
        {
            get { return Resources.Help_s; }
        }

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handler runs first. Only a PropertyValueEventArgs carrying "HelpType" is
            // then saved and relayed, with both its new and old values.
            base.ScreenPropertyChanged(sender, e);

            PropertyValueEventArgs args = e as PropertyValueEventArgs;
            if (args != null)
            {
                string currentProperty = args.PropertyName;
                switch (currentProperty)
                {
                    case "HelpType":
                        // Writes the whole sender element back through this repository's handle
                        // before listeners are told.
                        UpdateElement(Handle, (IDataElement)sender);
                        dataElementCollection.OnElementPropertyChanged(args.PropertyName, args.NewValue, args.OldValue);
                        break;
                }
            }
        }
        #region ScreenCommunication

        internal override Type GetMarshalPropertyType(string property)
        {
            Type retType = null;
            switch (property)
            {
                case "HelpType":
                    // Matches Help.ConvertToDllElement, which stores the type as a char. Any other
                    // property yields null.
                    retType = typeof(char);
                    break;
            }
            return retType;
        }
        #endregion

        public override void Open()
        {
            // A component's helps are opened under the component map's handle, keyed by the
            // component's global Isn and this repository's object type.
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
        /// all line manipulations are supported; MoveDown only for help items
        /// </summary>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool supportLineManipulation = true;
            switch (lineManipulationType)
            {
                case LineManipulationType.MoveDown:
                    // Also false when the current item is a folder or null, since "is Help" fails
                    // for both.
                    supportLineManipulation = CurrentItem is Help;
                    break;
                case LineManipulationType.CreateLineBefore:
                case LineManipulationType.DeleteLine:
                case LineManipulationType.MoveUp:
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
