using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.util;
using Microsoft.Win32;
using TorriMex.Studio.Property;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using com.torrimex.controls;
using com.torrimex.win32;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Resources;
using System.Drawing.Drawing2D;
using TorriMex.Studio.Utils;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

namespace TorriMex.Studio.FormDesignerControls
{
	/// <summary>
	/// this class represents the designer specific class of magic form
	/// </summary>
	public class DesignerForm : GuiForm, IDesignerComponent, ICustomTypeDescriptor, IDesignerContainer
	{
		/// <summary>
		/// OnShown and OnSizeChanged cast this to DesignerFormPeer, so any
		/// CreateDesingerControlPeer override must return that type or a subclass of it.
		/// </summary>
		DesignerControlsPeers.DesignerControlPeer controlPeer;

		/// <summary>
		/// DesignerComponentPeer property
		/// </summary>
		public DesignerControlsPeers.DesignerComponentPeer DesignerComponentPeer
		{
			get { return controlPeer; }
		}

		public DesignerForm CurrentEditableForm { get; set; }
		public DesignerForm ZoomedForm { get; set; }
		public List<DesignerForm> FormsList { get; private set; }

		/// <summary>
		/// ShowGrid via the property list
		/// </summary>
		public override bool ShowGrid
		{
			// Read straight from the form's property list, so the grid follows the model and
			// cannot be set on the control.
			get { return DesignerComponentPeer.PropertyListContainer.PropList.ShowGrid; }
		}

		/// <summary>
		/// constructor
		/// </summary>
		public DesignerForm()
		{
			// TopLevel false lets the form be hosted as a child inside the designer surface.
			// AutoScroll adds scroll bars when the form is larger than its host.
			AutoScroll = true;
			TopLevel = false;
			BackColor = System.Drawing.SystemColors.Window;
			BackgroundImageLayout = ImageLayout.None;
			// This virtual call runs before a subclass constructor body. FormsList and the zoom
			// references are assigned after it, so they are still null while the peer is being
			// created.
			controlPeer = CreateDesingerControlPeer();
			// Both start at the form itself, so neither is null once construction is done.
			ZoomedForm = CurrentEditableForm = this;
			FormsList = new List<DesignerForm>();
		}

		/// <summary>
		/// sets the specified bounds of the control to the specified location and size
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <param name="specified">combination of BoundsSpecified enumeration values</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			//Sometimes, when the form is huge (more than the maximal window tracking size), the layout is not resumed in Winforms and we don't see the form.
			//In those cases, we call SuspendLayout and resume after the form has been set to desired bounds.
			if (width > SystemInformation.MaxWindowTrackSize.Width || height > SystemInformation.MaxWindowTrackSize.Height)
				base.SuspendLayout();

			// The two size checks must stay identical so that each SuspendLayout is paired with
			// exactly one ResumeLayout.
			base.SetBoundsCore(x, y, width, height, specified);

			if (width > SystemInformation.MaxWindowTrackSize.Width || height > SystemInformation.MaxWindowTrackSize.Height)
				base.ResumeLayout();
		}

