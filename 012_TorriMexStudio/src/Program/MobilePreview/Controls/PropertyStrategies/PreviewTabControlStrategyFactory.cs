/*
 * Makes the shared factory base its native decision and colour strategies on the title colour
 * property instead of the plain colour, since the base constructor calls these overrides.
 */
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	internal class PreviewTabControlStrategyFactory : PreviewControlStrategyFactory
	{
		protected override long ColorValue {
			get	{ return propList.TitleColor; }
		}

		protected override bool IsPropertyExistsInModel {
			get
			{
				return propList.IsPropertyExistsInModel (PropType.TitleColor);
			}
		}

		public PreviewTabControlStrategyFactory(MagicPropList propList, bool shouldApplyGradientColor)
			: base(propList, shouldApplyGradientColor)
		{
		}
	}
}
