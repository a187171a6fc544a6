/*
 * Runs the interactive link-to-parent mode. The constructor copies the selected controls and
 * pushes a capture LinkParentBehavior with a full-form glyph. It subscribes to that behavior's
 * CanLink, Link and ExitBehavior events. CanLink decides whether every selected control may be
 * parented to the control under the pointer. OnLink reparents them within one designer
 * transaction. On exit the adorner and behavior are removed, the handlers are detached and Exit is
 * raised.
 */
using System;
using TorriMex.Studio.FormDesignerControls;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows.Forms.Design.Behavior;
using System.Collections;
using System.Drawing;
using System.Linq;
using com.torrimex.controls;
using com.torrimex.controls.designers;


namespace TorriMex.Studio.Designer
{
    internal class LinkParent
    {
        readonly IDesignerHost host;

        global::Studio.VSIntegration.Designer.LinkParentBehavior linkParentBehaviour;
        Adorner linkParentDesignerAdorner;
        List<IComponent> selectedComponents = new List<IComponent>();
        internal event ExitBehavior Exit;
        
        public LinkParent(IDesignerHost host, IList selectedComponents)
        {
            this.host = host;

            // Each entry is cast to Control, so an entry that is not a Control throws
            // InvalidCastException here.
            foreach(Control item in selectedComponents)
                this.selectedComponents.Add(item);
            
            InsertLinkParentBehavior();
        }

        void InsertLinkParentBehavior()
        {
            linkParentBehaviour = new global::Studio.VSIntegration.Designer.LinkParentBehavior(host, selectedComponents);
            var behaviourService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            var form = ((IDesignerContainer)host.RootComponent).CurrentEditableForm;
            var glyph = new FormDesignerGlyph(behaviourService, linkParentBehaviour, form);
            linkParentDesignerAdorner = new Adorner();
            behaviourService.Adorners.Add(linkParentDesignerAdorner);
            linkParentDesignerAdorner.Glyphs.Add(glyph);
            behaviourService.PushCaptureBehavior(linkParentBehaviour);
            linkParentBehaviour.CanLink += CanLink;
            linkParentBehaviour.Link += OnLink;
            linkParentBehaviour.ExitBehavior += LinkParentBehavior_ExitBehavior;
        }

        void RemoveLinkParentBehavior()
        {
            var behaviourService = host.GetService(typeof(BehaviorService)) as BehaviorService;
            behaviourService.Adorners.Remove(linkParentDesignerAdorner);
            behaviourService.PopBehavior(linkParentDesignerAdorner.Glyphs[0].Behavior);
            linkParentBehaviour.CanLink -= CanLink;
            linkParentBehaviour.Link -= OnLink;
            linkParentBehaviour.ExitBehavior -= LinkParentBehavior_ExitBehavior;
        }

        /// <summary>
        /// Stops at the first refused component. An empty selection returns false because canLink
        /// starts false.
        /// </summary>
        bool CanLink(Control parentControl)
        {
            bool canLink = false;
            foreach (var component in selectedComponents)
            {
                canLink = CanLink(parentControl, (IDesignerComponent)component);
                if (!canLink)
                    break;
            }
            return canLink;
        }

        /// <summary>
        /// Control-level checks run first, through ICanParent or the table panel's table control;
        /// the model rule in ControlData.CanParent is consulted only when they pass. For a parent
        /// that is both, the table panel's answer overwrites the ICanParent one.
        /// </summary>
        bool CanLink(Control parent, IDesignerComponent child)
        {
            bool canLink= true;
            if (parent is ICanParent)
                canLink = ((ICanParent) parent).CanParent(new CanParentArgs(child.GetType(), (Control)child, DragOperationType.Move));
            if(parent is FormDesignerControls.DesignerTableControlPanel)
                canLink = ((FormDesignerControls.DesignerTableControlPanel)parent).DesignerTableControl.CanParent(new CanParentArgs(child.GetType(), (Control)child, DragOperationType.Move));

            if (canLink)
                canLink = ((IDesignerComponent)parent).DesignerComponentPeer.ControlData.CanParent(child.DesignerComponentPeer.ControlData);

            return canLink;
        }

        void OnLink(Control parent, Point location)
        {
            // Commit makes the relink one undo step; disposing an uncommitted DesignerTransaction
            // cancels it, so an exception before Commit rolls it back.
            using(var designerTransaction = host.CreateTransaction("Linking control"))
            {
                TorriMex.Studio.Program.Forms.FormData designedForm = ((IDesignerContainer)host.RootComponent).CurrentEditableForm.DesignerComponentPeer.ParentForm;
                if (parent is FormDesignerControls.DesignerTableControlPanel)
                {
                    // Each component gets an identical copy of the drop point, while Locations
                    // holds that point once.
                    List<Point> locations = new List<Point>();
                    foreach (var baseComponent in selectedComponents)
                    {
                        locations.Add(new Point(location.X, location.Y));
                    }
                    ((FormDesignerControls.DesignerTableControlPanel)parent).TableControl.OnComponentDropped(new ComponentDroppedArgs { Components = selectedComponents, ControlLocations = locations , Locations = new List<Point> { location } });
                }
                else
                {
                    // Components without ControlData are skipped; the query is lazy and runs when
                    // ToList is called below.
                    var components = (from component in selectedComponents.OfType<IDesignerComponent>()
                                      where component.DesignerComponentPeer.ControlData != null
                                      select component.DesignerComponentPeer.ControlData.Isn);

                    int labelRef = 0;
                    if (parent is IChoiceControl)
                        labelRef = (unchecked((ushort)((IChoiceControl)parent).SelectedIndex)) + 1;
                    designedForm.AttachControls(((IDesignerComponent)parent).DesignerComponentPeer.ControlData.Isn, components.ToList(), labelRef, false);
                }

                designerTransaction.Commit();
            }
        }

        void LinkParentBehavior_ExitBehavior(object sender, EventArgs e)
        {
            // The behavior is removed before Exit is raised, so Exit handlers see the designer
            // without it.
            RemoveLinkParentBehavior();
            OnExit();
        }

        void OnExit()
        {
            if (Exit != null)
            {
                Exit.Invoke(this, null);
            }
        }
    }
}
