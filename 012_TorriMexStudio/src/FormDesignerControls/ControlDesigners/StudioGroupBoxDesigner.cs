/*
 * Designer for group boxes that offers a single verb, edit text lines. Invoking the verb passes
 * the designer host to the component's peer. Initialize stores the component as
 * IDesignerComponent, so the verb works only after Initialize has run.
 */
using com.torrimex.controls;
using com.torrimex.controls.designers;
using System.ComponentModel.Design;
using System;

using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TorriMex.Studio.FormDesignerControls.ControlDesigners
{
	class StudioGroupBoxDesigner : GroupBoxDesigner
	{
		IDesignerComponent control;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// A new collection is built on every read, holding only this one verb.
				DesignerVerbCollection verbs = new DesignerVerbCollection();
				var editTextLinesVerb = new DesignerVerb(Properties.Resources.EditTextLines_s, new EventHandler(OnEditTextLines));
				verbs.Add(editTextLinesVerb);
				return verbs;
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
