/*
 * Designer peer that keeps a table column control in step with its stored properties, in both
 * directions. The constructor maps each property type to a setter that applies its value to the
 * column. Width, title, alignment, font and color flow this way. RegisterEvents hooks width
 * changes and clicks coming back from the column. A width change is converted from pixels to the
 * form's unit and raised as the Width property. computeColumnWidth goes the other way, rebuilding
 * the pixel width from the stored widths of the columns before it. All members reach the column
 * through designerControl and reach its form through ParentForm.
 */
using TorriMex.Studio.Property;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Utils;

using TorriMex.Studio.Program.Forms;
using System.Collections;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using System.ComponentModel;
using com.torrimex.controls;
using Controls.com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    /// <summary>
    /// peer for table column
    /// </summary>
    public class DesignerTableColumnPeer : DesignerComponentPeer
    {
        /// <summary>
        /// table column
        /// </summary>
        public TableColumn TableColumn
        {
            get
            {
                // The cast throws if designerControl is not a TableColumn.
                return (TableColumn)designerControl;
            }
        }

        /// <summary>
        /// table column children
        /// </summary>
        public override IList<IComponent> DocumentOutlineChildren
        {
            get
            {
                List<IComponent> currentLayerControls = new List<IComponent>();
                // Children are taken from the controls of the whole table control and filtered by
                // IsSameLayer, so a column lists only the controls of its own layer; controls that
                // are not IDesignerComponent are skipped.
                foreach (Control childControl in TableColumn.TableControl.Controls)
                {
                    IDesignerComponent designerComponent = childControl as IDesignerComponent;
                    if (designerComponent != null && IsSameLayer(designerComponent))
                    {
                        currentLayerControls.Add(designerComponent as IComponent);
                    }
                }
                
                return currentLayerControls;
            }
        }

        public override Property.PropType NameProperty
        {
            // A column is named in the outline by its title rather than by a separate name
            // property.
            get { return Property.PropType.ColumnTitle; }
        }

        public DesignerTableColumnPeer(IDesignerComponent control)
            : base(control)
        {
            // Each property type is bound to the setter that applies that property's value to the
            // column.
            propertySetterMethods.Add(Property.PropType.Width, SetColumnWidthProperty);
            propertySetterMethods.Add(Property.PropType.ColumnTitle, SetColumnTitleProperty);
            propertySetterMethods.Add(Property.PropType.VerticalAlignment, SetVerticalAlignmentProperty);
            propertySetterMethods.Add(Property.PropType.HorizontalAlignment, SetHorizontalAlignmentProperty);
            propertySetterMethods.Add(Property.PropType.Model, SetModelProperty);
            propertySetterMethods.Add(Property.PropType.Font, SetFontProperty);
            propertySetterMethods.Add(Property.PropType.Color, SetColorProperty);
        }

        /// <summary>
        /// register to objects events
        /// </summary>
        public override void RegisterEvents()
        {
            base.RegisterEvents();

            // These subscriptions must match the removals in UnregisterEvents, or the handlers
            // stay attached after unregistering.
            TableColumn.WidthChanged += TableColumn_OnWidthChanged;
            TableColumn.ClickHandler += TableColumn_ClickHandler;
        }

        public override void UnregisterEvents()
        {
            base.UnregisterEvents();

            TableColumn.WidthChanged -= TableColumn_OnWidthChanged;
            TableColumn.ClickHandler -= TableColumn_ClickHandler;
        }

        /// <summary>
        /// Allows selection of columns 
        /// </summary>
        private void TableColumn_ClickHandler(object sender, EventArgs ea)
        {
            ISelectionService selService = (ISelectionService)Component.Site.GetService(typeof(ISelectionService));
            // Control.ModifierKeys reads the keyboard state at the moment of the click: Ctrl+click
            // adds the column to the current selection, a plain click replaces the selection with
            // it.
            if (Control.ModifierKeys.HasFlag(Keys.Control)) //Checks if the CTRL key was pressed
            {
                selService.SetSelectedComponents(new[] { TableColumn }, SelectionTypes.Add);
            }
            else
            {
                selService.SetSelectedComponents(new[] { TableColumn });
            }
        }

        /// <summary>
        /// the column width was changed 
        /// </summary>
        private void TableColumn_OnWidthChanged(object sender, EventArgs ea)
        {
            // The section width in pixels is converted to the form's unit of measure using the
            // form's font and horizontal factor, truncated to long, and raised as the new Width
            // value.
            ChangeAndRaiseComplexValue(Property.PropType.Width,
                (long)FormDesignerUtils.PixToUom(this.TableColumn.TableControl.GetColumnWidthFromSectionWidth(this.TableColumn), ParentForm.PropList.Font, ParentForm.PropList.HorizontalFactor, FormUom, Axis.X));
            // Controls info is rebuilt after the width is stored, so the form's other controls see
            // the new column width.
            this.ParentForm.InitControlsInfo(false);
        }
        
        /// <summary>
        /// set the Title property of the column to Value
        /// </summary>
        private void SetColumnTitleProperty(object value)
        {
            // The title is translated for the current language before it is shown; a value that is
            // not a string makes the cast throw.
            string columnTitle = StudioEnvironment.TranslateStringWithLanguage((string) value);
            TableColumn.Text = columnTitle;
        }

        /// <summary>
        /// Sets the column width
        /// </summary>
        private void SetColumnWidthProperty(object value)
        {
            // The incoming value is not used; the width is recomputed from the stored widths of
            // this column's layer.
            TableColumn.Width = (int)computeColumnWidth(ControlData.PropList.Layer);
        }

        /// <summary>
        /// left sums the widths of every previous column, and newColwidth keeps the width of the
        /// one whose layer matches. The pixel width is the difference of the pixel positions of the
        /// right and left edges, both offset from the table's left. Example: table left 100,
        /// previous widths 30 and 40 with the 40 on this layer gives left 70, newColwidth 40, width
        /// = pix(170) - pix(130).
        /// </summary>
        internal long computeColumnWidth(int layer)
        {
            long left = 0, newColwidth = 0;
            var previousColumns = ParentForm.GetPreviousColumns(layer);
            // tblWidth is the total stored width of all column items on the form, compared below
            // with the table's own width.
            var tblWidth = ParentForm.ControlsDataMEM.Items.Where(c => ((ControlData)c).IsColumn).Sum(x => ((ControlData)x).PropList.Width);
            foreach (var prevColumn in previousColumns)
            {
                long prevColLeft = prevColumn.PropList.Width;
                left = left + prevColLeft;
                if(prevColumn.PropList.Layer == layer)
                {
                    newColwidth = prevColLeft;
                }
            }
            long EXCEL_COORD = ParentForm.Table.PropList.Left;
            long width = FormDesignerUtils.WinUomToPix(ParentForm, EXCEL_COORD + left, Axis.X, FormUom) - FormDesignerUtils.WinUomToPix(ParentForm, EXCEL_COORD + left - newColwidth, Axis.X, FormUom);
            // Border trimming applies only when the columns together fill or exceed the table
            // width.
            if (TableColumn.TableControl != null && tblWidth >= ParentForm.Table.PropList.Width)
            {
                // The last visible column is the highest layer in left-to-right layout and layer 1
                // in right-to-left layout.
                if (!TableColumn.TableControl.RightToLeftLayout && layer == TableColumn.TableControl.Columns.Count 
                    || (TableColumn.TableControl.RightToLeftLayout && layer == 1))
                {
                    // last column: leave room for the table borders
                    if (width >= 2 * TableColumn.TableControl.BorderHeight)
                    {
                        // Twice the border height is removed, and only when the width is at least
                        // that large, so the result never becomes negative.
                        width = width - 2 * TableColumn.TableControl.BorderHeight;
                    }
                }
            }
            return width;
        }

        public Rectangle GetIndicatorRectangle()
        {
            // get section 
            Rectangle area = TableColumn.TableControl.GetColumnRectangle(TableColumn.Index, true);
            // For the CtrlGui1Column model, the last column's rectangle is clipped to the table's
            // client area so the indicator stays inside the visible table.
            if (ControlData.PropList.ModelType == ModelType.CtrlGui1Column && TableColumn.Index == TableColumn.TableControl.Columns.Count - 1)
            {
                area.Intersect(TableColumn.TableControl.ClientRectangle);
            }
            return area;
        }

        /// <summary>
        /// sets the column's vertical alignment
        /// </summary>
        public void SetVerticalAlignmentProperty(object VerticalAlignValue)
        {
            ContentAlignment origenalContentAlignment = TableColumn.ContentAlignment;
            // The new alignment is derived from the current ContentAlignment together with the
            // requested vertical value.
            TableColumn.ContentAlignment = ControlUtils.GetContentAligmentForSetVerAligment(origenalContentAlignment, (AlignmentTypeVert)VerticalAlignValue);
        }

        /// <summary>
        /// sets the column's horizontal alignment
        /// </summary>
        public void SetHorizontalAlignmentProperty(object HorizontalAlignValue)
        {
            ContentAlignment origenalContentAlignment = TableColumn.ContentAlignment;

            AlignmentTypeHori horiValue = (AlignmentTypeHori)HorizontalAlignValue;

            // For a Hebrew parent, LEFT and RIGHT are swapped before applying, so a requested LEFT
            // is shown as RIGHT; other values pass through unchanged.
            if (PropListBaseExtention.IsHebrew(ParentControlData.PropList))
            {
                if (horiValue == AlignmentTypeHori.LEFT)
                {
                    horiValue = AlignmentTypeHori.RIGHT;
                }
                else if (horiValue == AlignmentTypeHori.RIGHT)
                {
                    horiValue = AlignmentTypeHori.LEFT;
                }
            }
            TableColumn.ContentAlignment = ControlUtils.GetContentAligmentForSetHorAligment(origenalContentAlignment, horiValue);
        }

        /// <summary>
        /// sets the column's font
        /// </summary>
        private void SetFontProperty(object value)
        {
            // The value arrives as a boxed long and must be unboxed as long before narrowing. The
            // font index is 1-based, so 1 selects collection item 0.
            int fontIndex = (int)((long)value);
            FontItem font = StudioEnvironment.ApplicationFontItemCollection[fontIndex - 1];

            ((IFontOrientation)TableColumn).FontOrientation = font.Orientation;
            // With non-TrueType support the font is applied as a LOGFONT-based description;
            // otherwise a regular Font object is used.
            if (IsSupportNonTrueTypefonts())
            {
                TableColumn.FontDescription = new FontDescription(FontUtils.CreateLogFontFromFontItem(font));
            }
            else
            {
                TableColumn.Font = font.ToFont();
            }
        }

        /// <summary>
        /// sets the column's colors
        /// </summary>
        private void SetColorProperty(object value)
        {
            // The color index is 1-based; 0 or a negative value leaves the current colors
            // untouched.
            int colorIndex = (int)((long)value);
            if (colorIndex > 0)
            {
                ColorItem colorItem = StudioEnvironment.ApplicationColorItemCollection[colorIndex - 1];
                TableColumn.FgColor = colorItem.GetForeColor();
                TableColumn.BgColor = colorItem.GetBackColor(false, false);
                if (TableColumn.TableControl != null)
                {
                    // The table repaints so the column's new colors appear.
                    TableColumn.TableControl.Invalidate();
                }
            }
        }

        public override Control GetParent()
        {
            return TableColumn.TableControl;
        }
        public override void DestroyComponent(IDesignerHost host)
        {
            base.DestroyComponent(host);
            // The column is removed from the table only while the table is not disposed, after the
            // base teardown has run.
            TableControl tableControl = TableColumn.TableControl;
            if (!tableControl.IsDisposed)
            {
                tableControl.Columns.Remove(TableColumn);
            }
        }

        public override DesignerForm GetParentForm()
        {
            // FindForm returns null when the table is not on a form; a form that is not a
            // DesignerForm makes the cast throw.
            return (DesignerForm)((Control)TableColumn.TableControl).FindForm();
        }

        /// <summary>
        /// Get the Rectangle which should appear in the status bar when the control is selected
        /// </summary>
        public override void GetRectangleForStatusBar(out object x, out object y, out object width, out object height)
        {
            // The base fills all four values; x, y and height are then replaced from the column's
            // rectangle, while width keeps the base value.
            base.GetRectangleForStatusBar(out x, out y, out width, out height);

            Rectangle columnDisplayArea = TableColumn.TableControl.GetColumnRectangle(TableColumn.Index, true);

            x = CovertPixelsToStatusBarValue(columnDisplayArea.X, Property.PropType.Left, Axis.X);
            y = CovertPixelsToStatusBarValue(columnDisplayArea.Y, Property.PropType.Top, Axis.Y);
            height = CovertPixelsToStatusBarValue(columnDisplayArea.Height, Property.PropType.Height, Axis.Y);
        }

        private object CovertPixelsToStatusBarValue(int pixValue, PropType propType, Axis axis)
        {
            // The pixel value is first converted to the form's unit for the given property, then
            // formatted through a coordinate display converter for the axis.
            long xValue = FormDesignerUtils.TransformPixToUom(ControlData, ParentForm, propType, pixValue, false);
            ControlCoordinateDisplayConverter converter = new ControlCoordinateDisplayConverter(axis, ControlData, propType);
            return ConvertCoordinateValue(converter, xValue);
        }
    }
}
