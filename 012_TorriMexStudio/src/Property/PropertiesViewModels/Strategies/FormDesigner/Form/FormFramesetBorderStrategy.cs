/*
 * After the frameset border property changes, turning the border off forces the frameset spacing
 * to zero; turning it on leaves the spacing as it was.
 */
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    /// <summary>
    /// border property change
    /// </summary>
    public class FormFramesetBorderStrategy : FormStrategyBase, ISetPropertyData
    {
        public FormFramesetBorderStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm,list ) { }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.FramesetBorder == false)
            {
                list.FramesetSpaceing = 0;
            }
        }
    }
}
