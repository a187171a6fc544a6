/*
 * Specializes the repository strategy for help references. The constructor computes which help
 * model types the property may point to, and these are passed on to the repository editor. It also
 * hides the non-tooltip help properties of image controls.
 */
using TorriMex.Studio.Utils;
using System.Collections.Generic;
using System.Windows.Controls;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public class HelpStrategy : RepositoryStrategy, IPropertyDisplay, IPropertyUIEditor
    {
        public HelpStrategy(IPropertyListContainer container, PropType propType)
            : base(container , propType, MagicObjects.Help)
        {
            // Computed once at construction from the property list's current model type. It is not
            // recalculated if that type changes later.
            AllowedModelTypes = PropAllowedHelpType(container.PropList, propType);
        }

        /// <summary>
        /// Maps a property type to the help model types it may reference. Tooltip and
        /// ZoomButtonTooltip allow only HelpTooltip, and Prompt allows only HelpPrompt. Any
        /// property type not listed in the switch gets an empty list.
        /// </summary>
        public static List<ModelType> PropAllowedHelpType(MagicPropListBase propList, PropType propType)
        {
            List<ModelType> allowedTypes = new List<ModelType>();

            switch (propType)
            {
                case PropType.Tooltip:
                case PropType.ZoomButtonTooltip:
                    allowedTypes.Add(ModelType.HelpTooltip);
                    break;
                case PropType.Prompt:
                    allowedTypes.Add(ModelType.HelpPrompt);
                    break;
                // A HelpScr on a model field allows all three help kinds. Otherwise browser,
                // rich-client, form/frameset and MDI-form types get only HelpUrl, and every other
                // type gets HelpInternal and HelpWindows. For example, a non-model-field browser
                // control yields [HelpUrl].
                case PropType.HelpScr:
                    if (!propList.IsModelField())
                    {
                        if (propList.ModelType.IsBrowserCtrl() || propList.ModelType.IsBrowser() || propList.ModelType.IsRichClientCtrl() ||
                            propList.ModelType.IsRCFormOrFrameSet() || propList.ModelType.IsRCMDIForm())
                        {
                            allowedTypes.Add(ModelType.HelpUrl);
                        }
                        else
                        {
                            allowedTypes.Add(ModelType.HelpInternal);
                            allowedTypes.Add(ModelType.HelpWindows);
                        }
                    }
                    else
                    {
                        allowedTypes.Add(ModelType.HelpInternal);
                        allowedTypes.Add(ModelType.HelpWindows);
                        allowedTypes.Add(ModelType.HelpUrl);
                    }
                    break;
            }
            return allowedTypes;
        }

        /// <summary>
        /// On an image, every property except Tooltip is hidden. Any other owner falls back to the
        /// base rule, which returns the default.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            if (container.PropList.ModelType.IsImage() && propType != PropType.Tooltip)
            {
                //ZoomButtonTooltip for image (which has zoom) uses pt_tooltip property.
                //This restricts display of Help Window and other properties within the same group
                return false;
            }
            else
                return base.IsVisible(defaultVisibility);
        }
    }
}
