/*
 * Decides when the scroll bar property is locked, from the parent form, the control's edit scroll
 * settings and its web style.
 */
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlScrollBarStrategy : ControlStrategyBase, IPropertyReadOnly
    {
		public ControlScrollBarStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;

			if (!viewModel.IsModel)
            {
				if(viewModel.Control.ParentForm != null && viewModel.Control.ParentForm.ReportNumber > 0)
					readOnly = true;
            }

            if (list.ModelType.IsEdit())
            {                 
                // && binds first. An edit control is locked when no vertical scroll is set and
                // either horizontal scroll is off or word-wrap scroll is not NONE. It is also
                // locked when it is not a model and DataVee() is DATAVEE_NUMBER_NONE_VAL.
                if ((!list.MultilineHorizontalScroll || (list.MultilineWordwrapScroll != com.torrimex.util.MultilineHorizontalScrollBar.NONE)) && !list.MultilineVerticalScroll
				    || (!viewModel.IsModel && (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL)))
                {
                    readOnly = true;
                }
            }

            // When a web style exists this assignment replaces every earlier result, so then only
            // INVISIBLE_IN_WEB_FORMAT locks the property.
            if (list.IsPropertyExistsInModel(PropType.WebStyle))
                readOnly = (list.WebStyle == com.torrimex.util.TableWebStyle.INVISIBLE_IN_WEB_FORMAT);
            return readOnly;
        }

        #endregion IPropertyReadOnly
    }
}
