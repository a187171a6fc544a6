/*
 * Plain data carriers for toolbar buttons. ToolbarButtonInfo gives the command ID, image file name
 * and tooltip from which ExpressionToolbarPresenter builds each zoom button.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.Expressions
{
    public struct ToolbarButtonCommandInfo
    {
        public bool disableInRCBase;
        public string presenterID;

        /// <summary>
        /// disableInRCBase defaults to false when omitted.
        /// </summary>
        public ToolbarButtonCommandInfo(string relatedPresenterId, bool disableInRCBase = false)
        {
            this.presenterID = relatedPresenterId;
            this.disableInRCBase = disableInRCBase;
        }
    }

    public class ToolbarButtonInfo
    {
        public StudioCommand CommandID;
        public string ImageName;
        public string Tooltip;
    }   
}
