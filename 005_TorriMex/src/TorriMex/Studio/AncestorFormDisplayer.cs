/*
 * Shows a selected ancestor form behind the form being edited in a designer surface and keeps it
 * current. HandleAncestorForm removes the previous ancestor from the DesignerContainerControl. It
 * then reuses a cached DesignerForm or builds one through the surface's BasicHostLoader,
 * re-registers events and restores the selection. Built forms are cached by FormData in
 * loadedAncestorDesignerForms. lastAncestorFormData names the one whose task collection and host
 * transaction events are subscribed. For dialog windows, RefreshFormDesigner nests the zoomed form
 * inside the ancestor; otherwise it sits directly in the container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Designer;
using TorriMex.Studio.Designer.Loader;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using Microsoft.VisualStudio.Shell;
using TorriMex.Studio.Forms;
using TorriMex.Common.VisualStudio;
using TorriMex.Studio.Properties;
using System.Collections.Specialized;
using com.torrimex.util;

namespace TorriMex.Studio
{
    /// <summary>
    /// Creates ancestor form dynamically and adds it to the 
    /// parent form(Data form). 
    /// </summary>
    public class AncestorFormDisplayer
    {
        /// <summary>
        /// Lets switching back to an ancestor reuse its DesignerForm. Entries are dropped when
        /// found disposed, or by CleanUp, which also calls OnClosed on their FormData.
        /// </summary>
        private Dictionary<FormData, DesignerForm> loadedAncestorDesignerForms = new Dictionary<FormData, DesignerForm>();
        /// <summary>
        /// Set by InitializeAncestorFormInformation and cleared by ClearAncestorFormInformation;
        /// CleanUp(true) keeps this ancestor's cache entry.
        /// </summary>
        private FormData lastAncestorFormData;

        public void HandleAncestorForm(FormData oldAncestorFormData, FormData newAncestorFormData, Designer.HostSurface hostSurface)
        {
            IDesignerHost lastDesignerHost = null;

            // A null surface means the active design surface; either way, the container, selection
            // and event wiring all come from that surface's DesignerHost.
            if (hostSurface == null)
            {
                hostSurface = (Designer.HostSurface) TaskEditorPane.hostSurfaceManager.ActiveDesignSurface;
                lastDesignerHost = hostSurface.DesignerHost;
            }
            else
            {
                lastDesignerHost = hostSurface.DesignerHost;
            }

            DesignerContainerControl container = lastDesignerHost.RootComponent as DesignerContainerControl;
            DesignerForm zoomedAncestorForm = null;

            // The editable form's selection is captured before any form is removed or added, so it
            // can be put back at the end.
            List<IDesignerComponent> components = GetEditableFormSelectedComponents(lastDesignerHost);

            ISelectionService selectionService = (ISelectionService)lastDesignerHost.GetService(typeof(ISelectionService));

            if (oldAncestorFormData != null && container != null)
            {
                // if there is already an ancestor form display attached, then remove it
                if (loadedAncestorDesignerForms.ContainsKey((FormData) oldAncestorFormData))
                {
                    // Only a cached ancestor can be on the container, so an old ancestor missing
                    // from the cache needs no removal.
                    container.RemoveForm(loadedAncestorDesignerForms[(FormData) oldAncestorFormData]);
                }
            }

            if (newAncestorFormData != null)
            {
                bool shouldLoadAndAddDesignerForm = true;

                // if already in loaded so get this from the loaded form list
                if (loadedAncestorDesignerForms.ContainsKey((FormData) newAncestorFormData) && container != null)
                {
                    zoomedAncestorForm = loadedAncestorDesignerForms[(FormData) newAncestorFormData];

                    // Ancestor form is already disposed so remove it from the loaded form list
                    // and continue with the creation of the ancestor form
                    if (zoomedAncestorForm.IsDisposed)
                    {
                        loadedAncestorDesignerForms.Remove((FormData) newAncestorFormData);
                    }
                    else
                    {
                        shouldLoadAndAddDesignerForm = false;
                        container.AddForm(zoomedAncestorForm);
                    }
                }

                if (shouldLoadAndAddDesignerForm)
                {
                    // if it is not in loaded list then create a new Ancestor form and add it
                    zoomedAncestorForm = ((BasicHostLoader) hostSurface.Loader).CreateAncestorForm((FormData) newAncestorFormData);

                    // add this to the loaded list for caching purpose
                    loadedAncestorDesignerForms.Add((FormData) newAncestorFormData, zoomedAncestorForm);
                }

                // unregister and register again as ancestor form is being reloaded
                hostSurface.UnregisterCurrentEditableFormEventHandlers();
                hostSurface.RegisterCurrentEditableFormEventHandlers();
            }

            // Unsubscribes the previous ancestor's events even without a container. In that case
            // lastAncestorFormData stays null, because the new ancestor is registered only inside
            // the block below.
            ClearAncestorFormInformation(lastDesignerHost);

            if (container != null)
            {
                // A null new ancestor leaves zoomedAncestorForm null, so the container ends with
                // no ancestor and nothing registered.
                container.AncestorForm = zoomedAncestorForm;
                InitializeAncestorFormInformation(newAncestorFormData, lastDesignerHost);
                RefreshFormDesignerAndSyncSelection(lastDesignerHost);
                // If no component of the editable form was selected, the editable form itself
                // becomes the selection.
                if (components.Count == 0)
                {
                    components.Add(container.ZoomedForm);
                }
                selectionService.SetSelectedComponents(components, SelectionTypes.Replace);
            }
        }

        /// <summary>
        /// Returns the selected components whose parent form is the container's ZoomedForm, leaving
        /// out controls of the ancestor form. Every selected component must implement
        /// IDesignerComponent, or the foreach cast throws.
        /// </summary>
        private List<IDesignerComponent> GetEditableFormSelectedComponents(IDesignerHost host)
        {
            List<IDesignerComponent> designerComponents = new List<IDesignerComponent>();
            DesignerContainerControl container = host.RootComponent as DesignerContainerControl;
            DesignerForm editableForm = container != null ? container.ZoomedForm : null;
            ISelectionService selectionService = (ISelectionService)(host.GetService(typeof(ISelectionService)));
            foreach (IDesignerComponent designerComponent in selectionService.GetSelectedComponents())
            {
                if (designerComponent.DesignerComponentPeer.GetParentForm().Equals(editableForm))
                {
                    designerComponents.Add(designerComponent);
                }
            }

            return designerComponents;
        }

        private void ClearAncestorFormInformation(IDesignerHost host)
        {
            if (lastAncestorFormData != null)
            {
                UnRegisterAncestorFormEvents(lastAncestorFormData.Task, host);
            }
            lastAncestorFormData = null;
        }

        void host_TransactionOpening(object sender, EventArgs e)
        {
            IDesignerHost host = (IDesignerHost)sender;
            
            // Only a transaction with exactly this description acts. All cached ancestors except
            // the current one are closed and dropped, then the current ancestor's collection is
            // refreshed.
            if ("Update refreshable property".Equals(host.TransactionDescription))
            {
                CleanUp(true);
                if (lastAncestorFormData != null)
                {
                    lastAncestorFormData.RefreshCollection(true, true);
                }
            }
        }

        private void InitializeAncestorFormInformation(FormData newAncestorFormData, IDesignerHost host)
        {
            lastAncestorFormData = newAncestorFormData;
            if (newAncestorFormData != null)
            {
                RegisterAncestorFormEvents(newAncestorFormData.Task, host);
            }
        }
        private void UnRegisterAncestorFormEvents(Task ancestorFormTask, IDesignerHost host)
        {
            if (ancestorFormTask != null)
            {
                ancestorFormTask.DisplayForms.DataElementCollection.CollectionChanged -= AncestorFormCollection_CollectionChanged;
            }
            host.TransactionOpening -= host_TransactionOpening;
        }

        /// <summary>
        /// Unlike UnRegisterAncestorFormEvents there is no null check, so ancestorFormTask must be
        /// non-null here.
        /// </summary>
        private void RegisterAncestorFormEvents(Task ancestorFormTask, IDesignerHost host)
        {
            ancestorFormTask.DisplayForms.DataElementCollection.CollectionChanged += AncestorFormCollection_CollectionChanged;
            host.TransactionOpening += host_TransactionOpening;
        }

        
        /// <summary>
        /// Runs over every design surface, not only the one that registered it. Each shown
        /// ancestor's FormData is looked up again by Isn in its task's current collection. When
        /// found, it replaces the peer's PropertyListContainer; otherwise the old object stays.
        /// </summary>
        void AncestorFormCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (HostSurface hostSurface in TaskEditorPane.hostSurfaceManager.DesignSurfaces)
            {
                if (hostSurface != null)
                {
                    DesignerContainerControl container = hostSurface.DesignerHost.RootComponent as DesignerContainerControl;

                    if (container != null && container.AncestorForm != null)
                    {
                        FormData formData = (FormData)container.AncestorForm.DesignerComponentPeer.PropertyListContainer;
                        formData = formData.Task.DisplayForms.DataElementCollection.ByIsn(formData.Isn) as FormData;
                        if (formData != null)
                            container.AncestorForm.DesignerComponentPeer.PropertyListContainer = formData;
                    }
                }
            }
        }

        public void CleanUp(bool ignoreLastAncestorForm)
        {
            // Keys are gathered first because removing from the dictionary while enumerating its
            // Keys would throw InvalidOperationException.
            List<FormData> toDelete = new List<FormData>();

            foreach (FormData formData in loadedAncestorDesignerForms.Keys)
            {
                if (ignoreLastAncestorForm && formData.Equals(lastAncestorFormData))
                {
                    continue;
                }
                {
                    // Only discarded entries get OnClosed; with ignoreLastAncestorForm, the
                    // current ancestor is left untouched.
                    formData.OnClosed();
                    toDelete.Add(formData);
                }
            }

            toDelete.ForEach(formData => loadedAncestorDesignerForms.Remove(formData));
        }

        public void RefreshFormDesigner(IDesignerHost designerHost, WindowType windowType)
        {
            if (designerHost == null)
            {
                designerHost = ((Designer.HostSurface) TaskEditorPane.hostSurfaceManager.ActiveDesignSurface).DesignerHost;
            }

            var container = designerHost.RootComponent as DesignerContainerControl;
            if (container != null)
            {
                // For a dialog window the zoomed form becomes a child of the ancestor form, and
                // drops are accepted by the ancestor instead of the container.
                if (container.AncestorForm != null && windowType == WindowType.DIALOG_WINDOW)
                {
                    container.AllowDrop = false;
                    container.AncestorForm.AllowDrop = true;
                    container.AncestorForm.Controls.Add(container.ZoomedForm);
                }
                else
                {
                    container.AllowDrop = true;
                    // Contains checks direct children only, so a zoomed form nested in an ancestor
                    // fails it. Controls.Add then moves the form out of the ancestor and into the
                    // container.
                    if (!container.Controls.Contains(container.ZoomedForm))
                    {
                        container.Controls.Add(container.ZoomedForm);
                    }
                }

                // Applies the form's PropList Color as CURRENT_BACK_COLOR and raises the zoomed
                // form above its siblings in either layout.
                container.ZoomedForm.DesignerComponentPeer.ApplyProperty(PropType.CURRENT_BACK_COLOR, container.ZoomedForm.DesignerComponentPeer.PropertyListContainer.PropList.Color);
                container.ZoomedForm.BringToFront();
            }
        }

        public void RefreshFormDesignerAndSyncSelection(IDesignerHost designerHost)
        {
            var container = designerHost.RootComponent as DesignerContainerControl;
            // Nothing is refreshed when the zoomed form's model lacks a WindowType property, since
            // RefreshFormDesigner needs it to choose the layout.
            if (container != null && container.ZoomedForm.DesignerComponentPeer.PropertyListContainer.PropList.IsPropertyExistsInModel(PropType.WindowType))
            {
                RefreshFormDesigner(designerHost, container.ZoomedForm.DesignerComponentPeer.PropertyListContainer.PropList.WindowType);

                // refresh selection of ancestor form and problem controls
                ((System.Windows.Forms.Design.Behavior.BehaviorService)container.ZoomedForm.Site.GetService(typeof(System.Windows.Forms.Design.Behavior.BehaviorService))).SyncSelection();
            }
        }
        
        /// <summary>
        /// Re-applies the active surface's current selection unchanged through
        /// SetSelectedComponents with Replace.
        /// </summary>
        public void UpdateSelection()
        {
            ISelectionService selectionService = (ISelectionService)((HostSurface)TaskEditorPane.hostSurfaceManager.ActiveDesignSurface).DesignerHost.GetService(typeof(ISelectionService));
            ICollection xCollection = selectionService.GetSelectedComponents();
            selectionService.SetSelectedComponents(xCollection, SelectionTypes.Replace);
        }
    }
}
