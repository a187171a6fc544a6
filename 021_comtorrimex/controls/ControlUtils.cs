using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.torrimex.unipaas.management;
using com.torrimex.util;
using Controls.com.torrimex.support;
using log4net;

namespace com.torrimex.controls
{
   /// <summary>
   /// Sets the runtime's properties on controls of any kind: each setter applies the value to the
   /// controls that have the property and leaves the others alone.
   /// </summary>
   public static class ControlUtils
   {
      private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      #region properties

      public static void SetText(Control control, string text)
      {
         control.Text = text ?? string.Empty;
      }

      public static void SetFont(Control control, Font font)
      {
         control.Font = font;
         IFontDescriptionProperty fontDescriptionProperty = control as IFontDescriptionProperty;
         if (fontDescriptionProperty != null)
            fontDescriptionProperty.FontDescription = new FontDescription(font);
      }

      public static void SetFGColor(Control control, Color color)
      {
         control.ForeColor = color;
      }

      /// <summary>
      /// sets the background; a control that can't be transparent gets the colour without its alpha
      /// </summary>
      public static void SetBGColor(Control control, Color color)
      {
         if (color.A < 255 && !SupportsTransparency(control))
            color = Color.FromArgb(255, color);
         control.BackColor = color;
      }

      /// <summary>
      /// true when the control accepts a transparent background colour
      /// </summary>
      public static bool SupportsTransparency(Control control)
      {
         return !(control is TextBoxBase || control is ListControl || control is TreeView || control is Form);
      }

      public static void SetBorder(Control control, bool showBorder)
      {
         IBorderProperty borderProperty = control as IBorderProperty;
         if (borderProperty != null)
            borderProperty.ShowBorder = showBorder;
         else
         {
            PropertyInfo borderStyle = control.GetType().GetProperty("BorderStyle", typeof(BorderStyle));
            if (borderStyle != null && borderStyle.CanWrite)
               borderStyle.SetValue(control, showBorder ? BorderStyle.FixedSingle : BorderStyle.None, null);
         }
         control.Invalidate();
      }

      public static void SetStyle3D(Control control, ControlStyle style)
      {
         IStyleProperties styleProperties = control as IStyleProperties;
         if (styleProperties != null)
            styleProperties.Style = style;
      }

      public static void SetBorderType(Control control, BorderType borderType)
      {
         IStyleProperties styleProperties = control as IStyleProperties;
         if (styleProperties != null)
            styleProperties.BorderType = borderType;
      }

      public static void SetGradientStyle(Control control, GradientStyle gradientStyle)
      {
         IGradientColorProperty gradientProperty = control as IGradientColorProperty;
         if (gradientProperty != null)
            gradientProperty.GradientStyle = gradientStyle;
      }

      public static void SetGradientColor(Control control, GradientColor gradientColor)
      {
         IGradientColorProperty gradientProperty = control as IGradientColorProperty;
         if (gradientProperty != null)
            gradientProperty.GradientColor = gradientColor;
      }

      public static void SetRightToLeft(Control control, bool rightToLeft)
      {
         control.RightToLeft = rightToLeft ? RightToLeft.Yes : RightToLeft.No;
      }

      public static void SetMultiLine(Control control, bool multiLine)
      {
         TextBoxBase textBox = control as TextBoxBase;
         if (textBox != null)
            textBox.Multiline = multiLine;
         IMultilineProperty multilineProperty = control as IMultilineProperty;
         if (multilineProperty != null)
            multilineProperty.Multiline = multiLine;
      }

      public static void SetPasswordEdit(MgTextBox textBox, bool isPassword)
      {
         textBox.UseSystemPasswordChar = isPassword;
         textBox.Invalidate();
      }

      public static void SetImage(Control control, Image image)
      {
         IImageProperty imageProperty = control as IImageProperty;
         if (imageProperty != null)
            imageProperty.Image = image;
         else if (control is ButtonBase)
            ((ButtonBase)control).Image = image;
         else if (control is PictureBox)
            ((PictureBox)control).Image = image;
      }

      /// <summary>
      /// the Color of an MgColor. A system colour is taken from the system; a transparent colour is
      /// transparent when the control supports transparency; useAlpha keeps the colour's alpha,
      /// else it is opaque.
      /// </summary>
      public static Color MgColor2Color(MgColor mgColor, bool supportsTransparency, bool useAlpha)
      {
         if (mgColor.IsTransparent)
            return supportsTransparency ? Color.FromArgb(0, mgColor.Red, mgColor.Green, mgColor.Blue) : Color.FromArgb(255, mgColor.Red, mgColor.Green, mgColor.Blue);
         if (mgColor.IsSystemColor)
         {
            var systemColor = ColorUtils.ToKnownColor((int)mgColor.SystemColor);
            return Color.FromArgb(systemColor.A, systemColor.R, systemColor.G, systemColor.B);
         }
         return Color.FromArgb(useAlpha ? mgColor.Alpha : 255, mgColor.Red, mgColor.Green, mgColor.Blue);
      }

