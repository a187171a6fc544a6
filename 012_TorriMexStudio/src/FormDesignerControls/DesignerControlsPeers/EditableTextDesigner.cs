/*
 * Provides a Windows Forms control designer. It offers an Edit Text Lines verb for rich text,
 * label and checkbox components and forwards that verb to the component's designer peer.
 * Initialize stores the component reference that the verb list and new-component setup both use,
 * so it must run first. When a new component is set up, the existing Text value is kept across the
 * base default initialization, and inheritance of Text is restored if it was inherited before.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	internal class EditableTextDesigner : ControlDesigner
	{
        /// <summary>
        /// The control
        /// </summary>
        private IDesignerComponent control;

        /// <summary>
        /// Gets the verbs.
        /// </summary>
        /// <value>
        /// The verbs.
        /// </value>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection designerVerbs = new DesignerVerbCollection();
                // For any other component type the collection stays empty, so no verb is offered.
                if (control is DesignerRichText || control is DesignerLabel || control is DesignerCheckBox)
                {
                    designerVerbs.Add(new DesignerVerb(Resources.EditTextLines_s, OnEditTextLines));
                }
                return designerVerbs;
            }
        }

        /// <summary>
        /// Setting a control to on design mode by its component
        /// </summary>
        /// <param name="component"></param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            control = (IDesignerComponent)component;            
        }

        /// <summary>
        ///   Controls are initialized with default data.
        /// </summary>
        /// <param name = "defaultValues">The default values.</param>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            string oldText = string.Empty;
            // Inheritance is read before the text is reset and restored below, so it can be
            // reapplied at the end.
            bool isInherited = control.DesignerComponentPeer.ControlData.PropList.IsPropertyInherited(PropType.Text);

            var textDesc = TypeDescriptor.GetProperties(Component)["Text"];
            if (textDesc != null && textDesc.PropertyType == typeof(string))
            {
                oldText = (string)textDesc.GetValue(Component);
            }

            // In ControlDesigner this base call sets Text to the component's site name. The saved
            // value is written back right after.
            base.InitializeNewComponent(defaultValues);

            if (textDesc != null && textDesc.PropertyType == typeof(string))
            {
                textDesc.SetValue(Component, oldText);
            }

            if (isInherited)
                control.DesignerComponentPeer.ControlData.PropList.ReInherit(PropType.Text);
        }

        /// <summary>
        /// Processes the EditTextLines verb event
        /// </summary>
        public virtual void OnEditTextLines(Object sender, EventArgs e)
        {
            // The designer host is passed on so the peer can act within the current design
            // surface.
            control.DesignerComponentPeer.OnEditTextLines((IDesignerHost)GetService(typeof(IDesignerHost)));
        }

    }
}
