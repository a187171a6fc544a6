/*
 * Rescales a form's or control's geometry when its display unit of measure, scale factors or font
 * change, and converts coordinates between screen pixels and the form's units for the designer.
 * DoUpdateDspUomChange picks new factors and converts the form's box, minimum size and grid. It
 * then passes each column and each other control through UpdateDitUomChange, all inside
 * EventsSuppresser scopes. The UomToUom, UomToUomKern, PixToUom and WinUomToPix conversions read
 * font metrics or screen resolution from GuiDC. TransformPixToUom and TransformUomToPix add
 * container offsets and parent coordinates, and the grid-snapping and hit-testing helpers build on
 * them.
 */
using System;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Windows;
using com.torrimex.util;
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Static helpers only; no instance state is kept, and every method works on the property
    /// lists, form data or controls passed in.
    /// </summary>
    public class FormDesignerUtils
    {
        /// <summary>
        /// Light gray, with the same value on all three channels.
        /// </summary>
        public static readonly System.Drawing.Color ControlBackGroundColor = System.Drawing.Color.FromArgb(0xe8, 0xe8, 0xe8);

        public const int SplitterOffset = 5;
        public const int ElementHostGripsOffset = 7;
        public const int DEFAULT_IMAGE_NUMBER = 3;
        public const int SELECTED_IMAGE_NUMBER = 1;

        /// <summary>
        /// Public entry for a unit, factor or font change on a form or control property list; the
        /// conversion itself is done by DoUpdateDspUomChange. formData may be null, in which case
        /// only the given list is converted.
        /// </summary>
        public static void UpdateDspUomChange(MagicPropListBase list, FormData formData,
                                                    long oldFacX, long oldFacY, WinUom oldUom, long oldFont,
                                                    long newFacX, long newFacY, WinUom newUom, long newFont)
        {
            DoUpdateDspUomChange(list, formData, oldFacX, oldFacY, oldUom, oldFont,
                                                 newFacX, newFacY, newUom, newFont);
            if (formData != null && oldUom != newUom)
            {
                newFacX = formData.PropList.HorizontalFactor;
                newFacY = formData.PropList.VerticalFactor;
            }
        }

        /// <summary>
        /// Returns at once when nothing changed. Otherwise it sets the list's new factors, converts
        /// the list's own box, minimum size and grid from the old settings to the new ones, then
        /// converts every control of formData (columns first, then the rest). Last, it refreshes
        /// the hybrid dummy window.
        /// </summary>
        private static void DoUpdateDspUomChange(MagicPropListBase list, FormData formData,
                                                    long oldFacX, long oldFacY, WinUom oldUom, long oldFont,
                                                    long newFacX, long newFacY, WinUom newUom, long newFont)
        {
            long newAxisFactX, newAxisFactY;
            Rect tmpBox;

            // With identical units, factors and font, every conversion below would be a no-op, so
            // the whole update is skipped.
            if (oldFacX == newFacX && oldFacY == newFacY && oldUom == newUom && oldFont == newFont)
                return;

            // On a unit change the caller's new factors are not used; each known unit gets a fixed
            // pair instead (vertical, horizontal): pixel 8 and 4, cm and mm 100 and 100, twips 1
            // and 1. Any other unit leaves the list's factors as they are.
            if (oldUom != newUom)
            {
                switch (newUom)
                {
                    case WinUom.WUOM_PIXEL:
                        SetFactors( list, 8, 4);
                        break;
                    case WinUom.WUOM_CM:
                    case WinUom.WUOM_MM:
                        SetFactors( list, 100, 100);
                        break;
                    case WinUom.WUOM_TWIPS:
                        SetFactors( list, 1, 1);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // When uom isn't changing there is no need to check the relative scale between the
                // current and previous factors. The case of horizontal value changing with uom is handled above.
                SetFactors( list, newFacY, newFacX);
            }

            // The conversions below use the factors now stored on the list, not the
            // newFacX/newFacY arguments, so on a unit change they use the fixed pair chosen above.
            newAxisFactX = list.HorizontalFactor;
            newAxisFactY = list.VerticalFactor;

            // Property events stay suppressed while the list is being rewritten, until this block
            // ends.
            using (new EventsSuppresser(list))
            {
                // The box comes back with a line's negative height already flipped to a positive
                // height with an adjusted top, and SetBox restores that form.
                tmpBox = GetBox(list);

                UomBoxToUomBox(ref tmpBox,
                            oldFacX, oldFacY, oldUom, oldFont,
                             newAxisFactX, newAxisFactY, newUom, newFont);
                // update the prop list
                SetBox(list, tmpBox);

                if (list.IsPropertyExistsInModel(PropType.MinimumWidth))
                {
                    short oldMinimumWidth = list.MinimumWidth;
                    // The result is cast to short, so a converted minimum outside the short range
                    // wraps.
                    short newMinimumWidth = (short)UomToUom(oldMinimumWidth, oldFacX, oldUom, oldFont, newAxisFactX,  newUom, newFont, Axis.AXIS_HORIZONTAL);
                    if (oldMinimumWidth != newMinimumWidth)
                    {
                        list.MinimumWidth = newMinimumWidth;
                    }
                }

                if (list.IsPropertyExistsInModel(PropType.MinimumHeight))
                {
                    short oldMinimumHeight = list.MinimumHeight;
                    short newMinimumHeight = (short)UomToUom(oldMinimumHeight, oldFacY, oldUom, oldFont, newAxisFactY, newUom, newFont, Axis.AXIS_VERTICAL);
                    if (oldMinimumHeight != newMinimumHeight)
                    {
                        list.MinimumHeight = newMinimumHeight;
                    }
                }

                // GVR & EVR
                if (list.IsPropertyExistsInModel(PropType.GridX))
                {
                    long oldGridX = list.GridX;
                    // The grid is kept at least 1, because AlignUomLocationToGrid divides by it.
                    long newGridX = Math.Max(1, UomToUom(oldGridX, oldFacX, oldUom, oldFont, newAxisFactX, newUom, newFont, Axis.AXIS_HORIZONTAL));
                    if (oldGridX != newGridX)
                    {
                        list.GridX = newGridX;
                    }
                }

                if (list.IsPropertyExistsInModel(PropType.GridY))
                {
                    long oldGridY = list.GridY;
                    long newGridY = Math.Max(1, UomToUom(oldGridY, oldFacY, oldUom, oldFont, newAxisFactY, newUom, newFont, Axis.AXIS_VERTICAL));
                    if (oldGridY != newGridY)
                    {
                        list.GridY = newGridY;
                    }
                }

                if (formData != null)
                {
                    // update table controls
                    for (int i = 0; i < formData.ControlsDataMEM.Items.Count; i++)
                    {
                        // Columns are converted in a pass of their own before the non-column
                        // controls, so the order of the two loops is kept.
                        if (((ControlData)formData.ControlsDataMEM.Items[i]).IsColumn)
                        {
                            UpdateDitUomChange(((ControlData)formData.ControlsDataMEM.Items[i]).PropList, oldFacX, oldFacY, oldUom, oldFont, newAxisFactX, newAxisFactY, newUom, newFont);
                        }
                    }

                    // update controls
                    for (int i = 0; i < formData.ControlsDataMEM.Items.Count; i++)
                    {
                        if (!((ControlData)formData.ControlsDataMEM.Items[i]).IsColumn)
                        {
                            UpdateDitUomChange(((ControlData)formData.ControlsDataMEM.Items[i]).PropList, oldFacX, oldFacY, oldUom, oldFont, newAxisFactX, newAxisFactY, newUom, newFont);
                        }
                    }
                }
            }

            // Runs after the suppression scope has ended, so the window refresh sees the fully
            // converted values.
            if (formData != null)
            {
                // Needs formData.Task.DisplayForms to be set, since its handle is passed along
                // with the form's Isn.
                StudioDllWrapper.Instance.UpdateHybridStudioDummyWindow(formData.Task.DisplayForms.Handle, formData.Isn);
            }
        }

        /// <summary>
        /// Takes vertical before horizontal, the reverse of the order used in the UomToUom
        /// signatures. It writes a factor only when it differs from the stored one.
        /// </summary>
        private static void SetFactors(MagicPropListBase list, long vertical, long horizontal)
        {
			if (list.VerticalFactor != vertical)
			{
				list.VerticalFactor = vertical;
			}
			if (list.HorizontalFactor != horizontal)
			{
				list.HorizontalFactor = horizontal;
			}
        }

        /// <summary>
        /// Builds a WPF Rect from whichever of Left, Top, Width and Height exist in the list's
        /// model; any missing one stays 0.
        /// </summary>
        public static System.Windows.Rect GetBox(MagicPropListBase list)
        {
            System.Windows.Rect rect = new System.Windows.Rect();

            if (list.IsPropertyExistsInModel(PropType.Left))
            {
                rect.X = list.Left;
            }
            if (list.IsPropertyExistsInModel(PropType.Top))
            {
                rect.Y = list.Top;
            }

            if (list.IsPropertyExistsInModel(PropType.Width))
            {
                rect.Width = list.Width;
            }
            // Rect does not accept a negative size. For a line stored with a negative height, the
            // rect starts at Top+Height and uses the absolute height. Example: Top 100 and Height
            // -40 give Y 60 and Height 40.
            if (list.IsPropertyExistsInModel(PropType.Height))
            {
                if (list.IsPropertyExistsInModel(PropType.StaticType) &&
                    list.ModelType.IsLine() && list.Height < 0)
                {
                    rect.Y += list.Height;
                    rect.Height = -list.Height;
                }
                else
                {
                    rect.Height = list.Height;
                }
            }

            return rect;
        }

        /// <summary>
        /// Same fields as GetBox, truncated to int into an MG_BOX. Unlike GetBox, a line's negative
        /// height is kept as it is.
        /// </summary>
        public static MG_BOX GetMGBox(MagicPropListBase list)
        {
            MG_BOX rect = new MG_BOX();

            if (list.IsPropertyExistsInModel(PropType.Left))
            {
                rect.x = (int)list.Left;
            }
            if (list.IsPropertyExistsInModel(PropType.Top))
            {
                rect.y = (int)list.Top;
            }

            if (list.IsPropertyExistsInModel(PropType.Width))
            {
                rect.dx = (int)list.Width;
            }
            if (list.IsPropertyExistsInModel(PropType.Height))
            {
                rect.dy = (int)list.Height;
            }

            return rect;
        }

        /// <summary>
        /// Writes all four coordinates, including width and height.
        /// </summary>
        private static void SetBox(MagicPropListBase list, Rect box)
        {
            SetBox(list, box, true, true);
        }

        /// <summary>
        /// setWidthProperty and setHeightProperty let a caller leave the size untouched. Each
        /// coordinate is written only if it exists in the model and differs from the box;
        /// fractional box values are truncated by the long casts.
        /// </summary>
        private static void SetBox(MagicPropListBase list, Rect box, bool setWidthProperty, bool setHeightProperty)
        {
            if (list.IsPropertyExistsInModel(PropType.Left))
            {
                if (list.Left != box.X)
                {
                    list.Left = (long)box.X;
                }
            }
            if (list.IsPropertyExistsInModel(PropType.Top))
            {
                if (list.Top != box.Y)
                {
                    list.Top = (long)box.Y;
                }
            }

            if (setWidthProperty && list.IsPropertyExistsInModel(PropType.Width))
            {
                if (list.Width != box.Width)
                {
                    list.Width = (long)box.Width;
                }
            }
            if (setHeightProperty && list.IsPropertyExistsInModel(PropType.Height))
            {
                if (list.Height != box.Height)
                {
                    // Reverses GetBox's flip for a line whose stored height is negative. Top has
                    // just been set to box.Y, so adding the height moves it back to the line's
                    // start. Example: box Y 60 and Height 40 give Top 100 and Height -40.
                    if (list.IsPropertyExistsInModel(PropType.StaticType) && 
                        list.ModelType.IsLine() && list.Height < 0)
                    {
                        list.Top += (long)box.Height;
                        list.Height = -(long)box.Height;
                    }
                    else
                    {
                        list.Height = (long)box.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Turns an x, y, dx, dy box into two end points in place: dx becomes x+dx and dy becomes
        /// y+dy. Example: 10,20,30,40 becomes 10,20,40,60.
        /// </summary>
        public static void LineBox2Points(MagicPropListBase list, ref MG_BOX box)
        {
            // calculate upper right corner
            box.dx = box.x + box.dx;
            // calculate lower right corner
            box.dy = box.y + box.dy;

            // For a NE-SW line the x values are swapped so the first point is the right end. The
            // example above then gives (40,20) to (10,60).
            if (list.IsNESWLine())
            {
                var tmp = box.x;
                box.x = box.dx;
                box.dx = tmp;
            }
        }

        /// <summary>
        /// Converts each part of the box on its own axis: X and Width with the horizontal factors,
        /// Y and Height with the vertical ones.
        /// </summary>
        private static void UomBoxToUomBox(ref Rect box,
                                    long xFacOld, long yFacOld, WinUom uomOld, long idxFontOld,
                                    long xFacNew, long yFacNew, WinUom uomNew, long idxFontNew)
        {
            // Zero parts are left untouched, matching UomToUom, which returns 0 for a zero value.
            if (box.X != 0)
            {
                box.X = UomToUom((long)box.X, xFacOld, uomOld, idxFontOld, xFacNew, uomNew, idxFontNew, Axis.AXIS_HORIZONTAL);
            }
            if (box.Y != 0)
            {
                box.Y = UomToUom((long)box.Y, yFacOld, uomOld, idxFontOld, yFacNew, uomNew, idxFontNew, Axis.AXIS_VERTICAL);
            }

            if (box.Width != 0)
            {
                box.Width = UomToUom((long)box.Width, xFacOld, uomOld, idxFontOld, xFacNew, uomNew, idxFontNew, Axis.AXIS_HORIZONTAL);
            }
            if (box.Height != 0)
            {
                box.Height = UomToUom((long)box.Height, yFacOld, uomOld, idxFontOld, yFacNew, uomNew, idxFontNew, Axis.AXIS_VERTICAL);
            }
        }

        /// <summary>
        /// Rounds the raw value from UomToUomKern away from zero. A nonzero value never collapses
        /// to 0: a positive result is at least 1 (or one new-unit pixel if that is larger), and a
        /// negative one at most -1.
        /// </summary>
        public static long UomToUom(long old_uom, long factOld, WinUom uomOld, long idxFontOld, long factNew, WinUom uomNew, long idxFontNew, Axis axis)
        {
            // check if conversion is needed
            if (old_uom == 0 || factOld == 0)
            {
                return 0;
            }
            // Any unit pair the inner switches do not handle, such as twips to twips with
            // different factors, comes back as the kernel's initial value of uint.MaxValue.
            double dNewUom = UomToUomKern(old_uom, factOld, uomOld, idxFontOld, factNew, uomNew, idxFontNew, axis);

            // Example: a raw 12.3 becomes (long)12.8, which is 12, and a raw 0.2 is raised to at
            // least 1.
            if (dNewUom >= 0)
            {
                double dMin = Math.Max(PixToUom(1, idxFontNew, factNew, uomNew, axis), 1);
                return (long)Math.Max(dNewUom + 0.5, dMin);
            }
            else
            {
                // Example: a raw -12.3 becomes (long)-12.8, which is -12, since the cast truncates
                // toward zero; a raw -0.2 becomes at most -1.
                double dMax = Math.Min(PixToUom(-1, idxFontNew, factNew, uomNew, axis), -1);
                return (long)Math.Min(dNewUom - 0.5, dMax);
            }
        }

        /// <summary>
        /// Returns an unrounded double. Pixel values are scaled by font metrics from
        /// GuiDC.FontGetMetrics and the factor; cm and mm values are scaled by GuiDC.Resolution.
        /// The font index only matters when a side is in pixels.
        /// </summary>
        private static double UomToUomKern(long old_uom, long factOld, WinUom uomOld, long idxFontOld, long factNew, WinUom uomNew, long idxFontNew, Axis axis)
        {
            long width, height, widthOld, heightOld, widthNew, heightNew;

            // value is used as initialize value for new_uom -- Do Not remove it
            double new_uom = uint.MaxValue;

            // check if conversion is needed
            if ((uomOld == uomNew) &&
                (idxFontOld == idxFontNew) &&
                (factOld == factNew))
                return old_uom;
            // protection against rounding modifications (in UWTO_PIXEL when number is saved in PRP all doubles or negative will be translate 1 pixel off)
            if ((uomOld == uomNew) && (uomOld != WinUom.WUOM_PIXEL) && (factOld == factNew))
                return old_uom;

            // The outer switch picks the source unit and the inner one the target unit. Each
            // branch divides the value by the old factor and applies the new factor or a fixed
            // scale.
            switch (uomOld)
            {
                case WinUom.WUOM_PIXEL:
                    GuiDC.FontGetMetrics(idxFontOld, out widthOld, out heightOld);
                    switch (uomNew)
                    {
                        case WinUom.WUOM_PIXEL:
                            GuiDC.FontGetMetrics(idxFontNew, out widthNew, out heightNew);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                // Example: value 8, old font width 7, both factors 4 and new font
                                // width 8 give 8*7*4/(4*8) = 7. The products are taken in long
                                // before the float division.
                                new_uom = (old_uom * widthOld * factNew) / (float)(factOld * widthNew);
                            }
                            else
                            {
                                new_uom = (old_uom * heightOld * factNew) / (float)(factOld * heightNew);
                            }
                            break;
                        case WinUom.WUOM_CM:
                        case WinUom.WUOM_MM:
                            GuiDC.Resolution(out width, out height);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                new_uom = (old_uom * widthOld * factNew) / (float)(factOld * width);
                            }
                            else
                            {
                                new_uom = (old_uom * heightOld * factNew) / (float)(factOld * height);
                            }
                            if (uomNew == WinUom.WUOM_CM)
                            {
                                // For cm the mm-scaled result is multiplied by 2.54; the MM branch
                                // leaves it as is.
                                new_uom *= 2.54f;
                            }
                            break;
                        case WinUom.WUOM_TWIPS:
                            GuiDC.Resolution(out width, out height);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                new_uom = (old_uom * widthOld * 100) / (float)(factOld * width);
                            }
                            else
                            {
                                new_uom = (old_uom * heightOld * 100) / (float)(factOld * height);
                            }
                            // The value is first scaled as if the new factor were 100, then
                            // divided by 100 and multiplied by 96.
                            new_uom = (float)(new_uom / 100.0 * 96.0);
                            break;
                    }
                    break;
                case WinUom.WUOM_CM:
                    switch (uomNew)
                    {
                        case WinUom.WUOM_PIXEL:
                            GuiDC.FontGetMetrics(idxFontOld, out widthOld, out heightOld);
                            GuiDC.Resolution(out width, out height);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                new_uom = (old_uom * width * factNew) / (float)(factOld * widthOld);
                            }
                            else
                            {
                                new_uom = (old_uom * height * factNew) / (float)(factOld * heightOld);
                            }
                            new_uom /= 2.54f;
                            break;
                        case WinUom.WUOM_CM:
                            // Between the same metric unit only the factor changes. For example,
                            // 250 with factors 100 and 50 gives 125.
                            new_uom = (old_uom * factNew) / (float)(factOld);
                            break;
                        case WinUom.WUOM_MM:
                            new_uom = (old_uom * factNew) / (float)(factOld * 2.54);
                            break;
                        case WinUom.WUOM_TWIPS:
                            new_uom = (old_uom / (float)(factOld)) * 37.79528;
                            break;
                    }
                    break;
                case WinUom.WUOM_MM:
                    switch (uomNew)
                    {
                        case WinUom.WUOM_PIXEL:
                            GuiDC.FontGetMetrics(idxFontOld, out widthOld, out heightOld);
                            GuiDC.Resolution(out width, out height);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                new_uom = (old_uom * width * factNew) / (float)(factOld * widthOld);
                            }
                            else
                            {
                                new_uom = (old_uom * height * factNew) / (float)(factOld * heightOld);
                            }
                            break;
                        case WinUom.WUOM_CM:
                            // The cast to long truncates before the division by the old factor, so
                            // any fraction is lost before the final scaling.
                            new_uom = (float)(long)(old_uom * factNew * 2.54) / (float)(factOld);
                            break;
                        case WinUom.WUOM_MM:
                            new_uom = (old_uom * factNew) / (float)factOld;
                            break;
                        case WinUom.WUOM_TWIPS:
                            new_uom = (old_uom / (float)factOld) * 96f;
                            break;
                    }
                    break;
                case WinUom.WUOM_TWIPS:
                    switch (uomNew)
                    {
                        case WinUom.WUOM_PIXEL:
                            // Scaled by 100/96 first; the next step then multiplies by the
                            // resolution and the new factor and divides by 100 and the old font's
                            // metric, truncating to long before the division.
                            new_uom = old_uom / 96f * 100f;
                            GuiDC.FontGetMetrics(idxFontOld, out widthOld, out heightOld);
                            GuiDC.Resolution(out width, out height);
                            if (axis == Axis.AXIS_HORIZONTAL)
                            {
                                new_uom = (long)(new_uom * width * factNew) / (float)(100 * widthOld);
                            }
                            else
                            {
                                new_uom = (long)(new_uom * height * factNew) / (float)(100 * heightOld);
                            }
                            break;
                        case WinUom.WUOM_CM:
                            new_uom = (float)old_uom / 37.79528 * factNew;
                            break;
                        case WinUom.WUOM_MM:
                            new_uom = old_uom / 96f * 100f;
                            break;
                    }
                    break;
            }
            return new_uom;
        }

        /// <summary>
        /// Converts a pixel count into the given unit using the given factor, returning a double
        /// that already includes the +0.5 or -0.5 rounding offset, so casting it to long rounds
        /// half away from zero. Zero returns 0 at once.
        /// </summary>
        public static double PixToUom(long pix, long idxFont, long factor, WinUom uomType, Axis axis)
        {
            long width, height;
            float newUomD;

            if (pix == 0)
                return 0;

            switch (uomType)
            {
                case WinUom.WUOM_PIXEL:
                case WinUom.WUOM_CM:
                case WinUom.WUOM_MM:
                    if (uomType == WinUom.WUOM_PIXEL)
                    {
                        GuiDC.FontGetMetrics(idxFont, out width, out height);
                    }
                    else
                    {
                        GuiDC.Resolution(out width, out height);
                    }
                    // Pixel mode scales by the font's character width or height; cm and mm scale
                    // by the screen resolution.
                    long unit = axis == Axis.AXIS_HORIZONTAL ? width : height;
                    // Example: 10 pixels with factor 4 and a font width of 8 gives 10*4/8 = 5,
                    // returned as 5.5, which a long cast turns into 5.
                    newUomD = ((float)pix * factor) / unit;
                    if (uomType == WinUom.WUOM_CM)
                    {
                        newUomD *= 2.54f;
                    }
                    return newUomD + (float)(pix >= 0 ? 0.5 : -0.5);
                // Twips divide by width/96, where width is the horizontal resolution, on either
                // axis; the result is truncated without the half-unit offset.
                case WinUom.WUOM_TWIPS:
                    GuiDC.Resolution(out width, out height);
                    newUomD = (width / 96f);
                    return (long)(pix / newUomD);
                default:
                    return 0x7;
            }
        }

        /// <summary>
        /// Returns true only when the property is inherited and the control is a GUI0 or
        /// rich-client control that is not a line, column or table, has a model whose Isn is
        /// nonzero, and has a nonzero value for the property.
        /// </summary>
        public static bool IsPropertyInheritedFromModel(MagicPropListBase PropList, PropType propType)
        {
            bool ret = false;

            if (PropList.IsPropertyInherited(propType))
            {
                bool isPlainControl = (PropList.ModelType.IsGui0Ctrl() || PropList.ModelType.IsRichClientCtrl()) &&
                              !PropList.ModelType.IsLine() && !PropList.ModelType.IsColumn() && !PropList.ModelType.IsTable();
                bool hasModel = PropList.Model != null && PropList.Model.Model.Isn != 0;

                long propVal = (long)PropList.GetPropertyValue(propType);
                if (isPlainControl && hasModel && propVal != 0)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts one control's box with the form's old and new settings, and also its row
        /// height, title height and window width if it is a table. It is called by
        /// DoUpdateDspUomChange while that method's own suppression scope is still open.
        /// </summary>
        private static void UpdateDitUomChange(
            MagicPropListBase list,
            long oldFacX, long oldFacY, WinUom oldUom, long oldFont,
            long newFacX, long newFacY, WinUom newUom, long newFont)
        {
            long newWindowWidth, oldWindowWidth;

            using (new EventsSuppresser(list))
            {
                Rect tmpBox = GetBox(list);
                UomBoxToUomBox(ref tmpBox, oldFacX, oldFacY, oldUom, oldFont, newFacX, newFacY, newUom, newFont);

                // Leaving twips for another unit forces both width and height to be written, even
                // when they are inherited from a model.
                Boolean shouldUpdateWidth = oldUom == WinUom.WUOM_TWIPS && oldUom != newUom;

                Boolean isWidthInheritedFromModel = IsPropertyInheritedFromModel(list, PropType.Width);
                Boolean isHeightInheritedFromModel = IsPropertyInheritedFromModel(list, PropType.Height);

                // Otherwise a size inherited from the model is left as it was, while Left and Top
                // are always written.
                SetBox(list, tmpBox, (shouldUpdateWidth || !isWidthInheritedFromModel), (shouldUpdateWidth || !isHeightInheritedFromModel));

                // Row and title heights use the vertical axis; window width uses the horizontal
                // axis and only if the model has it.
                if (list.ModelType.IsTable())
                {
                    long newPropVal = UomToUom(list.RowHeight, oldFacY, oldUom, oldFont, newFacY, newUom, newFont, Axis.AXIS_VERTICAL);
                    if (newPropVal != list.RowHeight)
                    {
                        list.RowHeight = newPropVal;
                    }

                    newPropVal = UomToUom(list.TitleHeight, oldFacY, oldUom, oldFont, newFacY, newUom, newFont, Axis.AXIS_VERTICAL);
                    if (newPropVal != list.TitleHeight)
                    {
                        list.TitleHeight = newPropVal;
                    }

                    // Set horizontal unit relevant to width property
                    if (list.IsPropertyExistsInModel(PropType.WindowWidth))
                    {
                        oldWindowWidth = list.WindowWidth;
                        newWindowWidth = UomToUom(oldWindowWidth, oldFacX, oldUom, oldFont, newFacX, newUom, newFont, Axis.AXIS_HORIZONTAL);
                        if (newWindowWidth != oldWindowWidth)
                        {
                            list.WindowWidth = newWindowWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// convert axis operation
        /// </summary>
        /// <param name="formData"> </param>
        /// <param name="uom">the unit value</param>
        /// <param name="axis">x\y</param>
        /// <param name="mode">uom mode</param>
        /// <returns>the pixel value</returns>
        public static long WinUomToPix(FormData formData, long uom, Axis axis, WinUom mode)
        {
            return WinUomToPix(formData.PropList, uom, axis, mode);
        }

        /// <summary>
        /// Converts a value in the given unit to pixels using the list's font or the screen
        /// resolution and the list's factors as prepared by UomPrepare. Zero returns 0 at once.
        /// </summary>
        public static long WinUomToPix(MagicPropListBase list, long uom, Axis axis, WinUom mode)
        {
            if (uom == 0)
                return 0;

            System.Windows.Size size;
            System.Windows.Point factor;

            // UomPrepare always runs before the switch, even in twips mode, whose branch reads the
            // resolution again and does not use its results.
            UomPrepare(list, out size, out factor, mode);

            switch (mode)
            {
                case WinUom.WUOM_PIXEL:
                case WinUom.WUOM_CM:
                case WinUom.WUOM_MM:
                    float unit;
                    if (axis == Axis.AXIS_HORIZONTAL)
                    {
                        unit = (float)(size.Width / factor.X);
                    }
                    else
                    {
                        unit = (float)(size.Height / factor.Y);
                    }
                    // Example: a font width of 8 and a factor of 4 give a unit of 2, so 5 units
                    // become 10 pixels, returned as (long)10.5, which is 10. For cm the result is
                    // then divided by 2.54.
                    float newUomPix = uom * unit;
                    if (mode == WinUom.WUOM_CM)
                    {
                        newUomPix /= 2.54f;
                    }
                    return (long)(newUomPix + 0.5);
                // Twips multiply by width/96 and truncate, without the half-pixel rounding used
                // above.
                case WinUom.WUOM_TWIPS:
                    long width, height;
                    GuiDC.Resolution(out width, out height);
                    float unit1 = width / 96f;
                    return (long)(uom * unit1);
                default:
                    return 0x7;
            }
        }

        /// <summary>
        /// Fills size with the font's character metrics in pixel mode, or with the screen
        /// resolution otherwise. It copies the list's factors into factor, truncated to int.
        /// </summary>
        private static void UomPrepare(MagicPropListBase propList, out System.Windows.Size size, out System.Windows.Point factor, WinUom mode)
        {
            long width = 0; 
            long height = 0;

            size = new System.Windows.Size();
            factor = new System.Windows.Point();

            if (mode == WinUom.WUOM_PIXEL)
            {
                GuiDC.FontGetMetrics(propList.Font, out width, out height);
            }
            else
            {
                GuiDC.Resolution(out width, out height);
            }

            size.Width = (int)width;
            size.Height = (int)height;

            // A factor of zero or below is replaced by the matching size, so the unit ratio in
            // WinUomToPix becomes exactly 1.
            if (propList.HorizontalFactor <= 0)
            {
                factor.X = size.Width;
            }
            else
            {
                factor.X = (int)propList.HorizontalFactor;
            }

            if (propList.VerticalFactor <= 0)
            {
                factor.Y = size.Height;
            }
            else
            {
                factor.Y = (int)propList.VerticalFactor;
            }
        }

        /// <summary>
        /// For a child window, Left and Top are reset to 0, each written only when it is not
        /// already 0; other window types are left unchanged.
        /// </summary>
        public static void HandleWinChildChange(MagicPropListBase list)
        {
            if (list.WindowType == WindowType.WIN_CHILD)
            {
                // form origin must be (0,0)
                if (list.Left != 0)
                {
                    list.Left = 0;
                }
                if (list.Top != 0)
                {
                    list.Top = 0;
                }
            }
        }

        /// <summary>
        /// Converts a designer pixel value to the form's units. For Left and Top the pixel value
        /// first gets the offset of its container parent, of the form, or of the parent form,
        /// added; PixToUom then converts it with the form's font, factor and unit. Last,
        /// ControlToFormCoordinate turns it into a form coordinate.
        /// </summary>
        public static long TransformPixToUom(ControlData controlData, FormData formData, PropType propType, int pixValue, bool ignoreParent = false)
        {
            Axis axis;
            // Only Left and Width are horizontal; every other property type, including Height, is
            // treated as vertical.
            switch (propType)
            {
                case PropType.Left:
                case PropType.Width:
                    axis = Axis.AXIS_HORIZONTAL;
                    break;
                default:
                    axis = Axis.AXIS_VERTICAL;
                    break;
            }

            // Width and Height get no offset, because they are sizes, not positions.
            if (propType == PropType.Left || propType == PropType.Top)
            {
                if (controlData != null)
                {
                    ControlData containerParent = controlData.ContainerParent;
                    if (containerParent != null && !ignoreParent)
                    {
                        pixValue +=  formData.GetOffset(axis, containerParent.Isn);
                    }
                    else
                    {
                        pixValue += formData.GetOffset(axis);
                    }
                }
                else // form
                {
                    pixValue += formData.GetParentFormOffset(axis);
                }
            }

            long factor = (axis == Axis.AXIS_HORIZONTAL) ? formData.PropList.HorizontalFactor :
                                                            formData.PropList.VerticalFactor;
            // The cast truncates the double, which already carries PixToUom's half-unit offset, so
            // the result is rounded half away from zero.
            long uomValue = (long)PixToUom(pixValue , formData.PropList.Font, factor, formData.PropList.Uom, axis);
            // ignoreParent skips both the container-parent offset above and this conversion into
            // form coordinates; for a form (null controlData) the value is not converted.
            if (!ignoreParent && controlData != null)
            {
                uomValue = controlData.ControlToFormCoordinate(propType, uomValue);
            }
            return uomValue;
        }

        /// <summary>
        /// Inverse of TransformPixToUom: it converts the unit value to pixels, subtracts the
        /// container parent's coordinate in pixels, and for Left and Top also subtracts the offset
        /// that TransformPixToUom adds.
        /// </summary>
        public static int TransformUomToPix(ControlData controlData, FormData formData, PropType propType, long uomValue, bool ignoreOffset = false)
        {
            Axis axis;
            switch (propType)
            {
                case PropType.Left:
                case PropType.Width:
                    axis = Axis.AXIS_HORIZONTAL;
                    break;
                default:
                    axis = Axis.AXIS_VERTICAL;
                    break;
            }

            int parentCoordinateValue = 0;
            if (controlData != null)
            {
                // Only a positive parent coordinate is converted and subtracted; zero or a
                // negative value leaves the value relative to the form.
                long parentCoordinate = controlData.GetContainerParentCoordinate(propType);

                if (parentCoordinate > 0)
                {
                    parentCoordinateValue = (int)WinUomToPix(formData.PropList, parentCoordinate, axis, formData.PropList.Uom);
                }
            }

            // value can also be negative, height for example in NE-SW line
            int pixValue = (int)WinUomToPix(formData.PropList, uomValue, axis, formData.PropList.Uom) -
                           parentCoordinateValue;

            if (propType == PropType.Left || propType == PropType.Top)
            {
                // ignoreOffset skips only the offset subtraction; the parent coordinate above has
                // been subtracted either way.
                if (!ignoreOffset)
                {
                    if (controlData != null)
                    {
                        ControlData containerParent = controlData.ContainerParent;
                        if (containerParent != null)
                        {
                            pixValue -= formData.GetOffset(axis, containerParent.Isn);
                        }
                        else
                        {
                            pixValue -= formData.GetOffset(axis);
                        }
                    }
                    else // form
                    {
                        pixValue -= formData.GetParentFormOffset(axis);
                    }
                }
            }

            return pixValue;
        }

        /// <summary>
        /// True for the four box properties that the Transform methods and SetBox deal with.
        /// </summary>
        internal static bool IsCoordinateProperty(PropType propType)
        {
            return propType == PropType.Left ||
                propType == PropType.Width ||
                propType == PropType.Top ||
                propType == PropType.Height;
        }

        /// <summary>
        /// When the grid is shown and the form is not a text form, the pixel location is converted
        /// to form units, snapped to the grid, and converted back; otherwise it is returned as
        /// given.
        /// </summary>
        public static System.Drawing.Point AlignPixelLocationToGrid(ControlData controlData, FormData formData, int xPixel, int yPixel)
        {
            System.Drawing.Point ret = new System.Drawing.Point(xPixel, yPixel);

            if (formData.PropList.ShowGrid && !formData.IsText)
            {
                double yLocationUom = TransformPixToUom(controlData, formData, PropType.Top, yPixel, false);
                double xLocationUom = TransformPixToUom(controlData, formData, PropType.Left, xPixel, false);

                // Snapping works in form units, so the grid lines match the GridX and GridY values
                // stored on the form.
                ret = AlignUomLocationToGrid(formData, xLocationUom, yLocationUom);

                // The snapped point holds form units here, and these calls turn it back into
                // pixels relative to the control's container.
                ret.Y = TransformUomToPix(controlData, formData, PropType.Top, ret.Y, false);
                ret.X = TransformUomToPix(controlData, formData, PropType.Left, ret.X, false);
            }

            return ret;
        }

        /// <summary>
        /// Rounds each coordinate to the nearest grid multiple, with halves going up. Example: x 23
        /// with gridX 10 gives (int)2.8 = 2 and so 20, while x 25 gives 30. The same rules as
        /// AlignPixelLocationToGrid decide whether snapping happens.
        /// </summary>
        public static System.Drawing.Point AlignUomLocationToGrid(FormData formData, double x, double y)
        {
            System.Drawing.Point retPoint = new System.Drawing.Point((int)x, (int)y);

            if (formData.PropList.ShowGrid && !formData.IsText)
            {
                long gridY = formData.PropList.GridY;
                long gridX = formData.PropList.GridX;

                // The int cast truncates toward zero, so negative values round differently; for
                // example, -23 gives (int)-1.8 = -1 and so -10.
                retPoint.Y = (int)(((int)((y / gridY) + 0.5)) * gridY);
                retPoint.X = (int)(((int)((x / gridX) + 0.5)) * gridX);
            }
            return retPoint;
        }

        /// <summary>
        /// Searches depth first for the first visible control under pos that is an
        /// IDesignerComponent or holds one, and returns null if none is found. pos is in the
        /// container's client coordinates.
        /// </summary>
        public static System.Windows.Forms.Control FindControlAtPoint(System.Windows.Forms.Control container, System.Drawing.Point pos)
        {
            System.Windows.Forms.Control child = null;
            System.Windows.Forms.Control foundControl = null;

            // Windows Forms keeps the front-most control first in the Controls collection, so
            // overlapping children are checked from front to back.
            foreach (System.Windows.Forms.Control c in container.Controls)
            {
                if (c.Visible)
                {
                    if (c.Bounds.Contains(pos))
                    {
                        // A DesignerTableControl is not searched inside, so a click on one of its
                        // children resolves to the table itself.
                        if (!(c is DesignerTableControl))
                        {
                            // The point is moved into the child's coordinates by subtracting the
                            // child's Left and Top.
                            foundControl = FindControlAtPoint(c, new System.Drawing.Point(pos.X - c.Left, pos.Y - c.Top));
                        }

                        // A deeper match wins over the child itself; since the recursion only
                        // returns IDesignerComponents or null, a non-null result is returned at
                        // once.
                        child = foundControl ?? c;

                        if (child is IDesignerComponent)
                        {
                            return child;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the authoring tool configured in the studio environment with the template file
        /// name as its argument. It does nothing for a null name and does not wait for the process.
        /// </summary>
        public static void OpenHtmlEditor(string templateFileName)
        {
            var exePath = StudioEnvironment.EnvironmentItem.AuthoringToolPath;
            if (templateFileName != null)
            {
                try
                {
                    System.Diagnostics.Process.Start(exePath, templateFileName);
                }
                catch (Exception ex)
                {
                    // A failed start, such as a missing or invalid tool path, is shown to the user
                    // in an error box instead of being thrown.
                    MgMessageBox.ErrorBox(ex.Message);
                }
            }
        }
    }
}
