/*
 * Declares the contracts of a wizard: a content manager holding the wizard's shared data that
 * raises ContentChanged, a factory that builds pages, a navigator that steps back and forth
 * between pages and finishes, and a page exposing its content, header and button data.
 */
using System;
using System.Collections.Generic;
using TorriMex.Common.Forms;

namespace TorriMex.Common.Wizard
{
    public interface IWizardContentManager : IHeaderContentProvider
    {
        event EventHandler ContentChanged;
        object WizardData { get; set; }
    }
    public interface IWizardPageFactory
    {
        IWizardPage CreateWizardPage();
    }
    public interface IWizardNavigator
    {
        IWizardPage CurrentPage { get; }
        event EventHandler CurrentPageChanged;
        /// <summary>
        /// The interface does not tie MoveNext to CanMoveNext, so nothing here stops a move when
        /// the check returns false.
        /// </summary>
        void MoveNext();
        void MoveBack();
        bool CanMoveNext();
        bool CanMoveBack();

        bool CanFinish();
        object HandleFinish();


    }
    public interface IWizardPage
    {
        System.Windows.Controls.Control ContentPresenter { get; set; }
        System.Windows.Controls.Control HeaderContentPresenter { get; set; }
        List<DialogButtonData> ButtonsData { get; set; }

        void Refresh();
    }
}