		/// <summary>
		/// Refreshing the grid (if needed) in GuiForm.OnShown event. 
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			// The grid is refreshed only after base.OnShown has raised Shown.
			base.OnShown(e);
			((DesignerFormPeer)controlPeer).RefreshGrid();
		}

		/// <summary>
		/// Refresh image if the size of form changes and we need to repaint the image.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			((DesignerFormPeer)controlPeer).RefreshImage();
			// Runs after RefreshImage, so SizeChanged subscribers already see the refreshed image.
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// creates the needed type of designer control peer 
		/// </summary>
		/// <returns>designer control peer</returns>
		public virtual DesignerControlPeer CreateDesingerControlPeer()
		{
			return new DesignerControlsPeers.DesignerFormPeer(this);
		}

		/// <summary>
		/// Sets the height, according to the given value.
		/// </summary>
		/// <param name="newHeight">the new height to set</param>
		public virtual void SetHeight(int newHeight)
		{
			Height = newHeight;
		}

		/// <summary>
		/// Sets the width, according to the given value
		/// </summary>
		/// <param name="newWidth">the new width to set</param>
		public virtual void SetWidth(int newWidth)
		{
			Width = newWidth;
		}

		/// <summary>
		/// Deletes the given component.
		/// </summary>
		/// <param name="component">Can be either a control or window (popup)</param>
		public void DeleteComponent(IDesignerComponent component)
		{
			// A null component is ignored. Otherwise the peer's container must be FormData, or the
			// cast throws.
			if (component != null)
				((FormData)controlPeer.PropertyListContainer).DeleteControl(component.DesignerComponentPeer.ControlData);
		}

		#region ICustomTypeDescriptor Members
		/// <summary>
		/// returns a collection of custom attributes of this instance
		/// </summary>
		/// <returns>AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			return controlPeer.GetControlAttributes();
		}

		/// <summary>
		/// returns the class name of this instance
		/// </summary>
		/// <returns>string</returns>
		public string GetClassName()
		{
			return controlPeer.GetControlClassName();
		}

		/// <summary>
		/// returns the name of this instance or null if there is no instance
		/// </summary>
		/// <returns>string</returns>
		public string GetComponentName()
		{
			return controlPeer.GetControlComponentName();
		}

		/// <summary>
		/// returns a type converter for this instance
		/// </summary>
		/// <returns>TypeConverter</returns>
		public TypeConverter GetConverter()
		{
			return controlPeer.GetControlConverter();
		}

		/// <summary>
		/// returns the default event for this instance
		/// </summary>
		/// <returns>EventDescription</returns>
		public EventDescriptor GetDefaultEvent()
		{
			return controlPeer.GetControlDefaultEvent();
		}

		/// <summary>
		/// returns the default property for this instance
		/// </summary>
		/// <returns>PropertyDescription</returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return controlPeer.GetControlDefaultProperty();
		}

		/// <summary>
		/// returns an editor of the type specified for this instance
		/// </summary>
		/// <param name="editorBaseType">Type</param>
		/// <returns>object</returns>
		public object GetEditor(Type editorBaseType)
		{
			return controlPeer.GetControlEditor(editorBaseType);
		}

		/// <summary>
		/// Called to get the event set for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the event set</returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return controlPeer.GetControlEvents(attributes);
		}

		/// <summary>
		/// returns the events collection for this instance
		/// </summary>
		public EventDescriptorCollection GetEvents()
		{
			return controlPeer.GetControlEvents();
		}

		/// <summary>
		/// Called to get the properties for this instance using a specified attribute array as a filter
		/// </summary>
		/// <param name="attributes">an array of Attributes that is used as a filter</param>
		/// <returns>returns the properties collection</returns>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return controlPeer.GetControlProperties(attributes);
		}

		/// <summary>
		/// returns the properties collection for this instance
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		/// <summary>
		/// returns the object that owns the given property
		/// </summary>
		/// <returns>object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion

		/// <summary>
		/// Returns if Z order is in manual/automatic mode according to form's PropertyList.WindowSort
		/// </summary>
		public bool IsAutomaticZOrder
		{
			get
			{
				// A form with no parent form is treated as using automatic Z order.
				if (controlPeer.ParentForm == null) return true;
				return controlPeer.ParentForm.PropList.WindowSort;
			}
		}

		/// <summary>
		/// Sets the mode of Z order for this editable item. (this controls enabling of move to front and back operations from the context menu)
		/// </summary>
		/// <param name="automatic">Mode is manual if false.</param>
		public void SetZOrderMode(bool automatic)
		{
			// Writes through the properties view model, so the mode is stored in the form's
			// WindowSort property and not in a field here.
			controlPeer.PropertyListContainer.PropertiesViewModel.SetPropertyValue(PropType.WindowSort, automatic, false);
		}

		/// <summary>
		/// For ControlStyle use in DesignerForm
		/// </summary>
		internal void UpdateFormStyles()
		{
			// Exposes the protected UpdateStyles to other classes in the assembly.
			UpdateStyles();
		}

		/// <summary>
		/// Sends selection to 4gltranslation for pasting controls.
		/// </summary>
		public StudioDllWrapper.MESSAGE_CODE PasteControls(IntPtr data, Point pt, out int[] pastedControlsIsns)
		{
			Control pasteContainer = null;
			// A point of (0,0) skips the hit test, so the paste targets the form itself with no
			// parent container.
			if (pt.X != 0 || pt.Y != 0)
			{
				//Translate client coords to IDE coords
				Point ptReal = new Point(pt.X + DisplayRectangle.X, pt.Y + DisplayRectangle.Y);
				// The display rectangle offset is negative once the form is scrolled. For example,
				// pt (50,40) with DisplayRectangle at (0,-100) becomes (50,-60).
				pasteContainer = FormDesignerUtils.FindControlAtPoint(this, ptReal);
			}
			int parentIsn = 0;
			int parentTabPage = 0;
			// Only tab controls and groups act as paste parents. A hit on any other control leaves
			// parentIsn at 0.
			if (pasteContainer is DesignerTabControl || pasteContainer is DesignerGroup)
				parentIsn = ((IDesignerComponent)pasteContainer).DesignerComponentPeer.ControlData.Isn;
			// Tab pages are numbered from 1 here, so 0 means no tab page.
			if (pasteContainer is DesignerTabControl)
				parentTabPage = ((DesignerTabControl)pasteContainer).SelectedIndex + 1;
			// Packs y into the high 16 bits and x into the low 16 bits. For example, pt (10,20)
			// gives 20 * 65536 + 10 = 1310730. Both coordinates must fit in 16 bits for the
			// packing to hold.
			int point = pt.Y * 65536 + pt.X;
			return ((IDesignerComponent)this).DesignerComponentPeer.ParentForm.PasteControls(data, point, parentIsn, parentTabPage, out pastedControlsIsns);
		}
		#region "Max Size explicitly when maximized"	
		// Maximize size when window is maximized.  This solves an issue where "Display Every" does not work with Windows 10 if Minimize is pressed on the first maximized view.
		protected override void WndProc(ref Message m)
		{
			var msg = m.Msg;
			// WM_GETMINMAXINFO is handled without calling base, so the default limits from base
			// processing are not applied.
			if (msg == 0x0024) // WM_GETMINMAXINFO
			{
				WmGetMinMaxInfo(Handle, m.LParam);
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
		{
			// The structure is copied out of lParam, changed, and written back. Without the
			// write-back, the change would not reach the message.
			NativeWindowCommon.MINMAXINFO mmi = (NativeWindowCommon.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeWindowCommon.MINMAXINFO));

			// int.MaxValue lifts the tracking-size cap, so a form larger than the screen can take
			// its full layout size.
			mmi.ptMaxTrackSize.x = int.MaxValue;
			mmi.ptMaxTrackSize.y = int.MaxValue;

			Marshal.StructureToPtr(mmi, lParam, true);
		}
		#endregion
	}// end of class DesignerForm : GuiForm, ICustomTypeDescriptor
}// end of namespace TorriMex.Studio.FormDesignerControls
