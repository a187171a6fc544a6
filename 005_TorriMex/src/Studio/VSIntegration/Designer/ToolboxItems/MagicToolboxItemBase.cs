/*
 * Base for tool entries in the custom toolbox list. A click starts a copy drag of the serialized
 * tool through the Visual Studio toolbox service. A row shows the tool bitmap, an index text and
 * the display name, in a color the subclass supplies. A helper returns the toolbox bitmap of a
 * .NET type that is resolved from a property list. It falls back to a default image when the type
 * cannot be resolved.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using log4net;
using Microsoft.VisualStudio.Shell;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Environment;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
	/// <summary>
    /// Represents the Control items contained in the MagicToolboxPane.
    /// </summary>
    public abstract class MagicToolboxItemBase : FormDesignerToolboxItem, IMagicToolBoxPaneItem
    {
        #region members

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static SolidBrush brush = new SolidBrush(Color.White);

		#endregion members

		#region Abstract Functions

		/// <summary>
		/// The brush returned here colors both the index text and the display name.
		/// </summary>
		internal abstract System.Drawing.Brush GetToolboxItemColor();

        internal abstract string GetIndexItem();
        #endregion

        #region Public Functions

        #region CTOR

        public MagicToolboxItemBase(Type baseControlType)
            : base(baseControlType)
        {

        }

		public MagicToolboxItemBase() : base()
		{
		}

		#endregion

		/// <summary>
		/// Starts from the default .NET image. It switches to a ToolboxItem's bitmap only when both
		/// the assembly and the type resolve. Any exception is logged, and whatever image is set by
		/// then is returned.
		/// </summary>
		protected  Bitmap GetDotNetToolboxBitmap(MagicPropList proplist)
		{
			// build map for current active object
			Bitmap img = Resources.dotnet;
			try
			{
				string objTypeName = proplist.GetDotNetObjectType();
				Assembly asm = ProjectManager.GetAssembly(proplist.GetDotNetAssemblyId());
				if (asm != null)
				{
					Type type = asm.GetType(objTypeName);
					if (type != null)
					{
						ToolboxItem item = new ToolboxItem(type);
						img = item.Bitmap;
					}
				}
			}
			catch (Exception e)
			{
				log.Error("Can non create toolbox item bitmap", e);
			}
			return img;

		}
		#endregion

		#region IMagicToolBoxPaneItem interface

        public void ItemClicked(ToolboxHost toolBoxHost)
        {
            IToolboxService tbx = (IToolboxService)Package.GetGlobalService(typeof(IToolboxService));
            System.Windows.Forms.DataObject dob = tbx.SerializeToolboxItem(this) as System.Windows.Forms.DataObject;
           
            // When the drop completes as a copy, both the list box selection and the host's own
            // highlight are cleared to -1.
            if (toolBoxHost.ItemsListBox.DoDragDrop(dob, DragDropEffects.Copy) == DragDropEffects.Copy)
                toolBoxHost.ItemsListBox.SelectedIndex = toolBoxHost.SelectedIndex = -1;
        }

        public void DrawItem (Graphics g, Rectangle rect, StringFormat format, Font font)
        {
            ((IToolBoxItem)this).InitializeItem();
            
            // Layout with row X = 0 and a 16-pixel bitmap: the bitmap sits at X 16, the 45-wide
            // index column at X 41, and the name at X 70, with the name width being the row width
            // minus 71.
            Rectangle bitmapRect = new Rectangle(rect.Location.X + 16, rect.Location.Y + (rect.Height / 2) - (Bitmap.Height / 2), Bitmap.Width, Bitmap.Height);
            Rectangle nameRectangle = new Rectangle(rect.Location.X + bitmapRect.Width + 25, rect.Location.Y, 45, rect.Height);
            Rectangle stringNameRect = new Rectangle(rect.Location.X + nameRectangle.Width + 25, rect.Location.Y, rect.Width - nameRectangle.Width - bitmapRect.Width - 10, rect.Height);
            
            g.DrawImage(Bitmap, bitmapRect);
            g.DrawString(GetIndexItem(), font, GetToolboxItemColor(), nameRectangle, format);

            if (StudioEnvironment.IsHebrew)
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                // For right-to-left text the name width shrinks by the gap between the name and
                // index columns: 70 - 41 = 29 in the example above.
                stringNameRect.Width = stringNameRect.Width - stringNameRect.X + nameRectangle.X;
            }

            g.DrawString(DisplayName, font, GetToolboxItemColor(), stringNameRect, format);
        }

        /// <summary>
        /// Tool rows have no children; only header rows change the list.
        /// </summary>
        public void ExpandCollapse(bool shouldExpand, ToolboxHost toolBoxHost)
        {
            //do nothing
        }

        public void PaintBackground(Graphics g, Rectangle rect)
        {
            g.FillRectangle(brush, rect);
        }

        /// <summary>
        /// Default accepts every filter text; the expand code in ExpanderButtonItem calls this
        /// while a filter is set.
        /// </summary>
        public virtual bool MeetsCondition(string filter)
        {
            return true;
        }

        public void DrawSelectedItem(Graphics g, Rectangle rect)
        {
            g.FillRectangle(Brushes.Moccasin, rect);
        }

        #endregion
    }
}
