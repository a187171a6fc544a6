/*
 * Supplies a background colour for controls drawn with a native platform look: a fixed table gives
 * the colour for each control type and platform pair, and any pair missing from the table falls
 * back to the colour value stored in the control's properties. The platform is read from
 * PreviewForm.Platform each time the colour is requested, so the same instance follows platform
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls.PreviewEdit;
using TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewCheckBox;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewGroup;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewTab;
using com.torrimex.util;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	public class NativeControlBackgroundColorStrategy : MobilePreviewBackgroundColorStrategyBase
	{
		/// <summary>
		/// Keys match on the exact control type and OS, so a subclass of a listed type is not
		/// found. Some types appear for one platform only, such as the iOS tab control and each
		/// platform's check box and form; any other pair uses the fallback.
		/// </summary>
		private static Dictionary<NativeControlKey, Color> controlBackColorMapping = new Dictionary<NativeControlKey, Color>()
		{
			{new NativeControlKey(typeof(PreviewButton.PreviewButton), OSType.ANDROID), Color.Gray},
			{new NativeControlKey(typeof(PreviewButton.PreviewButton), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewButton.PreviewHyperTextButton), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewButton.PreviewHyperTextButton), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewButton.PreviewImageButton), OSType.ANDROID), Color.Gray},
			{new NativeControlKey(typeof(PreviewButton.PreviewImageButton), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewEdit), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewEdit), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewLabel), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewLabel), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewAndroidCheckBox), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewiOSCheckBox), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewComboBox), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewComboBox), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewImage), OSType.ANDROID), Color.Transparent},
			{new NativeControlKey(typeof(PreviewImage), OSType.IOS), Color.Transparent},
			{new NativeControlKey(typeof(PreviewLogicalGroupControl), OSType.ANDROID), Color.White},
			{new NativeControlKey(typeof(PreviewLogicalGroupControl), OSType.IOS), Color.White},
            {new NativeControlKey(typeof(PreviewLogicaliOSTabControl), OSType.IOS), Color.Gray},
			{new NativeControlKey(typeof(PreviewTableControl), OSType.ANDROID), Color.White},
			{new NativeControlKey(typeof(PreviewTableControl), OSType.IOS), Color.White},
			{new NativeControlKey(typeof(PreviewLogicalTableColumn), OSType.ANDROID), Color.Gray},
			{new NativeControlKey(typeof(PreviewLogicalTableColumn), OSType.IOS), Color.Gray},
			{new NativeControlKey(typeof(PreviewLogicalAndriodForm), OSType.ANDROID), Color.White},
			{new NativeControlKey(typeof(PreviewLogicaliOSForm), OSType.IOS), Color.White},
		};
		private Type controlType;
		/// <summary>
		/// Colour value used only when the table has no entry for the pair.
		/// </summary>
		private int colorValue;
		/// <summary>
		/// Both flags matter only in the fallback path; colours from the table ignore them.
		/// </summary>
		private bool supportTransparency;

		private bool supportOpacity;
		public override Color BackgroundColor {
			get {
				NativeControlKey controlKey = new NativeControlKey(controlType, PreviewForm.PreviewForm.Platform);
				// Example: a PreviewButton gives Gray on ANDROID and Transparent on IOS; an
				// unlisted control type takes the fallback below.
				if (controlBackColorMapping.ContainsKey(controlKey))
					return controlBackColorMapping[controlKey];

				// Fallback built from the stored colour value and the transparency and opacity
				// flags.
				return ColorUtils.GetBackgroundColor(colorValue, supportTransparency, supportOpacity);
			}
		}
		/// <summary>
		/// Always true, marking this strategy as the native variant.
		/// </summary>
		public override bool IsNativeControl {
			get { return true; }
		}

		/// <summary>
		/// Only stores the arguments; nothing is resolved until BackgroundColor is read.
		/// </summary>
		public NativeControlBackgroundColorStrategy(Type controlType, int colorValue, bool supportTransparency, bool supportOpacity)
		{
			this.controlType = controlType;
			this.colorValue = colorValue;
			this.supportTransparency = supportTransparency;
			this.supportOpacity = supportOpacity;
		}
	}
}
