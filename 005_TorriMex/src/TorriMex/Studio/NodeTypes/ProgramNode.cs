/*
 * Project node for a program item that the hierarchy treats as hidden; its default action opens
 * the task editor for the task header it wraps. The caption and the document moniker both come
 * from the item's evaluated include text. Editing opens the document through the node's document
 * manager and registers the resulting window frame.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Navigation;

namespace TorriMex.Studio.NodeTypes
{
    public class ProgramNode : ElementNode
    {
        #region Constructor Initialization
        ProjectElement elem;

        public ProgramNode(ProjectNode root, ProjectElement element, DataElementReference dataElementReference)
            : base(root, dataElementReference, element)
        {
            elem = element;
        }
        #endregion

        #region MSBuild Integration Support
        public override string Caption
        {
            get { return ItemNode.Item.EvaluatedInclude; }
        }

        public override string GetMkDocument()
        { return Path.Combine(ProjectMgr.BaseURI.AbsoluteUrl, elem.Item.EvaluatedInclude); }
        #endregion

        #region Edit methods
        public override void Edit(bool dotNetAlias)
        {
            MgFileNodeDocumentManager mgfndm = GetDocumentManager() as MgFileNodeDocumentManager;

            Guid g = Guid.Empty;

            IVsWindowFrame windowFrame;
            // The first Open shows the frame without activating it, and AddEditor records that
            // frame before the second Open shows it again.
            mgfndm.Open(false, false, g, out windowFrame, WindowFrameShowAction.ShowNoActivate);
            AddEditor(windowFrame);

            mgfndm.Open(false, false, g, out windowFrame, WindowFrameShowAction.Show);
        }
        #endregion

        protected override void DoDefaultAction()
        {
            // Load the programs repository now.
            var taskHeaderTable = TorriMex.Studio.Project.ProjectManager.Instance.MainComponent.ProgramsRepository;
            // Element is cast to TaskHeader, and its Isn picks the task to navigate to; no command
            // parameter is passed.
            new NavigateToTaskEditor((StudioPackageBase)this.ProjectMgr.Package, ((TaskHeader)Element).Isn).Execute(null);
        }

        #region overridden methods
        public override object GetProperty(int propId)
        {
            __VSHPROPID vsId = (__VSHPROPID)propId;
            // For the hidden-item id this returns true without asking the base node.
            if ((int)__VSHPROPID.VSHPROPID_IsHiddenItem == propId)
                return true;

            return base.GetProperty(propId);
        }
        #endregion
    }
}
