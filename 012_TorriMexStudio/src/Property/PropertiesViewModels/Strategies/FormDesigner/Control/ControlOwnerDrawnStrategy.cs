using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlOwnerDrawnStrategy : ControlStrategyBase, ISetPropertyData
    {
        public ControlOwnerDrawnStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

        /// <summary>
        /// Turning owner drawn off leaves the 3D style and the main style as they are.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.IsPropertyExistsInModel(PropType.OwnerDrawn) && list.OwnerDrawn)
            {
                // when draw owner is set, set style3D to 3D-look and change the main style to checkbox
                list.Style3d = ControlStyle._3D;
                list.CheckboxMainStyle = CheckboxMainStyle.CHECKBOX;
            }
        }

    }
}
