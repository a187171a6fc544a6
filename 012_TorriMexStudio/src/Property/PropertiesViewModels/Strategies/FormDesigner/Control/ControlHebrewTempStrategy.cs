/*
 * Hides the property unless the studio runs in Hebrew. Even then it is hidden on CtrlGui0Static
 * controls, and otherwise the caller's default is kept.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlHebrewTempStrategy : ControlStrategyBase, IPropertyVisible
    {
        public ControlHebrewTempStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        { }
        public bool IsVisible(bool defaultVisibility)
        {
            // Outside Hebrew the control type is not checked at all.
            if (!StudioEnvironment.IsHebrew)
            {
                defaultVisibility = false;
            }
            else if (list.ModelType == ModelType.CtrlGui0Static)
            {
                defaultVisibility = false;
            }

            return defaultVisibility;
        }


    }
}
