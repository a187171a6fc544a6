using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.controls.designers;
using com.torrimex.util;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// DesignerTextBoxControl peer
    /// </summary>
    /// 
    class DesignerTextBoxControlPeer : DesignerControlPeer
    {
        protected override bool SupportsAlpha
       {
         get
         {
            // Text-based and Gui1 form models return false here; all other models support alpha.
            if (ParentForm.PropList.ModelType.IsFormTextBased() || ParentForm.PropList.ModelType.IsFormGui1())
               return false;
            return true;
         }
       }

        protected override Component SiteComponent
        {
            get
            {
                // An unsited text box is hosted inside a parent panel, so the panel stands in as
                // the sited component.
                if (base.SiteComponent.Site == null)
                {
                    return this.Control.Parent;
                }
                return base.SiteComponent;
            }
        }

        /// <summary>
        /// Initializes a new <see cref="DesignerTextBoxControlPeer"/>.
        /// </summary>
        /// <param name="control">The designer text box being represented.</param>
        public DesignerTextBoxControlPeer(IDesignerComponent control)
            : base(control)
        {
            propertySetterMethods.Add(Property.PropType.Password, new SetPropertyDelegate(SetPasswordEditProperty));

        }
        
        /// <summary>
        /// Subsitutes old list of propery functions
        /// Used when TextBox has a mask, so we can enable and disable properties, based on the type of mask
        /// Also supports swaping back the original delegates if mask is removed from the compoenent
        /// </summary>
        /// <param name="newList">New property functions</param>
        public void SubstitutePropertyHandlers(Dictionary<Property.PropType, SetPropertyDelegate> newList)
        {
            foreach (KeyValuePair<Property.PropType, SetPropertyDelegate> kvp in newList)
            {
                // Remove before Add so an existing key is replaced instead of making Add throw on
                // a duplicate.
                propertySetterMethods.Remove(kvp.Key);
                propertySetterMethods.Add(kvp.Key, kvp.Value);
            }
        }
        /// <summary>Sets the PasswordEdit property</summary>
        void SetPasswordEditProperty(object value)
        {
            ControlUtils.SetPasswordEdit((MgTextBox)Control, (bool)value);
        }

        /// <summary>Sets the multiline property</summary> 
        protected override void SetMultilineProperty(object value)
        {
            // Sited controls use the base multiline handling; an unsited one is changed directly
            // through ControlUtils.
            if (Control.Site != null)
            {
                base.SetMultilineProperty(value);
            }
            else
            {
                ControlUtils.SetMultiLine(Control,(bool)value);
            }
        }

		/// <summary>
		/// Sets transparent value
		/// </summary>
		/// <param name="isTransparent">Is transparent</param>
		protected override void SetTransparent(bool isTransparent)
		{
            ((MgTextBox)Control).IsTransparent = isTransparent;
		}

		/// <summary>
		/// Sets control as initalized
		/// </summary>
		public override void SetInitialized()
		{
			// Whilw in other IDE's, the default for the "Border" property of a TextBox is "On", here its "Off"
			// So we have to set this property in order to get the correct default for this value  
			if (this.ControlData.PropList.ModelType == Property.ModelType.CtrlTextEdit)
			{
				ApplyProperty(Property.PropType.Border, false);
			}
			base.SetInitialized();
		}

		/// <summary>
		/// Sets font orientation
		/// </summary>
		/// <param name="fontItem">Font item</param>
		protected override void SetFontOrientation(FontItem fontItem) 
		{
			((IFontOrientation)Control).FontOrientation = fontItem.Orientation;
		}

        /// <summary>
        /// Changes text for textbox for export only.
        /// For japanese, designer if single line, will return complex expand format, so we will actually need to build format of format....
        /// </summary>
        protected override void SetText(object value)
        {
            string txt = (string)value;

            if (StudioEnvironment.IsJapanese)
            { // JAPANESE
                // The expanded format replaces the text only for single-line boxes in a Japanese
                // environment that have a non-empty Format.
                if (!(PropertyListContainer.PropList.IsPropertyExistsInModel(Property.PropType.Multiline) && ControlData.PropList.Multiline))
                {
                    if (PropertyListContainer.PropList.IsPropertyExistsInModel(Property.PropType.Format) && !String.IsNullOrEmpty(ControlData.PropList.Format))
                    {
                        txt = ControlData.ParentForm.GetExpandedFormat(ControlData.Isn); //will be used to export only
                    }
                }
            } // JAPANESE
            base.SetText(txt);
        }

		#region overrides from DesignerComponentPeer
		public override void RegisterEvents()
		{
			// Events are registered only on a sited control; the unsited one is reached through
			// its panel.
			if (Component.Site != null)
			{
				base.RegisterEvents();
			}
		}

        /// <summary>GetParent - for textbox changed and returning Parent.Parent. Parent of Textbox is panel created on drop by textbox peer. Parent of panel is the container </summary>
        public override Control GetParent()
        {
            if (Component.Site != null)
            {
                return base.GetParent();
            }
            else
            {
                if (Control.Parent == null)
                {
                    return null;
                }
                // An unsited text box sits in a panel, so the real container is the panel's
                // parent.
                return Control.Parent.Parent;
            }
        }

        public override IDesignerComponent ComponentForLayer
        {
            get
            {
                if (Component.Site == null)
                {
                    // The panel hosting an unsited text box carries the layer in its place.
                    return (IDesignerComponent)this.Control.Parent;
                }
                return base.ComponentForLayer;
            }
        }

		// Called only when p.s.VISIBLE property is actually changed.
        protected override void SetVisible(bool visible)
        {
            // Visibility is applied only to a sited control; the unsited one takes no change here.
            if (Component.Site != null)
            {
                base.SetVisible(visible);
            }
        }
		#endregion
	}
}
