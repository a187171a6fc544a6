/*
 * Keeps the repository's list of component headers, loads each component through the native layer,
 * and keeps the project's component map and each header's property details in step with edits.
 * GetItemDetails loads a component the first time it is asked for it, and InitComponent reloads a
 * component on demand. ScreenPropertyChanged routes edits by property name: a type change rebuilds
 * the details object, a location or version change pushes the details and reloads, and help or
 * immediate settings are only pushed. Close marks the data valid, clears invalidated items and
 * closes every component's connection before the base repository closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Builders;


namespace TorriMex.Studio.Repositories.CRR
{
    public class ComponentsRepository : Repository<ComponentHeader>
    {
        public ComponentsRepository(ComponentBase componentBase) : base(DllObjectType.Components, componentBase) { }

        /// <summary>
        /// Components are stored under DllObjectType.Components, which is passed to the base
        /// constructor, but their folders use DllObjectType.Folders.
        /// </summary>
        internal override DllObjectType FolderType
        {
            get { return DllObjectType.Folders; }
        }

        public override Boolean SupportRollback
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Initializes the component and returns whether the operation succeeded.
        /// </summary>
        /// <returns></returns>
        internal Boolean LoadAndInitComponent(Object currentItem, Boolean reload, Boolean showErrorMsg)
        {
            ComponentHeader current = (ComponentHeader)currentItem;

            // Calls InitComponent with partial set to false. Any code other than CODE_SUCCESS,
            // including the not-valid code returned for an empty header, gives false.
            return InitComponent(currentItem, reload, showErrorMsg, false) == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        /// <summary>
        /// Returns a type-specific not-valid code for an empty header without touching the native
        /// layer. For a non-empty header it returns whatever LoadComponent reports.
        /// </summary>
        internal StudioDllWrapper.MESSAGE_CODE InitComponent(Object currentItem, Boolean reload, Boolean showErrorMsg, Boolean partial)
        {
           
            var current = (ComponentHeader) currentItem;
            
            StudioDllWrapper.MESSAGE_CODE result;
            // The default is CODE_UNIPAAS_NOT_VALID for a MAGIC header and CODE_DOTNET_NOT_VALID
            // for any other type. It is returned unchanged when the header is empty.
            result = current.Type == CompTypes.MAGIC ? StudioDllWrapper.MESSAGE_CODE.CODE_UNIPAAS_NOT_VALID : StudioDllWrapper.MESSAGE_CODE.CODE_DOTNET_NOT_VALID;
            
            if (!current.IsEmpty)
            {
                // The map entry is removed under the old GlobalIsn before the load. GlobalIsn is
                // overwritten just below, so removing it afterwards would miss the stale key.
                if (ProjectManager.Instance.ComponentMap.ContainsKey(current.GlobalIsn))
                {
                    ProjectManager.Instance.ComponentMap.Remove(current.GlobalIsn);
                }

                result = current.LoadComponent(reload, showErrorMsg, partial, false);

                // After the load, the collection's object with the same Isn carries the current
                // GlobalIsn and Description, so both are copied onto the header passed in.
                var updatedVersion = (ComponentHeader)DataElementCollection.GetObjectByIsn(current.Isn);
                current.GlobalIsn = updatedVersion.GlobalIsn;
                current.Description = updatedVersion.Description;

                if (current.IsLoaded)
                {
                    ProjectManager.Instance.ComponentMap.GetLine(current.GlobalIsn, 0);
                }
                RefreshProperties();
            }

            return result;
        }

       
        /// <summary>
        /// Linear search over Items where the first match wins. An ISN of zero or below returns
        /// null without scanning, and so does an ISN that matches no header.
        /// </summary>
        public ComponentHeader GetComponentHeader(int componentGlobalIsn)
        {
            ComponentHeader ComponentHeader = null;

            if (componentGlobalIsn > 0)
            {
                foreach (ComponentHeader Comp in Items)
                {
                    if (Comp.GlobalIsn == componentGlobalIsn)
                    {
                        ComponentHeader = Comp;
                        break;
                    }
                }
            }
            return ComponentHeader;
        }

        public string GetDotnetDllAssemblyName(int assemblyId)
        {
            // Only DOTNET headers are considered, so a MAGIC header with the same AssemblyId is
            // ignored. Returns null when nothing matches.
            foreach (ComponentHeader Comp in Items)
            {
                if (Comp.Type == CompTypes.DOTNET && Comp.AssemblyId == assemblyId)
                {
                    return Comp.AssemblyName;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the data of a components. When GUI invokes this when user clicking the items in Components Repository.
        /// </summary>
        /// <param name="isn"></param>
        /// <param name="retValue"></param>
        /// <returns>True if succeeded. If it failed, either to load the component or has it component displayed on screen </returns>
        public override bool GetItemDetails(int isn, out object retValue)
        {
            ComponentHeader currentCompItem = this.GetByIsn(isn);
            // This is the default result. An item that is already loaded keeps it, so the method
            // returns false for it without reloading.
            StudioDllWrapper.MESSAGE_CODE messageCode = currentCompItem.Type == CompTypes.MAGIC ? StudioDllWrapper.MESSAGE_CODE.CODE_UNIPAAS_NOT_VALID : StudioDllWrapper.MESSAGE_CODE.CODE_DOTNET_NOT_VALID;
            //If the component was not Loaded-load it
            if (currentCompItem.Load != LoadedValues.LOAD)
            {
                // Load is set before the attempt, so a later call for the same item skips the load
                // whatever this call returned. The load runs with no reload, no error messages and
                // partial set.
                currentCompItem.Load = LoadedValues.LOAD;
                messageCode = currentCompItem.LoadComponent(false, false, true, true);
            }
            // No details object is produced; callers get only the success flag.
            retValue = null;
            return messageCode == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        public void ClearAllOpenedComponents()
        {
            // Every component's connection is closed, loaded or not. Only components marked LOAD
            // are reset to NOT_LOAD, so the next GetItemDetails loads them again.
            foreach (ComponentHeader comp in dataElementCollection)
            {
                comp.CloseConnection();
                if (comp.Load == LoadedValues.LOAD)
                {
                    comp.Load = LoadedValues.NOT_LOAD;
                }
            }
        }

        public override void Close()
        {
            // Collection state is reset and connections are closed before base.Close runs.
            DataElementCollection.IsDataValid = true;
            DataElementCollection.InvalidateItemsClear();
            ClearAllOpenedComponents();
            base.Close();
        }

        public override void ScreenPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // The base handler runs first. Only PropertyValueEventArgs are acted on, and sender
            // must be a ComponentHeader or the cast throws.
            base.ScreenPropertyChanged(sender, e);
            var properties = e as PropertyValueEventArgs;
            var currentItem = (ComponentHeader)sender;
            if (properties != null) {
                switch (properties.PropertyName) {
                    case "Type":
                        // After a type change, the header is written back and CompPropDetails is
                        // rebuilt from the header's CreatePropDetails. This gives the header a
                        // details object for its new type, and ChangeItemProperty then drops the
                        // property list built for the old one.
                        UpdateElement(Handle, currentItem);
                        currentItem.CompPropDetails = new SingleElementManager<ComponentPropDetailsBase>(currentItem.CreatePropDetails, DllObjectType.ComponentPropDetails, Log);
                        ChangeItemProperty((ITableElement)sender, properties.PropertyName, properties.NewValue, null);
                        break;
                    // These names match the change notifications raised by the DotNet and Gartania
                    // details classes. The details are pushed and then the component is reloaded
                    // with error messages shown and partial set.
                    case "Path":
                    case "SpecificVersion":
                    case "CabinetFileName":
                    case "ProjectFileName":
                        currentItem.CompPropDetails.UpdateElement(currentItem.CompPropDetails.GetHashCode(), currentItem.CompPropDetails.Element);
                        InitComponent(currentItem, true, true, true); 
                        break;
                    // These settings are pushed to the details store without reloading the
                    // component.
                    case "Immediate":
                    case "HelpFile":
                    case "HelpKey":
                        currentItem.CompPropDetails.UpdateElement(currentItem.CompPropDetails.GetHashCode(), currentItem.CompPropDetails.Element);
                        break;
                }
            }
        }

       

        /// <summary>
        /// Only "Type" gets a marshal type, Char. Every other property returns null.
        /// </summary>
        internal override Type GetMarshalPropertyType(string property)
        {
            Type type = null;
            if (property == "Type")
            {
                type = typeof(Char);
            }
            return type;
        }

        internal override ITableElement ChangeItemProperty(ITableElement currentItem, string property, object newValue, object oldValue)
        {
            // The property list is cleared before AfterChangeItemProperty runs, and the same item
            // is returned.
            if (currentItem is IPropertyListContainer)
            {
                (currentItem as IPropertyListContainer).ClearProperties(true);
            }
            AfterChangeItemProperty(currentItem, property, newValue);
            return currentItem;
        }
        internal override bool CanExecuteChecker(ITableElement CurrentItem)
        {
            return false;
        }

        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            var supportLineManipulation = false;
            // Insert and delete are the only line operations allowed. Every other manipulation
            // type returns false.
            switch (lineManipulationType)
            {
                case LineManipulationType.InsertLine:
                case LineManipulationType.DeleteLine:
                    supportLineManipulation = true;
                    break;
            }
            return supportLineManipulation;
        }

        public override bool SupportMultiSelection()
        {
            return true;
        }
    }
}
