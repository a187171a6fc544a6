/*
 * Extends the static control peer so a shape designer control gets line width, temporary line
 * width and line style setters through the inherited property-setter table. It also takes its
 * shape type, font orientation and font description from property values. Each setter unboxes the
 * value to its expected type and writes it to the control viewed as MgShape.
 */
using Controls.com.torrimex.controls.MgShape;
using com.torrimex.util;

using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	internal class DesignerShapeControlPeer : DesignerStaticControlPeer
	{
		public DesignerShapeControlPeer(IDesignerComponent control) :base(control)  {
			//Add Setter PropType in the shape peer that are not there in the Static control peer
			propertySetterMethods.Add(Property.PropType.LineWidth, SetLineWidthProperty);
			propertySetterMethods.Add(Property.PropType.LineWidthTemp, SetLineWidthTempProperty);
			propertySetterMethods.Add(Property.PropType.LineStyle, SetLineStyleProperty);
		}
		/// <summary>
		/// The as cast yields null when the designer control is not an MgShape, and the setters
		/// below would then throw.
		/// </summary>
		MgShape MgShape => designerControl as MgShape;
		protected override void SetStaticTypeProperty(object value) {
			if (!ControlTypeMatchesStaticType)
			{
				base.SetStaticTypeProperty(value);
				return;
			}
			// The value must be boxed as a ushort, since unboxing requires that exact type before
			// the enum conversion.
			MgShape.Shapes = (ShapeTypes)(ushort)value;
		}

		protected void SetLineWidthProperty(object value) {
			MgShape.LineWidth = (char)value;
		}

		protected virtual void SetLineWidthTempProperty(object value) {
			MgShape.LineWidthTemp = (int)(char)value;
		}
		
		public void SetLineStyleProperty(object value) {
			MgShape.LineType = (CtrlLineType)value;
		}
		protected override void SetFontProperty(object value) {
			var fontRefId = (int)(long)value;
			// Font references are one-based, so a value of 1 selects the collection item at index
			// 0.
			FontItem fontItem = StudioEnvironment.ApplicationFontItemCollection[fontRefId - 1];
			MgShape.FontOrientation = fontItem.Orientation;
			SetFontDescription(fontItem);
		}

		internal override bool IsShapeControl()
		{
			return true;
		}
	}
}