      #endregion

      #region alignment

      public static void SetHorizontalAlignment(Control control, AlignmentTypeHori alignment)
      {
         SetContentAlignment(control, GetContentAligmentForSetHorAligment(GetContentAlignment(control), alignment));
      }

      public static void SetVerticalAlignment(Control control, AlignmentTypeVert alignment)
      {
         SetContentAlignment(control, GetContentAligmentForSetVerAligment(GetContentAlignment(control), alignment));
      }

      static ContentAlignment GetContentAlignment(Control control)
      {
         if (control is IContentAlignmentProperty)
            return ((IContentAlignmentProperty)control).TextAlign;
         if (control is Label)
            return ((Label)control).TextAlign;
         if (control is ButtonBase)
            return ((ButtonBase)control).TextAlign;
         return ContentAlignment.TopLeft;
      }

      static void SetContentAlignment(Control control, ContentAlignment alignment)
      {
         if (control is IContentAlignmentProperty)
            ((IContentAlignmentProperty)control).TextAlign = alignment;
         else if (control is Label)
            ((Label)control).TextAlign = alignment;
         else if (control is ButtonBase)
            ((ButtonBase)control).TextAlign = alignment;
         else if (control is TextBox)
            ((TextBox)control).TextAlign = alignment == ContentAlignment.TopCenter || alignment == ContentAlignment.MiddleCenter || alignment == ContentAlignment.BottomCenter
                                           ? HorizontalAlignment.Center
                                           : (alignment == ContentAlignment.TopRight || alignment == ContentAlignment.MiddleRight || alignment == ContentAlignment.BottomRight
                                                 ? HorizontalAlignment.Right : HorizontalAlignment.Left);
      }

      /// <summary>
      /// the alignment with its vertical part replaced, e.g. MiddleRight with TOP gives TopRight
      /// </summary>
      public static ContentAlignment GetContentAligmentForSetVerAligment(ContentAlignment alignment, AlignmentTypeVert vertical)
      {
         int column = ColumnOf(alignment);
         int row;
         switch (vertical)
         {
            case AlignmentTypeVert.CENTER: row = 1; break;
            case AlignmentTypeVert.BOTTOM: row = 2; break;
            default: row = 0; break;
         }
         return AlignmentOf(row, column);
      }

      /// <summary>
      /// the alignment with its horizontal part replaced, e.g. MiddleRight with LEFT gives
      /// MiddleLeft; Default keeps the horizontal part
      /// </summary>
      public static ContentAlignment GetContentAligmentForSetHorAligment(ContentAlignment alignment, AlignmentTypeHori horizontal)
      {
         int row = RowOf(alignment);
         int column;
         switch (horizontal)
         {
            case AlignmentTypeHori.LEFT: column = 0; break;
            case AlignmentTypeHori.RIGHT: column = 2; break;
            default: column = ColumnOf(alignment); break;
         }
         return AlignmentOf(row, column);
      }

      // ContentAlignment values are bit flags: 1,2,4 top; 16,32,64 middle; 256,512,1024 bottom
      static int RowOf(ContentAlignment alignment)
      {
         int value = (int)alignment;
         return value >= 256 ? 2 : (value >= 16 ? 1 : 0);
      }

      static int ColumnOf(ContentAlignment alignment)
      {
         int value = (int)alignment >> (4 * RowOf(alignment));
         return value == 4 ? 2 : (value == 2 ? 1 : 0);
      }

      static ContentAlignment AlignmentOf(int row, int column)
      {
         return (ContentAlignment)((1 << column) << (4 * row));
      }

      #endregion

      #region choice controls

      public static ArrayList GetItemsList(ListControl listControl)
      {
         IList items = listControl is ComboBox ? (IList)((ComboBox)listControl).Items : ((ListBox)listControl).Items;
         return new ArrayList(items.Cast<object>().Select(item => Convert.ToString(item)).ToArray());
      }

      public static void SetItemsList(ListControl listControl, string[] items)
      {
         IList list = listControl is ComboBox ? (IList)((ComboBox)listControl).Items : ((ListBox)listControl).Items;
         list.Clear();
         foreach (string item in items)
            list.Add(item);
      }

      public static Appearance RadioButtonAppearance2Appearance(RbAppearance appearance)
      {
         return appearance == RbAppearance.RB_APPEARANCE_BUTTON || appearance == RbAppearance.Button ? Appearance.Button : Appearance.Normal;
      }

