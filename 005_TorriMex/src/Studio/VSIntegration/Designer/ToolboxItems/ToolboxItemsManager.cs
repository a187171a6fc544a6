/*
 * Singleton that fills the Visual Studio toolbox section named by MagicControls with form designer
 * toolbox items built from the model data. Init starts a lowest-priority background thread running
 * DoInit, which calls RefreshControlToolboxItems and then refreshes the toolbox service;
 * StopInitialize aborts that thread and waits for it. The refresh walks five form model types and
 * removes earlier FormDesignerToolboxItem entries that are not ModelToolboxItem instances. It then
 * adds one item for each allowed control and model type that belongs to the form type and is not
 * yet in the section. Both DoInit and the refresh lock the manager instance, so two refreshes
 * never run at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Threading;

using log4net;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using Microsoft.VisualStudio.Shell;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
    class ToolboxItemsManager
    {
        #region members
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Toolbox section name used for every lookup, addition and removal in this class.
        /// </summary>
        private String MagicControls = Resources.GartaniaControls_s;
        /// <summary>
        /// Background thread started by Init; StopInitialize aborts it and clears the reference.
        /// </summary>
        private Thread threadForInitialize;
        #endregion members
        #region properties
        /// <summary>
        /// Model data is read through the project manager singleton on each access.
        /// </summary>
        private ModelsDataManager ModelsDataManager
        {
            get
            {
                return ProjectManager.Instance.ModelsDataManager;
            }
        }
        #endregion properties

        #region Singlton

        /// <summary>
        /// singlton instance of the manager
        /// </summary>
        private static ToolboxItemsManager instance;

        /// <summary>
        /// singelton accessor, if there's no instance create one
        /// </summary>
        public static ToolboxItemsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from creating two instances; the lock object is the ProjectManager type, not
                    // this class.
                    lock (typeof(ProjectManager))
                    {
                        if (instance == null)
                        {
                            instance = new ToolboxItemsManager();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// private c'tor for the manager
        /// </summary>
        private ToolboxItemsManager()
        {
        }
        #endregion Singlton
        #region methods
        /// <summary>
        /// Returns at once, and the toolbox is filled later on the background thread; calling Init
        /// again replaces the stored thread reference.
        /// </summary>
        public void Init()
        {
            // initialize all the toolbox items in the background using lover thread priority
            threadForInitialize = new Thread(DoInit);
            threadForInitialize.Priority = ThreadPriority.Lowest;
            threadForInitialize.Start();
        }

        /// <summary>
        /// Stop and the initialization Thread 
        /// </summary>
        public void StopInitialize()
        {
            if (threadForInitialize != null && threadForInitialize.IsAlive)
            {
                threadForInitialize.Abort();
                // Join waits until the aborted thread has ended before the reference is cleared.
                threadForInitialize.Join();
                log.Debug("ToolboxItemsManager Initialization stopped");
            }
            threadForInitialize = null;
        }

        /// <summary>
        /// Thread initialization
        /// </summary>
        private void DoInit()
        {
            // Monitor locks are re-entrant, so the nested lock on the same instance in
            // RefreshControlToolboxItems does not block this thread.
            lock (this)
            {
                try
                {
                    IToolboxService toolbox = (IToolboxService)Package.GetGlobalService(typeof(IToolboxService));
                    RefreshControlToolboxItems();
                    toolbox.Refresh();

                    return;
                }
                catch // catch all exceptions
                {
                    // Every exception, including the abort raised by StopInitialize, ends the
                    // thread without logging.
                    return;
                }
            } // end lock(this)
        }

        /// <summary>
        /// creator of a toolbox item from control data
        /// </summary>
        /// <param name="designerControlTypeData"></param>
        /// <param name="formModelType"></param>
        /// <returns></returns>
        private FormDesignerToolboxItem CreateToolboxItem(DesignerControlTypeData designerControlTypeData, ModelType formModelType)
        {
            // The bitmap comes from the base control type's ToolboxBitmapAttribute, while the item
            // creates DesignerControlType; without the attribute the item keeps whatever bitmap
            // the factory set.
            Type baseControlType = designerControlTypeData.BaseControlType;

            var toolboxItem = Studio.VSIntegration.Designer.ModelsToolbox.ModelToolboxItem.CreateModelToolboxItem(null, designerControlTypeData);

            toolboxItem.DesignerControlType = designerControlTypeData.CreatedControlType;
            // The item's model type is the one the model data reports as supported for this
            // control on the given form type.
            toolboxItem.ModelType = ModelsDataManager.GetSupportedModelType(designerControlTypeData, formModelType);
            var bitmapAttr = TypeDescriptor.GetAttributes(baseControlType)[typeof(System.Drawing.ToolboxBitmapAttribute)] as System.Drawing.ToolboxBitmapAttribute;
            if (bitmapAttr != null)
                toolboxItem.Bitmap = (Bitmap)bitmapAttr.GetImage(baseControlType);
            toolboxItem.DisplayName = designerControlTypeData.ToolboxItemText;
            return toolboxItem;
        }


        private void AddItemToToolbox(FormDesignerToolboxItem tbi, string section)
        {
            IToolboxService toolboxService = (IToolboxService)Package.GetGlobalService(typeof(IToolboxService));
            toolboxService.AddToolboxItem(tbi, section);
            // Selection is cleared after each addition, so no toolbox item is left selected.
            toolboxService.SetSelectedToolboxItem(null);
        }
        /// <summary>
        /// Rebuild the controls toolbox items 
        /// </summary>
        private void RefreshControlToolboxItems()
        {
            lock (this)
            {
                // The five form model types whose controls all go into the one section.
                var modelTypes = new[] {
                ModelType.FormGui0,
                ModelType.FormGui1,
                ModelType.FormText,
                ModelType.FormRichClient,
                ModelType.FormWebClient
            };
                IToolboxService toolboxService = null;
                ToolboxItemCollection toolboxItems = null;

                toolboxService = (IToolboxService)Package.GetGlobalService(typeof(IToolboxService));
                toolboxItems = toolboxService.GetToolboxItems(MagicControls);

                // clean up any toolbox item that may have been added
                // through this method in a previous run
                foreach (var formModelType in modelTypes)
                {
                    List<DesignerControlTypeData> allowedDesignerControls = ModelsDataManager.DesignerControlTypeDataAllowedOnForm(formModelType);
                    // The loop runs backwards and re-reads the collection after each removal, so
                    // the indexes still to be visited stay valid; ModelToolboxItem instances are
                    // kept.
                    for (int i = toolboxItems.Count - 1; i >= 0; i--)
                    {
                        var toolboxItem = toolboxItems[i];
                        if (toolboxItem is FormDesignerToolboxItem && !(toolboxItem is Studio.VSIntegration.Designer.ModelsToolbox.ModelToolboxItem))
                        {
                            log.DebugFormat("Removing from toolbox: {0}", toolboxItem.DisplayName);
                            toolboxService.RemoveToolboxItem(toolboxItem, MagicControls);
                            toolboxItems = toolboxService.GetToolboxItems(MagicControls);
                        }
                    }

                    var designerControlTypes = allowedDesignerControls;

                    foreach (var designerControlType in designerControlTypes)
                    {
                        foreach (var controlModelType in designerControlType.AllowedModelTypes)
                        {
                            // An item is added only for a control marked ShownInToolbox, for each
                            // allowed model type whose form type is the current one. It is skipped
                            // when an item with the same created type, supported model type and
                            // display name is already present.
                            if (designerControlType.ShownInToolbox && ModelTypeIsForFormType(formModelType, controlModelType) && !IsControlInToolboxCollection(toolboxItems, designerControlType, ModelsDataManager.GetSupportedModelType(designerControlType, formModelType)))
                            {
                                log.DebugFormat("Adding to toolbox: control {0}", designerControlType.ToolboxItemText);
                                AddItemToToolbox(CreateToolboxItem(designerControlType, formModelType), MagicControls);
                                // The collection is re-read so the next duplicate check sees the
                                // item just added.
                                toolboxItems = toolboxService.GetToolboxItems(MagicControls);
                            }
                        }
                    }
                }

                toolboxService.Refresh();
            }
        }

        /// <summary>
        /// Returns true in two cases: when the item's model type maps to a different form type, so
        /// it counts as present for the current form, and when a listed control has the same
        /// created type and display name.
        /// </summary>
        private bool IsToolboxItemInControlList(List<DesignerControlTypeData> controls, ModelType formModelType, FormDesignerToolboxItem toolboxItem)
        {
            if (ModelTypesEnumConversion.ModelClassToFormType(ModelTypesEnumConversion.ModelTypeToModelClass(toolboxItem.ModelType)) != formModelType) // toolbox item is not to to be shoyn in current back designer
            {
                return true;
            }

            foreach (var control in controls)
            {
                if (toolboxItem.DesignerControlType == control.CreatedControlType && toolboxItem.DisplayName.Equals(control.ToolboxItemText))
                {
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// Matches on created control type, model type and display name together; entries of other
        /// toolbox item classes are skipped.
        /// </summary>
        private bool IsControlInToolboxCollection(ToolboxItemCollection toolboxItems, DesignerControlTypeData control, ModelType modelType)
        {
            foreach (var item in toolboxItems)
            {
                var toolboxItem = item as FormDesignerToolboxItem;
                if (toolboxItem != null && toolboxItem.DesignerControlType == control.CreatedControlType && toolboxItem.ModelType == modelType && toolboxItem.DisplayName.Equals(control.ToolboxItemText))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A control model type is mapped to its model class and then to a form type, which must
        /// equal the given form type.
        /// </summary>
        private bool ModelTypeIsForFormType(ModelType formModelType, ModelType controlModelType)
        {
            return ModelTypesEnumConversion.ModelClassToFormType(ModelTypesEnumConversion.ModelTypeToModelClass(controlModelType)) == formModelType;
        }
        #endregion methods
    }
}
