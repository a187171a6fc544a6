/*
 * Adds help-object behaviour on top of the generic property view model. The base constructor first
 * builds the property lines and the common strategies. This constructor then registers strategies
 * for colour, font, the four coordinates, title bar, system menu, border style and file. The class
 * name is built from the localized model type followed by a help suffix.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels
{
    public class HelpPropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// Null when the container's list is not a MagicPropListBase; every strategy below and
        /// GetClassName receive it as is.
        /// </summary>
        private MagicPropListBase list
        {
            get { return BaseList as MagicPropListBase; }
        }

        public HelpPropertiesViewModel(IPropertyListContainer line)
            : base(line)
        {
            // None of these keys are used by the base InitStrategies, so they extend the map. Left
            // and Width both use the X axis, and Top and Height both use the Y axis.
            strategies[PropType.Color] = new HelpColorStrategy(line, list);
            strategies[PropType.Font] = new HelpFontStrategy(line, list);
            strategies[PropType.Left] = new HelpCoordinateStrategy(list, Axis.X);
            strategies[PropType.Width] = new HelpCoordinateStrategy(list, Axis.X);
            strategies[PropType.Top] = new HelpCoordinateStrategy(list, Axis.Y);
            strategies[PropType.Height] = new HelpCoordinateStrategy(list, Axis.Y);
            strategies[PropType.TitleBar] = new HelpTitleBarStrategy(list);
            strategies[PropType.SystemMenu] = new HelpSystemMenuStrategy(list);
            strategies[PropType.BorderStyle] = new HelpBorderStyleStrategy(list);
            strategies[PropType.File] = new HelpFileStrategy(line);
        }

        public override string GetClassName()
        {
            // The model type's ToString result is the localization key; "{0} {1}" gives
            // "<localized type> <help text>".
            var rawClassName = Localization.GetStringByDefaultKey(list.ModelType.ToString());
            return String.Format("{0} {1}", rawClassName, Properties.Resources.Help_s);
        }
    }
}
