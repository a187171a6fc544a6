/*
 * Creates pick-list presenters for a tabbed pick-list dialog. Each call runs the supplied callback
 * and expects a `PickListWithDescription` back. It hides that presenter's toolbar and then tells
 * the enclosing `DialogWindow` that a pick list is opening.
 */
using System;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Forms
{
    class SimplePresenterFactory : IPresenterFactory
    {
        private Func<IPresenter> createPresenterCallback;
        private PickListsTabbedPresenter tabbedPresenter;

        public SimplePresenterFactory(Func<IPresenter> createPresenterCallback, PickListsTabbedPresenter tabbedPresenter)
        {
            this.createPresenterCallback = createPresenterCallback;
            this.tabbedPresenter = tabbedPresenter;
        }

        #region IPresenterFactory Members

        public IPresenter CreatePresenter()
        {
            // The cast throws if the callback returns any other presenter type.
            PickListWithDescription presenter = (PickListWithDescription)createPresenterCallback();
            presenter.PickListPresenter.DisplayToolBar = false;
            OnOpeningPicklist(this.tabbedPresenter, presenter);
            return presenter;
        }
        private void OnOpeningPicklist(PickListsTabbedPresenter tabbedPresenter, PickListWithDescription presenter)
        {
            // The tabbed presenter must already sit inside a `DialogWindow` in the visual tree
            // when a presenter is created.
            DialogWindow d = VisualTreeUtils.FindAncestorOrSelf<DialogWindow>(tabbedPresenter);
            d.OpeningPicklist(presenter);
        }
        #endregion
    }
}
