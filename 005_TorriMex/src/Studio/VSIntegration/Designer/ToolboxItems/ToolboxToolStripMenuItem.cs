/*
 * Menu item that stores a ComplexIsn value next to the text, image and click handler it passes to
 * ToolStripMenuItem.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TorriMex.Studio.Project;
using log4net;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using TorriMex.Studio.Utils;
using System.Drawing.Text;
using TorriMex.Studio.Environment;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
	class ToolboxToolStripMenuItem : ToolStripMenuItem
	{
        #region Properties

        public ComplexIsn ModelIsn { get; set; }
        #endregion

        /// <summary>
        /// The modelName argument becomes the item's text.
        /// </summary>
        public ToolboxToolStripMenuItem(ComplexIsn modelIsn, string modelName, Image img, EventHandler eventHandler) :
			base(modelName, img, eventHandler)
		{
            ModelIsn = modelIsn;
		}
    }
}
