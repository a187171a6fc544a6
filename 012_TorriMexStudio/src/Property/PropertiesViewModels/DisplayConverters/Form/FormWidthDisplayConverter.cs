/*
 * Sets the minimum width a form may be given in the property grid. Model forms that are neither
 * web-client nor task windows use a 120-pixel floor. GetMinimumAllowedValue turns that floor into
 * form units by a trial round trip through stored and pixel values.
 */
using TorriMex.Studio.FormDesignerControls;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form
{
    internal class FormWidthDisplayConverter : FormCoordinateDisplayConverter
    {
        private const long MIN_VALUE = 120L;

        protected override long MinValue
        {
            get
            {
                // Web-client forms, task windows and non-model forms keep the base minimum.
                return formList.IsWebClientForm()  || (formList.WindowType == WindowType.Task) || !formList.IsModelForm() ? base.MinValue : MIN_VALUE;
            }
        }

        public FormWidthDisplayConverter(Axis axis, MagicPropListBase list)
            : base(axis, list)
        {
        }

        protected override double GetMinimumAllowedValue()
        {
			var studioMin  = 0.0;
			// With no positive minimum the result stays 0.0.
			if (MinValue > 0)
			{
				long min = MIN_VALUE; // default minimal size of form, 120
				double fpp = formList.HorizontalFactor;
				// The candidate pixel minimum is lowered by one until converting to units, scaling
				// and truncating, then back to pixels gives no more than 120. This keeps rounding
				// from pushing the real width over the floor.
				while (true)
				{
					studioMin = FormDesignerUtils.PixToUom(min, formList.Font, 1, formList.Uom, axis);
					long xpaValue = (long)(studioMin*fpp); // real minimal value
					double winMin = FormDesignerUtils.WinUomToPix(formList, xpaValue, axis, formList.Uom);

					// stop if we reached the minimal real value
					if (winMin <= MIN_VALUE)
						break;

					min--;
				}
			}
            // Returned in form units, the unit last computed before the loop stopped.
            return studioMin;
        }
    }
}
