/*
 * Supplies a foreground colour for native-styled controls from a fixed table keyed by control type
 * and platform, falling back to the colour value stored in the properties when the pair is not
 * listed. The platform comes from PreviewForm.Platform at each read, so results follow the current
 * platform.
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
	internal class NativeControlForegroundColorStrategy : MobilePreviewForegroundColorStrategyBase
	{
		/// <summary>
		/// Buttons of all three kinds are Blue on iOS and Black on Android, and every other listed
		/// pair is Black. Unlike the background table, this one lists PreviewLine and leaves out
		/// the table control and the forms, which therefore use the fallback.
		/// </summary>
		private static Dictionary<NativeControlKey, Color> controlForeColorMapping = new Dictionary<NativeControlKey, Color>()
		{
			{new NativeControlKey(typeof(PreviewButton.PreviewButton), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewButton.PreviewButton), OSType.IOS), Color.Blue},
			{new NativeControlKey(typeof(PreviewButton.PreviewHyperTextButton), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewButton.PreviewHyperTextButton), OSType.IOS), Color.Blue},
			{new NativeControlKey(typeof(PreviewButton.PreviewImageButton), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewButton.PreviewImageButton), OSType.IOS), Color.Blue},
			{new NativeControlKey(typeof(PreviewEdit), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewEdit), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewLabel), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewLabel), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewAndroidCheckBox), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewiOSCheckBox), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewComboBox), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewComboBox), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewImage), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewImage), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewLine), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewLine), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewLogicalGroupControl), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewLogicalGroupControl), OSType.IOS), Color.Black},
            {new NativeControlKey(typeof(PreviewLogicaliOSTabControl), OSType.IOS), Color.Black},
			{new NativeControlKey(typeof(PreviewLogicalTableColumn), OSType.ANDROID), Color.Black},
			{new NativeControlKey(typeof(PreviewLogicalTableColumn), OSType.IOS), Color.Black},
		};
		/// <summary>
		/// Part of the lookup key together with the current platform.
		/// </summary>
		private Type controlType;
		/// <summary>
		/// Used only when the table has no entry for the type and current platform.
		/// </summary>
		private int colorValue;
		public override Color ForegroundColor {
			get {
				NativeControlKey controlKey = new NativeControlKey(controlType, PreviewForm.PreviewForm.Platform);
				// The lookup needs exact type equality through NativeControlKey; a
				// PreviewiOSCheckBox on ANDROID is not listed and falls back.
				if (controlForeColorMapping.ContainsKey(controlKey))
					return controlForeColorMapping[controlKey];

				// Fallback colour derived from the stored value alone.
				return ColorUtils.GetForegroundColor(colorValue);
			}
		}
		/// <summary>
		/// Always true for this native variant.
		/// </summary>
		public override bool IsNativeControl {
			get { return true; }
		}

		/// <summary>
		/// Only stores the arguments; the colour is resolved on each ForegroundColor read.
		/// </summary>
		public NativeControlForegroundColorStrategy(Type controlType, int colorValue)
		{
			this.controlType = controlType;
			this.colorValue = colorValue;
		}
	}
}
