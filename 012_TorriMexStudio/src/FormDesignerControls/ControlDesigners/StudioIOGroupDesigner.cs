/*
 * Designer for IO group controls. It offers the edit text lines verb and keeps the control's Text
 * when the base designer initializes a new component. Initialize must run first, because both the
 * verb handler and InitializeNewComponent reach the peer through the stored component.
 */
using com.torrimex.util;
using System.ComponentModel.Design;
using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TorriMex.Studio.FormDesignerControls.ControlDesigners
{
	class StudioIOGroupDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		IDesignerComponent control;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				var editTextLinesVerb = new DesignerVerb(Properties.Resources.EditTextLines_s, new EventHandler(OnEditTextLines));
				verbs.Add(editTextLinesVerb);
				return verbs;
			}
		}

		public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
		{
            string controlName = string.Empty;
			// The inheritance state is read before the base call, because setting Text again
			// afterwards could otherwise leave the property marked as overridden.
			bool isReInherit = this.control.DesignerComponentPeer.ControlData.PropList.IsPropertyInherited(TorriMex.Studio.Property.PropType.Text);
			// Text is looked up by name through TypeDescriptor. It is saved and restored only when
			// it exists and is a string.
			System.ComponentModel.PropertyDescriptor componentName = System.ComponentModel.TypeDescriptor.GetProperties(this.Component)["Text"];
			//store the control Name to reassign it after called to the base.
			if (componentName != null && componentName.PropertyType == typeof(String))
			{
				controlName = (String)componentName.GetValue(this.Component);
			}
			// The base initialization can assign a default Text; the saved value is written back
			// right after it.
			base.InitializeNewComponent(defaultValues);
			// reassign the control Name
			if (componentName != null && componentName.PropertyType == typeof(String))
			{
				componentName.SetValue(this.Component, controlName);
			}
			// Restores inheritance of Text when it was inherited before, undoing the effect of
			// writing the value back.
			if (isReInherit)
			{
				this.control.DesignerComponentPeer.ControlData.PropList.ReInherit(TorriMex.Studio.Property.PropType.Text);
			}

		}

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);
			this.control = (IDesignerComponent)component;
		}

		public void OnEditTextLines(object sender, EventArgs e)
		{
			this.control.DesignerComponentPeer.OnEditTextLines((IDesignerHost)GetService(typeof(IDesignerHost)));
		}
	}
}
