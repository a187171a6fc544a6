/*
 * Presents the field range grid inside the popup dialog by binding a
 * MultipleElementManagerViewModel over the FieldRangeManager. When a cell zoom opens, it supplies
 * the context that zoom needs.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.FieldRange
{
    /// <summary>
    /// Presenter for the Popup detail view, for the field range list
    /// </summary>
    internal class FieldRangePresenter : MultipleElementsManagerPresenterBase
    {
        #region Fields

        private FieldRangeManager fieldRangeManager;

        #endregion //Fields

        #region CTOR

        public FieldRangePresenter(FieldRangeManager fieldRangeManager)
            : base(new TorriMex.Studio.Builders.AttributeAwareColumnBuilder())
        {
            this.fieldRangeManager = fieldRangeManager;
            this.DataContext = new TorriMex.Studio.DataElement.MultipleElementManagerViewModel(fieldRangeManager);

            ApplyDefaultMargin();
        }

        #endregion CTOR

        #region Methods

        /// <summary>
        /// Expression zooms receive the owning task, field zooms receive the control's source
        /// table, and every other zoom receives null.
        /// </summary>
        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            switch (zoomType)
            {
                case ZoomType.SelectExpression:
                    return this.fieldRangeManager.Task;
                case ZoomType.SelectDataSourceColumns:
                    return this.fieldRangeManager.GetSourceTable();
                default:
                    break;
            }

            return null;

        }

        #endregion

    }
}
