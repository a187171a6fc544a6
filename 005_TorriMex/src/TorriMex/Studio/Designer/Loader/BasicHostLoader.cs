using Component = System.ComponentModel.Component;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Designer.Loader
{
    /// <summary>
    /// Loads a design surface from the studio's form data. The root is a container of forms (a
    /// split container for I/O forms); each form and each control gets the designer control that
    /// the models data registers for its model type, with the data as its peer's property list
    /// container. The data stays the document: the designer controls show it and write their
    /// changes to it, so there is nothing to serialize on flush.
    /// </summary>
    public class BasicHostLoader : BasicDesignerLoader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<IDesignerComponentData> formsList;
        private IDesignerHost designerHost;
        private IDesignerContainer rootContainer;
        private int createdComponentsCount;

        /// <summary>
        /// formsList must not be empty; I/O forms are shown together in a split container, any
        /// other form alone in a container of forms.
        /// </summary>
        public BasicHostLoader(List<IDesignerComponentData> formsList)
        {
            this.formsList = formsList;
        }

        public DesignerForm CurrentEditableForm
        {
            get { return rootContainer.CurrentEditableForm; }
            set { rootContainer.CurrentEditableForm = value; }
        }

        public DesignerForm ZoomedForm
        {
            get { return rootContainer.ZoomedForm; }
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            designerHost = LoaderHost;
            Type rootType = formsList[0] is IOForm ? typeof(DesignerEnhancedSplitContainer) : typeof(DesignerContainerControl);
            rootContainer = (IDesignerContainer)designerHost.CreateComponent(rootType);

            for (int index = 0; index < formsList.Count; index++)
            {
                var form = (DesignerForm)CreateObjects(formsList[index], null, true, true, index);
                form.DesignerComponentPeer.SetInitialized();
            }

            rootContainer.ZoomedForm = rootContainer.CurrentEditableForm = rootContainer.FormsList[0];
        }

        /// <summary>
        /// The form data is changed in place by the designer controls' peers.
        /// </summary>
        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            log.Debug("Flush: the form data holds the designer's changes.");
        }

        /// <summary>
        /// Creates the designer component of the data, on the surface. A form (parent null) is put
        /// on the root at the given index (a panel of its own in a split container) and, when
        /// addToFormsList is set, listed in the root's forms. A control is added to its parent
        /// through the parent's peer. With createChildren the data's children are created below it,
        /// columns first in layer order so that a table's controls find their columns. Returns
        /// null when no designer control is registered for the data's model.
        /// </summary>
        public IComponent CreateObjects(IDesignerComponentData designerComponentData, IComponent parent, bool createChildren, bool addToFormsList, int index)
        {
            Type designerControlType = GetDesignerControlType(designerComponentData);
            if (designerControlType == null)
            {
                log.WarnFormat("No designer control for model type {0}", designerComponentData.PropList.ModelType);
                return null;
            }

            var component = CreateComponent(designerControlType);
            var peer = ((IDesignerComponent)component).DesignerComponentPeer;
            if (designerComponentData is FormData)
            {
                PlaceForm((DesignerForm)component, (FormData)designerComponentData, addToFormsList, index);
                // The form's peer applies all the form's properties when it gets its data.
                peer.PropertyListContainer = designerComponentData;
            }
            else
            {
                peer.PropertyListContainer = designerComponentData;
                peer.SetLocationBeforeCreatingControl(parent);
                AddToParent(parent, (Component)component);
                peer.RefreshProperties();
                var refreshAfterAddParent = peer as IRefreshPropertiesAfterAddParent;
                if (refreshAfterAddParent != null)
                {
                    refreshAfterAddParent.RefreshPropertiesAfterAddParent();
                }
            }

            if (createChildren && designerComponentData.Children != null)
            {
                var children = designerComponentData.Children
                    .OrderBy(child => ((ControlData)child).IsColumn ? 0 : 1)
                    .ThenBy(child => ((ControlData)child).IsColumn ? (int)((ControlData)child).PropList.Layer : 0);
                foreach (var child in children)
                {
                    CreateObjects(child, component, true, false, 0);
                }
            }

            return component;
        }

        /// <summary>
        /// Creates and shows an ancestor form, with its controls, beside the forms of the root
        /// container.
        /// </summary>
        public DesignerForm CreateAncestorForm(FormData ancestorFormData)
        {
            var ancestorForm = (DesignerForm)CreateObjects(ancestorFormData, null, true, true, rootContainer.FormsList.Count);
            ancestorForm.DesignerComponentPeer.SetInitialized();
            return ancestorForm;
        }

        /// <summary>
        /// I/O forms always get the I/O form (its peer works within the split container); other
        /// data gets the designer control registered for its model type and sub type, a button
        /// the one of its button style.
        /// </summary>
        private static Type GetDesignerControlType(IDesignerComponentData designerComponentData)
        {
            if (designerComponentData is IOForm)
            {
                return typeof(IODesignerForm);
            }

            MagicPropList propList = designerComponentData.PropList;
            if (propList.ModelType.IsButton())
            {
                return ModelsDataManager.GetDesignerControlTypeForButton(propList);
            }

            var designerControlTypeData = ProjectManager.Instance.ModelsDataManager.GetDesignerControlTypeDataByModelType(propList.ModelType, ModelsDataManager.GetControlSubType(propList));
            if (designerControlTypeData != null)
            {
                return designerControlTypeData.CreatedControlType;
            }

            return designerComponentData is FormData ? typeof(DesignerForm) : null;
        }

        /// <summary>
        /// Creates a component on the surface under a name of its own. A form gets the form
        /// designer; a table panel gets its table control, which is sited too because the table's
        /// designer and transactions go through its site.
        /// </summary>
        private IComponent CreateComponent(Type type)
        {
            var component = (IComponent)Activator.CreateInstance(type, true);
            if (component is DesignerForm)
            {
                TypeDescriptor.AddAttributes(component, new DesignerAttribute(typeof(FormDocumentDesigner)));
            }

            createdComponentsCount++;
            designerHost.Container.Add(component, type.Name + createdComponentsCount);

            var tableControlPanel = component as DesignerTableControlPanel;
            if (tableControlPanel != null)
            {
                tableControlPanel.Controls.Add((Control)CreateComponent(typeof(DesignerTableControl)));
            }

            return component;
        }

        private void PlaceForm(DesignerForm form, FormData formData, bool addToFormsList, int index)
        {
            var splitContainer = rootContainer as DesignerEnhancedSplitContainer;
            if (splitContainer != null)
            {
                Panel panel = splitContainer.AddChild(formData.Name, index);
                panel.Controls.Add(form);
                if (addToFormsList)
                {
                    splitContainer.FormsList.Add(form);
                }
            }
            else if (addToFormsList)
            {
                ((DesignerContainerControl)rootContainer).AddForm(form);
            }
            else
            {
                ((Control)rootContainer).Controls.Add(form);
            }
        }

        /// <summary>
        /// A container's peer places its child (on a tab page, in a table, in a frame set pane). The
        /// outer frame set of a frame set form is the form's own first control, which the form's
        /// peer then uses for the frames.
        /// </summary>
        private static void AddToParent(IComponent parent, Component child)
        {
            var formFrameSet = parent as DesignerFormFrameSet;
            var containerPeer = ((IDesignerComponent)parent).DesignerComponentPeer as DesignerContainerPeer;
            if ((formFrameSet != null && formFrameSet.SplitContainer == null) || containerPeer == null)
            {
                ((Control)parent).Controls.Add((Control)child);
            }
            else
            {
                containerPeer.AddChild(child);
            }
        }
    }
}