      public static void SetCheckboxMainStyle(MgCheckBox checkBox, Appearance appearance)
      {
         checkBox.Appearance = appearance;
         checkBox.Invalidate();
      }

      /// <summary>
      /// places the tabs of the tab control on the given side
      /// </summary>
      public static void SetTabAlignment(TabControl tabControl, SideType side)
      {
         // the side is known by its name (TOP, BOTTOM, LEFT, RIGHT); any other is the top
         string name = (Enum.GetName(typeof(SideType), side) ?? string.Empty).ToUpperInvariant();
         if (name.Contains("BOTTOM"))
            tabControl.Alignment = TabAlignment.Bottom;
         else if (name.Contains("LEFT"))
            tabControl.Alignment = TabAlignment.Left;
         else if (name.Contains("RIGHT"))
            tabControl.Alignment = TabAlignment.Right;
         else
            tabControl.Alignment = TabAlignment.Top;
      }

      /// <summary>
      /// fills a tree with its sample nodes: a root with an expanded node holding a leaf, and a
      /// collapsed node
      /// </summary>
      public static void InitDefualtNodesForTree(TreeView treeView, string expandedText, string collapsedText, string leafText, bool showRoot,
                                                ref TreeNode rootNode, ref TreeNode expandedNode, ref TreeNode collapsedNode)
      {
         treeView.BeginUpdate();
         treeView.Nodes.Clear();
         rootNode = new TreeNode(expandedText);
         expandedNode = new TreeNode(expandedText);
         collapsedNode = new TreeNode(collapsedText);
         expandedNode.Nodes.Add(new TreeNode(leafText));
         collapsedNode.Nodes.Add(new TreeNode(leafText));
         rootNode.Nodes.Add(expandedNode);
         rootNode.Nodes.Add(collapsedNode);
         if (showRoot)
            treeView.Nodes.Add(rootNode);
         else
         {
            treeView.Nodes.Add(expandedNode);
            treeView.Nodes.Add(collapsedNode);
         }
         expandedNode.Expand();
         treeView.EndUpdate();
      }

      #endregion

      #region designer

      /// <summary>
      /// the components dragged over a control in the designer (existing controls moved by the
      /// designer's drag, or components put in the data object)
      /// </summary>
      public static List<IComponent> GetDraggedComponents(DragEventArgs e)
      {
         List<IComponent> components = new List<IComponent>();
         if (e == null || e.Data == null)
            return components;

         // the designer's own data object carries the moved components in DragComponents
         PropertyInfo dragComponents = e.Data.GetType().GetProperty("DragComponents", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
         if (dragComponents != null)
         {
            IEnumerable dragged = dragComponents.GetValue(e.Data, null) as IEnumerable;
            if (dragged != null)
               components.AddRange(dragged.OfType<IComponent>());
            return components;
         }

         foreach (string format in e.Data.GetFormats())
         {
            object data = e.Data.GetData(format);
            if (data is IComponent)
               components.Add((IComponent)data);
            else if (data is IEnumerable && !(data is string))
               components.AddRange(((IEnumerable)data).OfType<IComponent>());
         }
         return components;
      }

      /// <summary>
      /// the designer verbs of the selection: those of the one selected component that allows
      /// designer actions, none for several components
      /// </summary>
      public static DesignerVerbCollection GetVerbsForControl(IDesignerHost host, IList selectedItems, Func<object, bool> allowDesignerActions)
      {
         DesignerVerbCollection verbs = new DesignerVerbCollection();
         if (host == null || selectedItems == null || selectedItems.Count != 1)
            return verbs;
         IComponent component = selectedItems[0] as IComponent;
         if (component == null || (allowDesignerActions != null && !allowDesignerActions(component)))
            return verbs;
         IDesigner designer = host.GetDesigner(component);
         if (designer != null && designer.Verbs != null)
            verbs.AddRange(designer.Verbs);
         return verbs;
      }

      #endregion

      #region misc

      /// <summary>
      /// turns the visual styles (XP themes) of the application on or off
      /// </summary>
      public static void EnableXPThemes(bool enable)
      {
         try
         {
            Application.VisualStyleState = enable ? System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled : System.Windows.Forms.VisualStyles.VisualStyleState.NoneEnabled;
         }
         catch (Exception ex)
         {
            log.Warn("visual styles could not be changed", ex);
         }
      }

      /// <summary>
      /// width of a push button that shows text in font: the text width plus the button's margins
      /// </summary>
      public static int CalculateZoomPushButtonWidth(Control control, string text, Font font)
      {
         using (Graphics graphics = control.CreateGraphics())
            return TextRenderer.MeasureText(graphics, text, font).Width + 2 * SystemInformation.Border3DSize.Width + 6;
      }

      #endregion
   }
}
