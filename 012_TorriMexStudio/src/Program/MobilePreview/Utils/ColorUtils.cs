using TorriMex.Studio.Environment;
using TorriMex.Studio.Property;


namespace TorriMex.Studio.Program.MobilePreview.Utils
{
    /// <summary>
    /// Provides utility methods for handling colors in the 'Mobile design preview'.
    /// </summary>
    public class ColorUtils
    {
        /// <summary>
        /// Fallback colours used when a colour value does not resolve to an item in the application
        /// colour table.
        /// </summary>
        private static System.Drawing.Color defaultForegroundColor = System.Drawing.Color.Black;
        private static System.Drawing.Color defaultBackgroundColor = System.Drawing.Color.White;
        private static System.Drawing.Color defaultGradientColor = System.Drawing.Color.Black;

        /// <summary>
        /// Retrieves the ColorItem associated with a given color value.
        /// </summary>
        /// <param name="colorValue">The value representing the color.</param>
        /// <returns>The ColorItem associated with the provided color value.</returns>
        public static TorriMex.Studio.Environment.ColorItem GetColorItem(long colorValue)
        {
            // Colour values are 1-based indexes into the colour table, with the first entry as the
            // fallback. For example, value 3 maps to Items[2], while 0, a negative value or a
            // value past Count keeps Items[0]. The result is null only when the table is empty.
            var colorItem = ApplicationColorTable.Instance.ColorSelectionManager.Items.Count > 0 ? (ColorItem)ApplicationColorTable.Instance.ColorSelectionManager.Items[0] : null;
            if (colorValue > 0 && colorValue <= ApplicationColorTable.Instance.ColorSelectionManager.Items.Count)
            {
                colorItem = (ColorItem)ApplicationColorTable.Instance.ColorSelectionManager.Items[(int)colorValue - 1];
            }
            return colorItem;
        }

        /// <summary>
        /// Retrieves the GradientColor associated with a given color value.
        /// </summary>
        /// <param name="colorValue">The value representing the color.</param>
        /// <returns>The GradientColor associated with the provided color value.</returns>
        public static com.torrimex.controls.GradientColor GetGradientColor(long colorValue)
        {
            // System background colours fall back to the default pair, so both ends of the
            // gradient stay black in that case.
            var colorItem = GetColorItem(colorValue);
            var colorTo = defaultGradientColor;
            var colorFrom = defaultGradientColor;
            if (colorItem != null && !colorItem.IsSystemBackgroundColor)
            {
                colorTo = colorItem.GetForeColor();
                // Transparency and opacity are both turned off for the gradient's start colour.
                colorFrom = colorItem.GetBackColor(false, false);
            }
            return new com.torrimex.controls.GradientColor(colorTo, colorFrom);
        }

        /// <summary>
        /// Retrieves the foreground color associated with a given color value.
        /// </summary>
        /// <param name="colorValue">The value representing the color.</param>
        /// <returns>The foreground color associated with the provided color value.</returns>
        public static System.Drawing.Color GetForegroundColor(long colorValue)
        {
            var colorItem = GetColorItem(colorValue);
            var resultColor = defaultForegroundColor;
            if (colorItem != null)
            {
                resultColor = colorItem.GetForeColor();
            }

            return resultColor;
        }

        /// <summary>
        /// Retrieves the background color associated with a given color value.
        /// </summary>
        /// <param name="colorValue">The value representing the color.</param>
        /// <param name="supportTransparency">A boolean indicating whether transparency is supported.</param>
        /// <param name="supportOpacity">A boolean indicating whether opacity is supported.</param>
        /// <returns>The background color associated with the provided color value.</returns>
        public static System.Drawing.Color GetBackgroundColor(long colorValue, bool supportTransparency, bool supportOpacity)
        {
            var colorItem = GetColorItem(colorValue);
            var resultColor = defaultBackgroundColor;
            if (colorItem != null)
            {
                resultColor = colorItem.GetBackColor(supportTransparency, supportOpacity);
            }

            return resultColor;
        }

        /// <summary>
        /// Retrieves the background color associated with a specified PropType from the MagicPropList.
        /// </summary>
        /// <param name="propList">The MagicPropList containing properties.</param>
        /// <param name="propType">The PropType indicating the type of color property.</param>
        /// <returns>The background color associated with the specified PropType.</returns>
        public static System.Drawing.Color GetBackgroundColorByPropertyType(MagicPropList propList, PropType propType)
        {
            // This assumes the property value unboxes to a long. A value of another boxed type
            // throws InvalidCastException.
            return GetBackgroundColor((long)propList.GetPropertyValue(propType), false, false);
        }

        /// <summary>
        /// Retrieves the border color from a MagicPropList.
        /// </summary>
        /// <param name="propList">The MagicPropList containing properties.</param>
        /// <returns>The border color specified in the MagicPropList.</returns>
        public static System.Drawing.Color GetBorderColor(TorriMex.Studio.Property.MagicPropList propList)
        {
            System.Drawing.Color borderColor;
            // A border colour of 0 means no colour was chosen, so it draws black instead of the
            // first table entry that GetColorItem would return.
            if (propList.BorderColor == 0)
            {
                borderColor = System.Drawing.Color.Black;
            }
            else if (ApplicationColorTable.Instance.ColorSelectionManager.Items.Count < (int)propList.BorderColor)
            {
                borderColor = System.Drawing.SystemColors.ActiveBorder;
            }
            else
            {
                var originalBorderColor = ColorUtils.GetForegroundColor(propList.BorderColor);
                // System colours are replaced by white rather than used as resolved.
                if (originalBorderColor.IsSystemColor)
                {
                    borderColor = System.Drawing.Color.White;
                }
                else
                {
                    borderColor = originalBorderColor;
                }
            }

            return borderColor;
        }
    }
}
